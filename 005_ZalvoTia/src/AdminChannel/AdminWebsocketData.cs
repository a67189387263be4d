/*
 * Immutable records with value equality; requests name their target by ServerId, while responses
 * carry no server field, so matching a reply to its request falls outside these types.
 */
namespace ZalvoTia.AdminChannel;


public record AdminWebsocketRequest(string ServerId);
public record AdminWebsocketResponse;
public record AdminPnpGetStateRequest(string ServerId);
public record AdminRamCacheEnableRequest(string ServerId,string DiskLetter , int CacheSizeMb);
public record AdminRamCacheDisableRequest(string ServerId,string DiskLetter);
public record AdminRamCacheOpResponse(string Result);
/// <summary>
/// DiskLetter may be omitted and then stays null.
/// </summary>
public record AdminRamCacheQueryRequest(string ServerId , string? DiskLetter = null);
public record AdminRamCacheInstallationStateResponse(string Result, bool IsInstalled);

/// <summary>
/// Sizes are int megabytes; read counters are ulong.
/// </summary>
public record AdminRamCacheStatsResponse(string Result , int CacheSizeMb , int UsedCacheMb, ulong CacheRead, ulong DiskRead , ulong RecentRead);
public record AdminRamCacheTotalRamSizeResponse(long TotalRamSize);
