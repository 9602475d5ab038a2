namespace Bentley.topoGRAPH.Dialogs.Sections
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class DlgPavementLayerStrings
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal DlgPavementLayerStrings()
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
                    resourceMan = new global::System.Resources.ResourceManager("Bentley.topoGRAPH.Dialogs.Sections.DlgPavementLayerStrings", typeof(DlgPavementLayerStrings).Assembly);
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

        internal static string AllLeftCutValuesMustBeInformed
        {
            get { return ResourceManager.GetString("AllLeftCutValuesMustBeInformed", resourceCulture); }
        }

        internal static string AllLeftFillValuesMustBeInformed
        {
            get { return ResourceManager.GetString("AllLeftFillValuesMustBeInformed", resourceCulture); }
        }

        internal static string AllRightCutValuesMustBeInformed
        {
            get { return ResourceManager.GetString("AllRightCutValuesMustBeInformed", resourceCulture); }
        }

        internal static string AllRightFillValuesMustBeInformed
        {
            get { return ResourceManager.GetString("AllRightFillValuesMustBeInformed", resourceCulture); }
        }

        internal static string Base
        {
            get { return ResourceManager.GetString("Base", resourceCulture); }
        }

        internal static string LeftVegetalMustBeInformed
        {
            get { return ResourceManager.GetString("LeftVegetalMustBeInformed", resourceCulture); }
        }

        internal static string RightVegetalMustBeInformed
        {
            get { return ResourceManager.GetString("RightVegetalMustBeInformed", resourceCulture); }
        }

        internal static string Shoulder
        {
            get { return ResourceManager.GetString("Shoulder", resourceCulture); }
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

        internal static string SubBase
        {
            get { return ResourceManager.GetString("SubBase", resourceCulture); }
        }

        internal static string SubGrade
        {
            get { return ResourceManager.GetString("SubGrade", resourceCulture); }
        }

        internal static string Surface
        {
            get { return ResourceManager.GetString("Surface", resourceCulture); }
        }
    }
}
