using System.Runtime.CompilerServices;

// The tests reach the page reply handler (H5.VerifyWndJsCallBack), which is internal.
[assembly: InternalsVisibleTo("Voco.Tests")]
