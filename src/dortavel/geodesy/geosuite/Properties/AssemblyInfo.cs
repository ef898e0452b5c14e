using System.Reflection;
using System.Runtime.CompilerServices;

// The build number counts the days since 2000-01-01 (Program.GetBuildVersion, GetBuildDate): "*" lets the
// compiler set it at each build.
[assembly: AssemblyTitle("GeoSuite")]
[assembly: AssemblyProduct("GeoSuite")]
[assembly: AssemblyVersion("1.0.*")]
[assembly: InternalsVisibleTo("GeoSuite.Tests")]
[assembly: InternalsVisibleTo("LnausWindow")]
