using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using Bentley.Internal.MicroStation;
using Bentley.Print;
using Xunit;
namespace Bentley.MicroStation.Print.Tests
{
    public class Scratch
    {
        [Fact]
        public void Try()
        {
            string designs = Path.Combine(Path.GetTempPath(), "psx-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(designs);
            File.WriteAllText(Path.Combine(designs, "site.dgn"), string.Empty);
            Environment.SetEnvironmentVariable("MS_DEF", designs + Path.DirectorySeparatorChar);
            HostSession.DefineConfigurationVariable("MS_DEF", designs + Path.DirectorySeparatorChar);
            ModelReference.Active = new ModelReference("Site");
            new ModelReference("Sheet P").ModelType = DgnModelType.Sheet;
            Bentley.Expressions.ExpressionEvaluator ev = Bentley.Expressions.ExpressionEvaluator.Instance;
            IPrintSet printSet = PrintSetFileTests.NewPrintSet(false);
            IPrintStyle style = PrintManager.Singleton.CreatePrintStyle();
            ((CadPrintStyleSection)style.AddSection(PrintStyleSectionType.CadPrintSettings)).PrintDefsCreationFromModelMode = PrintDefsCreationFromModelMode.AllSheetModels;
            IPrintDefinition[] definitions = (IPrintDefinition[])printSet.GetType().GetMethod("CreatePrintDefinitions", new[] { typeof(FileSpec), typeof(IPrintStyle) }).Invoke(printSet, new object[] { new FileSpec("site.dgn"), style });
            foreach (IPrintDefinition definition in definitions)
                printSet.Items.Add(definition);
            StringCollection ns = new StringCollection(); ns.AddRange(new[] { "PrintDefinition", "PrintSet", "System.String", "System.IO.Path" });
            foreach (string e in new[] { "PrintDefinition.Name", "PrintDefinition.SourceFile", "PrintDefinition.MasterModelName", "PrintDefinition.SourceFile & \"-\" & PrintDefinition.MasterModelName", "Path.GetFileNameWithoutExtension(PrintDefinition.SourceFile)", "PrintSet.Name", "PrintDefinition.SetPrintDefNumber", "PrintDefinition.SourceFileName & \"-\" & PrintDefinition.ModelName"})
            {
                try { Console.WriteLine("EXPR " + e + " => " + NamedExpressionManager.EvaluateExpression(e, definitions[0], ns)); }
                catch (Exception x) { Console.WriteLine("EXPR " + e + " !! " + x.Message); }
            }
            Console.WriteLine("EXP [" + ((BaseExpression)printSet.GetType().GetProperty("OutputFileNameExpression").GetValue(printSet)).Expression + "] " + (PrintFoundation.ExpandCfgVarNoFmt("$(MS_PLT_DEFAULT_OUTPUT_FILENAME_EXPRESSION)") == null));
            Console.WriteLine("OUT " + ((dynamic)definitions[0]).GetOutputFileName());
        }
    }
}
