/*
 * Pairs an advertisement with a target of type T; Equals compares advertisements by SessionId
 * alone and ignores every other field.
 */
namespace ZalvoTia.Net.Discovery.Model;

public class ClientEndpoint<T>
{
    public Advertisement Advertisement { get; }

    public T Target { get; }

    public ClientEndpoint()
    {

    }

    public ClientEndpoint(Advertisement adv, T target)
    {
        this.Advertisement = adv;
        this.Target = target;
    }

    public bool Equals(Advertisement other)
    {
        return this.Advertisement.SessionId == other.SessionId;
    }
}
