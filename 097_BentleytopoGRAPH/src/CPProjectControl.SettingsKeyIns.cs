namespace Bentley.topoGRAPH
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows.Forms;
    using SysaNix;
    using TortaTix.BasicObjects;
    using TortaTix.Point;
    using CPGraphic.Style;
    using Bentley.Interop.MicroStationDGN;
    using Bentley.ECObjects.Instance;
    using Bentley.topoGRAPH.Dialogs;
    using Bentley.topoGRAPH.Dialogs.Surveying;
    using Bentley.topoGRAPH.Dialogs.Roads;
    using Bentley.topoGRAPH.ObjectCreation;
    using Bentley.topoGRAPH.Reporting;
    using Bentley.Internal.MicroStation;

    /// <summary>
    /// This class represents the topoGRAPH user control
    /// </summary>
    public partial class CPProjectControl : UserControl
    {
        #region Application functions

        //
        // APPLICATION FUNCTIONS
        //

        //
        // APPLICATION SETTINGS
        //

        /// <summary>
        /// Application graphic view settings command of Settings group
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">the event, which syncs a key-in</param>
        void KeyIn_AppGraphicViewSettings(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
        {
            Core.TGLicensingProxy.MarkFeature(Core.TGFeatureIds.SETTINGS_APP_GRAPHICVIEW);
            var doc = new CPGraphic.Document.Settings.CPSettings(null, null);
            DlgDrawingSettings dlg = new DlgDrawingSettings(AppCfg.Instance.AppSettings, doc, null, false, false, true);

           
            dlg.ShowDialog();
            dlg.Dispose();
        }

        /// <summary>
        /// Application reporting settings command of Settings group
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">the event, which syncs a key-in</param>
        void KeyIn_AppReportSettings(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
        {
            Core.TGLicensingProxy.MarkFeature(Core.TGFeatureIds.SETTINGS_APP_REPORT);
            DlgReportingDefinition dlg = new DlgReportingDefinition(AppCfg.Instance.AppSettings.ReportingSettings);
            dlg.ShowDialog();
            AppCfg.Instance.AppSettings.ReportingSettings = new CPGraphic.Document.Settings.CPReportingSettings(AppCfg.Instance.AppSettings.ReportingSettings.Parent, dlg.ReportSettings);
            dlg.Dispose();
        }
        
        /// <summary>
        /// Application save settings command of Settings group
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">the event, which syncs a key-in</param>
        void KeyIn_AppSaveSettings(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
        {
            Core.TGLicensingProxy.MarkFeature(Core.TGFeatureIds.SETTINGS_APP_SAVE);
            DlgSaveObject dlg = new DlgSaveObject(AppCfg.Instance.SettingsPath, AppCfg.Instance.AppSettings, CPTG3DStrings.String66, ".tg3dcfg");
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Remember file path
               AppCfg.Instance.SettingsPath = dlg.FolderPath;
            }
            dlg.Dispose();
        }

        /// <summary>
        /// Application load settings command of Settings group
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">the event, which syncs a key-in</param>
        void KeyIn_AppLoadSettings(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
        {
            Core.TGLicensingProxy.MarkFeature(Core.TGFeatureIds.SETTINGS_APP_LOAD);
            var doc = AppCfg.Instance.AppSettings;

           
            MSDocumentOpenDialogParams odParams = new MSDocumentOpenDialogParams();

            odParams.SetFilterInfoString(CPTG3DStrings.MSFileFilter_TGCFGFile);
            odParams.SetDefaultDir(AppCfg.Instance.SettingsPath);

            MSDocument files = MSDocumentManager.GetInstance().OpenDocumentDialog(odParams, FileListAttr.Default, MSDocumentOpenMode.ReadOnly);
            if (files != null)
            {
                files.FetchByOptions(MSDocumentFetchOptions.Default);
                System.IO.StreamReader reader = null;
               
                
                try
                {
                    reader = new System.IO.StreamReader(files.GetFileName());
                    System.IO.BinaryReader br = new System.IO.BinaryReader(reader.BaseStream);
                    doc.SerializeIn(br);
                                        
                    br.Close();
                }
                catch (Exception e1)
                {
                    if (reader != null)
                    {
                        reader.Close();
                    }
                    CPUserMessage.ShowError(e1.Message);
                }
                finally
                {
                    files.Dispose();
                }
            }
            
        }

        //
        // PROJECT SETTINGS
        //

        /// <summary>
        /// Project settings command of Settings group
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">the event, which syncs a key-in</param>
        private void KeyIn_ProjectSettings(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
        {
            Core.TGLicensingProxy.MarkFeature(Core.TGFeatureIds.SETTINGS_PROJECT);
            if (CurrentProjectDoc == null)
            {
                throw new System.Exception("ProjectDoc cannot be null");
            }
            DlgSettings dlg = new DlgSettings(CurrentProjectDoc.Settings, AppCfg.Instance.AppSettings, null);
            dlg.ShowDialog();
            dlg.Dispose();
        }

        /// <summary>
        /// Surveying options project settings command of Settings group
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">the event, which syncs a key-in</param>
        void KeyIn_ProjSurveyingSettings(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
        {
            Core.TGLicensingProxy.MarkFeature(Core.TGFeatureIds.SETTINGS_PROJ_SURVEY);
            if (CurrentProjectDoc == null)
            {
                throw new System.Exception("ProjectDoc cannot be null");
            }
            DlgSurveyingOptions dlg = new DlgSurveyingOptions(CurrentProjectDoc.Settings, AppCfg.Instance.AppSettings, null, true, true,true,true);
            dlg.ShowDialog();
            dlg.Dispose();

        }

        /// <summary>
        /// Roads options project settings command of Settings group
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">the event, which syncs a key-in</param>
        void KeyIn_ProjRoadsSettings(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
        {
            Core.TGLicensingProxy.MarkFeature(Core.TGFeatureIds.SETTINGS_PROJ_ROAD);
            if (CurrentProjectDoc == null)
            {
                throw new System.Exception("ProjectDoc cannot be null");
            }
            DlgRoadOptions dlg = new DlgRoadOptions(CurrentProjectDoc.Settings, AppCfg.Instance.AppSettings, null, true, true, true, true);
            dlg.ShowDialog();
            dlg.Dispose();
        }

        /// <summary>
        /// Drawing graphic settings project settings command of Settings group
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">the event, which syncs a key-in</param>
        void KeyIn_ProjDrawingSettings(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
        {
            Core.TGLicensingProxy.MarkFeature(Core.TGFeatureIds.SETTINGS_PROJ_DRAWING);
            if (CurrentProjectDoc == null)
            {
                throw new System.Exception("ProjectDoc cannot be null");
            }

            DlgDrawingSettings dlg = new DlgDrawingSettings(CurrentProjectDoc.Settings, AppCfg.Instance.AppSettings, null, true, false, false);
            dlg.ShowDialog();
            dlg.Dispose();
        }

        /// <summary>
        /// Global graphic settings project settings command of Settings group
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">the event, which syncs a key-in</param>
        void KeyIn_ProjGraphicViewSettings(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
        {
            Core.TGLicensingProxy.MarkFeature(Core.TGFeatureIds.SETTINGS_PROJ_GRAPHICVIEW);

            if (CurrentProjectDoc == null)
            {
                throw new System.Exception("ProjectDoc cannot be null");
            }
            DlgDrawingSettings dlg = new DlgDrawingSettings(CurrentProjectDoc.Settings, AppCfg.Instance.AppSettings, null, false, false, true);
            dlg.ShowDialog();
            dlg.Dispose();
        }

        /// <summary>
        /// Reporting definition project settings command of Settings group
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">the event, which syncs a key-in</param>
        void KeyIn_ProjReportSettings(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
        {
            Core.TGLicensingProxy.MarkFeature(Core.TGFeatureIds.SETTINGS_PROJ_REPORT);
            if (CurrentProjectDoc == null)
            {
                throw new System.Exception("ProjectDoc cannot be null");
            }
            DlgReportingDefinition dlg = new DlgReportingDefinition(CurrentProjectDoc.Settings.ReportingSettings);
            dlg.ShowDialog();
        }

        /// <summary>
        /// Save project settings command of Settings group
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">the event, which syncs a key-in</param>
        void KeyIn_ProjSaveSettings(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
        {
            Core.TGLicensingProxy.MarkFeature(Core.TGFeatureIds.SETTINGS_PROJ_SAVE);
            if (CurrentProjectDoc == null)
            {
                throw new System.Exception("ProjectDoc cannot be null");
            }
            DlgSaveObject dlg = new DlgSaveObject(AppCfg.Instance.SettingsPath, CurrentProjectDoc.Settings, CPTG3DStrings.String67, ".tg3dcfg");
            
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Remember file path
                AppCfg.Instance.SettingsPath = dlg.FolderPath;
            }
            dlg.Dispose();
        }

        /// <summary>
        /// Load project settings command of Settings group
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">the event, which syncs a key-in</param>
        void KeyIn_ProjLoadSettings(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
        {
            Core.TGLicensingProxy.MarkFeature(Core.TGFeatureIds.SETTINGS_PROJ_LOAD);
            if (CurrentProjectDoc == null)
            {
                throw new System.Exception("ProjectDoc cannot be null");
            }
            var doc = CurrentProjectDoc.Settings;

            MSDocumentOpenDialogParams odParams = new MSDocumentOpenDialogParams();

            odParams.SetDefaultDir(AppCfg.Instance.SettingsPath);
            odParams.SetFilterInfoString(CPTG3DStrings.MSFileFilter_TGCFGFile);

            MSDocument files = MSDocumentManager.GetInstance().OpenDocumentDialog(odParams, FileListAttr.Default, MSDocumentOpenMode.ReadOnly);
            if (files != null)
            {
                files.FetchByOptions(MSDocumentFetchOptions.Default);
                System.IO.StreamReader reader = null;


                try
                {
                    reader = new System.IO.StreamReader(files.GetFileName());
                    System.IO.BinaryReader br = new System.IO.BinaryReader(reader.BaseStream);
                    doc.SerializeIn(br);

                    br.Close();
                }
                catch (Exception e1)
                {
                    if (reader != null)
                    {
                        reader.Close();
                    }
                    CPUserMessage.ShowError(e1.Message);
                }
                finally
                {
                    files.Dispose();
                }
            }
        }

        #endregion Application functions

        #region Private Project functions

        /// <summary>
        /// Creates a sheet
        /// </summary>
        /// <param name="x">the uscs x coordinate</param>
        /// <param name="y">the uscs y coordinate</param>
        /// <param name="rotation">the rotation angle</param>
        /// <param name="drawingName">a drawing name</param>
        void CreateSheet(double x, double y, double rotation, string drawingName, Bentley.Interop.MicroStationDGN.Level level)
        {
            CPStyleSheetStyle showStyle = (CPStyleSheetStyle)CurrentProjectDoc.DefaultDrawingDoc.Settings.DrawingSettings.StyleCollection.GetCurrentStyle(CPGraphic.Style.StyleType.SheetStyle);

            CPSheet sheet = new CPSheet(new CPPoint3D(x, y, 0));

            CPTGSheet tgSheet = new CPTGSheet(CurrentDrawingDoc,
                                        sheet,
                                        rotation,
                                        showStyle.MeshType,
                                        showStyle.MeshCrossSize,
                                        false,
                                        false,
                                        false,
                                        false,
                                        false,
                                        showStyle.HorizontalLabel,
                                        showStyle.VerticalLabel,
                                        showStyle.Name,
                                        showStyle.LineElementTemplate,
                                        showStyle.LabelTextStyleName);
            tgSheet.Model = CurrentModel;
            Point3d pt = Bentley.MicroStation.InteropServices.Utilities.ComApp.Point3dFromXYZ(sheet.PtOrigin.X, sheet.PtOrigin.Y, sheet.PtOrigin.Z);

            //Elements
            List<Element> elements = tgSheet.DrawSheet();
            if (elements == null || elements.Count == 0)
            {
                return;
            }

            //Create the element, it's children are intentionally not taken into account
            CurrentModel.InitECConnection();
            IECInstance instance;

            ulong eId = Core.TGApplicationBase.Instance.ElementFactory.CreateSheet(CurrentModel, "Sheet_Element", elements.ToArray(), pt, rotation, false, out instance, showStyle);
            if (level != null)
            {
               
                Bentley.Interop.MicroStationDGN.ModelReference mRef = Core.Utilities.GetInteropModelReference(CurrentModel.GetModelReference());
                long eleID = (int)eId;
                Element ele = mRef.GetElementByID(ref eleID);
                ele.Level = level;
                ele.Rewrite();
            }
            tgSheet.ElementId = eId;

            //
            // ACTUALIZE DOCUMENT STYLES
            //  (3D file must have all 3D profiles in styles collection in order to be used
            //
            tgSheet.SetElementTemplateAndTextStyle((long)eId, CurrentModel, tgSheet.LineTemplateName, tgSheet.TextStyleName);


            //Write construction data so that all attributes can be restored
            tgSheet.WriteConstructionData(CurrentModel, eId);
        }
        #endregion Private Project functions

        #region TGLicense

        /// <summary>
        /// Writes the tg license file.
        /// </summary>
        private void WriteTgLicenseFile()
        {
            string filePath = Bentley.General.Switchboard.StandardFileLocations.CommonApplicationDataPath + "\\BentleytopoGRAPH.dat";

            bool createNew = false;

            FileStream file = null;
            try
            {
                if (System.IO.File.Exists(filePath))
                {
                    file = new FileStream(filePath, FileMode.Truncate, FileAccess.ReadWrite);
                }
                else
                {
                    createNew = true;
                    file = new FileStream(filePath, FileMode.CreateNew, FileAccess.ReadWrite);
                }
            }
            catch (Exception)
            {
                return;
            }

            BinaryWriter writer = new BinaryWriter(file);


            writer.Write(Core.TGLicensingProxy.Hostname);
            writer.Write(Core.TGLicensingProxy.DaysUntilDisabled);
            
            writer.Write(Core.TGLicensingProxy.TgLicenseStatus.Length);
            writer.Write(Core.TGLicensingProxy.TgLicenseStatus);

            writer.Write(DateTime.Now.Ticks);

            writer.Flush();
            writer.Close();
            file.Close();

            if (createNew)
            {
                System.Security.AccessControl.FileSecurity fileSecurity = System.IO.File.GetAccessControl(filePath);
                // Set the new access settings.
                System.Security.AccessControl.FileSystemAccessRule tempRule = new System.Security.AccessControl.FileSystemAccessRule(new System.Security.Principal.SecurityIdentifier(System.Security.Principal.WellKnownSidType.WorldSid, null), System.Security.AccessControl.FileSystemRights.FullControl, System.Security.AccessControl.AccessControlType.Allow);
                fileSecurity.AddAccessRule(tempRule);
                System.IO.File.SetAccessControl(filePath, fileSecurity);
            }

        }

        /// <summary>
        /// Reads the tg license file.
        /// </summary>
        /// <param name="hostname">The hostname.</param>
        /// <param name="daysUntilDisabled">The days until disabled.</param>
        private void ReadTgLicenseFile( ref string hostname, ref int daysUntilDisabled, ref string licenseStatus, ref DateTime date)
        {
            string filePath = Bentley.General.Switchboard.StandardFileLocations.CommonApplicationDataPath + "\\BentleytopoGRAPH.dat";

            hostname = "";
            daysUntilDisabled = 0;
            licenseStatus = "LICENSE_STATUS_Ok";
            date = DateTime.Now;

            try
            {
                FileStream file = new FileStream(filePath, FileMode.Open, FileAccess.Read);

                BinaryReader reader = new BinaryReader(file);

                hostname = reader.ReadString();
                daysUntilDisabled = reader.ReadInt32();

                int licenseStatusLength = reader.ReadInt32();

                licenseStatus = reader.ReadString();

                long ticks = reader.ReadInt64();

                date = new DateTime(ticks);

                reader.Close();
            }
            catch (Exception)
            {
            }
        }
        #endregion TGLicense
        #region Disposal



        /// <summary>
        /// Disposes the usercontrol.
        /// </summary>
        /// <param name="disposing">The disposing.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion Disposal
    }
}
