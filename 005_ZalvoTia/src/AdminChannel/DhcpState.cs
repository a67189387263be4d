/*
 * DhcpState values; default(DhcpState) is NotAvailable, since it is declared first.
 */
namespace ZalvoTia.AdminChannel;

public enum DhcpState
{
    NotAvailable,
    Off,
    Starting,
    Started
}
