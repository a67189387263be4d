namespace ZalvoTia.AdminChannel;

/// <summary>
/// Request to restart the DHCP server service.
/// </summary>
/// <param name="ServerId">The name of the Dorronor server contacted.</param>
public record AdminDhcpRequest(string ServerId);
