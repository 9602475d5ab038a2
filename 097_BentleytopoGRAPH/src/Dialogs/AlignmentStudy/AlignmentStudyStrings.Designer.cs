namespace Bentley.topoGRAPH.Dialogs.AlignmentStudy
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class AlignmentStudyStrings
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal AlignmentStudyStrings()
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
                    resourceMan = new global::System.Resources.ResourceManager("Bentley.topoGRAPH.Dialogs.AlignmentStudy.AlignmentStudyStrings", typeof(AlignmentStudyStrings).Assembly);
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

        internal static string Invalid_X_value
        {
            get { return ResourceManager.GetString("Invalid_X_value", resourceCulture); }
        }

        internal static string Invalid_Y_value
        {
            get { return ResourceManager.GetString("Invalid_Y_value", resourceCulture); }
        }

        internal static string Invalid_arc
        {
            get { return ResourceManager.GetString("Invalid_arc", resourceCulture); }
        }

        internal static string Invalid_azimuth_value
        {
            get { return ResourceManager.GetString("Invalid_azimuth_value", resourceCulture); }
        }

        internal static string Invalid_distance_value
        {
            get { return ResourceManager.GetString("Invalid_distance_value", resourceCulture); }
        }

        internal static string Invalid_elevation_value
        {
            get { return ResourceManager.GetString("Invalid_elevation_value", resourceCulture); }
        }

        internal static string Invalid_incoming_gradient
        {
            get { return ResourceManager.GetString("Invalid_incoming_gradient", resourceCulture); }
        }

        internal static string Invalid_length_value
        {
            get { return ResourceManager.GetString("Invalid_length_value", resourceCulture); }
        }

        internal static string Invalid_radius_value
        {
            get { return ResourceManager.GetString("Invalid_radius_value", resourceCulture); }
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

        internal static string String18
        {
            get { return ResourceManager.GetString("String18", resourceCulture); }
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
