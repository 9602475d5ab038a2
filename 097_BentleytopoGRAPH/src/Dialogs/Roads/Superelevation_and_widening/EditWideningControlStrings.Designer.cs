namespace Bentley.topoGRAPH.Dialogs.Roads.Superelevation_and_widening
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class EditWideningControlStrings
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal EditWideningControlStrings()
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
                    resourceMan = new global::System.Resources.ResourceManager("Bentley.topoGRAPH.Dialogs.Roads.Superelevation_and_widening.EditWideningControlStrings", typeof(EditWideningControlStrings).Assembly);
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

        internal static string BetweenAxisDistanceNotFound
        {
            get { return ResourceManager.GetString("BetweenAxisDistanceNotFound", resourceCulture); }
        }

        internal static string ExternalSide
        {
            get { return ResourceManager.GetString("ExternalSide", resourceCulture); }
        }

        internal static string InternalSide
        {
            get { return ResourceManager.GetString("InternalSide", resourceCulture); }
        }

        internal static string LeftCarriageway
        {
            get { return ResourceManager.GetString("LeftCarriageway", resourceCulture); }
        }

        internal static string OneHalf
        {
            get { return ResourceManager.GetString("OneHalf", resourceCulture); }
        }

        internal static string Progressive
        {
            get { return ResourceManager.GetString("Progressive", resourceCulture); }
        }

        internal static string RightCarriageway
        {
            get { return ResourceManager.GetString("RightCarriageway", resourceCulture); }
        }

        internal static string SingleCarriageway
        {
            get { return ResourceManager.GetString("SingleCarriageway", resourceCulture); }
        }

        internal static string Stake
        {
            get { return ResourceManager.GetString("Stake", resourceCulture); }
        }

        internal static string String2
        {
            get { return ResourceManager.GetString("String2", resourceCulture); }
        }

        internal static string String3
        {
            get { return ResourceManager.GetString("String3", resourceCulture); }
        }

        internal static string WideningGridDataNotSaved
        {
            get { return ResourceManager.GetString("WideningGridDataNotSaved", resourceCulture); }
        }
    }
}
