using System.Collections.Generic;

namespace ZalvoTia.AdminChannel {
    /// <summary>
    /// Event carrying a snapshot of currently-connected workstations and their disk activity.
    /// </summary>
    /// <param name="SubscriptionId">The subscription id this event was delivered on.</param>
    /// <param name="Kind">How this snapshot relates to the previous one.</param>
    /// <param name="Sessions">The current snapshot of connected workstations.</param>
    public record AdminWorkstationDataEvent(string? SubscriptionId, WorkstationDataEventKind Kind, List<AdminWorkstationSession> Sessions) : AdminEvent(SubscriptionId) { }
}
