/*
 * Starts a process from given start info and discards the returned Process.
 */
using System;
using System.Diagnostics;

namespace ZalvoTia.Update;

public class ProcessLauncher : IProcessLauncher
{
    public void Start(ProcessStartInfo startInfo)
    {
        ArgumentNullException.ThrowIfNull(startInfo);
        Process.Start(startInfo);
    }
}
