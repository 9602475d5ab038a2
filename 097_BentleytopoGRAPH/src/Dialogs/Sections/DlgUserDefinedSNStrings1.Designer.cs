namespace Bentley.topoGRAPH.Dialogs.Sections
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class DlgUserDefinedSNStrings1
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal DlgUserDefinedSNStrings1()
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
                    resourceMan = new global::System.Resources.ResourceManager("Bentley.topoGRAPH.Dialogs.Sections.DlgUserDefinedSNStrings1", typeof(DlgUserDefinedSNStrings1).Assembly);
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

        internal static string TotalWidthError
        {
            get { return ResourceManager.GetString("TotalWidthError", resourceCulture); }
        }

        internal static string UDSNCompleteLeftGroup
        {
            get { return ResourceManager.GetString("UDSNCompleteLeftGroup", resourceCulture); }
        }

        internal static string UDSNWantToChangeNumberOfColumns
        {
            get { return ResourceManager.GetString("UDSNWantToChangeNumberOfColumns", resourceCulture); }
        }

        internal static string UDSNWantToChangeNumberOfLines
        {
            get { return ResourceManager.GetString("UDSNWantToChangeNumberOfLines", resourceCulture); }
        }
    }
}
