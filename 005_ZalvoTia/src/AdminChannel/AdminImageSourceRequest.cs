namespace ZalvoTia.AdminChannel;

/// <summary>
/// Request to update the image source resources.
/// </summary>
/// <param name="ServerId">The name of the Dorronor server contacted.</param>
public record AdminImageSourceRequest(string ServerId);
