/*
 * Starts a process from given start info and releases the returned Process handle.
 */
using System;
using System.Diagnostics;

namespace ZalvoTia.Update;

public class ProcessLauncher : IProcessLauncher
{
    public void Start(ProcessStartInfo startInfo)
    {
        ArgumentNullException.ThrowIfNull(startInfo);
        Process.Start(startInfo)?.Dispose();
    }
}
