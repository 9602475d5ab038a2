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
    /// <summary>Output names from the set's name expression (the print set symbols), and a publish cancelled midway.</summary>
    public class PublishNamesTests
    {
        // MS_PLT_DEFAULT_OUTPUT_FILENAME_EXPRESSION names each output file from the definition's and the set's symbols.
        [Fact]
        public void OutputNamesComeFromTheNameExpression()
        {
            string folder = Path.Combine(Path.GetTempPath(), "psnames-" + Guid.NewGuid().ToString("N"));
            string expression = "PrintDefinition.MasterModelName & \"_\" & PrintDefinition.SetPrintDefNumber & \"of\" & PrintSet.PrintDefCount";
            Environment.SetEnvironmentVariable("MS_PLT_DEFAULT_OUTPUT_FILENAME_EXPRESSION", expression);
            HostSession.DefineConfigurationVariable("MS_PLT_DEFAULT_OUTPUT_FILENAME_EXPRESSION", expression);
            string[] expected;
            try
            {
                IPrintSet printSet = WorkerTests.Publish(folder, false);
                // The session may hold more sheets than this test's two: each definition is named by its place in the set.
                IList<IPrintDefinition> definitions = printSet.GetPrintDefinitionList(null, true);
                expected = definitions.Select((d, i) => ((ICadPrintDefinition)d).MasterModelName + "_" + (i + 1) + "of" + definitions.Count + ".ps").OrderBy(n => n).ToArray();
                WorkerTests.ClosePrintSet(printSet);
            }
            finally
            {
                Environment.SetEnvironmentVariable("MS_PLT_DEFAULT_OUTPUT_FILENAME_EXPRESSION", null);
                HostSession.DefineConfigurationVariable("MS_PLT_DEFAULT_OUTPUT_FILENAME_EXPRESSION", "");
            }
            Assert.Contains(expected, n => n.StartsWith("Sheet P_"));
            Assert.Equal(expected, Directory.GetFiles(folder, "*.ps").Select(Path.GetFileName).OrderBy(n => n).ToArray());
        }

        // Cancel during the first definition stops the publish: it fails and the second definition is not printed.
        [Fact]
        public void CancelStopsThePublish()
        {
            string folder = Path.Combine(Path.GetTempPath(), "pscancel-" + Guid.NewGuid().ToString("N"));
            Exception caught = Record.Exception(() => WorkerTests.Publish(folder, false, (printSet, definitions) =>
                printSet.GetType().GetEvent("OnStatus").AddEventHandler(printSet, new OperationStatusDelegate(s =>
                {
                    if (s.StatusText == "site Sheet P")
                        printSet.GetType().GetMethod("Cancel").Invoke(printSet, null);
                }))));
            Assert.NotNull(caught);
            Assert.DoesNotContain("site Sheet Q.ps", Directory.GetFiles(folder, "*.ps").Select(Path.GetFileName));
        }
    }
}
