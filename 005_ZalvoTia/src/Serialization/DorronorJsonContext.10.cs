/*
 * Metadata for serializing the listed types is generated at build time by the System.Text.Json
 * source generator, so callers can pass this context or its typed properties to JsonSerializer
 * without runtime reflection. Top-level collections such as RestrictFile[] and List<Release> are
 * registered separately so they can be serialized as a whole. Both Office types share a simple
 * name, so each gets its own generated property name to keep them apart.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using ZalvoTia.Net;
using ZalvoTia.Net.PortalServer;
using ZalvoTia.Net.DorronorServer;
using ZalvoTia.Net.DorronorServer.Models;
using ZalvoTia.Net.UpdateServer;
using ZalvoTia.Net.WorkstationBootServer.Models;
using ZalvoTia.Utilities;
using ZalvoTia.Utilities.Models;

namespace ZalvoTia.Serialization;

// These options apply to every registered type. WhenWritingNull drops only null members, so zeros,
// false values and empty strings are still written. Case-insensitive matching affects only
// reading, and indentation affects only writing.
[JsonSourceGenerationOptions(
    PropertyNameCaseInsensitive = true,
    DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
    WriteIndented = true
    )]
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
[JsonSerializable(typeof(JsonElement))]
[JsonSerializable(typeof(WorkstationBootSettings))]
[JsonSerializable(typeof(WorkstationBootDhcpSettings))]
[JsonSerializable(typeof(ZalvoTia.Net.DorronorServer.Models.Office), TypeInfoPropertyName = "DorronorServerModelsOffice")]
public partial class DorronorJsonContext : JsonSerializerContext
{
    
}
