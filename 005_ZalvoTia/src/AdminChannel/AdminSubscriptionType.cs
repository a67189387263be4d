/*
 * Names the event streams that subscribe and unsubscribe requests can target.
 */
namespace ZalvoTia.AdminChannel;

public enum AdminSubscriptionType
{
    DhcpState,
    ThirdPartyDhcp,
    ImageSourceState,
    WebsocketState,
    ServerErrors,
    WorkstationErrors,
    WorkstationData,
    PcLogout,
    DisklessHardware,
}
