/*
 * Registers the service's request, response and settings models with the System.Text.Json source
 * generator, so their serialization metadata is built at compile time and read through this
 * context instead of by reflection. The options attribute at the end applies to every listed type:
 * property names match regardless of case when reading, null properties are left out when writing,
 * and output is indented. Two distinct types named Office are both registered, so each gets its
 * own generated property name.
 */
using ZalvoTia.Net;

using ZalvoTia.Utilities;

using ZalvoTia.Net.Entities;
using ZalvoTia.Net.PortalServer;
using ZalvoTia.Net.Dorronor.Models;
using ZalvoTia.Net.DorronorServer;
using ZalvoTia.Net.DorronorServer.Models;
using ZalvoTia.Net.UpdateServer;
using ZalvoTia.Utilities.Models;

using System.Text.Json;
using System.Text.Json.Serialization;

using OfficeDetailsResponse = ZalvoTia.Net.DorronorServer.OfficeDetailsResponse;
using Office = ZalvoTia.Net.DorronorServer.Models.Office;
using MeOfficeResponse = ZalvoTia.Net.DorronorServer.MeOfficeResponse;

using ZalvoTia.Net.WorkstationBootServer.Models;

namespace ZalvoTia.Serialization;

[JsonSerializable(typeof(Net.Error))]
[JsonSerializable(typeof(ErrorDescription))]
[JsonSerializable(typeof(AuthRequest))]
[JsonSerializable(typeof(AuthResponse))]
[JsonSerializable(typeof(OrganizationResponse))]
[JsonSerializable(typeof(Zone))]
[JsonSerializable(typeof(Net.DorronorServer.Office), TypeInfoPropertyName = "DorronorServerOffice")]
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

[JsonSerializable(typeof(Net.PortalServer.Bundle))]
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
[JsonSerializable(typeof(Net.DorronorServer.Models.Office), TypeInfoPropertyName = "DorronorServerModelsOffice")]
[JsonSourceGenerationOptions(PropertyNameCaseInsensitive = true, DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull, WriteIndented = true)]
public partial class DorronorJsonContext : JsonSerializerContext
{
}
