/*
 * Reports the Pnp state as a single flag, IsEnabled.
 */
namespace ZalvoTia.AdminChannel;

public record AdminPnpStateResponse(bool IsEnabled);
