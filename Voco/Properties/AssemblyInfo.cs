using System.Reflection;
using System.Windows;

// The version the client reports (UA, feedback, metrics, updater source version).
[assembly: AssemblyVersion("5.7.0.0")]

// The default styles of Shared/UIComponent are in Themes/Generic.xaml of this assembly.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
