/*
 * Sets the named server's Pnp state to IsEnabled.
 */
namespace ZalvoTia.AdminChannel;

public record AdminPnpSetStateRequest(string ServerId, bool IsEnabled);
