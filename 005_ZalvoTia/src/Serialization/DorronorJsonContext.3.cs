/*
 * Declares a System.Text.Json source-generated context whose generated metadata covers exactly the
 * types listed in its attributes. A type or collection shape that is not listed gets no metadata
 * from this context, so each new message type needs its own attribute line.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace ZalvoTia.Serialization;
// WhenWritingNull drops only null members, while empty strings, zeros and empty collections are
// still written. Case-insensitive matching affects reading only. The two Office types share a
// simple name, so each has an explicit TypeInfoPropertyName to keep their generated properties
// from clashing. Arrays, List and IEnumerable forms are listed apart from their element types
// because each root shape needs its own entry. JsonElement lets payloads with no fixed shape be
// read.
[JsonSourceGenerationOptions(PropertyNameCaseInsensitive = true, DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull, WriteIndented = true)]
[JsonSerializable(typeof(Net.Error))]
[JsonSerializable(typeof(Utilities.ErrorDescription))]
[JsonSerializable(typeof(Net.DorronorServer.AuthRequest))]
[JsonSerializable(typeof(Net.DorronorServer.AuthResponse))]
[JsonSerializable(typeof(Net.DorronorServer.OrganizationResponse))]
[JsonSerializable(typeof(Net.DorronorServer.Zone))]
[JsonSerializable(typeof(Net.DorronorServer.Office), TypeInfoPropertyName = "DorronorServerOffice")]
[JsonSerializable(typeof(Net.DorronorServer.Organization))]
[JsonSerializable(typeof(Net.DorronorServer.RestrictFile))]
[JsonSerializable(typeof(Net.DorronorServer.RestrictFile[]))]
[JsonSerializable(typeof(Net.DorronorServer.RestrictionBinding))]
[JsonSerializable(typeof(Net.DorronorServer.Models.RegFile))]
[JsonSerializable(typeof(Net.DorronorServer.Models.RegFile[]))]
[JsonSerializable(typeof(Net.DorronorServer.WorkstationRestrict))]
[JsonSerializable(typeof(Net.PortalServer.Bundle))]
[JsonSerializable(typeof(Net.PortalServer.SetupInfo))]
[JsonSerializable(typeof(Net.DorronorServer.AppInfo))]
[JsonSerializable(typeof(Net.DorronorServer.AppSettings))]
[JsonSerializable(typeof(Net.DorronorServer.Build))]
[JsonSerializable(typeof(Net.DorronorServer.BuildSettings))]
[JsonSerializable(typeof(Net.DorronorServer.MediaItem))]
[JsonSerializable(typeof(Net.UpdateServer.Branch))]
[JsonSerializable(typeof(List<Net.UpdateServer.Branch>))]
[JsonSerializable(typeof(Net.UpdateServer.Release))]
[JsonSerializable(typeof(List<Net.UpdateServer.Release>))]
[JsonSerializable(typeof(Net.UpdateServer.Torrent))]
[JsonSerializable(typeof(Utilities.Models.StartupArgs))]
[JsonSerializable(typeof(Net.DorronorServer.OrganizationInfo))]
[JsonSerializable(typeof(Net.DorronorServer.MeOfficeResponse))]
[JsonSerializable(typeof(Net.DorronorServer.OfficeDetailsResponse))]
[JsonSerializable(typeof(Net.DorronorServer.Models.ExternalAccountSessionResponse))]
[JsonSerializable(typeof(System.Text.Json.JsonElement))]
[JsonSerializable(typeof(Net.WorkstationBootServer.Models.WorkstationBootSettings))]
[JsonSerializable(typeof(Net.WorkstationBootServer.Models.WorkstationBootDhcpSettings))]
[JsonSerializable(typeof(Net.DorronorServer.Models.Office), TypeInfoPropertyName = "DorronorServerModelsOffice")]
[JsonSerializable(typeof(Net.DorronorServer.Tariff))]
[JsonSerializable(typeof(IEnumerable<Net.DorronorServer.Tariff>))]
[JsonSerializable(typeof(Net.DorronorServer.OrderMeta))]
[JsonSerializable(typeof(Net.DorronorServer.JobChangeStateRequest))]
[JsonSerializable(typeof(Net.DorronorServer.JobMeta))]
public partial class DorronorJsonContext : JsonSerializerContext;
