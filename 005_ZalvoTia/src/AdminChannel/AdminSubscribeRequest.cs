/*
 * Requests one event stream from a server, tagged by SubscriptionId.
 */
namespace ZalvoTia.AdminChannel;

public record AdminSubscribeRequest(string ServerId, string SubscriptionId, AdminSubscriptionType SubscriptionType);
