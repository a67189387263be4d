/*
 * Keeps one running instance per user and program. Attach takes a named mutex: the first instance
 * then listens on a named pipe and raises NewInstanceDetected, on a pool thread, for each later
 * launch. A later instance sends its command line over the pipe as JSON and exits.
 */
using System.IO.Pipes;
using System.Text.Json;

namespace ZalvoTia.Utilities;

public static class SingleInstance
{
    private static Mutex? _mutex;

    public static event EventHandler<NewInstanceEventArgs>? NewInstanceDetected;

    /// <summary>
    /// Name of the mutex and the pipe, from the program's name and the user, so two programs or two
    /// users never meet.
    /// </summary>
    private static string Name =>
        $"ZalvoTia.SingleInstance.{AppDomain.CurrentDomain.FriendlyName}.{Environment.UserName}";

    public static void Attach()
    {
        if (_mutex is not null)
        {
            return;
        }

        var mutex = new Mutex(true, Name, out bool createdNew);
        if (!createdNew)
        {
            mutex.Dispose();
            SendToFirstInstance(new SingleInstanceArguments
            {
                CommandLine = Environment.CommandLine,
                Args = Environment.GetCommandLineArgs(),
            });
            Environment.Exit(0);
        }

        _mutex = mutex;
        _ = Task.Run(ListenAsync);
    }

    private static void SendToFirstInstance(SingleInstanceArguments arguments)
    {
        using var client = new NamedPipeClientStream(".", Name, PipeDirection.Out);
        client.Connect(5000);
        JsonSerializer.Serialize(client, arguments, SingleInstanceJsonSerializerContext.Default.SingleInstanceArguments);
    }

    private static async Task ListenAsync()
    {
        while (true)
        {
            try
            {
                await using var server = new NamedPipeServerStream(Name, PipeDirection.In, 1,
                    PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
                await server.WaitForConnectionAsync().ConfigureAwait(false);
                var arguments = await JsonSerializer.DeserializeAsync(server,
                    SingleInstanceJsonSerializerContext.Default.SingleInstanceArguments).ConfigureAwait(false);
                if (arguments is not null)
                {
                    NewInstanceDetected?.Invoke(null, new NewInstanceEventArgs(arguments.CommandLine, arguments.Args));
                }
            }
            catch (Exception)
            {
                // A broken hand-off from one later instance must not stop listening for the next.
            }
        }
    }

    /// <summary>
    /// What a later instance hands to the first one.
    /// </summary>
    internal sealed class SingleInstanceArguments
    {
        public string CommandLine { get; set; } = string.Empty;

        public string[] Args { get; set; } = [];
    }
}
