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
    /// <summary>Publishing a set as the organizer's Print does: one output file per definition, status per definition.</summary>
    public class PublishTests
    {
        // Each sheet's definition is printed through the print engine into the output folder, its name reported.
        [Fact]
        public void PublishPrintsEachDefinitionIntoOutputFolder()
        {
            string designs = Path.Combine(Path.GetTempPath(), "pspub-" + Guid.NewGuid().ToString("N"));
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
            IPrintDefinition[] definitions = (IPrintDefinition[])printSet.GetType().GetMethod("CreatePrintDefinitions", new[] { typeof(FileSpec), typeof(IPrintStyle) }).Invoke(printSet, new object[] { new FileSpec("site.dgn"), style });
            foreach (IPrintDefinition definition in definitions)
                printSet.Items.Add(definition);
            List<string> status = new List<string>();
            printSet.GetType().GetEvent("OnStatus").AddEventHandler(printSet, new OperationStatusDelegate(s => status.Add(s.StatusText)));

            PublishingParams publishing = new PublishingParams { PrintDefinitions = definitions.ToDictionary(d => d, d => (FileSpec)null), OutputFolderspec = new FolderSpec(designs + Path.DirectorySeparatorChar), Printer = printSet.Printer, UseSeparateJobs = true, NumCopies = 1, AccountingData = new PrintSetAccountingData() };
            // The organizer calls Publish on the set; the interface stand-in does not list it.
            Assert.True((bool)printSet.GetType().GetMethod("Publish").Invoke(printSet, new object[] { publishing }));
            Assert.Contains("site Sheet P", status);
            Assert.Contains("site Sheet Q", status);
            Assert.NotEmpty(Directory.GetFiles(designs, "*.ps"));
        }
    }
}
