using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Bentley.Internal.MicroStation.Elements;

namespace Bentley.PointCloud
{
    /// <summary>
    /// Helpers the add-in's forms and commands share: localized strings, icons, the message center, the attach file
    /// dialog and the user preferences the add-in keeps between sessions.
    /// </summary>
    public static class Utilities
    {
        private static readonly ResourceManager s_strings = new ResourceManager("Bentley.PointCloud.LocalizableStrings", typeof(Utilities).Assembly);

        /// <summary>The text under the key; the key itself when the table does not hold it.</summary>
        public static string GetLocalizedString(string key)
        {
            string text = null;
            try
            {
                text = s_strings.GetString(key);
            }
            catch (MissingManifestResourceException)
            {
            }
            return text ?? key;
        }

        public static Bitmap GetIconByName(string name, ref Size size)
        {
            return Bentley.MicroStation.WinForms.Controls.MSWinFormUtilities.GetMSIconFromNameAsBitmap(name, size);
        }

        public static Bitmap GetMSIconFromNameAsBitmap(string name, Size size)
        {
            return Bentley.MicroStation.WinForms.Controls.MSWinFormUtilities.GetMSIconFromNameAsBitmap(name, size);
        }

        public static Size MutateSize(Size size, int? width, int? height)
        {
            return Bentley.UI.Controls.WinForms.ControlUtilities.MutateSize(size, width, height);
        }

        /// <summary>An element is read-only when it or its level is locked.</summary>
        public static bool IsElementReadOnly(Element element)
        {
            return null != element && element.IsEffectivelyLocked;
        }

        /// <summary>Writes a message of the given priority (10 error, 11 warning, 12 info) to the message center.</summary>
        public static void OutputToMessageCenter(int priority, string brief, string detailed, int openAlert, int reserved)
        {
            Bentley.MicroStation.MessageCenter center = PointCloudApp.AppObject.MessageCenter;
            if ((int)OutputMessagePriority.Error == priority || (int)OutputMessagePriority.Warning == priority)
                center.ShowErrorMessage(brief, detailed, 0 != openAlert);
            else
                center.ShowInfoMessage(brief, detailed, 0 != openAlert);
        }

        /// <summary>The file types a point cloud can be attached from: the formats its reader reads, then all files.</summary>
        public static void FillAttachFilterForMSDialog(ref string filter)
        {
            string extensions = string.Join(";", PointCloudImporter.GetFormats().ConvertAll(format => format.Extensions).ToArray());
            filter += GetLocalizedString("Point Cloud Files") + " (" + extensions + ")|" + extensions + "|" + GetLocalizedString("All Files") + " (*.*)|*.*";
        }

        /// <summary>
        /// Lets the user pick one or several files; fileNames stays null when cancelled. A name given beforehand
        /// (a script answering for the user; several separated by ';') is taken without a window.
        /// </summary>
        public static void GetOpenFilenames(ref string[] fileNames, string title, string filter)
        {
            string answer = Bentley.Internal.MicroStation.MSDocumentManager.AnswerFileName;
            if (null != answer)
            {
                Bentley.Internal.MicroStation.MSDocumentManager.AnswerFileName = null;
                fileNames = answer.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                return;
            }
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Multiselect = true;
                dialog.Filter = filter;
                if (null != title)
                    dialog.Title = title;
                if (DialogResult.OK == dialog.ShowDialog())
                    fileNames = dialog.FileNames;
            }
        }

        private static string PrefsPath(uint owner, uint id)
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "HostUserPrefs");
            return Path.Combine(folder, owner.ToString("X8") + "_" + id + ".prefs");
        }

        /// <summary>The colour ramps of the point cloud engine, in its order (a style stores the position).</summary>
        public static string[] GetColorRamps()
        {
            return new string[] { GetLocalizedString("Grayscale"), GetLocalizedString("Rainbow"), GetLocalizedString("Hot"), GetLocalizedString("Cool") };
        }

        /// <summary>The colour ramps as a list property's values, valued by their position.</summary>
        public static Bentley.ECObjects.UI.ECStandardValueMemberArray GetColorRampMembers()
        {
            Bentley.ECObjects.UI.ECStandardValueMemberArray rampList = new Bentley.ECObjects.UI.ECStandardValueMemberArray();
            string[] ramps = GetColorRamps();
            for (int i = 0; i < ramps.Length; i++)
                rampList.Add(new Bentley.ECObjects.UI.ECStandardValueMember(ramps[i], i));
            return rampList;
        }

        /// <summary>The preferences saved under the owner and id; an empty table when none were saved.</summary>
        public static Hashtable LoadUserPrefs(uint owner, uint id)
        {
            string path = PrefsPath(owner, id);
            if (File.Exists(path))
            {
                using (FileStream stream = File.OpenRead(path))
                    return (Hashtable)new BinaryFormatter().Deserialize(stream);
            }
            return new Hashtable();
        }

        public static void SaveUserPrefs(Hashtable prefs, uint owner, uint id)
        {
            string path = PrefsPath(owner, id);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (FileStream stream = File.Create(path))
                new BinaryFormatter().Serialize(stream, prefs);
        }
    }
}
