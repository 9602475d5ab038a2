using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Bentley.Internal.MicroStation;
using Bentley.MicroStation.Print;
using Bentley.Print;
using Xunit;

namespace Bentley.MicroStation.Print.Tests
{
    /// <summary>A set with the use-worker flag on is printed by a second launcher started with the worker keyin.</summary>
    public class WorkerTests
    {
        [Fact]
        public void WorkerPrintsTheSameFiles()
        {
            string designs = Path.Combine(Path.GetTempPath(), "psworker-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(designs);
            File.WriteAllText(Path.Combine(designs, "site.dgn"), string.Empty);
            Environment.SetEnvironmentVariable("MS_DEF", designs + Path.DirectorySeparatorChar);
            HostSession.DefineConfigurationVariable("MS_DEF", designs + Path.DirectorySeparatorChar);
            ModelReference.Active = new ModelReference("Site");
            new ModelReference("Sheet P").ModelType = DgnModelType.Sheet;

            IPrintSet printSet = PrintSetFileTests.NewPrintSet(true);
            IPrintStyle style = PrintManager.Singleton.CreatePrintStyle();
            ((CadPrintStyleSection)style.AddSection(PrintStyleSectionType.CadPrintSettings)).PrintDefsCreationFromModelMode = PrintDefsCreationFromModelMode.AllSheetModels;
            IPrintDefinition[] definitions = (IPrintDefinition[])printSet.GetType().GetMethod("CreatePrintDefinitions", new[] { typeof(FileSpec), typeof(IPrintStyle) }).Invoke(printSet, new object[] { new FileSpec("site.dgn"), style });
            foreach (IPrintDefinition definition in definitions)
                printSet.Items.Add(definition);
            List<string> messages = new List<string>();
            printSet.GetType().GetEvent("OnUserMessage").AddEventHandler(printSet, new UserMessageDelegate(m => messages.Add(m.Text + " " + m.Details)));

            PublishingParams publishing = new PublishingParams { PrintDefinitions = definitions.ToDictionary(d => d, d => (FileSpec)null), OutputFolderspec = new FolderSpec(designs + Path.DirectorySeparatorChar), Printer = printSet.Printer, UseSeparateJobs = true, NumCopies = 1, AccountingData = new PrintSetAccountingData() };
            Console.WriteLine("DEBUG start " + DateTime.Now);
            try
            {
                Assert.True((bool)printSet.GetType().GetMethod("Publish").Invoke(printSet, new object[] { publishing }), string.Join("\n", messages));
            }
            finally
            {
                Console.WriteLine("DEBUG published " + DateTime.Now);
                printSet.GetType().GetMethod("Close").Invoke(printSet, null);
            }
            Console.WriteLine("DEBUG " + string.Join("|", messages) + " FILES " + string.Join(",", Directory.GetFiles(designs)) + " " + DateTime.Now);
            Assert.NotEmpty(Directory.GetFiles(designs, "*.ps"));
        }
    }
}
