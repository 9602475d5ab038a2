using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;

namespace Bentley.PointCloud
{
    public partial class PointCloudApp
    {
        /// <summary>The add-in's settings from the configuration: NoTagging (POINTCLOUD_NOTAGGING, non-zero: imports
        /// are not tagged).</summary>
        public struct Configuration
        {
            public int NoTagging;
        }

        public static Configuration Config
        {
            get
            {
                int noTagging;
                int.TryParse(Bentley.Internal.MicroStation.Environment.ExpandVariable("POINTCLOUD_NOTAGGING"), out noTagging);
                return new Configuration { NoTagging = noTagging };
            }
        }

        public static string ImportTitle
        {
            get { return Utilities.GetLocalizedString("Import Point Cloud"); }
        }

        /// <summary>
        /// Attaches the point cloud file to the active model at the design's origin, its coordinates taken as they
        /// are (coincident); a text file's points give the attachment its point count and extent. A file that does
        /// not exist is refused with a message.
        /// </summary>
        public Element AttachCoincident(string fileName)
        {
            if (!File.Exists(fileName))
            {
                Utilities.OutputToMessageCenter(10, Utilities.GetLocalizedString("Point cloud file not found"), fileName, 0, 0);
                return null;
            }
            PointCloudElement attachment = new PointCloudElement(ModelReference.Active, Path.GetFullPath(fileName));
            PointCloudImporter.Read(attachment, new PointCloudPropertyContainer(), 0);
            Utilities.OutputToMessageCenter(12, Utilities.GetLocalizedString("Point cloud attached"), attachment.Text, 0, 0);
            return attachment;
        }

        /// <summary>
        /// The import dialog (on the given file, if any); on Import its file's points become an attachment of the
        /// active model. Returns the attachment; null when cancelled or no point was read.
        /// </summary>
        public PointCloudElement Import(string fileName)
        {
            ApplicationWindow.Ensure();
            using (ModelImportForm form = new ModelImportForm(0))
            {
                if (null != fileName)
                    form.SetFileName(fileName);
                if (DialogResult.OK != form.ShowDialog())
                    return null;
                PointCloudElement cloud = PointCloudImporter.Import(form.FileName, form.Columns, form.FirstLine);
                if (null == cloud)
                    Utilities.OutputToMessageCenter(10, Utilities.GetLocalizedString("No point read"), form.FileName, 0, 0);
                else
                    Utilities.OutputToMessageCenter(12, Utilities.GetLocalizedString("Point cloud imported"), cloud.Text + " (" + cloud.NumPoints + ")", 0, 0);
                return cloud;
            }
        }

        // The keyins of the add-in's table (commands.xml): each calls the module's entry the host's commands call.

        /// <summary>POINTCLOUD ATTACH [file]: the named file; without one, the files the user picks.</summary>
        public static unsafe void AttachKeyin(string unparsed)
        {
            string path = null == unparsed ? string.Empty : unparsed.Trim();
            System.IntPtr native = Marshal.StringToHGlobalAnsi(path);
            try
            {
                Module1.AttachPointCloud((sbyte*)native);
            }
            finally
            {
                Marshal.FreeHGlobal(native);
            }
        }

        /// <summary>POINTCLOUD IMPORTDATA: the import dialog (the styles panel's Import button sends it).</summary>
        public static void ImportKeyin(string unparsed)
        {
            Module1.ImportPointCloud();
        }

        /// <summary>POINTCLOUD EXPORT: the export options dialog on the default options; the choice is reported.</summary>
        public static unsafe void ExportKeyin(string unparsed)
        {
            PointCloudExportOptionsExt* options = Module1.NewExportOptionsExt();
            try
            {
                if (Module1.ShowExportOptions(options))
                    Utilities.OutputToMessageCenter(12, Utilities.GetLocalizedString("Export options"), Module1.GetExportFormat(Module1.AsExportOptions(options)) + ", " + Module1.GetExportPercent(Module1.AsExportOptions(options)) + "%", 0, 0);
            }
            finally
            {
                Module1.NativeDelete(options);
            }
        }

        /// <summary>POINTCLOUD DIALOG OPEN / pointcloud presentation: shows the Point Cloud dialog.</summary>
        public static void DialogOpenKeyin(string unparsed)
        {
            Module1.ShowTabForm();
        }

        /// <summary>POINTCLOUD DIALOG TOGGLE: closes the dialog while it is shown, else shows it.</summary>
        public static void DialogToggleKeyin(string unparsed)
        {
            PointCloudTabForm form = AppObject.TabForm;
            if (null != form && !form.IsDisposed && form.Visible)
                Module1.CloseTabForm();
            else
                Module1.ShowTabForm();
        }

        public static void DialogCloseKeyin(string unparsed)
        {
            Module1.CloseTabForm();
        }

        public static void DialogReloadKeyin(string unparsed)
        {
            Module1.ReloadTabForm();
        }
    }
}
