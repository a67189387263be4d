/*
 * Office and workstation identity that telemetry tags its data with, bound from the
 * "DorronorConfig" section that AddDorronorConfiguration fills.
 */
namespace ZalvoTia.Configuration;

public class DorronorConfigOptions
{
    public string? OrganizationName { get; set; }

    public string? OfficeName { get; set; }

    public int OfficeId { get; set; }

    public int WorkstationNum { get; set; }

    public string? DorronorUid { get; set; }

    public string[] IpAddresses { get; set; } = [];

    public string[] MacAddresses { get; set; } = [];
}
