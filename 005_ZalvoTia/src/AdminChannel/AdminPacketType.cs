/*
 * Fixed message-type strings for the admin channel. They cover commands that restart the boot
 * server, start, stop or restart DHCP, reload image-service settings, recreate the image source,
 * restart the websocket, manage the RAM cache and read or set Pnp state, plus subscribe and
 * unsubscribe. They also name the events pushed to subscribers. Sender and receiver compare these
 * strings exactly, so editing a value breaks messaging with any peer still using the old text.
 */
namespace ZalvoTia.AdminChannel;

public static class AdminPacketType
{
    public const string DorronorBootRestart = "senetboot.admin.senetboot.restart";
    public const string DhcpStart = "senetboot.admin.dhcp.start";
    public const string DhcpStop = "senetboot.admin.dhcp.stop";
    public const string DhcpRestart = "senetboot.admin.dhcp.restart";
    public const string ImageServiceReloadSettings = "senetboot.admin.image_service.reload_settings";
    public const string ImageSourceRecreate = "senetboot.admin.image_source.recreate";
    public const string WebsocketRestart = "senetboot.admin.websocket.restart";
    public const string RamCacheInstall = "senetboot.admin.ram_cache.install";
    public const string RamCacheUninstall = "senetboot.admin.ram_cache.uninstall";
    public const string RamCacheEnable = "senetboot.admin.ram_cache.enable";
    public const string RamCacheDisable = "senetboot.admin.ram_cache.disable";
    public const string RamCacheGetInstallationState = "senetboot.admin.ram_cache.get_installation_state";
    public const string RamCacheGetStats = "senetboot.admin.ram_cache.get_stats";
    public const string RamCacheGetTotalRamSize = "senetboot.admin.ram_cache.get_total_ram_size";
    public const string PnpGetState = "senetboot.admin.pnp.get_state";
    public const string PnpSetState = "senetboot.admin.pnp.set_state";
    public const string Subscribe = "senetboot.admin.subscribe";
    public const string Unsubscribe = "senetboot.admin.unsubscribe";
    /// <summary>
    /// The nine event names from here through EventDisklessHardware line up, in the same order,
    /// with the AdminSubscriptionType members; EventServerStatus has no matching member.
    /// </summary>
    public const string EventDhcpState = "senetboot.admin.event.dhcp_state";
    public const string EventThirdPartyDhcp = "senetboot.admin.event.third_party_dhcp";
    public const string EventImageSourceState = "senetboot.admin.event.image_source_state";
    public const string EventWebsocketState = "senetboot.admin.event.websocket_state";
    public const string EventServerErrors = "senetboot.admin.event.server_errors";
    public const string EventWorkstationErrors = "senetboot.admin.event.workstation_errors";
    public const string EventWorkstationData = "senetboot.admin.event.workstation_data";
    public const string EventPcLogout = "senetboot.admin.event.pc_logout";
    public const string EventDisklessHardware = "senetboot.admin.event.diskless_hardware";
    public const string EventServerStatus = "senetboot.admin.event.server_status";
    /// <summary>
    /// Every Event* value above begins with this prefix, so a StartsWith test with it can separate
    /// events from commands; "senetboot.admin.event.pc_logout" matches, while
    /// "senetboot.admin.dhcp.start" does not.
    /// </summary>
    public const string EventPrefix = "senetboot.admin.event.";
    /// <summary>
    /// This is the only value without the "senetboot.admin." segment, so a prefix test on that
    /// segment will not match it.
    /// </summary>
    public const string JobResult = "senetboot.job_result";
}
