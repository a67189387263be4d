namespace ZalvoTia.AdminChannel;

/// <summary>
/// Response to an Image server service restart request.
/// </summary>
public record AdminImageServiceResponse();
