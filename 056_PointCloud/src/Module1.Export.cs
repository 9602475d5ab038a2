// The module's glue for the export options dialog and the file name dialog the native side opens: the native
// options' memory and defaults, the attributes an export format supports, and the moniker a file name is kept in.
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Bentley.PointCloud;

internal unsafe partial class Module1
{
    internal static void* NativeNew(uint size)
    {
        return Marshal.AllocHGlobal((int)size).ToPointer();
    }

    internal static void NativeDelete(void* block)
    {
        Marshal.FreeHGlobal((IntPtr)block);
    }

    /// <summary>Default options: every point (all regions, 100 percent) to the first format, every class, the design's
    /// coordinate system.</summary>
    internal static PointCloudExportOptionsExt* InitExportOptionsExt(PointCloudExportOptionsExt* options)
    {
        *options = default(PointCloudExportOptionsExt);
        SetExportRegion(AsExportOptions(options), PointCloudExportOptions.Export_Region.All);
        options->Options.Percent = 100;
        for (int i = 0; i < 32; i++)
            options->ClassificationMask[i] = 0xFF;
        options->selectionMode = TakeGeoCSFrom.TAKE_FROM_DESIGN;
        UpdateExportAttributes(AsExportOptions(options));
        return options;
    }

    /// <summary>The defaults with the given options' values.</summary>
    internal static PointCloudExportOptionsExt* InitExportOptionsExt(PointCloudExportOptionsExt* options, PointCloudExportOptions* source)
    {
        InitExportOptionsExt(options);
        options->Options = *source;
        return options;
    }

    /// <summary>The attribute bits an import format type can carry: 256 colour, 512 intensity, 1024 classification,
    /// 8 normals. Text carries what its columns hold; the native formats (above 100) carry all four.</summary>
    internal static int GetImportFormatAttributes(IPointCloudImportFormat.Type type)
    {
        return (int)type > 100 ? 256 | 512 | 1024 | 8 : 256 | 512 | 1024;
    }

    /// <summary>The export options dialog on the options: true when it ends with OK.</summary>
    internal static bool ShowExportOptions(PointCloudExportOptionsExt* options)
    {
        using (ExportForm form = new ExportForm(options))
            return DialogResult.OK == form.ShowDialog();
    }

    /// <summary>The moniker names the file from now on (a copy of the name in native memory).</summary>
    internal static void AssignMoniker(MSDocumentMonikerPtr* moniker, string fileName)
    {
        moniker->Pointer = (char*)Marshal.StringToHGlobalUni(fileName).ToPointer();
    }
}

namespace Bentley.PointCloud
{
    /// <summary>Asks for a point cloud file name: the name given to start with, a browse button, OK and Cancel.</summary>
    public class FilenameForm : Form
    {
        private readonly TextBox m_name = new TextBox();

        public unsafe FilenameForm(char* fileName)
        {
            Text = Utilities.GetLocalizedString("Point Cloud File");
            m_name.Text = null == fileName ? "" : new string(fileName);
            m_name.SetBounds(8, 8, 300, 20);
            Button browse = new Button { Text = "...", Bounds = new System.Drawing.Rectangle(312, 7, 30, 22) };
            browse.Click += delegate
            {
                string[] files = null;
                string filter = "";
                Utilities.FillAttachFilterForMSDialog(ref filter);
                Utilities.GetOpenFilenames(ref files, Text, filter);
                if (null != files && 0 != files.Length)
                    m_name.Text = files[0];
            };
            Button ok = new Button { Text = Utilities.GetLocalizedString("OK"), DialogResult = DialogResult.OK, Bounds = new System.Drawing.Rectangle(186, 40, 75, 23) };
            Button cancel = new Button { Text = Utilities.GetLocalizedString("Cancel"), DialogResult = DialogResult.Cancel, Bounds = new System.Drawing.Rectangle(267, 40, 75, 23) };
            Controls.AddRange(new Control[] { m_name, browse, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
            ClientSize = new System.Drawing.Size(350, 72);
        }

        public string GetMoniker()
        {
            return m_name.Text;
        }
    }
}
