/*
 * Same fields as subscribe, used to stop that server's event stream.
 */
namespace ZalvoTia.AdminChannel;

public record AdminUnsubscribeRequest(string ServerId, string SubscriptionId, AdminSubscriptionType SubscriptionType);
