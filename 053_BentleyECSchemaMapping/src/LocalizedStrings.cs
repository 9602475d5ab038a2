using System.Globalization;
using System.Resources;

namespace Bentley.EC.SchemaMapping
{
    /// <summary>
    /// The part's localized strings, read from LocalizedStrings.resx.
    /// </summary>
    internal static class LocalizedStrings
    {
        private static readonly ResourceManager s_resourceManager = new ResourceManager("Bentley.EC.SchemaMapping.LocalizedStrings", typeof(LocalizedStrings).Assembly);

        internal static CultureInfo Culture { get; set; }

        internal static string Column0IsNotFoundInTable1 { get { return s_resourceManager.GetString("Column0IsNotFoundInTable1", Culture); } }
        internal static string DocumentFormatIsNotSupportedCurrentlySupportedFormatIs0ButMappingDocumentFormatIs1 { get { return s_resourceManager.GetString("DocumentFormatIsNotSupportedCurrentlySupportedFormatIs0ButMappingDocumentFormatIs1", Culture); } }
        internal static string ExceptionOccuredWhileDeserializingMappingFromAFileItIsPossibleThatTheMappingContainsDatabaseStructureInOldFormatItIsNotPossibleToConvertItToNewFormatSoItWillBeClearedPleasePerformLoadingOfDatabaseStructureOnceAgainExceptionMessage0 { get { return s_resourceManager.GetString("ExceptionOccuredWhileDeserializingMappingFromAFileItIsPossibleThatTheMappingContainsDatabaseStructureInOldFormatItIsNotPossibleToConvertItToNewFormatSoItWillBeClearedPleasePerformLoadingOfDatabaseStructureOnceAgainExceptionMessage0", Culture); } }
        internal static string File { get { return s_resourceManager.GetString("File", Culture); } }
        internal static string SchemaNameInMappingFileIsNotEqualToSchemaNameInFilenameSchemaNameInFile0SchemaNameInFilename1 { get { return s_resourceManager.GetString("SchemaNameInMappingFileIsNotEqualToSchemaNameInFilenameSchemaNameInFile0SchemaNameInFilename1", Culture); } }
        internal static string Table0IsNotFoundInDatabase1 { get { return s_resourceManager.GetString("Table0IsNotFoundInDatabase1", Culture); } }
    }
}
