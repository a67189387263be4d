namespace ZalvoTia.AdminChannel;

/// <summary>
/// Request to boot a Dorronor session on a diskless workstation.
/// </summary>
/// <param name="ServerId">The name of the Dorronor server to connect to.</param>
public record AdminDorronorBootRequest(string ServerId);
