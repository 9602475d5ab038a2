using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading.Tasks;
using Bentley.Geometry;
using Bentley.Internal.MicroStation;
using Bentley.MicroStation.Print;
using Bentley.Print;
using Xunit;

namespace Bentley.MicroStation.Print.Tests
{
    /// <summary>A set with the use-worker flag on is printed by a second launcher started with the worker keyin.</summary>
    public class WorkerTests
    {
        /// <summary>A set of the design's sheets (named through the expression evaluator) published into the folder.</summary>
        internal static IPrintSet Publish(string folder, bool useWorker, Action<IPrintSet, IPrintDefinition[]> more = null)
        {
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "site.dgn"), string.Empty);
            Environment.SetEnvironmentVariable("MS_DEF", folder + Path.DirectorySeparatorChar);
            HostSession.DefineConfigurationVariable("MS_DEF", folder + Path.DirectorySeparatorChar);
            HostSession.ProcessKeyin("rd=" + Path.Combine(folder, "site.dgn"));
            ModelReference.Active = new ModelReference("Site");
            new ModelReference("Sheet P").ModelType = DgnModelType.Sheet;
            new ModelReference("Sheet Q").ModelType = DgnModelType.Sheet;

            IPrintSet printSet = PrintSetFileTests.NewPrintSet(useWorker);
            IPrintStyle style = PrintManager.Singleton.CreatePrintStyle();
            ((CadPrintStyleSection)style.AddSection(PrintStyleSectionType.CadPrintSettings)).PrintDefsCreationFromModelMode = PrintDefsCreationFromModelMode.AllSheetModels;
            IPrintDefinition[] definitions = (IPrintDefinition[])printSet.GetType().GetMethod("CreatePrintDefinitions", new[] { typeof(FileSpec), typeof(IPrintStyle) }).Invoke(printSet, new object[] { new FileSpec("site.dgn"), style });
            foreach (IPrintDefinition definition in definitions)
                printSet.Items.Add(definition);
            List<string> messages = new List<string>();
            printSet.GetType().GetEvent("OnUserMessage").AddEventHandler(printSet, new UserMessageDelegate(m => messages.Add(m.Text + " " + m.Details)));
            if (null != more)
                more(printSet, definitions);
            PublishingParams publishing = new PublishingParams { OutputFolderspec = new FolderSpec(folder + Path.DirectorySeparatorChar), UseSeparateJobs = true, NumCopies = 1, AccountingData = new PrintSetAccountingData() };
            Assert.True((bool)printSet.GetType().GetMethod("Publish").Invoke(printSet, new object[] { publishing }), string.Join("\n", messages));
            return printSet;
        }

        // The worker prints the same files as the set printed in this process; it previews a definition too.
        [Fact]
        public void WorkerPrintsTheSameFiles()
        {
            string here = Path.Combine(Path.GetTempPath(), "pshere-" + Guid.NewGuid().ToString("N"));
            ClosePrintSet(Publish(here, false));
            string worker = Path.Combine(Path.GetTempPath(), "psworker-" + Guid.NewGuid().ToString("N"));
            IPrintSet printSet = Publish(worker, true);
            try
            {
                int graphics = 0;
                IPrintDefinition first = printSet.GetPrintDefinitionList(null, true).First();
                Assert.True((bool)printSet.GetType().GetMethod("Preview", new[] { typeof(PreviewGraphicsDelegate), typeof(IPrintDefinition), typeof(DPoint2d), typeof(DPoint2d), typeof(int), typeof(FileSpec) })
                    .Invoke(printSet, new object[] { new PreviewGraphicsDelegate(g => graphics += g.Length), first, new DPoint2d(1, 1), new DPoint2d(0, 0), 30, null }));
                Assert.True(graphics > 0);
            }
            finally
            {
                ClosePrintSet(printSet);
            }

            string[] expected = Directory.GetFiles(here, "*.ps").Select(Path.GetFileName).OrderBy(n => n).ToArray();
            Assert.Contains("site Sheet P.ps", expected);
            Assert.Contains("site Sheet Q.ps", expected);
            Assert.Equal(expected, Directory.GetFiles(worker, "*.ps").Select(Path.GetFileName).OrderBy(n => n).ToArray());
            // The worker's pages hold every value of this process's pages (source file, model, scale), and the stored
            // values the worker was sent besides.
            foreach (string name in expected)
                Assert.Subset(new HashSet<string>(File.ReadAllLines(Path.Combine(worker, name))), new HashSet<string>(File.ReadAllLines(Path.Combine(here, name))));
        }

        // Sets closed together (as the organizer's window closes its set) each end their worker and return: a worker
        // answers CloseWorker before it closes its service.
        [Fact]
        public void ClosedSetsEndTheirWorkers()
        {
            string design = Path.Combine(Path.GetTempPath(), "psclose-" + Guid.NewGuid().ToString("N"), "site.dgn");
            Directory.CreateDirectory(Path.GetDirectoryName(design));
            File.WriteAllText(design, string.Empty);
            IPrintSet[] printSets = Enumerable.Range(0, 4).Select(i => PrintSetFileTests.NewPrintSet(true)).ToArray();
            Process[] workers = printSets.Select(printSet =>
            {
                WorkerMicroStationProxy worker = (WorkerMicroStationProxy)printSet.GetType().GetProperty("WorkerMicroStationProxy").GetValue(printSet);
                Assert.True(worker.LoadDesignFile(new FileSpec(design)));
                return (Process)typeof(MicroStationEngine).GetProperty("MicroStationProcess", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(worker);
            }).ToArray();
            Assert.True(Task.WaitAll(printSets.Select(printSet => Task.Run(() => ClosePrintSet(printSet))).ToArray(), 60000), "a set's close did not return");
            Assert.All(workers, worker => Assert.True(worker.WaitForExit(10000)));
        }

        // The worker's SetPrinter reads the printer its client serializes (WorkerMicroStationProxy.SetPrinter); an array
        // of any other type is refused before an object of it is made.
        [Fact]
        public void WorkerReadsOnlyAPrinter()
        {
            MethodInfo setPrinter = typeof(PrintManager).Assembly.GetType("Bentley.MicroStation.Print.PrintWorkerService").GetMethod("MarshalledCallback_SetPrinter", BindingFlags.NonPublic | BindingFlags.Static);
            Func<object, bool> send = value =>
            {
                MemoryStream buffer = new MemoryStream();
                new BinaryFormatter().Serialize(buffer, value);
                MarshalledCallback callback = new MarshalledCallback(null, new object[] { buffer.ToArray() });
                setPrinter.Invoke(null, new object[] { callback });
                return callback.IsSuccess;
            };
            Assert.True(send(PrintSetFileTests.NewPrintSet(false).Printer));
            Assert.False(send(new NotAPrinter()));
            Assert.False(NotAPrinter.Made);
        }

        [Serializable]
        public class NotAPrinter
        {
            internal static bool Made;

            [OnDeserialized]
            private void OnDeserialized(StreamingContext context)
            {
                Made = true;
            }
        }

        internal static void ClosePrintSet(IPrintSet printSet)
        {
            printSet.GetType().GetMethod("Close").Invoke(printSet, null);
        }
    }
}
