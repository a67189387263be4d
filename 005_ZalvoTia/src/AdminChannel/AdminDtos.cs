/*
 * Defines positional records for admin events, each passing its subscription id to the shared
 * AdminEvent base so any event can be handled by subscription.
 */
using System.Text.Json.Serialization;

namespace ZalvoTia.AdminChannel;

public record AdminEvent(string SubscriptionId);

public record AdminDhcpStateEvent(string SubscriptionId, DhcpState State) 
    : AdminEvent(SubscriptionId);

public record AdminThirdPartyDhcpEvent(string SubscriptionId, bool Exists) 
    : AdminEvent(SubscriptionId);

public record AdminImageSourceStateEvent(string SubscriptionId, bool IsRunning) 
    : AdminEvent(SubscriptionId);

public record AdminWebsocketStateEvent(string SubscriptionId, WebsocketState State, string Endpoint) 
    : AdminEvent(SubscriptionId);

/// <summary>
/// Record equality compares Errors by list reference, so two events with equal error contents are
/// unequal unless they share the same list.
/// </summary>
public record AdminServerErrorEvent(string SubscriptionId, List<AdminError> Errors) 
    : AdminEvent(SubscriptionId);

public record AdminWorkstationErrorEvent(string SubscriptionId, string WorkstationId, List<AdminError> Errors) 
    : AdminEvent(SubscriptionId);
