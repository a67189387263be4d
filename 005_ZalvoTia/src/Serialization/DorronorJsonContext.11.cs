/*
 * Gives System.Text.Json compile-time metadata for every type that the toolkit's server messages,
 * workstation settings and startup arguments use, so serialization does not need runtime
 * reflection. The source generator fills in the partial class. Callers pass this context, or one
 * of its generated per-type properties, to JsonSerializer.
 */
using System.Text.Json.Serialization;
using ZalvoTia.Net;
using ZalvoTia.Net.PortalServer;
using ZalvoTia.Net.DorronorServer;
using ZalvoTia.Net.DorronorServer.Models;
using ZalvoTia.Net.UpdateServer;
using ZalvoTia.Net.WorkstationBootServer;
using ZalvoTia.Net.WorkstationBootServer.Models;
using ZalvoTia.Utilities;
using ZalvoTia.Utilities.Models;

namespace ZalvoTia.Serialization;

// A type that a serializer call starts from must be listed here, which is why arrays, lists,
// IEnumerable<Tariff> and JsonElement have their own entries. The two types named Office come from
// different namespaces and would get the same generated property name, so TypeInfoPropertyName
// gives each one a separate name. Callers must use those names to pick the metadata for one Office
// or the other.
[JsonSourceGenerationOptions(
    PropertyNameCaseInsensitive = true,
    DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
    WriteIndented = true)]
[JsonSerializable(typeof(Error))]
[JsonSerializable(typeof(ErrorDescription))]
[JsonSerializable(typeof(AuthRequest))]
[JsonSerializable(typeof(AuthResponse))]
[JsonSerializable(typeof(OrganizationResponse))]
[JsonSerializable(typeof(Zone))]
[JsonSerializable(typeof(ZalvoTia.Net.DorronorServer.Office), TypeInfoPropertyName = "DorronorServerOffice")]
[JsonSerializable(typeof(Organization))]
[JsonSerializable(typeof(RestrictFile))]
[JsonSerializable(typeof(RestrictFile[]))]
[JsonSerializable(typeof(RestrictionBinding))]
[JsonSerializable(typeof(RegFile))]
[JsonSerializable(typeof(RegFile[]))]
[JsonSerializable(typeof(WorkstationRestrict))]
[JsonSerializable(typeof(AppInfo))]
[JsonSerializable(typeof(AppSettings))]
[JsonSerializable(typeof(Build))]
[JsonSerializable(typeof(BuildSettings))]
[JsonSerializable(typeof(MediaItem))]
[JsonSerializable(typeof(OrganizationInfo))]
[JsonSerializable(typeof(MeOfficeResponse))]
[JsonSerializable(typeof(OfficeDetailsResponse))]
[JsonSerializable(typeof(ExternalAccountSessionResponse))]
[JsonSerializable(typeof(Tariff))]
[JsonSerializable(typeof(IEnumerable<Tariff>))]
[JsonSerializable(typeof(OrderMeta))]
[JsonSerializable(typeof(JobChangeStateRequest))]
[JsonSerializable(typeof(JobMeta))]
[JsonSerializable(typeof(Bundle))]
[JsonSerializable(typeof(SetupInfo))]
[JsonSerializable(typeof(Branch))]
[JsonSerializable(typeof(List<Branch>))]
[JsonSerializable(typeof(Release))]
[JsonSerializable(typeof(List<Release>))]
[JsonSerializable(typeof(Torrent))]
[JsonSerializable(typeof(StartupArgs))]
[JsonSerializable(typeof(System.Text.Json.JsonElement))]
[JsonSerializable(typeof(WorkstationBootSettings))]
[JsonSerializable(typeof(WorkstationBootDhcpSettings))]
[JsonSerializable(typeof(ZalvoTia.Net.DorronorServer.Models.Office), TypeInfoPropertyName = "DorronorServerModelsOffice")]
public partial class DorronorJsonContext : JsonSerializerContext;
