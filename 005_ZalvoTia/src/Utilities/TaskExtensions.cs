/*
 * Runs a task without awaiting it while still observing its exception, so a fault is never left
 * unobserved.
 */
namespace ZalvoTia.Extensions;

public static class TaskExtensions
{
    public static void Forget(this Task task)
    {
        task.ContinueWith(static t => _ = t.Exception, CancellationToken.None,
            TaskContinuationOptions.OnlyOnFaulted | TaskContinuationOptions.ExecuteSynchronously, TaskScheduler.Default);
    }
}
