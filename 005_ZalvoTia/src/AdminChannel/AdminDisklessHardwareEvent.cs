using System.Collections.Generic;

namespace ZalvoTia.AdminChannel {
    /// <summary>
    /// Event delivered when the set of diskless workstations changes.
    /// </summary>
    /// <param name="SubscriptionId">The subscription id this event was delivered on.</param>
    /// <param name="Workstations">The current list of diskless workstations.</param>
    public record AdminDisklessHardwareEvent(string? SubscriptionId, List<AdminDisklessWorkstation> Workstations) : AdminEvent(SubscriptionId) { }
}
