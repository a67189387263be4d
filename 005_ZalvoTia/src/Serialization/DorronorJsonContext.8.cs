/*
 * Registers each server request, response and local settings model for System.Text.Json source
 * generation, so serialization uses generated metadata instead of runtime reflection. Callers hand
 * the context's generated type info, for example through its Default instance, to JsonSerializer.
 * A type that is neither listed nor reachable from a listed type has no metadata in this context.
 * Arrays, lists and IEnumerable forms are listed on their own so that top-level collections can be
 * read and written directly.
 */
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;


using ZalvoTia.Net;
using ZalvoTia.Net.DorronorServer;
using ZalvoTia.Net.DorronorServer.Models;
using ZalvoTia.Net.PortalServer;
using ZalvoTia.Net.UpdateServer;
using ZalvoTia.Net.WorkstationBootServer.Models;
using ZalvoTia.Utilities;
using ZalvoTia.Utilities.Models;

namespace ZalvoTia.Serialization;

// The class must stay partial because the source generator supplies the rest of it. Two different
// types are both named Office, so each gets its own TypeInfoPropertyName, DorronorServerOffice and
// DorronorServerModelsOffice, to keep their generated properties apart. JsonElement is listed so
// that JSON with no fixed model can go through this same context.
[JsonSourceGenerationOptions(
    WriteIndented = true, 
    DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
    PropertyNameCaseInsensitive = true)]
[JsonSerializable(typeof(Error))]
[JsonSerializable(typeof(ErrorDescription))]
// Dorronor Server Models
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

[JsonSerializable(typeof(Bundle))]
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

[JsonSerializable(typeof(ZalvoTia.Net.DorronorServer.Models.Office), TypeInfoPropertyName = "DorronorServerModelsOffice")]
public partial class DorronorJsonContext : JsonSerializerContext;
