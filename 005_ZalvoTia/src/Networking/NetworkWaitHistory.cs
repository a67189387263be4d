namespace ZalvoTia.Networking;

/// <summary>
/// Tracks network connection history during wait operations to identify potentially unstable networks
/// </summary>
public class NetworkWaitHistory
{
    public bool HadNoNetwork { get; set; }
    public bool HadApipaNetwork { get; set; }
    public bool HadNetworkWithoutDns { get; set; }

    /// <summary>
    /// True when any of the three poor states was seen. It does not check that a usable network
    /// followed.
    /// </summary>
    public bool HadBadToGoodTransition => HadNoNetwork || HadApipaNetwork || HadNetworkWithoutDns;

    public override string ToString()
    {
        return $"NoNetwork={HadNoNetwork}, ApipaNetwork={HadApipaNetwork}, NetworkWithoutDns={HadNetworkWithoutDns}";
    }
}
