/*
 * Declares a source-generated System.Text.Json context that builds serialization metadata at
 * compile time for each listed request, response and settings type, so serialization does not
 * depend on reflection. Callers pass this context, or one of its generated type-info properties,
 * to JsonSerializer. A type that is not listed here and is not reached through a listed type has
 * no metadata in this context. The aliases bind Build, Organization, Release and similar names to
 * one namespace each, because several of the imported namespaces declare types with the same
 * names.
 */
using System.Text.Json.Serialization;
using ZalvoTia.Net;
using ZalvoTia.Net.PortalServer;
using ZalvoTia.Net.DorronorServer;
using ZalvoTia.Net.DorronorServer.Models;
using ZalvoTia.Net.UpdateServer;
using ZalvoTia.Net.WorkstationBootServer.Models;
using ZalvoTia.Utilities;
using ZalvoTia.Utilities.Models;
using Build = ZalvoTia.Net.DorronorServer.Build;
using BuildSettings = ZalvoTia.Net.DorronorServer.BuildSettings;
using ExternalAccountSessionResponse = ZalvoTia.Net.DorronorServer.Models.ExternalAccountSessionResponse;
using Organization = ZalvoTia.Net.DorronorServer.Organization;
using OrganizationInfo = ZalvoTia.Net.DorronorServer.OrganizationInfo;
using Release = ZalvoTia.Net.UpdateServer.Release;

namespace ZalvoTia.Serialization;

// These options apply to every type below, so a null property is left out on write, and both
// "zoneId" and "ZoneId" bind on read. Arrays, List and IEnumerable forms are listed as separate
// roots because the generator emits metadata only for the exact types named and the types they
// contain. The two Office types get explicit TypeInfoPropertyName values because both generated
// properties would otherwise be named Office and collide.
[JsonSourceGenerationOptions(
    WriteIndented = true,
    DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
    PropertyNameCaseInsensitive = true)]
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
