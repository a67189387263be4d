/*
 * Generates, at compile time, the System.Text.Json metadata for each type listed below, so
 * serialization can go through this context rather than through runtime reflection. The source
 * generator completes the empty partial class. It adds a Default instance and one JsonTypeInfo
 * property for each registered type. Collection shapes such as arrays, List and IEnumerable are
 * registered as separate entries, because a payload typed as a collection needs its own metadata
 * alongside its element type's.
 */
namespace ZalvoTia.Serialization;

using ZalvoTia.Net.PortalServer;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

// These options apply to every registered type, and WhenWritingNull affects only output, not
// reading. Two different types are named Office, and generated property names default to the
// simple type name. TypeInfoPropertyName therefore gives them the distinct names
// DorronorServerOffice and DorronorServerModelsOffice so the generated members do not collide.
// JsonElement is registered so that payloads with no fixed shape can still be read through this
// context.
[JsonSourceGenerationOptions(PropertyNameCaseInsensitive = true, DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull, WriteIndented = true)]
[JsonSerializable(typeof(ZalvoTia.Net.Error))]
[JsonSerializable(typeof(ZalvoTia.Utilities.ErrorDescription))]
[JsonSerializable(typeof(ZalvoTia.Net.DorronorServer.AuthRequest))]
[JsonSerializable(typeof(ZalvoTia.Net.DorronorServer.AuthResponse))]
[JsonSerializable(typeof(ZalvoTia.Net.DorronorServer.OrganizationResponse))]
[JsonSerializable(typeof(ZalvoTia.Net.DorronorServer.Zone))]
[JsonSerializable(typeof(ZalvoTia.Net.DorronorServer.Office), TypeInfoPropertyName = "DorronorServerOffice")]
[JsonSerializable(typeof(ZalvoTia.Net.DorronorServer.Organization))]
[JsonSerializable(typeof(ZalvoTia.Net.DorronorServer.RestrictFile))]
[JsonSerializable(typeof(ZalvoTia.Net.DorronorServer.RestrictFile[]))]
[JsonSerializable(typeof(ZalvoTia.Net.DorronorServer.RestrictionBinding))]
[JsonSerializable(typeof(ZalvoTia.Net.DorronorServer.Models.RegFile))]
[JsonSerializable(typeof(ZalvoTia.Net.DorronorServer.Models.RegFile[]))]
[JsonSerializable(typeof(ZalvoTia.Net.DorronorServer.WorkstationRestrict))]
[JsonSerializable(typeof(ZalvoTia.Net.DorronorServer.AppInfo))]
[JsonSerializable(typeof(ZalvoTia.Net.DorronorServer.AppSettings))]
[JsonSerializable(typeof(ZalvoTia.Net.DorronorServer.Build))]
[JsonSerializable(typeof(ZalvoTia.Net.DorronorServer.BuildSettings))]
[JsonSerializable(typeof(ZalvoTia.Net.DorronorServer.MediaItem))]
[JsonSerializable(typeof(ZalvoTia.Net.DorronorServer.OrganizationInfo))]
[JsonSerializable(typeof(ZalvoTia.Net.DorronorServer.MeOfficeResponse))]
[JsonSerializable(typeof(ZalvoTia.Net.DorronorServer.OfficeDetailsResponse))]
[JsonSerializable(typeof(ZalvoTia.Net.DorronorServer.Models.ExternalAccountSessionResponse))]
[JsonSerializable(typeof(ZalvoTia.Net.DorronorServer.Tariff))]
[JsonSerializable(typeof(IEnumerable<ZalvoTia.Net.DorronorServer.Tariff>))]
[JsonSerializable(typeof(ZalvoTia.Net.DorronorServer.OrderMeta))]
[JsonSerializable(typeof(ZalvoTia.Net.DorronorServer.JobChangeStateRequest))]
[JsonSerializable(typeof(ZalvoTia.Net.DorronorServer.JobMeta))]
[JsonSerializable(typeof(Bundle))]
[JsonSerializable(typeof(SetupInfo))]
[JsonSerializable(typeof(ZalvoTia.Net.UpdateServer.Branch))]
[JsonSerializable(typeof(List<ZalvoTia.Net.UpdateServer.Branch>))]
[JsonSerializable(typeof(ZalvoTia.Net.UpdateServer.Release))]
[JsonSerializable(typeof(List<ZalvoTia.Net.UpdateServer.Release>))]
[JsonSerializable(typeof(ZalvoTia.Net.UpdateServer.Torrent))]
[JsonSerializable(typeof(ZalvoTia.Utilities.Models.StartupArgs))]
[JsonSerializable(typeof(JsonElement))]
[JsonSerializable(typeof(ZalvoTia.Net.WorkstationBootServer.Models.WorkstationBootSettings))]
[JsonSerializable(typeof(ZalvoTia.Net.WorkstationBootServer.Models.WorkstationBootDhcpSettings))]
[JsonSerializable(typeof(ZalvoTia.Net.DorronorServer.Models.Office), TypeInfoPropertyName = "DorronorServerModelsOffice")]
public partial class DorronorJsonContext : JsonSerializerContext
{
}
