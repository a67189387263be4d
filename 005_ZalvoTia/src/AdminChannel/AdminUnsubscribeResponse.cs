/*
 * Empty acknowledgement of an unsubscribe request; no data is returned.
 */
namespace ZalvoTia.AdminChannel;

public record AdminUnsubscribeResponse();
