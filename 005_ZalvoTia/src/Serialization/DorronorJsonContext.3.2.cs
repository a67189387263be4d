using System.Runtime.Versioning;
using System.Text.Json;
using System.Text.Json.Serialization;
using ZalvoTia.Net;
using ZalvoTia.Net.PortalServer;
using ZalvoTia.Net.DorronorServer;
using ZalvoTia.Net.DorronorServer.Models;
using ZalvoTia.Net.UpdateServer;
using ZalvoTia.Utilities;
using ZalvoTia.Utilities.Models;

namespace ZalvoTia.Serialization;

// The source generator builds serialization metadata only for the types listed below, so a new
// type, or a new array or list shape of an existing one, needs its own entry. Skipping applies to
// null values only; zero and false are still written. Case-insensitive matching affects reading
// only, and names are written as declared.
[JsonSourceGenerationOptions(
    DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
    WriteIndented = true,
    PropertyNameCaseInsensitive = true)]

[JsonSerializable(typeof(Error))]
[JsonSerializable(typeof(AuthRequest))]
[JsonSerializable(typeof(AuthResponse))]
[JsonSerializable(typeof(OrganizationResponse))]
[JsonSerializable(typeof(Zone))]
[JsonSerializable(typeof(Office))]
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
public partial class DorronorJsonContext : JsonSerializerContext
{
}
