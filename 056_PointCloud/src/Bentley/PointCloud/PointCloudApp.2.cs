using System.IO;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;

namespace Bentley.PointCloud
{
    public partial class PointCloudApp
    {
        /// <summary>
        /// Attaches the point cloud file to the active model at the design's origin, its coordinates taken as they
        /// are (coincident). A file that does not exist is refused with a message.
        /// </summary>
        public Element AttachCoincident(string fileName)
        {
            if (!File.Exists(fileName))
            {
                Utilities.OutputToMessageCenter(10, Utilities.GetLocalizedString("Point cloud file not found"), fileName, 0, 0);
                return null;
            }
            Element attachment = new Element(ModelReference.Active, Element.ElementType.PointCloud);
            attachment.Text = Path.GetFullPath(fileName);
            Utilities.OutputToMessageCenter(12, Utilities.GetLocalizedString("Point cloud attached"), attachment.Text, 0, 0);
            return attachment;
        }

        // The keyins of the add-in's table (commands.xml).

        /// <summary>POINTCLOUD ATTACH [file]: the named file; without one, the files the user picks.</summary>
        public static void AttachKeyin(string unparsed)
        {
            string path = null == unparsed ? string.Empty : unparsed.Trim();
            if (path == string.Empty)
                AppObject.AttachMultiple();
            else
                AppObject.AttachCoincident(path);
        }

        /// <summary>POINTCLOUD DIALOG OPEN / pointcloud presentation: shows the Point Cloud dialog.</summary>
        public static void DialogOpenKeyin(string unparsed)
        {
            AppObject.ShowTabForm();
        }

        /// <summary>POINTCLOUD DIALOG TOGGLE: closes the dialog while it is shown, else shows it.</summary>
        public static void DialogToggleKeyin(string unparsed)
        {
            PointCloudTabForm form = AppObject.TabForm;
            if (null != form && !form.IsDisposed && form.Visible)
                AppObject.CloseTabForm();
            else
                AppObject.ShowTabForm();
        }

        public static void DialogCloseKeyin(string unparsed)
        {
            AppObject.CloseTabForm();
        }

        public static void DialogReloadKeyin(string unparsed)
        {
            AppObject.ReloadTabForm();
        }
    }
}
