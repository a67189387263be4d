namespace ZalvoTia.AdminChannel {
    /// <summary>
    /// Event delivered when a workstation logged out.
    /// </summary>
    /// <param name="SubscriptionId">The subscription id this event was delivered on.</param>
    /// <param name="Mac">MAC address of the workstation that logged out.</param>
    public record AdminPcLogoutEvent(string? SubscriptionId, string Mac) : AdminEvent(SubscriptionId) { }
}
