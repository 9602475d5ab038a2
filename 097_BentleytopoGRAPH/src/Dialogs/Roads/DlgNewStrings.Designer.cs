namespace Bentley.topoGRAPH.Dialogs.Roads
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class DlgNewStrings
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal DlgNewStrings()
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
                    resourceMan = new global::System.Resources.ResourceManager("Bentley.topoGRAPH.Dialogs.Roads.DlgNewStrings", typeof(DlgNewStrings).Assembly);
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

        internal static string NameMustBeInformed
        {
            get { return ResourceManager.GetString("NameMustBeInformed", resourceCulture); }
        }

        internal static string XMustBeInformed
        {
            get { return ResourceManager.GetString("XMustBeInformed", resourceCulture); }
        }

        internal static string YMustBeInformed
        {
            get { return ResourceManager.GetString("YMustBeInformed", resourceCulture); }
        }
    }
}
