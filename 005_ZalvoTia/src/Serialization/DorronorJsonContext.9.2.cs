#pragma warning disable

namespace ZalvoTia.Serialization
{
    using System.Text.Json;
    using System.Text.Json.Serialization;
    using System.Text.Json.Serialization.Metadata;
    using ZalvoTia.Net;
    using ZalvoTia.Net.PortalServer;
    using ZalvoTia.Net.DorronorServer;
    using ZalvoTia.Net.DorronorServer.Models;
    using ZalvoTia.Net.UpdateServer;
    using ZalvoTia.Utilities.Models;

    // Only the types listed below get generated metadata, so each new model, array or list that is
    // serialized must be added here. Reads match property names regardless of case. Writes omit
    // null properties and are indented.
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
    [JsonSerializable(typeof(System.Collections.Generic.IEnumerable<Tariff>))]
    [JsonSerializable(typeof(OrderMeta))]
    [JsonSerializable(typeof(JobChangeStateRequest))]
    [JsonSerializable(typeof(JobMeta))]
    [JsonSerializable(typeof(Bundle))]
    [JsonSerializable(typeof(SetupInfo))]
    [JsonSerializable(typeof(Branch))]
    [JsonSerializable(typeof(System.Collections.Generic.List<Branch>))]
    [JsonSerializable(typeof(Release))]
    [JsonSerializable(typeof(System.Collections.Generic.List<Release>))]
    [JsonSerializable(typeof(Torrent))]
    [JsonSerializable(typeof(StartupArgs))]
    [JsonSerializable(typeof(JsonElement))]
    public partial class DorronorJsonContext : JsonSerializerContext;
}
