using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceModel;
using Bentley.Internal.MicroStation;
using Bentley.MicroStation.Print;
using Bentley.Print;
using Xunit;

namespace Bentley.MicroStation.Print.Tests
{
    /// <summary>The print server: a launcher started with "printmanager printserver" takes jobs from WCF clients.</summary>
    public class PrintServerTests
    {
        // A client's PerformJob prints the job's set (through a worker, the set's default) into the server's folder; the
        // status file gets the progress of each definition ("index.count.name") and the result, the accounting file a
        // line per definition. A job whose printer file can't be read fails.
        [Fact]
        public void PerformJobPrintsTheJob()
        {
            string designs = Path.Combine(Path.GetTempPath(), "psserver-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(designs);
            File.WriteAllText(Path.Combine(designs, "site.dgn"), string.Empty);
            Environment.SetEnvironmentVariable("MS_DEF", designs + Path.DirectorySeparatorChar);
            HostSession.DefineConfigurationVariable("MS_DEF", designs + Path.DirectorySeparatorChar);
            HostSession.ProcessKeyin("rd=" + Path.Combine(designs, "site.dgn"));
            ModelReference.Active = new ModelReference("Site");
            new ModelReference("Sheet P").ModelType = DgnModelType.Sheet;
            new ModelReference("Sheet Q").ModelType = DgnModelType.Sheet;
            IPrintSet printSet = PrintSetFileTests.NewPrintSet(false);
            IPrintStyle style = PrintManager.Singleton.CreatePrintStyle();
            ((CadPrintStyleSection)style.AddSection(PrintStyleSectionType.CadPrintSettings)).PrintDefsCreationFromModelMode = PrintDefsCreationFromModelMode.AllSheetModels;
            foreach (IPrintDefinition definition in (IPrintDefinition[])printSet.GetType().GetMethod("CreatePrintDefinitions", new[] { typeof(FileSpec), typeof(IPrintStyle) }).Invoke(printSet, new object[] { new FileSpec("site.dgn"), style }))
                printSet.Items.Add(definition);
            // The session may hold more sheets than this test's two.
            int count = printSet.GetPrintDefinitionList(null, true).Count;
            string pset = Path.Combine(designs, "job.pset");
            Assert.True(printSet.WritePrintSetFile(new FileSpec(pset), false));

            System.Net.Sockets.TcpListener portFinder = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            portFinder.Start();
            string address = "net.tcp://localhost:" + ((System.Net.IPEndPoint)portFinder.LocalEndpoint).Port + "/MSPrintServer";
            portFinder.Stop();
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Host.exe") + "\" -n -k \"printmanager printserver\"") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardInput = true };
            start.EnvironmentVariables["PrintServerServiceAddress"] = address;
            // The server prints into its temporary folder: this test's own.
            start.EnvironmentVariables["TMPDIR"] = designs;
            using (Process server = Process.Start(start))
            {
                server.OutputDataReceived += (s, e) => { };
                server.BeginOutputReadLine();
                try
                {
                    ChannelFactory<IPrintServerContract> factory = new ChannelFactory<IPrintServerContract>(new NetTcpBinding(), address);
                    IPrintServerContract client = null;
                    // The server is ready once its address takes connections.
                    for (DateTime end = DateTime.Now.AddSeconds(60); null == client && DateTime.Now < end; System.Threading.Thread.Sleep(200))
                        try { new System.Net.Sockets.TcpClient("localhost", new Uri(address).Port).Close(); client = factory.CreateChannel(); }
                        catch (System.Net.Sockets.SocketException) { }
                    Assert.NotNull(client);

                    string status = Path.Combine(designs, "job.status"), accounting = Path.Combine(designs, "job.acct");
                    string outputP = Path.Combine(designs, "site Sheet P.ps"), outputQ = Path.Combine(designs, "site Sheet Q.ps");
                    PrintServerJobDefinition job = new PrintServerJobDefinition { Print = true, JobName = "Job 1", PsetFile = pset, Printer = Path.Combine(PrintSetFileTests.Directory, "pdf.pltcfg"), PrintAsSet = false, NumCopies = 1 };
                    Assert.True(client.PerformJob(job, status, accounting, null));
                    ((IClientChannel)client).Close();

                    Assert.True(File.Exists(outputP) && File.Exists(outputQ));
                    string[] lines = File.ReadAllLines(status);
                    Assert.Contains(lines, l => l.StartsWith("Progress|<STATUS>|") && l.EndsWith("." + count + ".site Sheet P|site Sheet P"));
                    Assert.Contains(lines, l => l.StartsWith("Progress|<STATUS>|") && l.EndsWith("." + count + ".site Sheet Q|site Sheet Q"));
                    Assert.Equal("Information|<COMPLETE>|Job 1|Success", lines.Last());
                    Assert.Contains("Job 1\t\tpdf.pltcfg\tsite Sheet P\tsite.dgn", File.ReadAllText(accounting));

                    // A job whose printer file can't be read fails, as a missing print set does, and prints nothing.
                    File.Delete(outputP);
                    client = factory.CreateChannel();
                    Assert.False(client.PerformJob(new PrintServerJobDefinition { Print = true, JobName = "Job 2", PsetFile = pset, Printer = Path.Combine(designs, "nosuch.pltcfg"), NumCopies = 1 }, status, accounting, null));
                    Assert.EndsWith("|<COMPLETE>|Job 2|Failure", File.ReadAllLines(status).Last());
                    Assert.False(File.Exists(outputP));
                }
                finally
                {
                    server.Kill();
                }
            }
        }
    }
}
