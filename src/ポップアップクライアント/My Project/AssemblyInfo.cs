using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("監視プログラム")]
[assembly: AssemblyDescription("ファイル・プロセス・ホストを監視し、ポップアップ・音・メールで通知します")]
[assembly: AssemblyProduct("監視プログラム")]
[assembly: ComVisible(false)]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("PopupClient.Tests")]
