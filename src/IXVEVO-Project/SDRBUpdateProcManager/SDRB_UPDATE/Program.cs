/*
 * Waits for the process named by _psdrExecutableName to close, then starts the executable given as
 * the first argument, passing the second as its argument string, and exits. With no arguments
 * nothing happens, and any exception ends the program silently.
 */
namespace PSDrAutoUpdateProcessManager
{
    using System;
    using System.Diagnostics;
    using System.Threading;

    internal class Program
    {
        private const string _psdrExecutableName = "HPDiagnosticCoreUI";

        private static void Main(string[] args)
        {
            try
            {
                var argsSize = args.Length;
                if (argsSize > 0)
                {
                    // Only the first matching process is watched, so other instances with the same
                    // name may still be running.
                    var processesByName = Process.GetProcessesByName(_psdrExecutableName);
                    if (processesByName.Length > 0)
                    {
                        var process = processesByName[0];
                        // Polls once per second with no timeout.
                        while (!process.HasExited)
                        {
                            Thread.Sleep(1000);
                        }
                    }

                    var exename = string.Empty;
                    var arg = string.Empty;
                    if (argsSize >= 1)
                    {
                        exename = args[0];
                    }

                    if (argsSize >= 2)
                    {
                        // Arguments after the second are ignored.
                        arg = args[1];
                    }

                    var autoUpdateInstaller = new Process
                    {
                        StartInfo =
                        {
                            FileName = exename,
                            Arguments = arg,
                        }
                    };
                    autoUpdateInstaller.Start();
                    // Exits with code 0 right after starting, without waiting for the launched
                    // process.
                    Environment.Exit(0);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
