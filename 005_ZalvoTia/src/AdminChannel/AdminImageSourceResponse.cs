namespace ZalvoTia.AdminChannel;

/// <summary>
/// Response to an image source update request.
/// </summary>
public record AdminImageSourceResponse();
