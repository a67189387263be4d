/*
 * Registers each listed type with the System.Text.Json source generator, which fills in this
 * partial class with compile-time metadata for every entry so callers can pass the context, or one
 * of its generated type-info properties, to JsonSerializer. A type gets generated metadata here
 * only if it is listed. Arrays, lists and IEnumerable of a type need entries of their own besides
 * the element type. The JsonElement entry lets untyped JSON pass through the same context. The
 * options attribute applies to every listed type at once.
 */
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

using ZalvoTia.Utilities;
using ZalvoTia.Utilities.Models;

namespace ZalvoTia.Serialization;

// The generator names each generated property after the type's simple name. The two Office types,
// one in DorronorServer and one in DorronorServer.Models, would therefore collide, so each has its
// own TypeInfoPropertyName. Any new type whose simple name matches one already listed needs the
// same treatment. Changing these options changes both written output and reading for every type
// registered below.
[JsonSourceGenerationOptions(
    WriteIndented = true,
    DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
    PropertyNameCaseInsensitive = true
)]

[JsonSerializable(typeof(ZalvoTia.Net.Error))]
[JsonSerializable(typeof(ZalvoTia.Utilities.ErrorDescription))]

//SenserServer sdk
[JsonSerializable(typeof(ZalvoTia.Net.DorronorServer.AuthRequest))]
[JsonSerializable(typeof(ZalvoTia.Net.DorronorServer.AuthResponse))]
[JsonSerializable(typeof(ZalvoTia.Net.DorronorServer.OrganizationResponse))]
[JsonSerializable(typeof(ZalvoTia.Net.DorronorServer.Zone))]
[JsonSerializable(typeof(ZalvoTia.Net.DorronorServer.Office),
    TypeInfoPropertyName = "DorronorServerOffice")]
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


//Portal sdk
[JsonSerializable(typeof(ZalvoTia.Net.PortalServer.Bundle))]
[JsonSerializable(typeof(ZalvoTia.Net.PortalServer.SetupInfo))]

//UpdateServer
[JsonSerializable(typeof(ZalvoTia.Net.UpdateServer.Branch))]
[JsonSerializable(typeof(List<ZalvoTia.Net.UpdateServer.Branch>))]

[JsonSerializable(typeof(ZalvoTia.Net.UpdateServer.Release))]
[JsonSerializable(typeof(List<ZalvoTia.Net.UpdateServer.Release>))]

[JsonSerializable(typeof(ZalvoTia.Net.UpdateServer.Torrent))]

[JsonSerializable(typeof(StartupArgs))]

[JsonSerializable(typeof(JsonElement))]

[JsonSerializable(typeof(ZalvoTia.Net.WorkstationBootServer.Models.WorkstationBootSettings))]
[JsonSerializable(typeof(ZalvoTia.Net.WorkstationBootServer.Models.WorkstationBootDhcpSettings))]
[JsonSerializable(typeof(ZalvoTia.Net.DorronorServer.Models.Office),
    TypeInfoPropertyName = "DorronorServerModelsOffice")]
public partial class DorronorJsonContext : JsonSerializerContext
{
}
