using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

// ReSharper disable once CheckNamespace
namespace ZalvoTia.Serialization;

// The generator emits metadata only for the types listed here and the types reachable from them,
// and the class must stay partial so the generated half can join it. A collection shape is a
// separate entry: RestrictFile[] is registered, so List<RestrictFile> needs its own line unless a
// listed type already contains one. Case-insensitive matching applies when reading, and null
// properties are omitted when writing.
[JsonSourceGenerationOptions(
    PropertyNameCaseInsensitive = true,
    DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
    WriteIndented = true)]
[JsonSerializable(typeof(Net.Error))]
[JsonSerializable(typeof(Net.DorronorServer.AuthRequest))]
[JsonSerializable(typeof(Net.DorronorServer.AuthResponse))]
[JsonSerializable(typeof(Net.DorronorServer.OrganizationResponse))]
[JsonSerializable(typeof(Net.DorronorServer.Zone))]
[JsonSerializable(typeof(Net.DorronorServer.Office))]
[JsonSerializable(typeof(Net.DorronorServer.Organization))]
[JsonSerializable(typeof(Net.DorronorServer.RestrictFile))]
[JsonSerializable(typeof(Net.DorronorServer.RestrictFile[]))]
[JsonSerializable(typeof(Net.DorronorServer.RestrictionBinding))]
[JsonSerializable(typeof(Net.DorronorServer.Models.RegFile))]
[JsonSerializable(typeof(Net.DorronorServer.Models.RegFile[]))]
[JsonSerializable(typeof(Net.DorronorServer.WorkstationRestrict))]
[JsonSerializable(typeof(Net.DorronorServer.AppInfo))]
[JsonSerializable(typeof(Net.DorronorServer.AppSettings))]
[JsonSerializable(typeof(Net.DorronorServer.Build))]
[JsonSerializable(typeof(Net.DorronorServer.BuildSettings))]
[JsonSerializable(typeof(Net.DorronorServer.MediaItem))]
[JsonSerializable(typeof(Net.DorronorServer.OrganizationInfo))]
[JsonSerializable(typeof(Net.DorronorServer.MeOfficeResponse))]
[JsonSerializable(typeof(Net.DorronorServer.OfficeDetailsResponse))]
[JsonSerializable(typeof(Net.DorronorServer.Tariff))]
[JsonSerializable(typeof(IEnumerable<Net.DorronorServer.Tariff>))]
[JsonSerializable(typeof(Net.DorronorServer.OrderMeta))]
[JsonSerializable(typeof(Net.DorronorServer.JobChangeStateRequest))]
[JsonSerializable(typeof(Net.DorronorServer.JobMeta))]
[JsonSerializable(typeof(Net.PortalServer.Bundle))]
[JsonSerializable(typeof(Net.PortalServer.SetupInfo))]
[JsonSerializable(typeof(Net.UpdateServer.Branch))]
[JsonSerializable(typeof(List<Net.UpdateServer.Branch>))]
[JsonSerializable(typeof(Net.UpdateServer.Release))]
[JsonSerializable(typeof(List<Net.UpdateServer.Release>))]
[JsonSerializable(typeof(Net.UpdateServer.Torrent))]
[JsonSerializable(typeof(Utilities.Models.StartupArgs))]
[JsonSerializable(typeof(JsonElement))]
public partial class DorronorJsonContext : JsonSerializerContext;
