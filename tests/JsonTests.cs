/*
 * Checks DorronorJson in both directions. On reading, it covers snake_case server JSON in any
 * letter case, enum strings, nested objects and absent fields; on writing, it covers request
 * bodies that leave out null properties. A type the serializer has no entry for is expected to
 * throw instead of being handled.
 */
using System.Text.Json.Nodes;
using ZalvoTia.Net;
using ZalvoTia.Net.DorronorServer;
using ZalvoTia.Net.WorkstationBootServer.Models;
using ZalvoTia.Serialization;
using ZalvoTia.Utilities;
using Xunit;
using ModelsOffice = ZalvoTia.Net.DorronorServer.Models.Office;

namespace MideRel.Tests;

public class JsonTests
{
    [Fact]
    public void ReadsServerResponsesCaseInsensitively()
    {
        // OFFICE_NAME in capitals still binds, so name matching ignores case.
        var office = DorronorJson.Deserialize<ModelsOffice>("{\"office_id\":5,\"OFFICE_NAME\":\"Main\"}");
        Assert.Equal(5, office.OfficeId);
        Assert.Equal("Main", office.OfficeName);

        var settings = DorronorJson.Deserialize<WorkstationBootSettings>(
            "{\"connector_work_mode\":\"dorronor_rustdesk\",\"nic_addresses\":[\"a\",\"b\"],\"dhcp_settings\":{\"dns\":[\"1.1.1.1\"],\"pool_size\":20}}");
        Assert.Equal(ConnectorWorkMode.DorronorRustDesk, settings.ConnectorWorkMode);
        Assert.Equal(["a", "b"], settings.NicAddresses);
        Assert.Equal(20, settings.DhcpSettings.PoolSize);
        // The field is absent from the JSON, so the property is nullable and stays null.
        Assert.Null(settings.MaxSnapshotsNumber);
    }

    [Fact]
    public void ReadsServerErrorsAndInitOnlyModels()
    {
        var error = DorronorJson.Deserialize<Error>("{\"code\":1,\"detail\":\"Invalid token.\"}");
        Assert.Equal(ErrorCode.InvalidTokenError, error.Code);
        Assert.Equal("Invalid token.", error.ErrorMessage);
        // With no code in the JSON the value is its default, which must differ from
        // InvalidTokenError.
        Assert.NotEqual(ErrorCode.InvalidTokenError, DorronorJson.Deserialize<Error>("{\"detail\":\"x\"}").Code);

        Assert.Equal("v2.4.1", DorronorJson.Deserialize<AppInfo>("{\"app\":\"a\",\"version\":\"v2.4.1\"}").Version);
        Assert.Equal("magnet:1", DorronorJson.Deserialize<Build>("{\"magnet_uri\":\"magnet:1\"}").MagnetUrl);
        Assert.Equal("EUR", DorronorJson.Deserialize<OrganizationInfo>("{\"currency\":\"EUR\"}").Currency);
        Assert.Equal("admin", DorronorJson.Deserialize<ZalvoTia.Net.DorronorServer.Models.RegFile>("{\"dic_os_user_name\":\"admin\"}").Username);
    }

    [Fact]
    public void WritesRequestBodiesWithoutNulls()
    {
        // Reparsing strips whitespace, so the comparison holds however the serializer indents.
        static string Compact(string json) => JsonNode.Parse(json)!.ToJsonString();
        Assert.Equal("{\"login\":\"admin\",\"password\":\"secret\"}", Compact(DorronorJson.Serialize(new AuthRequest("admin", "secret"))));
        // The null password is left out rather than written as null.
        Assert.Equal("{\"login\":\"admin\"}", Compact(DorronorJson.Serialize(new AuthRequest("admin", null))));
        Assert.Equal("{\"pages_printed\":3}", Compact(DorronorJson.Serialize(new JobMeta(3))));
    }

    [Fact]
    public void UnlistedTypeIsNotSupported()
    {
        Assert.Throws<NotSupportedException>(() => DorronorJson.Serialize(new Uri("http://127.0.0.1/")));
    }
}
