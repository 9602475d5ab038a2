namespace Bentley.topoGRAPH.Dialogs.Sections
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class DlgProfileGroupStrings
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal DlgProfileGroupStrings()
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
                    resourceMan = new global::System.Resources.ResourceManager("Bentley.topoGRAPH.Dialogs.Sections.DlgProfileGroupStrings", typeof(DlgProfileGroupStrings).Assembly);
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

        internal static string CopyProfileGroups
        {
            get { return ResourceManager.GetString("CopyProfileGroups", resourceCulture); }
        }

        internal static string CreateProfileGroup
        {
            get { return ResourceManager.GetString("CreateProfileGroup", resourceCulture); }
        }

        internal static string ExportProfileGroupPoints
        {
            get { return ResourceManager.GetString("ExportProfileGroupPoints", resourceCulture); }
        }

        internal static string Generic
        {
            get { return ResourceManager.GetString("Generic", resourceCulture); }
        }

        internal static string GenericAlreadyExists
        {
            get { return ResourceManager.GetString("GenericAlreadyExists", resourceCulture); }
        }

        internal static string InterpolateProfileGroupPoints
        {
            get { return ResourceManager.GetString("InterpolateProfileGroupPoints", resourceCulture); }
        }

        internal static string ProfileGroup
        {
            get { return ResourceManager.GetString("ProfileGroup", resourceCulture); }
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

        internal static string String19
        {
            get { return ResourceManager.GetString("String19", resourceCulture); }
        }

        internal static string String2
        {
            get { return ResourceManager.GetString("String2", resourceCulture); }
        }

        internal static string String20
        {
            get { return ResourceManager.GetString("String20", resourceCulture); }
        }

        internal static string String21
        {
            get { return ResourceManager.GetString("String21", resourceCulture); }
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

        internal static string String6
        {
            get { return ResourceManager.GetString("String6", resourceCulture); }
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
