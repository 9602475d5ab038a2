namespace Bentley.topoGRAPH.Dialogs.DTM
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class DlgDTMVolumeStrings
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal DlgDTMVolumeStrings()
        {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("Bentley.topoGRAPH.Dialogs.DTM.DlgDTMVolumeStrings", typeof(DlgDTMVolumeStrings).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string Lower_elevation_is_not_valid
        {
            get { return ResourceManager.GetString("Lower_elevation_is_not_valid", resourceCulture); }
        }

        internal static string Reference_elevation_is_not_valid
        {
            get { return ResourceManager.GetString("Reference_elevation_is_not_valid", resourceCulture); }
        }

        internal static string Upper_elevation_is_not_valid
        {
            get { return ResourceManager.GetString("Upper_elevation_is_not_valid", resourceCulture); }
        }

        internal static string Upper_elevation_must_be_greater_than_lower_elevation
        {
            get { return ResourceManager.GetString("Upper_elevation_must_be_greater_than_lower_elevation", resourceCulture); }
        }
    }
}
