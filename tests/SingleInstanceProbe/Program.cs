// Test helper: the first instance prints "ready", then the arguments of the next instance it is
// handed, and exits; a later instance hands its arguments over and exits inside Attach.
using ZalvoTia.Utilities;

var received = new TaskCompletionSource<string[]>();
SingleInstance.NewInstanceDetected += (_, e) => received.TrySetResult(e.Args);
SingleInstance.Attach();
Console.WriteLine("ready");
var args2 = await received.Task.WaitAsync(TimeSpan.FromSeconds(30));
Console.WriteLine("received " + string.Join(' ', args2));
