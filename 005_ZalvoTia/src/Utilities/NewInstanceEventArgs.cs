namespace ZalvoTia.Utilities;

public sealed class NewInstanceEventArgs : EventArgs
{
    private readonly string[] _commandLineArgs;

    internal NewInstanceEventArgs(string commandLine, string[] commandLineArgs)
    {
        CommandLine = commandLine;
        // Copied so later changes to the caller's array cannot alter the args this event carries.
        _commandLineArgs = new string[commandLineArgs.Length];
        Array.Copy(commandLineArgs, _commandLineArgs, _commandLineArgs.Length);
    }

    public string CommandLine { get; }

    /// <summary>
    /// Returns the command line args of the new instance, including the exe in args[0] for compatibility
    /// </summary>
    public string[] GetCommandLineArgs()
    {
        // Each call returns a fresh copy, so callers cannot modify the stored args.
        var copy = new string[_commandLineArgs.Length];
        Array.Copy(_commandLineArgs, copy, copy.Length);
        return copy;
    }

    /// <summary>
    /// GetCommandLineArgs(), but without the exe in args[0]
    /// </summary>
    public string[] Args
    {
        get
        {
            // Needs at least one element; a single-element array yields an empty Args.
            var copy = new string[_commandLineArgs.Length - 1];
            Array.Copy(_commandLineArgs, 1, copy, 0, copy.Length);
            return copy;
        }
    }
}
