using ZalvoTia.Net;
using ZalvoTia.Net.PortalServer;
using ZalvoTia.Net.DorronorServer;
using ZalvoTia.Net.DorronorServer.Models;
using ZalvoTia.Net.UpdateServer;
using ZalvoTia.Net.UpdateServer.Models;
using ZalvoTia.Utilities.Models;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace ZalvoTia.Serialization
{
    // The source generator emits metadata only for the types listed below, so serializing or
    // deserializing any other type through this context fails. A root array, list or sequence
    // needs its own entry even when its element type is listed. Name matching ignores case only
    // when reading. Properties holding null are left out when writing, so a reader gets its
    // default for them. The class must stay partial for the generator.
    [JsonSourceGenerationOptions(PropertyNameCaseInsensitive = true, DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull, WriteIndented = true)]

    [JsonSerializable(typeof(Error))]
    [JsonSerializable(typeof(AuthRequest))]
    [JsonSerializable(typeof(AuthResponse))]
    [JsonSerializable(typeof(OrganizationResponse))]
    [JsonSerializable(typeof(Zone))]
    [JsonSerializable(typeof(Office))]
    [JsonSerializable(typeof(Organization))]
    
    [JsonSerializable(typeof(RestrictFile))]
    [JsonSerializable(typeof(RestrictFile[]))] //https://learn.microsoft.com/en-us/dotnet/standard/serialization/system-text-json/source-generation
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
}
