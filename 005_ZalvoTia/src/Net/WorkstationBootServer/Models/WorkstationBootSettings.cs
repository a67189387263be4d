/*
 * Data shapes for the payload returned by the workstation-boot settings request. The top-level
 * object carries image locations, manifests, NIC addresses, limits and the connector mode, and it
 * nests the DHCP pool settings. Property names map to the server's snake_case JSON fields, and
 * fields the server omits stay null.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using ZalvoTia.Utilities;

namespace ZalvoTia.Net.WorkstationBootServer.Models;

public sealed class WorkstationBootSettings
{
    [JsonPropertyName("dhcp_settings")]
    public WorkstationBootDhcpSettings DhcpSettings { get; set; }

    /// <summary>
    /// Kept exactly as the server sends them, as strings with no parsing.
    /// </summary>
    [JsonPropertyName("nic_addresses")]
    public IReadOnlyList<string> NicAddresses { get; set; }

    [JsonPropertyName("wim_folder")]
    public string WimFolder { get; set; }

    [JsonPropertyName("install_images_location")]
    public string InstallImagesLocation { get; set; }

    /// <summary>
    /// Numeric fields are nullable, so an absent value stays null instead of reading as zero.
    /// </summary>
    [JsonPropertyName("default_new_image_size")]
    public int? DefaultNewImageSize { get; set; }

    [JsonPropertyName("type")]
    public string Type { get; set; }

    [JsonPropertyName("office_api_key")]
    public string OfficeApiKey { get; set; }

    [JsonPropertyName("max_snapshots_number")]
    public int? MaxSnapshotsNumber { get; set; }

    [JsonPropertyName("desktop_manifest")]
    public string DesktopManifest { get; set; }

    [JsonPropertyName("senetboot_manifest")]
    public string SenetbootManifest { get; set; }

    [JsonPropertyName("connector_work_mode")]
    public ConnectorWorkMode? ConnectorWorkMode { get; set; }
}

public sealed class WorkstationBootDhcpSettings
{
    [JsonPropertyName("dhcp_mode")]
    public string DhcpMode { get; set; }

    [JsonPropertyName("binding_address")]
    public string BindingAddress { get; set; }

    [JsonPropertyName("pool_start")]
    public string PoolStart { get; set; }

    [JsonPropertyName("pool_size")]
    public int? PoolSize { get; set; }

    [JsonPropertyName("pool_mask")]
    public string PoolMask { get; set; }

    [JsonPropertyName("default_gateway")]
    public string DefaultGateway { get; set; }

    [JsonPropertyName("domain_name")]
    public string DomainName { get; set; }

    [JsonPropertyName("lease_time")]
    public int? LeaseTime { get; set; }

    /// <summary>
    /// DNS servers as strings in server order; none of the addresses in this class are parsed or
    /// checked.
    /// </summary>
    [JsonPropertyName("dns")]
    public IReadOnlyList<string> Dns { get; set; }
}
