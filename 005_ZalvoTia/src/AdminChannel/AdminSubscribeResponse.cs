/*
 * Empty reply acknowledging a subscribe request; it carries no fields.
 */
namespace ZalvoTia.AdminChannel;

public record AdminSubscribeResponse();
