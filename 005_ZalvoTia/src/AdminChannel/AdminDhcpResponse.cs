namespace ZalvoTia.AdminChannel;

/// <summary>
/// Response to a DHCP server service restart request.
/// </summary>
public record AdminDhcpResponse();
