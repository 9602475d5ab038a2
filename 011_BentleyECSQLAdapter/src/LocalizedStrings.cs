using System.Globalization;
using System.Resources;

namespace Bentley.EC.SQLAdapter
{
    /// <summary>
    /// The part's localized strings, read from LocalizedStrings.resx.
    /// </summary>
    internal static class LocalizedStrings
    {
        private static readonly ResourceManager s_resourceManager = new ResourceManager("Bentley.EC.SQLAdapter.LocalizedStrings", typeof(LocalizedStrings).Assembly);

        internal static CultureInfo Culture { get; set; }

        internal static string AnyNonEmptyStringThatShouldBeDifferentFromAnyPartOfAnyPossibleValue { get { return s_resourceManager.GetString("AnyNonEmptyStringThatShouldBeDifferentFromAnyPartOfAnyPossibleValue", Culture); } }
        internal static string AnyNonSpaceCharacterStringToQuoteTheUnitsValueInCaseOfOrCorrespondingRightValueWillBeUsedRespectevely { get { return s_resourceManager.GetString("AnyNonSpaceCharacterStringToQuoteTheUnitsValueInCaseOfOrCorrespondingRightValueWillBeUsedRespectevely", Culture); } }
        internal static string AtLeastOneConnectionShouldBeSet { get { return s_resourceManager.GetString("AtLeastOneConnectionShouldBeSet", Culture); } }
        internal static string CannotSetSQLInstanceFullNameToNULL { get { return s_resourceManager.GetString("CannotSetSQLInstanceFullNameToNULL", Culture); } }
        internal static string Class0HasNoActiveMapping { get { return s_resourceManager.GetString("Class0HasNoActiveMapping", Culture); } }
        internal static string ConcatenatesAValueAndItsUnitsIntoSomethingLike200KmH { get { return s_resourceManager.GetString("ConcatenatesAValueAndItsUnitsIntoSomethingLike200KmH", Culture); } }
        internal static string Database0HasNoConnectionString { get { return s_resourceManager.GetString("Database0HasNoConnectionString", Culture); } }
        internal static string ExecutingSqlStatement { get { return s_resourceManager.GetString("ExecutingSqlStatement", Culture); } }
        internal static string FieldsWhichMayBeTooSmallToHoldData { get { return s_resourceManager.GetString("FieldsWhichMayBeTooSmallToHoldData", Culture); } }
        internal static string InternalErrorReaderAssignedToUnregisteredConnection { get { return s_resourceManager.GetString("InternalErrorReaderAssignedToUnregisteredConnection", Culture); } }
        internal static string JoinsSeveralValuesIntoOneSplitsOneValueIntoSeveralUsingProvidedSeparatorString { get { return s_resourceManager.GetString("JoinsSeveralValuesIntoOneSplitsOneValueIntoSeveralUsingProvidedSeparatorString", Culture); } }
        internal static string ObligatoryParameter0IsNotSet { get { return s_resourceManager.GetString("ObligatoryParameter0IsNotSet", Culture); } }
        internal static string Property0IsNotMappedInClass1 { get { return s_resourceManager.GetString("Property0IsNotMappedInClass1", Culture); } }
        internal static string ProvidedValue0HasLessDataThanNeededToFill1Columns { get { return s_resourceManager.GetString("ProvidedValue0HasLessDataThanNeededToFill1Columns", Culture); } }
        internal static string ProvidedValue0HasMoreDataThanNeededToFill1Columns { get { return s_resourceManager.GetString("ProvidedValue0HasMoreDataThanNeededToFill1Columns", Culture); } }
        internal static string QuotingStringCannotContainSpaceCharacters { get { return s_resourceManager.GetString("QuotingStringCannotContainSpaceCharacters", Culture); } }
        internal static string RequiredParameter0IsNotSet { get { return s_resourceManager.GetString("RequiredParameter0IsNotSet", Culture); } }
        internal static string SQLAdapterHasBeenDisposed { get { return s_resourceManager.GetString("SQLAdapterHasBeenDisposed", Culture); } }
        internal static string SQLInstanceExtendedDataHasBeenCorruptedNotMappedColumnsItemHasIncorrectType0 { get { return s_resourceManager.GetString("SQLInstanceExtendedDataHasBeenCorruptedNotMappedColumnsItemHasIncorrectType0", Culture); } }
        internal static string Separator { get { return s_resourceManager.GetString("Separator", Culture); } }
        internal static string ShouldnTBeEmpty { get { return s_resourceManager.GetString("ShouldnTBeEmpty", Culture); } }
        internal static string Statement0HasFailed1 { get { return s_resourceManager.GetString("Statement0HasFailed1", Culture); } }
        internal static string TheValue0CannotBeParsedUsing1 { get { return s_resourceManager.GetString("TheValue0CannotBeParsedUsing1", Culture); } }
        internal static string UnitsQuotingChar { get { return s_resourceManager.GetString("UnitsQuotingChar", Culture); } }
        internal static string WrongNumberOfProvidedColumns0InsteadOf2 { get { return s_resourceManager.GetString("WrongNumberOfProvidedColumns0InsteadOf2", Culture); } }
    }
}
