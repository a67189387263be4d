/*
 * Supplies compile-time generated System.Text.Json metadata for every request, response and
 * settings type the client exchanges, so serialization runs without runtime reflection. Callers
 * pass one of the context's generated type-info properties, or its options, to JsonSerializer. A
 * root type missing from the attribute list has no metadata and cannot be handled through this
 * context. The CS1591 warning is turned off because the generated public members carry no XML
 * docs.
 */
#pragma warning disable CS1591

namespace ZalvoTia.Serialization;

using ZalvoTia.Net;
using ZalvoTia.Net.PortalServer;
using ZalvoTia.Net.DorronorServer;
using ZalvoTia.Net.DorronorServer.Models;
using ZalvoTia.Net.UpdateServer;
using ZalvoTia.Net.WorkstationBootServer.Models;
using ZalvoTia.Utilities;
using ZalvoTia.Utilities.Models;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

// Collections such as RestrictFile[], IEnumerable<Tariff> and List<Release> are listed separately
// because each root shape needs its own entry. The two Office types share a simple name, so
// TypeInfoPropertyName gives them distinct generated properties; without it the generated names
// would collide. JsonElement covers payloads read without a fixed model.
//Error responses
[JsonSerializable(typeof(Error))]
[JsonSerializable(typeof(ErrorDescription))]

//Server Request/Response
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

//Portal Server Request/Response
[JsonSerializable(typeof(Bundle))]
[JsonSerializable(typeof(SetupInfo))]

//Update Server Request/Response
[JsonSerializable(typeof(Branch))]
[JsonSerializable(typeof(List<Branch>))]
[JsonSerializable(typeof(Release))]
[JsonSerializable(typeof(List<Release>))]
[JsonSerializable(typeof(Torrent))]

//Utilities
[JsonSerializable(typeof(StartupArgs))]
[JsonSerializable(typeof(JsonElement))]

//Workstation Boot Server - Request/Response
[JsonSerializable(typeof(WorkstationBootSettings))]
[JsonSerializable(typeof(WorkstationBootDhcpSettings))]
[JsonSerializable(typeof(ZalvoTia.Net.DorronorServer.Models.Office), TypeInfoPropertyName = "DorronorServerModelsOffice")]
[JsonSourceGenerationOptions(
    PropertyNameCaseInsensitive = true,
    DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
    WriteIndented = true)]
public partial class DorronorJsonContext : JsonSerializerContext
{
}
#pragma warning restore CS1591
