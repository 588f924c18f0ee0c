using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("QuanoVia")]
[assembly: AssemblyDescription("Manoeuvres, pilots and venue of a radio-controlled helicopter competition")]
[assembly: AssemblyProduct("QuanoVia")]
[assembly: ComVisible(false)]
[assembly: Guid("5cdd1ea4-62d8-431e-aae8-b32196adbf89")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
[assembly: NeutralResourcesLanguage("en-US")]
