/*
 * Registers types with the System.Text.Json source generator, which builds their serialization
 * metadata into this partial class at compile time, so no runtime reflection is needed. Callers
 * pass DorronorJsonContext.Default, or one of its per-type properties, to JsonSerializer, and the
 * options attribute at the end applies to every listed type. A type missing from the list has no
 * metadata here, so serializing it through this context fails rather than falling back to
 * reflection.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace ZalvoTia.Serialization;

// Each attribute names a root type, and types reached only through its properties get metadata
// too. Net.DorronorServer.Office and Net.DorronorServer.Models.Office would both produce a
// property called Office, so TypeInfoPropertyName gives each a distinct name.
[JsonSerializable(typeof(Net.Error))]
[JsonSerializable(typeof(Utilities.ErrorDescription))]
[JsonSerializable(typeof(Net.DorronorServer.AuthRequest))]
[JsonSerializable(typeof(Net.DorronorServer.AuthResponse))]
[JsonSerializable(typeof(Net.DorronorServer.OrganizationResponse))]
[JsonSerializable(typeof(Net.DorronorServer.Zone))]
[JsonSerializable(typeof(Net.DorronorServer.Office), TypeInfoPropertyName = "DorronorServerOffice")]
[JsonSerializable(typeof(Net.DorronorServer.Models.Office), TypeInfoPropertyName = "DorronorServerModelsOffice")]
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
[JsonSerializable(typeof(Net.DorronorServer.Models.ExternalAccountSessionResponse))]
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
[JsonSerializable(typeof(System.Text.Json.JsonElement))]
[JsonSerializable(typeof(Net.WorkstationBootServer.Models.WorkstationBootSettings))]
[JsonSerializable(typeof(Net.WorkstationBootServer.Models.WorkstationBootDhcpSettings))]
[JsonSourceGenerationOptions(
    PropertyNameCaseInsensitive = true,
    DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
    WriteIndented = true)]
public partial class DorronorJsonContext : JsonSerializerContext
{
}
