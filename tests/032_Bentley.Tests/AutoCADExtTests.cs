using System;
using System.Collections;
using System.IO;
using System.Text;
using Bentley;
using Microsoft.Win32;
using Xunit;
using Action = Bentley.Action;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AutoCADExtTests
{
    public class AutoCADExtTests : IDisposable
    {
        private const string Root = "SOFTWARE\\Bentley\\OpenDocuments";
        private readonly string script = Path.GetTempPath() + "DMSWS.SCR";

        public AutoCADExtTests()
        {
            Environment.SetEnvironmentVariable("APPDATA", Path.Combine(Path.GetTempPath(), "acadext-" + Guid.NewGuid().ToString("N")));
            Registry.LocalMachine.DeleteSubKeyTree(Root, false);
            // The extension as an installer registers it.
            using (RegistryKey ext = Registry.LocalMachine.CreateSubKey(Root + "\\Extensions\\AutoCAD"))
            {
                ext.SetValue("AssemblyPath", typeof(AutoCADExt).Assembly.Location);
                ext.SetValue("ClassName", typeof(AutoCADExt).FullName);
                ext.SetValue("Priority", "0");
            }
            File.Delete(script);
        }

        public void Dispose()
        {
            Registry.LocalMachine.DeleteSubKeyTree(Root, false);
        }

        private static string Build(string group, string key, Action action, Hashtable env)
        {
            ApplicationSelectForm form = new ApplicationSelectForm(null, "http://127.0.0.1/Docs/a%20b.dwg", "", action, null, false);
            form.ApplStartInfo = new ApplicationStartInfo(key, key, "/bin/acad", "", group, 0, DisplayLevel.RECOMMENDED);
            return new ExtensionService().OnBuildCommandLine(form, "http://127.0.0.1/Docs/a%20b.dwg", "", action, new StringBuilder("-p x"), env).ToString();
        }

        [Fact]
        public void AutoCADGroup_RunsAScriptInsteadOfTheDocument()
        {
            Hashtable env = new Hashtable();

            string commandLine = Build("AutoCAD", "AutoCAD 2006", Action.Edit, env);

            Assert.Equal("-p x /B \"" + script + "\"", commandLine);
            Assert.Equal("(command \"._vbastmt\" \"\")\r\n_spGetFile full http://127.0.0.1/Docs/a b.dwg\r\n", File.ReadAllText(script, Encoding.Default).TrimEnd('\uFEFF'));
            Assert.Equal("1", env["BENTLEY_START_FROM_OPENDOC"]);
        }

        [Fact]
        public void AutoCAD2010_WritesAUnicodeScriptWithoutTheMacroLine()
        {
            Build("autocad", "AutoCAD 2010", Action.Reference, new Hashtable());

            byte[] bytes = File.ReadAllBytes(script);
            Assert.Equal(new byte[] { 0xFF, 0xFE }, new[] { bytes[0], bytes[1] });
            Assert.Equal("_spGetFile read-only http://127.0.0.1/Docs/a b.dwg" + Environment.NewLine, File.ReadAllText(script, Encoding.Unicode));
        }

        [Fact]
        public void OtherGroups_KeepTheirCommandLine()
        {
            string commandLine = Build("MicroStation", "MicroStation V8", Action.Edit, new Hashtable());

            Assert.Equal("-p x \"http://127.0.0.1/Docs/a%20b.dwg\"", commandLine);
            Assert.False(File.Exists(script));
        }
    }
}
