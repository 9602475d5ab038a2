namespace Bentley.topoGRAPH.Dialogs.Roads
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class EditHAlignmentControlStrings
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal EditHAlignmentControlStrings()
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
                    resourceMan = new global::System.Resources.ResourceManager("Bentley.topoGRAPH.Dialogs.Roads.EditHAlignmentControlStrings", typeof(EditHAlignmentControlStrings).Assembly);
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

        internal static string Define_at_least_one_curve
        {
            get { return ResourceManager.GetString("Define_at_least_one_curve", resourceCulture); }
        }

        internal static string Define_at_least_one_pih
        {
            get { return ResourceManager.GetString("Define_at_least_one_pih", resourceCulture); }
        }

        internal static string Define_at_least_two_curves
        {
            get { return ResourceManager.GetString("Define_at_least_two_curves", resourceCulture); }
        }

        internal static string String1
        {
            get { return ResourceManager.GetString("String1", resourceCulture); }
        }

        internal static string String10
        {
            get { return ResourceManager.GetString("String10", resourceCulture); }
        }

        internal static string String11
        {
            get { return ResourceManager.GetString("String11", resourceCulture); }
        }

        internal static string String12
        {
            get { return ResourceManager.GetString("String12", resourceCulture); }
        }

        internal static string String13
        {
            get { return ResourceManager.GetString("String13", resourceCulture); }
        }

        internal static string String14
        {
            get { return ResourceManager.GetString("String14", resourceCulture); }
        }

        internal static string String15
        {
            get { return ResourceManager.GetString("String15", resourceCulture); }
        }

        internal static string String16
        {
            get { return ResourceManager.GetString("String16", resourceCulture); }
        }

        internal static string String17
        {
            get { return ResourceManager.GetString("String17", resourceCulture); }
        }

        internal static string String2
        {
            get { return ResourceManager.GetString("String2", resourceCulture); }
        }

        internal static string String3
        {
            get { return ResourceManager.GetString("String3", resourceCulture); }
        }

        internal static string String4
        {
            get { return ResourceManager.GetString("String4", resourceCulture); }
        }

        internal static string String5
        {
            get { return ResourceManager.GetString("String5", resourceCulture); }
        }

        internal static string String7
        {
            get { return ResourceManager.GetString("String7", resourceCulture); }
        }

        internal static string String8
        {
            get { return ResourceManager.GetString("String8", resourceCulture); }
        }

        internal static string String9
        {
            get { return ResourceManager.GetString("String9", resourceCulture); }
        }
    }
}
