using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xunit;

namespace Bentley.PointCloud.Tests
{
    /// <summary>The export options dialog on the native options the host hands it; answered by a timer.</summary>
    public class ExportFormTests
    {
        public ExportFormTests ()
        {
            Host.Load ();
        }

        [Fact]
        public unsafe void ExportDialogWritesTheChosenFormatAndDensityIntoTheOptions ()
        {
            PointCloudExportOptionsExt* options = (PointCloudExportOptionsExt*) Marshal.AllocHGlobal (sizeof (PointCloudExportOptionsExt));
            try
            {
                *options = default (PointCloudExportOptionsExt);
                options->Options.FormatIndex = 0;
                options->Options.Percent = 100;
                DialogResult result;
                using (ExportForm form = new ExportForm (options))
                {
                    Timer timer = new Timer { Interval = 200 };
                    timer.Tick += delegate
                    {
                        timer.Stop ();
                        ComboBox format = All (form).OfType<ComboBox> ().Single ();
                        NumericUpDown percent = All (form).OfType<NumericUpDown> ().Single ();
                        format.SelectedIndex = 2;
                        percent.Value = 40;
                        All (form).OfType<Button> ().Single (b => DialogResult.OK == b.DialogResult).PerformClick ();
                    };
                    timer.Start ();
                    result = form.ShowDialog ();
                }
                Assert.Equal (DialogResult.OK, result);
                Assert.Equal (2, options->Options.FormatIndex);
                Assert.Equal (40, options->Options.Percent);
            }
            finally
            {
                Marshal.FreeHGlobal ((IntPtr) options);
            }
        }

        private static System.Collections.Generic.IEnumerable<Control> All (Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in All (child))
                    yield return grandChild;
            }
        }
    }
}
