/*
 * Holds the strings that describe one export as settable properties: the target file path, the
 * application and its maker, the author, and the project. There is no logic; the constructor only
 * copies its arguments into the properties.
 */
namespace TortaTix.Roads.Exchange.DocBuilder.LX
{
    /// <summary>
    /// 
    /// </summary>
    public class CPLxFileInformation
    {
        #region PROPERTIES

        /// <summary>
        /// 
        /// </summary>
        public string AppName { get; set; }

        /// <summary>
        /// 
        /// </summary>
        public string AppVersion { get; set; }

        /// <summary>
        /// 
        /// </summary>
        public string CreatedBy { get; set;  }

        /// <summary>
        /// 
        /// </summary>
        public string CreatedByEmail { get; set; }

        /// <summary>
        /// 
        /// </summary>
        public string Company { get; set; }

        /// <summary>
        /// 
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// 
        /// </summary>
        public string Manufacturer { get; set; }

        /// <summary>
        /// 
        /// </summary>
        public string ManufacturerURL { get; set; }

        /// <summary>
        /// 
        /// </summary>
        public string ProjectName { get; set; }

        /// <summary>
        /// 
        /// </summary>
        public string ProjectDesc { get; set; }

        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// 
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="appName"></param>
        /// <param name="appVersion"></param>
        /// <param name="projectName"></param>
        /// <param name="createdBy"></param>
        /// <param name="createdByEmail"></param>
        /// <param name="company"></param>
        /// <param name="projectDesc"></param>
        /// <param name="manufacturer"></param>
        /// <param name="manufacturerURL"></param>
        public CPLxFileInformation(string filePath, string appName, string appVersion,
            string projectName, string createdBy = "", string createdByEmail = "",
            string company = "", string projectDesc = "",
            string manufacturer = "", string manufacturerURL = "")
        {
            // Only filePath, appName, appVersion and projectName are required. The rest default to
            // empty strings, which CPLxConfigurator.SetAttr leaves out if they are passed to it
            // unchanged. Null arguments are stored as given.
            FilePath = filePath;
            AppName = appName;
            AppVersion = appVersion;
            ProjectName = projectName;
            CreatedBy = createdBy;
            CreatedByEmail = createdByEmail;
            Company = company;
            ProjectDesc = projectDesc;
            Manufacturer = manufacturer;
            ManufacturerURL = manufacturerURL;
        }

        #endregion
    }
}
