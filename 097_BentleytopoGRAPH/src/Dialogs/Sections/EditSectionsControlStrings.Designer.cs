namespace Bentley.topoGRAPH.Dialogs.Sections
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class EditSectionsControlStrings
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal EditSectionsControlStrings()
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
                    resourceMan = new global::System.Resources.ResourceManager("Bentley.topoGRAPH.Dialogs.Sections.EditSectionsControlStrings", typeof(EditSectionsControlStrings).Assembly);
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

        internal static string AreYouSureDeletingPoint
        {
            get { return ResourceManager.GetString("AreYouSureDeletingPoint", resourceCulture); }
        }

        internal static string CannotEditSection
        {
            get { return ResourceManager.GetString("CannotEditSection", resourceCulture); }
        }

        internal static string Caption
        {
            get { return ResourceManager.GetString("Caption", resourceCulture); }
        }

        internal static string DeletePoint
        {
            get { return ResourceManager.GetString("DeletePoint", resourceCulture); }
        }

        internal static string DeletePoints
        {
            get { return ResourceManager.GetString("DeletePoints", resourceCulture); }
        }

        internal static string DoublePlatformMismatch
        {
            get { return ResourceManager.GetString("DoublePlatformMismatch", resourceCulture); }
        }

        internal static string ErrorLibraryNotFound
        {
            get { return ResourceManager.GetString("ErrorLibraryNotFound", resourceCulture); }
        }

        internal static string ErrorNoInformedTemplate
        {
            get { return ResourceManager.GetString("ErrorNoInformedTemplate", resourceCulture); }
        }

        internal static string ErrorTemplateNotInformed
        {
            get { return ResourceManager.GetString("ErrorTemplateNotInformed", resourceCulture); }
        }

        internal static string FinishEditingFirst
        {
            get { return ResourceManager.GetString("FinishEditingFirst", resourceCulture); }
        }

        internal static string First
        {
            get { return ResourceManager.GetString("First", resourceCulture); }
        }

        internal static string Generic
        {
            get { return ResourceManager.GetString("Generic", resourceCulture); }
        }

        internal static string LeftElementIsTooSmall
        {
            get { return ResourceManager.GetString("LeftElementIsTooSmall", resourceCulture); }
        }

        internal static string MoreThanTwoPlatforms
        {
            get { return ResourceManager.GetString("MoreThanTwoPlatforms", resourceCulture); }
        }

        internal static string NoGradeFound
        {
            get { return ResourceManager.GetString("NoGradeFound", resourceCulture); }
        }

        internal static string NoLinkedDtm
        {
            get { return ResourceManager.GetString("NoLinkedDtm", resourceCulture); }
        }

        internal static string NoPlatform
        {
            get { return ResourceManager.GetString("NoPlatform", resourceCulture); }
        }

        internal static string NoProfileGroupSelectedMessage
        {
            get { return ResourceManager.GetString("NoProfileGroupSelectedMessage", resourceCulture); }
        }

        internal static string NoProfileGroupSelectedMessageTitle
        {
            get { return ResourceManager.GetString("NoProfileGroupSelectedMessageTitle", resourceCulture); }
        }

        internal static string NoTerrainProfile
        {
            get { return ResourceManager.GetString("NoTerrainProfile", resourceCulture); }
        }

        internal static string Proceed
        {
            get { return ResourceManager.GetString("Proceed", resourceCulture); }
        }

        internal static string ProceedAll
        {
            get { return ResourceManager.GetString("ProceedAll", resourceCulture); }
        }

        internal static string ProjectProfileCannotInterpolate
        {
            get { return ResourceManager.GetString("ProjectProfileCannotInterpolate", resourceCulture); }
        }

        internal static string RightElementIsTooSmall
        {
            get { return ResourceManager.GetString("RightElementIsTooSmall", resourceCulture); }
        }

        internal static string RightVerticalNotable
        {
            get { return ResourceManager.GetString("RightVerticalNotable", resourceCulture); }
        }

        internal static string Second
        {
            get { return ResourceManager.GetString("Second", resourceCulture); }
        }

        internal static string SectionsAreCrossing
        {
            get { return ResourceManager.GetString("SectionsAreCrossing", resourceCulture); }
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

        internal static string String22
        {
            get { return ResourceManager.GetString("String22", resourceCulture); }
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

        internal static string Superelevation
        {
            get { return ResourceManager.GetString("Superelevation", resourceCulture); }
        }

        internal static string TgPointsToCrossSectionConversionErrorMessage
        {
            get { return ResourceManager.GetString("TgPointsToCrossSectionConversionErrorMessage", resourceCulture); }
        }

        internal static string TgPointsToCrossSectionConversionErrorMessageTitle
        {
            get { return ResourceManager.GetString("TgPointsToCrossSectionConversionErrorMessageTitle", resourceCulture); }
        }

        internal static string TheTemplate
        {
            get { return ResourceManager.GetString("TheTemplate", resourceCulture); }
        }

        internal static string ThereIsNoStake
        {
            get { return ResourceManager.GetString("ThereIsNoStake", resourceCulture); }
        }

        internal static string Third
        {
            get { return ResourceManager.GetString("Third", resourceCulture); }
        }

        internal static string VerticalNotable
        {
            get { return ResourceManager.GetString("VerticalNotable", resourceCulture); }
        }

        internal static string WasNotFound
        {
            get { return ResourceManager.GetString("WasNotFound", resourceCulture); }
        }

        internal static string Widening
        {
            get { return ResourceManager.GetString("Widening", resourceCulture); }
        }
    }
}
