using System;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Lightweight;
using Bentley.ECObjects.Schema;
using Bentley.MicroStation.Print;
using Bentley.Print;
using Xunit;

namespace Bentley.MicroStation.Print.Tests
{
    public class FoundationTests
    {
        // Strings as 016/069 read them: the resource text, "XX-key-XX" for a missing key, null when no default is
        // asked; messages keep their key and severity.
        [Fact]
        public void LocalizedStringsAndMessages()
        {
            Assert.Equal("NoValue", PrintFoundation.GetLocalizedString("NoValue"));
            Assert.Equal("XX-NoSuchKey-XX", PrintFoundation.GetLocalizedString("NoSuchKey"));
            Assert.Null(PrintFoundation.GetLocalizedString("NoSuchKey", false));

            IUserMessage message = PrintFoundation.BuildErrorMessage("FileNotFound", "a.dgn");
            Assert.Equal(UserMessageSeverity.kError, message.Severity);
            Assert.Equal("FileNotFound", message.Key);
            Assert.Equal(UserMessageSeverity.kWarning, PrintFoundation.BuildWarningMessage("NoValue").Severity);
        }

        // Configuration variables as 016's print set expands them: nested values, undefined ones empty.
        [Fact]
        public void ExpandCfgVarNoFmtExpandsNestedAndUndefinedVariables()
        {
            Environment.SetEnvironmentVariable("PLT_TEST_INNER", "plot");
            Environment.SetEnvironmentVariable("PLT_TEST_OUTER", "$(PLT_TEST_INNER)s");
            Assert.Equal("c:/plots/x", PrintFoundation.ExpandCfgVarNoFmt("c:/$(PLT_TEST_OUTER)/x"));
            Assert.Equal("a-", PrintFoundation.ExpandCfgVarNoFmt("a-$(PLT_TEST_UNDEFINED)"));
        }

        private class Item : PrintSetItem
        {
            public Item() : base(null) { }
        }

        // The item base as the print set's schema reads it: values set through the lightweight instance reach the
        // item, custom properties are named then valued.
        [Fact]
        public void PrintSetItemRoundTripsThroughItsLightweightClass()
        {
            LightweightClass itemClass = PrintSetItemLwClass.CreatePrintSetItemLwClass(false, CustomPropertyLwClass.CreateCustomPropertyLwClass());
            Item item = new Item();
            IECInstance instance = itemClass.CreateInstance(item);

            instance["Name"].StringValue = "Sheet 1";
            Assert.Equal("Sheet 1", item.GetPropertyValue("Name"));
            Assert.Equal(item.GetPropertyValue("Key"), instance["Key"].StringValue);

            Assert.True(item.SetPropertyValue("CustomProperties[0].Name", "Revision"));
            Assert.True(item.SetPropertyValue("CustomProperties[0].Value", "B"));
            Assert.Equal("Revision", item.GetPropertyValue("CustomProperties[0].Name"));
            Assert.Equal("B", item.GetPropertyValue("CustomProperties[0].Value"));
            Assert.False(item.SetPropertyValue("NoSuchProperty", 1));
        }

        // Printer configuration <-> EC as 015's document does it: a new configuration for a driver is written to a
        // .pltcfg, read back at the current version, validates, and the plot engine makes a printer of that driver
        // from the file; a newer or missing version is told apart.
        [Fact]
        public void PrinterConfigurationWrittenReadAndPrinted()
        {
            string hfs = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "cfg" + Guid.NewGuid().ToString("N") + ".pltcfg");
            IECInstance created = PrinterConfigurationUtil.CreateNewInstanceForDriver(PrinterDriver.PostScript, true);
            Assert.True(PrinterConfigurationUtil.WriteInstanceToPrnCfgFile(created, hfs, true));

            string errMsg;
            IECInstance read = PrinterConfigurationUtil.ReadInstanceFromFile(hfs, true, out errMsg);
            Assert.NotNull(read);
            Assert.Equal(1, PrinterConfigurationUtil.CheckInstanceVersion(read));
            Assert.True(PrinterConfigurationUtil.ValidateInstance(read, out errMsg));

            Printer printer = new Printer();
            Assert.True(printer.InitializeFromPrncfgFile(new FileSpec(hfs)));
            Assert.Equal(PrinterDriver.PostScript, printer.Driver);

            read["VersionMinor"].IntValue = 9;
            Assert.Equal(2, PrinterConfigurationUtil.CheckInstanceVersion(read));
            read["VersionMajor"].SetToNull();
            Assert.Equal(0, PrinterConfigurationUtil.CheckInstanceVersion(read));
            Assert.False(PrinterConfigurationUtil.ValidateInstance(read, out errMsg));
            Assert.Null(PrinterConfigurationUtil.ReadInstanceFromFile(hfs + ".missing", false, out errMsg));
            Assert.NotEqual(string.Empty, errMsg);
        }

        // Printer configuration <-> EC as 015 reads a configuration: the driver named in the instance, any case;
        // a missing or unknown one is Unknown.
        [Fact]
        public void DriverFromPrinterConfigurationInstance()
        {
            ECClass prnCfg = new ECClass("PrinterConfiguration");
            prnCfg.Add(new ECProperty("Driver", Bentley.ECObjects.ECObjects.StringType));
            IECInstance instance = prnCfg.CreateInstance();
            Assert.Equal(PrinterDriver.Unknown, PrinterConfigurationUtil.GetDriverFromInstance(instance));
            instance["Driver"].StringValue = "postscript";
            Assert.Equal(PrinterDriver.PostScript, PrinterConfigurationUtil.GetDriverFromInstance(instance));
            instance["Driver"].StringValue = "plotter9000";
            Assert.Equal(PrinterDriver.Unknown, PrinterConfigurationUtil.GetDriverFromInstance(instance));
        }

        // Progress as the print engine drives it: the form appears after the start-up delay, shows the percent,
        // and its Cancel button fires OnPrintCancelled once.
        [Fact]
        public void ProgressFormShowsPercentAndCancels()
        {
            int cancelled = 0;
            PrintProgressAndCancel.OnPrintCancelled = () => cancelled++;
            PrintProgressAndCancel.BeginPrint("Printing", true, 0);
            System.Windows.Forms.Form form = null;
            for (int i = 0; i < 100 && null == form; i++)
            {
                System.Threading.Thread.Sleep(100);
                foreach (System.Windows.Forms.Form open in System.Windows.Forms.Application.OpenForms)
                    if (open.Text == "Printing" && open.IsHandleCreated)
                        form = open;
            }
            Assert.NotNull(form);
            System.Threading.Thread.Sleep(300);

            PrintProgressAndCancel.SetPercentComplete(0.426);
            System.Windows.Forms.ProgressBar bar = FindControl<System.Windows.Forms.ProgressBar>(form);
            int shown = -1;
            for (int i = 0; i < 50 && shown != 43; i++)
            {
                System.Threading.Thread.Sleep(100);
                shown = (int) form.Invoke(new Func<int>(() => bar.Value));
            }
            Assert.Equal(43, shown);

            System.Windows.Forms.Button cancel = FindControl<System.Windows.Forms.Button>(form);
            form.Invoke(new Action(() => { cancel.PerformClick(); cancel.PerformClick(); }));
            PrintProgressAndCancel.EndPrint();
            Assert.Equal(1, cancelled);
        }

        private static T FindControl<T>(System.Windows.Forms.Control parent) where T : System.Windows.Forms.Control
        {
            foreach (System.Windows.Forms.Control control in parent.Controls)
                if (control is T)
                    return (T) control;
            return null;
        }

        // Progress as the engine drives it: a print that ends before the start-up delay shows no form and leaves
        // the cancel handlers untouched.
        [Fact]
        public void ProgressEndedBeforeTheDelayShowsNoForm()
        {
            bool cancelled = false;
            PrintProgressAndCancel.OnPrintCancelled = () => cancelled = true;
            PrintProgressAndCancel.BeginPrint("Printing", true, 60000);
            PrintProgressAndCancel.SetPercentComplete(42);
            PrintProgressAndCancel.SetPrintStatusText("Sheet 1");
            PrintProgressAndCancel.EndPrint();
            Assert.False(cancelled);
        }

        // A call marshalled to the main thread as 016's print service runs it: a call that throws still releases
        // the client thread waiting on its work item.
        [Fact]
        public void MarshalledCallThatThrowsStillReleasesTheWaitingThread()
        {
            MarshalledCallbackWorkItem work = new MarshalledCallbackWorkItem(new MarshalledCallback(state => { throw new InvalidOperationException(); }));
            Assert.Throws<InvalidOperationException>(() => work.InvokeCallback());
            Assert.True(work.WaitHandle.WaitOne(0));
        }
    }
}
