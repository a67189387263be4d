namespace ZalvoTia.AdminChannel;

/// <summary>
/// Request to restart the Image server service.
/// </summary>
/// <param name="ServerId">The name of the Dorronor server contacted.</param>
public record AdminImageServiceRequest(string ServerId);
