/*
 * Imports terrain surface files through the registered DTM import providers and turns each
 * imported surface into a DTM element in a 3D topoGRAPH model. The constructor registers a DEM
 * provider by reflection when none exists and builds the open-dialog filter from every provider
 * that can import. BeginImport either uses paths gathered through AddFilePaths or asks the user
 * for one file, then imports every path in FilePaths. Each import resolves the target model on
 * first use, scales the surface to that model's units, triangulates it and creates an element.
 */
namespace Bentley.topoGRAPH.Commands
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Windows.Forms;

    using global::Bentley.Civil.DTM;
    using global::Bentley.Civil.DTM.ImportExport;
    using global::Bentley.DTM.Element;
    using global::Bentley.Geometry;
    using global::Bentley.Internal.MicroStation;
    using global::Bentley.topoGRAPH.Core;

    /// <summary>
    /// A class that imports DTM files and creates DTM elements from them
    /// </summary>
    public class DtmImportController
    {
        /// <summary>
        /// Used to find or create the target model when Model is unset and the active model is not
        /// 3D.
        /// </summary>
        private const string DEFAULTDTMMODELNAME = "TGDTMMODEL";

        #region Fields

        /// <summary>
        /// Built once in the constructor and reused by every open dialog shown by this instance.
        /// </summary>
        private readonly string m_filetypeFilter;
        /// <summary>
        /// Supplies the unit scale factor and creates the DTM elements from imported surfaces.
        /// </summary>
        private readonly ITGDtmElementManager m_elementManager;

        #endregion

        #region Constructor

        public DtmImportController()
        {
            FilePaths = new List<string>();
            DefaultDtmModelName = DEFAULTDTMMODELNAME;
            DtmElements = null;

            StringBuilder builder = new StringBuilder();

            // If no provider is registered under the key "DEM", the DEM assembly is loaded by name
            // and its provider type is instantiated. A load failure is only written as a debug
            // message, so construction still succeeds.
            var providers = DTMImportExportManager.Instance.GetProviders();
            if (!providers.ContainsKey("DEM"))
            {
                try
                {
                    Assembly demDtmAssembly = Assembly.Load("Bentley.Civil.Surface.DemToDtm.3.0");
                    demDtmAssembly.CreateInstance("Bentley.Civil.Surface.DemToDtm.DEMDTMImportExportProvider");

                    // Set for the process only when the provider instance was created without an
                    // exception.
                    System.Environment.SetEnvironmentVariable("BC_GEOSPATIALTABLES", "true");
                }
                catch (Exception ex)
                {
                    TGApplicationBase.Instance.WindowManager.DebugMessage("Error instantiating a DEMDTMImportExportProvider using reflection. Exception: " + ex.Message);
                }
            }

            // Providers are queried again after the load attempt, so the filter can include the
            // DEM provider. For example, a provider with filter "*.xml" and description "LandXML"
            // adds "*.xml,LandXML [*.xml],".
            foreach (var pair in DTMImportExportManager.Instance.GetProviders().Where(pair => pair.Value.CanImport))
            {
                builder.Append(string.Format("{0},{1} [{0}],", pair.Value.FileFilter, pair.Value.Description));
            }

            m_filetypeFilter = builder.ToString();
            // Drops the trailing comma left by the last entry; with no importing providers the
            // filter is empty.
            m_filetypeFilter = m_filetypeFilter.TrimEnd(',');
            m_elementManager = TGApplicationBase.Instance.ElementFactory;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the topoGRAPH model where the DTM elements will be created to.
        /// If this property is not set TG will use the active 3D model, or find or create a model named as set in DefaultDtmModelName.
        /// </summary>
        public ITGModel Model { get; set; }

        /// <summary>
        /// Gets or sets the model name used when the Model Property is null.
        /// Defaults to DEFAULTDTMMODELNAME.
        /// </summary>
        public string DefaultDtmModelName { get; set; }

        /// <summary>
        /// Gets the resulting file paths of the import dialog.
        /// </summary>
        public IList<string> FilePaths { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether to import the DTM files of the paths set into the FilePaths property without asking the user for file paths.
        /// </summary>
        public bool QuietIfPossible { get; set; }

        /// <summary>
        /// Gets the resulting DTM Elements from calling the <see cref="BeginImport"/> method.
        /// </summary>
        public IEnumerable<DTMElement> DtmElements { get; private set; }
        
        #endregion

        #region Methods

        /// <summary>
        /// Skips paths already in FilePaths, using ordinal string equality, so the same file is not
        /// queued twice by this method.
        /// </summary>
        public void AddFilePaths(params string[] paths)
        {
            foreach (var path in paths)
            {
                if (!FilePaths.Contains(path))
                {
                    FilePaths.Add(path);
                }
            }
        }

        /// <summary>
        /// Begins the import process.
        /// </summary>
        public void BeginImport()
        {
            // Quiet mode skips the dialog only when paths are already queued; otherwise the dialog
            // is still shown.
            if (QuietIfPossible && this.FilePaths != null && this.FilePaths.Count > 0)
            {
                this.doImportAll();
                return;
            }

            // A cancelled dialog returns an empty string and adds nothing, yet any queued paths
            // are still imported. A chosen path is added without a duplicate check.
            var filepath = this.getFilePath();
            if (!string.IsNullOrEmpty(filepath))
            {
                FilePaths.Add(filepath);
            }

            this.doImportAll();
        }

        private void doImportAll()
        {
            foreach (var filepath in FilePaths)
            {
                doImport(filepath);
            }
        }

        /// <summary>
        /// DtmElements is replaced for each file that reaches the import loop, so after doImportAll
        /// it holds only that last file's elements.
        /// </summary>
        private void doImport(string filepath)
        {
            if (!string.IsNullOrEmpty(filepath))
            {
                // The model is resolved once and reused for every later file in this run.
                if (null == Model)
                {
                    this.getActiveModel();
                }

                // A 2D target stops this file with a warning before DtmElements is assigned, so
                // earlier results are kept.
                if (!Model.GetModelReference().Is3D)
                {
                    MessageBox.Show(CPTG3DStrings.Use3dModelForDtmImport, CPTG3DStrings.WarningTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                DTM bcnDtm = null;
                DTMElement dtmElement = null;
                List<DTMElement> elementList = new List<DTMElement>();

                //// Import the DTM to MicroStation
                string extension = Path.GetExtension(filepath);
                // One file can hold several surfaces. Each one whose provider can import becomes
                // its own element, and every element is named after the file.
                var surfaceDescriptions = DTMImportExportManager.Instance.GetSurfaceNames(filepath);
                foreach (var desc in surfaceDescriptions.Where(desc => desc.Provider.CanImport))
                {
                    try
                    {
                        bcnDtm = desc.Provider.ImportDTM(desc);
                    }
                    catch (Exception)
                    {
                        // A throwing or null import ends the loop for this file, keeping the
                        // elements already created from it.
                        break;
                    }

                    if (null == bcnDtm)
                    {
                        break;
                    }

                    // Converts from the file's units to the model's units. A factor of 1 leaves
                    // the surface untouched.
                    double scale = m_elementManager.GetDtmScaleFactor(Model.GetModelReference(), desc.Provider.GetFileUnits(filepath));
                    scaleDtm(bcnDtm, scale);

                    bcnDtm.Triangulate();
                    // The DTM is passed by reference, so the factory may replace the bcnDtm
                    // instance.
                    dtmElement = m_elementManager.CreateFromDtm(ref bcnDtm, Model);
                    dtmElement.Name = Path.GetFileNameWithoutExtension(filepath);
                    elementList.Add(dtmElement);
                }

                DtmElements = elementList;
            }
        }

        /// <summary>
        /// Returns the chosen document's file name, or an empty string when the dialog is
        /// cancelled. The document is fetched before its name is read and disposed afterwards.
        /// </summary>
        private string getFilePath()
        {
            string filepath = string.Empty;
            MSDocumentOpenDialogParams docdlgparams = new MSDocumentOpenDialogParams();
            docdlgparams.SetFilterInfoString(m_filetypeFilter);
            docdlgparams.SetPostIncludeCADFileOpenFilters(false);
            docdlgparams.SetPreIncludeCADFileOpenFilters(false);

            MSDocument document = MSDocumentManager.GetInstance().OpenDocumentDialog(docdlgparams, FileListAttr.Default, MSDocumentOpenMode.ReadOnly);
            if (document != null)
            {
                document.FetchByOptions(MSDocumentFetchOptions.Default);
                filepath = document.GetFileName();
                document.Dispose();
            }

            return filepath;
        }

        /// <summary>
        /// Tries, in order, the active model if it is 3D, then an existing model named
        /// DefaultDtmModelName, then a new design model with that name. doImport still checks the
        /// result for 3D.
        /// </summary>
        private void getActiveModel()
        {
            ModelReference modelRef = ModelReference.Active;
            if (modelRef.Is3D)
            {
                Model = TGApplicationBase.GetInstanceAs<TGApplication>().ModelManager.GenerateFromModelReference(modelRef);
            }
            if (null == Model)
            {
                Model = TGApplicationBase.GetInstanceAs<TGApplication>().ModelManager.FindModel(DefaultDtmModelName);
            }

            if (null == Model)
            {
                Model = TGApplicationBase.GetInstanceAs<TGApplication>().ModelManager.Factory.NewDesignModel(DefaultDtmModelName);
            }
        }

        private static void scaleDtm(DTM dtm, double scaleFactor)
        {
            // Skips the transform when the factor equals 1 within double.Epsilon. For example,
            // 0.3048 builds a transform from that factor and applies it to the whole surface.
            if (Math.Abs(scaleFactor - 1.0) > double.Epsilon)
            {
                DTransform3d transform = new DTransform3d(scaleFactor);
                dtm.Transform(transform);
            }
        }
        #endregion
    }
}
