using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Bentley;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OpenDocumentsTests
{
    /// <summary>A document-library site on loopback answering the two FrontPage RPC calls (or 401).</summary>
    public sealed class RpcServer : IDisposable
    {
        private HttpListener listener;
        public readonly string Root;
        public bool Unauthorized;
        public bool NoWeb;
        public string Title = "Bridge";
        public int Requests;

        public RpcServer()
        {
            // A port still held from an earlier run is passed over for another.
            for (Random random = new Random(); listener == null; )
            {
                Root = "http://127.0.0.1:" + random.Next(20000, 40000) + "/";
                listener = new HttpListener();
                listener.Prefixes.Add(Root);
                try { listener.Start(); }
                catch (Exception) { listener.Close(); listener = null; }
            }
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); } catch { return; }
                Interlocked.Increment(ref Requests);
                string path = context.Request.Url.AbsolutePath;
                string body = "";
                if (Unauthorized)
                    context.Response.StatusCode = 401;
                else if (NoWeb)
                    body = "";
                else if (path.EndsWith("/_vti_rpc"))
                    body = "<html><head><title>vermeer RPC packet</title></head><body><p>method=url to web url:6.0.2.5523<p>webUrl=/sites/proj<p>fileUrl=Docs/plan.dgn</body></html>";
                else if (path == "/sites/proj/_vti_bin/_vti_aut/author.dll")
                    body = "<html><body><p>method=getDocsMetaInfo:6.0.2.5523<p>document_list=<ul><ul><li>document_name=Docs/plan.dgn<li>meta_info=<ul><li>Title<li>SW|" + Title + "<li>vti_author<li>SW|someone</ul></ul></ul></body></html>";
                else
                    context.Response.StatusCode = 404;
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }

    public class OpenDocumentsTests : IDisposable
    {
        private const string Root = "SOFTWARE\\Bentley\\OpenDocuments";
        private readonly string dir = Path.Combine(Path.GetTempPath(), "opendoc-" + Guid.NewGuid().ToString("N"));

        public OpenDocumentsTests()
        {
            Directory.CreateDirectory(dir);
            Environment.SetEnvironmentVariable("APPDATA", dir);
            Registry.LocalMachine.DeleteSubKeyTree(Root, false);
        }

        public void Dispose()
        {
            Registry.LocalMachine.DeleteSubKeyTree(Root, false);
        }

        private string RegisterRecorder()
        {
            string script = Path.Combine(dir, "recorder.sh");
            File.WriteAllText(script, "#!/bin/sh\nprintf '%s|' \"$@\" > '" + dir + "/args'\n");
            System.Diagnostics.Process.Start("chmod", "+x " + script).WaitForExit();
            using (RegistryKey app = Registry.LocalMachine.CreateSubKey(Root + "\\Applications\\Recorder"))
            {
                app.SetValue("DisplayName", "Recorder");
                app.SetValue("Files", "dgn,dwg");
                app.SetValue("ExecutablePath", script);
                app.SetValue("EditCommandLine", "-t \"[SP:Title]\" -x \"[SP:Missing]\"");
            }
            return Path.Combine(dir, "args");
        }

        private static T WaitFor<T>(Func<T> probe, int seconds = 20) where T : class
        {
            for (int i = 0; i < seconds * 10; i++)
            {
                T value = probe();
                if (value != null)
                    return value;
                Thread.Sleep(100);
            }
            return null;
        }

        [Fact]
        public void EditDocument2_StartsTheRegisteredProgramWithColumnValuesOfTheDocument()
        {
            using (RpcServer server = new RpcServer())
            {
                string args = RegisterRecorder();
                string location = server.Root + "sites/proj/Docs/plan.dgn";

                Assert.True(new OpenDocuments().EditDocument2("", location, ""));

                string recorded = WaitFor(() => File.Exists(args) ? File.ReadAllText(args) : null);
                // The empty -x "[SP:Missing]" switch is dropped.
                Assert.Equal("-t|Bridge|" + location + "|", recorded);
            }
        }

        // A column value with a quote in it (as the server sends it, HTML-encoded) reaches the program as the one argument
        // its quotes in the command line make.
        [Fact]
        public void EditDocument2_PassesAColumnValueWithAQuoteAsOneArgument()
        {
            using (RpcServer server = new RpcServer { Title = "12&quot; Pipe" })
            {
                string args = RegisterRecorder();
                string location = server.Root + "sites/proj/Docs/plan.dgn";

                Assert.True(new OpenDocuments().EditDocument2("", location, ""));

                Assert.Equal("-t|12\" Pipe|" + location + "|", WaitFor(() => File.Exists(args) ? File.ReadAllText(args) : null));
            }
        }

        [Fact]
        public void EditDocument2_ForADocumentInNoWebAsksTheServerOnce()
        {
            using (RpcServer server = new RpcServer { NoWeb = true })
            {
                RegisterRecorder();
                Assert.True(new OpenDocuments().EditDocument2("", server.Root + "sites/proj/Docs/plan.dgn", ""));

                WaitFor(() => server.Requests > 0 ? "asked" : null);
                Thread.Sleep(1000);
                Assert.Equal(1, server.Requests);
            }
        }

        [Fact]
        public void EditDocument2_OnUnauthorizedAsksForALogin()
        {
            using (RpcServer server = new RpcServer { Unauthorized = true })
            {
                RegisterRecorder();
                new OpenDocuments().EditDocument2("", server.Root + "sites/proj/Docs/plan.dgn", "");

                Form login = WaitFor(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is SPLoginDialog));
                Assert.NotNull(login);
                login.Invoke(new MethodInvoker(() => { login.DialogResult = DialogResult.Cancel; login.Close(); }));
                Assert.NotNull(WaitFor(() => login.Visible ? null : "closed"));
            }
        }

        [Fact]
        public void RetrieveSettings_FirstEntryForTheDocumentWins()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(SettingFileService.FilePath));
            File.WriteAllText(SettingFileService.FilePath,
                "<OpenDocumentsConfig><Documents>" +
                "<Document docLocation=\"http://h/a.dgn\" applicationKey=\"First\" executablePath=\"/bin/first\" priority=\"x\" />" +
                "<Document docLocation=\"http://h/a.dgn\" applicationKey=\"Second\" executablePath=\"/bin/second\" />" +
                "</Documents></OpenDocumentsConfig>");
            SettingFileService service = new SettingFileService();

            ApplicationStartInfo info = service.RetrieveSettings("http://h/a.dgn", SettingFileService.FilePath);

            Assert.Equal("First", info.ApplicationKey);
            Assert.Equal("/bin/first", info.ExecutablePath);
            Assert.Equal(9999, info.Priority);
            Assert.Null(service.RetrieveSettings("http://h/other.dgn", SettingFileService.FilePath));
        }

        [Fact]
        public void GetCustomAppsInfo_AProductWithoutAnAttributeTakesNoneFromTheOneBefore()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(SettingFileService.FilePath));
            File.WriteAllText(SettingFileService.FilePath,
                "<OpenDocumentsConfig><Products>" +
                "<Product displayName=\"Viewer\" executablePath=\"/bin/viewer\" />" +
                "<Product displayName=\"Notes\" />" +
                "</Products></OpenDocumentsConfig>");

            var apps = new SettingFileService().GetCustomAppsInfo(Bentley.Action.Edit);

            Assert.Equal(new[] { "/bin/viewer", "" }, apps.Select(a => a.ExecutablePath));
        }
    }
}
