/*
 * Remote-desktop connector modes; the converter attribute makes System.Text.Json read and write
 * snake_case names instead of integers, for example DorronorRustDesk as "dorronor_rustdesk".
 */
using System.Text.Json.Serialization;

namespace ZalvoTia.Utilities;

[JsonConverter(typeof(JsonStringEnumConverter<ConnectorWorkMode>))]
public enum ConnectorWorkMode
{
    [JsonStringEnumMemberName("fully_disabled")]
    FullyDisabled,
    [JsonStringEnumMemberName("dorronor_rustdesk")]
    DorronorRustDesk,
    [JsonStringEnumMemberName("third_party_rustdesk")]
    ThirdPartyRustDesk
}
