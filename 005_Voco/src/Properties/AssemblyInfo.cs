using System.Reflection;

// The version the client reports (UA, feedback, metrics, updater source version).
[assembly: AssemblyVersion("5.7.0.0")]
