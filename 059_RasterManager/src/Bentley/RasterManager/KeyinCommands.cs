using System.Resources;
using System.Security.Permissions;
using Bentley.MicroStation;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.MicroStation.Templates;

namespace Bentley.RasterManager
    {
    /// <summary>
    /// Defines the applications keyin commands.
    /// </summary>
    public class KeyinCommands
        {
        /// <summary>
        /// This keyin opens Select SaveAsFileSettings Dialog
        /// </summary>
        public static unsafe void SaveAsFileSettings(string unparsed)
            {    
            // The argument is unused by this side and is passed as 0.
            NativeMethods.rimg_SetSaveAsFileSettings(0);
            }

        /// <summary>
        /// This keyin opens AnnotationsSettingsForm
        /// </summary>
        public static void AnnotationSettings(string unparsed)
            {
            // Property pane support is set up before the annotations dialog, which presumably
            // depends on it.
            ECPropertyPaneHelper.FastInit();
            AnnotationsSettingsForm.Get().ShowDialog();
            }        
        }
    }
