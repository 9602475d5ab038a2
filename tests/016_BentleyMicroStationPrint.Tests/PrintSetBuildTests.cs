using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Bentley.Internal.MicroStation;
using Bentley.MicroStation.Print;
using Bentley.Print;
using Xunit;

// The manager singleton and the host session are shared by all test classes: one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Bentley.MicroStation.Print.Tests
{
    /// <summary>A set built as the organizer's tree does it: a folder, the CAD definitions of a design file's sheets.</summary>
    public class PrintSetBuildTests
    {
        // The definitions a design file gives go into a folder; saved and opened, the set keeps folder and order.
        [Fact]
        public void DefinitionsFromDesignFileKeepFolderAndOrder()
        {
            string designs = Path.Combine(Path.GetTempPath(), "psbuild-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(designs);
            File.WriteAllText(Path.Combine(designs, "plan.dgn"), string.Empty);
            Environment.SetEnvironmentVariable("MS_DEF", designs + Path.DirectorySeparatorChar);
            HostSession.DefineConfigurationVariable("MS_DEF", designs + Path.DirectorySeparatorChar);
            HostSession.ProcessKeyin("rd=" + Path.Combine(designs, "plan.dgn"));
            ModelReference.Active = new ModelReference("Design");
            new ModelReference("Sheet A").ModelType = DgnModelType.Sheet;
            new ModelReference("Sheet B").ModelType = DgnModelType.Sheet;

            IPrintSet printSet = PrintSetFileTests.NewPrintSet(false);
            IPrintStyle style = PrintManager.Singleton.CreatePrintStyle();
            ((CadPrintStyleSection)style.AddSection(PrintStyleSectionType.CadPrintSettings)).PrintDefsCreationFromModelMode = PrintDefsCreationFromModelMode.AllSheetModels;
            // The organizer calls this member of the set; the interface stand-in does not list it.
            IPrintDefinition[] definitions = (IPrintDefinition[])printSet.GetType().GetMethod("CreatePrintDefinitions", new[] { typeof(FileSpec), typeof(IPrintStyle) }).Invoke(printSet, new object[] { new FileSpec("plan.dgn"), style });
            Assert.Contains(definitions, d => d.Name.EndsWith("Sheet B"));

            IFolder folder = printSet.CreateFolder("sheets");
            printSet.Items.Add(folder);
            foreach (IPrintDefinition definition in Enumerable.Reverse(definitions))
                folder.Items.Add(definition);
            Assert.Equal(definitions.Length, printSet.GetPrintDefinitionCount(true));
            Assert.Equal(0, printSet.GetPrintDefinitionCount(false));
            // A definition's custom properties (an array of name/value structs) are saved with it.
            ((PrintSetItem)definitions[0]).CustomProperties["Revision"] = "B";

            string pset = Path.Combine(PrintSetFileTests.Directory, "built.pset");
            Assert.True(printSet.WritePrintSetFile(new FileSpec(pset), false));
            IPrintSet opened = PrintManager.Singleton.CreatePrintSet();
            Assert.True(opened.ReadPrintSetFile(new FileSpec(pset)));
            IFolder openedFolder = Assert.IsAssignableFrom<IFolder>(Assert.Single(opened.Items));
            Assert.Equal("sheets", openedFolder.Name);
            Assert.Equal(folder.Items.Select(i => i.Name), openedFolder.Items.Select(i => i.Name));
            PrintSetItem openedDefinition = (PrintSetItem)openedFolder.Items.Single(i => i.Name == definitions[0].Name);
            Assert.Equal("B", Assert.Single(openedDefinition.CustomProperties, p => p.Key == "Revision").Value);
        }

        // In variable definition mode a design file gives a query definition; one that names a model and no print style
        // gives that sheet's definition, as the organizer's conversion to static definitions asks for.
        [Fact]
        public void QueryDefinitionWithoutPrintStyleGivesTheSheetDefinitions()
        {
            string designs = Path.Combine(Path.GetTempPath(), "psquery-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(designs);
            File.WriteAllText(Path.Combine(designs, "query.dgn"), string.Empty);
            Environment.SetEnvironmentVariable("MS_DEF", designs + Path.DirectorySeparatorChar);
            HostSession.DefineConfigurationVariable("MS_DEF", designs + Path.DirectorySeparatorChar);
            HostSession.ProcessKeyin("rd=" + Path.Combine(designs, "query.dgn"));
            ModelReference.Active = new ModelReference("Design");
            new ModelReference("Sheet Q").ModelType = DgnModelType.Sheet;

            IPrintSet printSet = PrintSetFileTests.NewPrintSet(false);
            IPrintStyle style = PrintManager.Singleton.CreatePrintStyle();
            ((IQueryPrintStyleSection)style.AddSection(PrintStyleSectionType.Query)).ModelName = "Sheet Q";
            IFoundationPreferences preferences = PrintManager.Singleton.GetFoundationPreferences();
            bool mode = preferences.EnableVariableDefinitionMode;
            preferences.EnableVariableDefinitionMode = true;
            try
            {
                IPrintDefinition[] definitions = (IPrintDefinition[])printSet.GetType().GetMethod("CreatePrintDefinitions", new[] { typeof(FileSpec), typeof(IPrintStyle) }).Invoke(printSet, new object[] { new FileSpec("query.dgn"), style });
                IQueryPrintDefinition query = Assert.IsAssignableFrom<IQueryPrintDefinition>(Assert.Single(definitions));
                Assert.True(string.IsNullOrEmpty(query.PrintStyleName));
                IList<IPrintDefinition> sheets = printSet.CreateCadDefinitionsFromQueryDefinition(query, null);
                Assert.NotNull(sheets);
                Assert.Contains(sheets, d => d.Name.EndsWith("Sheet Q"));
            }
            finally
            {
                preferences.EnableVariableDefinitionMode = mode;
            }
        }
    }
}
