namespace Bentley.topoGRAPH.Dialogs.Sections
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class DlgMountSectionsDrawingStrings
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal DlgMountSectionsDrawingStrings()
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
                    resourceMan = new global::System.Resources.ResourceManager("Bentley.topoGRAPH.Dialogs.Sections.DlgMountSectionsDrawingStrings", typeof(DlgMountSectionsDrawingStrings).Assembly);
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

        internal static string Category
        {
            get { return ResourceManager.GetString("Category", resourceCulture); }
        }

        internal static string EndSectionMustBeGreater
        {
            get { return ResourceManager.GetString("EndSectionMustBeGreater", resourceCulture); }
        }

        internal static string EnterNumberOfSheets
        {
            get { return ResourceManager.GetString("EnterNumberOfSheets", resourceCulture); }
        }

        internal static string NumberDate
        {
            get { return ResourceManager.GetString("NumberDate", resourceCulture); }
        }
    }
}
