/*
 * Endpoint and token that the options constructor of ApiClient copies once.
 */
namespace ZalvoTia.Net.DorronorServer;

public interface IApiClientOptions
{
    Uri Endpoint { get; }

    string Token { get; }
}
