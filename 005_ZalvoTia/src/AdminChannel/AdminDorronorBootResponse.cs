namespace ZalvoTia.AdminChannel;

/// <summary>
/// Response to a Dorronor session boot request.
/// </summary>
public record AdminDorronorBootResponse();
