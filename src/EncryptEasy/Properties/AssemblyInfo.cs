using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("EncryptEasy")]
[assembly: AssemblyProduct("EncryptEasy")]
[assembly: AssemblyCompany("EncryptEasy")]
[assembly: AssemblyCopyright("Copyright © EncryptEasy")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: Guid("6f1e2a3b-4c5d-4e6f-8a9b-0c1d2e3f4a5b")]
[assembly: ComVisible(false)]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]
