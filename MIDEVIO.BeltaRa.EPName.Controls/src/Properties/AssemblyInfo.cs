using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using MIDEVIO.BeltaRa.EPName.Controls;

[assembly: AssemblyTitle(SVNVersion.ProductName)]
[assembly: AssemblyProduct(SVNVersion.ProductName)]
[assembly: AssemblyVersion(SVNVersion.Version)]
[assembly: AssemblyFileVersion(SVNVersion.Version)]
[assembly: AssemblyInformationalVersion(SVNVersion.VersionName)]

// The default styles of CraftGroupBoxItem and CraftItemBoxItem are in Themes/Generic.xaml.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]

[assembly: InternalsVisibleTo("MIDEVIO.Tests")]
