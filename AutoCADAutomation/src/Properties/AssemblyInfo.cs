using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("SSMPropEditor")]
[assembly: AssemblyDescription("Sheet set property editor")]
[assembly: AssemblyProduct("SSMPropEditor")]
[assembly: ComVisible(false)]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
[assembly: InternalsVisibleTo("AutoCADAutomation.Tests")]
