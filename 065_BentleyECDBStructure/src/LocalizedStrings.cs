using System.Globalization;
using System.Resources;

namespace Bentley.EC.DBStructure
{
    /// <summary>
    /// The part's localized strings, read from LocalizedStrings.resx.
    /// </summary>
    internal static class LocalizedStrings
    {
        private static readonly ResourceManager s_resourceManager = new ResourceManager("Bentley.EC.DBStructure.LocalizedStrings", typeof(LocalizedStrings).Assembly);

        internal static CultureInfo Culture { get; set; }

        internal static string Attribute0IsMissingInTag1 { get { return s_resourceManager.GetString("Attribute0IsMissingInTag1", Culture); } }
        internal static string ChildColumnsListHave0ItemsThanTheParentOne { get { return s_resourceManager.GetString("ChildColumnsListHave0ItemsThanTheParentOne", Culture); } }
        internal static string Column0ReferencedInIndex1IsNotFound { get { return s_resourceManager.GetString("Column0ReferencedInIndex1IsNotFound", Culture); } }
        internal static string FailedToOpenConnectionBecauseSpecifiedConnectionStringIsInvalid { get { return s_resourceManager.GetString("FailedToOpenConnectionBecauseSpecifiedConnectionStringIsInvalid", Culture); } }
        internal static string FailedToOpenConnectionBecauseSpecifiedConnectionStringIsInvalidSeeDetailedDescriptionBelow0 { get { return s_resourceManager.GetString("FailedToOpenConnectionBecauseSpecifiedConnectionStringIsInvalidSeeDetailedDescriptionBelow0", Culture); } }
        internal static string ForeignKey01 { get { return s_resourceManager.GetString("ForeignKey01", Culture); } }
        internal static string Less { get { return s_resourceManager.GetString("Less", Culture); } }
        internal static string More { get { return s_resourceManager.GetString("More", Culture); } }
        internal static string Object0AlreadyExists { get { return s_resourceManager.GetString("Object0AlreadyExists", Culture); } }
        internal static string ParentTableIsNotSet { get { return s_resourceManager.GetString("ParentTableIsNotSet", Culture); } }
        internal static string PrimaryKeyAlreadyExists { get { return s_resourceManager.GetString("PrimaryKeyAlreadyExists", Culture); } }
        internal static string Provider0IsNotAvailable { get { return s_resourceManager.GetString("Provider0IsNotAvailable", Culture); } }
        internal static string ProviderFactoryForProvider0IsNotAvailable { get { return s_resourceManager.GetString("ProviderFactoryForProvider0IsNotAvailable", Culture); } }
        internal static string SomeColumnsThatAreReferencedInTheForeignKeySerializationAreNotPresentInTheParentTable { get { return s_resourceManager.GetString("SomeColumnsThatAreReferencedInTheForeignKeySerializationAreNotPresentInTheParentTable", Culture); } }
        internal static string SomeOfChildColumnsAreNotCompatibleWithTheCorrespondingParentOnes { get { return s_resourceManager.GetString("SomeOfChildColumnsAreNotCompatibleWithTheCorrespondingParentOnes", Culture); } }
        internal static string Tag0IsExpectedBut1IsFound { get { return s_resourceManager.GetString("Tag0IsExpectedBut1IsFound", Culture); } }
    }
}
