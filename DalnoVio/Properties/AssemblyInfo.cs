using System.Runtime.CompilerServices;

// The tests watch a process through the host's own HostProcessMonitor.
[assembly: InternalsVisibleTo("Voco.Tests")]
