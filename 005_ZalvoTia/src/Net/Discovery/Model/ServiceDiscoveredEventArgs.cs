/*
 * Event data for one matched advertisement, with the announcing provider's service name and
 * session id that ServiceDiscovery copies from the enclosing Announcement.
 */
namespace ZalvoTia.Net.Discovery.Model;

public class ServiceDiscoveredEventArgs : EventArgs
{
    public string ServiceProviderSessionId { get; }

    public string ServiceProviderName { get; }

    public Advertisement Advertisement { get; }

    public ServiceDiscoveredEventArgs(Advertisement adv, string serviceProviderName, string serviceProviderSessionId)
    {
        this.Advertisement = adv;
        this.ServiceProviderName = serviceProviderName;
        this.ServiceProviderSessionId = serviceProviderSessionId;
    }
}
