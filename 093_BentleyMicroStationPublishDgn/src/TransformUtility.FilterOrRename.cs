using System.Collections.Generic;
using System.Windows.Forms;
using Bentley.ECObjects.Schema;

namespace Bentley.MicroStation.PublishDgn
    {
    public partial class TransformUtility
        {
        /// <summary>
        /// Lets the user filter or rename the classes and properties of the active file's schemas; the mapping
        /// is kept in the transform settings.
        /// </summary>
        public static void ShowFilterOrRenameSchemaDialog(SettingsManager settingsManager)
            {
            TransformSettings transformSettings = settingsManager.CurrentTransformSettings;
            List<IECSchema> handledSchemas = GetSchemasHandledByRegisteredStrategies(settingsManager);
            List<IECSchema> sourceSchemas = GetAllHandledAndReferencedSchemas(handledSchemas);
            using (FilterOrRenameSchemaDialog dialog = new FilterOrRenameSchemaDialog(s_currentECConnection, sourceSchemas, transformSettings.MapSchemaSettingsList, settingsManager.WorkingDirectory, transformSettings.HideItemTypesWithNoItems))
                {
                if (DialogResult.OK != dialog.ShowDialog() || !dialog.IsDirty)
                    return;
                dialog.PopulateMapSchemaSettingsListFromUI(transformSettings.MapSchemaSettingsList);
                settingsManager.IsDirty = true;
                }
            }
        }
    }
