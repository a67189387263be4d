using ZalvoTia.Net;
using ZalvoTia.Net.PortalServer;
using ZalvoTia.Net.DorronorServer;
using ZalvoTia.Net.DorronorServer.Models;
using ZalvoTia.Net.UpdateServer;
using ZalvoTia.Utilities.Models;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace ZalvoTia.Serialization
{
    // These options apply to every type listed below. Names are matched regardless of case when
    // reading, and null properties are left out when writing, so the receiver sees the field
    // missing rather than null. Each type passed straight to the serializer needs its own entry,
    // and an array, list or enumerable of a type counts as a separate type from it.
    [JsonSourceGenerationOptions(PropertyNameCaseInsensitive = true, DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull, WriteIndented = true)]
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
    [JsonSerializable(typeof(System.Text.Json.JsonElement))]
    public partial class DorronorJsonContext : JsonSerializerContext
    {
    }
}
