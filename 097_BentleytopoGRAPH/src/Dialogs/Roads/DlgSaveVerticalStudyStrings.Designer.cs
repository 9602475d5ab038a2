namespace Bentley.topoGRAPH.Dialogs.Roads
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class DlgSaveVerticalStudyStrings
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal DlgSaveVerticalStudyStrings()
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
                    resourceMan = new global::System.Resources.ResourceManager("Bentley.topoGRAPH.Dialogs.Roads.DlgSaveVerticalStudyStrings", typeof(DlgSaveVerticalStudyStrings).Assembly);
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

        internal static string Left_side
        {
            get { return ResourceManager.GetString("Left_side", resourceCulture); }
        }

        internal static string Overwrite_existing_left
        {
            get { return ResourceManager.GetString("Overwrite_existing_left", resourceCulture); }
        }

        internal static string Overwrite_existing_right
        {
            get { return ResourceManager.GetString("Overwrite_existing_right", resourceCulture); }
        }

        internal static string Overwrite_existing_single
        {
            get { return ResourceManager.GetString("Overwrite_existing_single", resourceCulture); }
        }

        internal static string Right_side
        {
            get { return ResourceManager.GetString("Right_side", resourceCulture); }
        }

        internal static string Save_Vertical_Curves
        {
            get { return ResourceManager.GetString("Save_Vertical_Curves", resourceCulture); }
        }
    }
}
