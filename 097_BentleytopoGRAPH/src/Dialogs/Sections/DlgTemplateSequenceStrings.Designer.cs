namespace Bentley.topoGRAPH.Dialogs.Sections
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class DlgTemplateSequenceStrings
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal DlgTemplateSequenceStrings()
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
                    resourceMan = new global::System.Resources.ResourceManager("Bentley.topoGRAPH.Dialogs.Sections.DlgTemplateSequenceStrings", typeof(DlgTemplateSequenceStrings).Assembly);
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

        internal static string Apply
        {
            get { return ResourceManager.GetString("Apply", resourceCulture); }
        }

        internal static string CloseAnyway
        {
            get { return ResourceManager.GetString("CloseAnyway", resourceCulture); }
        }

        internal static string ErrorFirstMustBeInformed
        {
            get { return ResourceManager.GetString("ErrorFirstMustBeInformed", resourceCulture); }
        }

        internal static string ErrorNoDataFound
        {
            get { return ResourceManager.GetString("ErrorNoDataFound", resourceCulture); }
        }

        internal static string NoPlatform
        {
            get { return ResourceManager.GetString("NoPlatform", resourceCulture); }
        }

        internal static string NoTemplateFound
        {
            get { return ResourceManager.GetString("NoTemplateFound", resourceCulture); }
        }

        internal static string NotFound
        {
            get { return ResourceManager.GetString("NotFound", resourceCulture); }
        }

        internal static string OutOfSequence
        {
            get { return ResourceManager.GetString("OutOfSequence", resourceCulture); }
        }

        internal static string Outdated
        {
            get { return ResourceManager.GetString("Outdated", resourceCulture); }
        }

        internal static string Progressive
        {
            get { return ResourceManager.GetString("Progressive", resourceCulture); }
        }

        internal static string String1
        {
            get { return ResourceManager.GetString("String1", resourceCulture); }
        }

        internal static string String2
        {
            get { return ResourceManager.GetString("String2", resourceCulture); }
        }

        internal static string String3
        {
            get { return ResourceManager.GetString("String3", resourceCulture); }
        }

        internal static string TemplateNotFound
        {
            get { return ResourceManager.GetString("TemplateNotFound", resourceCulture); }
        }

        internal static string TheTemplate
        {
            get { return ResourceManager.GetString("TheTemplate", resourceCulture); }
        }

        internal static string Updated
        {
            get { return ResourceManager.GetString("Updated", resourceCulture); }
        }
    }
}
