/*
 * Holds ClientEndpoint entries and runs an async action on each target in turn.
 */
namespace ZalvoTia.Net.Discovery.Model;

public class MultiClientEndpoint<T>
{
    private readonly List<ClientEndpoint<T>> _endpoints = new();

    public bool HasListeners
    {
        get
        {
            return _endpoints.Any();
        }
    }

    public bool Add(Advertisement adv, ClientEndpoint<T> target)
    {
        // Returns false without adding anything when an existing entry already holds adv's
        // SessionId.
        if (_endpoints.Any(e => e.Equals(adv)))
        {
            return false;
        }

        _endpoints.Add(target);
        return true;
    }

    public async Task InvokeAsync(Func<T, Task> action)
    {
        // Targets are awaited one after another in insertion order, and an exception from action
        // stops the remaining ones.
        foreach (var e in _endpoints)
        {
            await action.Invoke(e.Target).ConfigureAwait(false);
        }
    }
}
