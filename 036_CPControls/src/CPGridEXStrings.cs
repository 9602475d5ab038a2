using System.Resources;

namespace CPControls
{
    /// <summary>
    /// Localized texts of the part, read from CPGridEXStrings.resx.
    /// </summary>
    internal class CPGridEXStrings
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("CPControls.CPGridEXStrings", typeof(CPGridEXStrings).Assembly);
                }
                return resourceMan;
            }
        }

        internal static string CalendarNoneButton { get { return ResourceManager.GetString("CalendarNoneButton"); } }
        internal static string CalendarTodayButton { get { return ResourceManager.GetString("CalendarTodayButton"); } }
        internal static string DropDownCancelButton { get { return ResourceManager.GetString("DropDownCancelButton"); } }
        internal static string DropDownOkButton { get { return ResourceManager.GetString("DropDownOkButton"); } }
        internal static string EmptyGridInfo { get { return ResourceManager.GetString("EmptyGridInfo"); } }
        internal static string FilterRowConditionBeginsWith { get { return ResourceManager.GetString("FilterRowConditionBeginsWith"); } }
        internal static string FilterRowConditionClear { get { return ResourceManager.GetString("FilterRowConditionClear"); } }
        internal static string FilterRowConditionContains { get { return ResourceManager.GetString("FilterRowConditionContains"); } }
        internal static string FilterRowConditionEndsWith { get { return ResourceManager.GetString("FilterRowConditionEndsWith"); } }
        internal static string FilterRowConditionEqual { get { return ResourceManager.GetString("FilterRowConditionEqual"); } }
        internal static string FilterRowConditionGreaterThan { get { return ResourceManager.GetString("FilterRowConditionGreaterThan"); } }
        internal static string FilterRowConditionGreaterThanOrEqual { get { return ResourceManager.GetString("FilterRowConditionGreaterThanOrEqual"); } }
        internal static string FilterRowConditionIsEmpty { get { return ResourceManager.GetString("FilterRowConditionIsEmpty"); } }
        internal static string FilterRowConditionLessThan { get { return ResourceManager.GetString("FilterRowConditionLessThan"); } }
        internal static string FilterRowConditionLessThanOrEqual { get { return ResourceManager.GetString("FilterRowConditionLessThanOrEqual"); } }
        internal static string FilterRowConditionNotContains { get { return ResourceManager.GetString("FilterRowConditionNotContains"); } }
        internal static string FilterRowConditionNotEqual { get { return ResourceManager.GetString("FilterRowConditionNotEqual"); } }
        internal static string FilterRowConditionNotIsEmpty { get { return ResourceManager.GetString("FilterRowConditionNotIsEmpty"); } }
        internal static string FilterRowInfoText { get { return ResourceManager.GetString("FilterRowInfoText"); } }
        internal static string GroupByBoxInfo { get { return ResourceManager.GetString("GroupByBoxInfo"); } }
        internal static string OutlookDateBeyondNextMonth { get { return ResourceManager.GetString("OutlookDateBeyondNextMonth"); } }
        internal static string OutlookDateEarlierThisMonth { get { return ResourceManager.GetString("OutlookDateEarlierThisMonth"); } }
        internal static string OutlookDateEmpty { get { return ResourceManager.GetString("OutlookDateEmpty"); } }
        internal static string OutlookDateLastMonth { get { return ResourceManager.GetString("OutlookDateLastMonth"); } }
        internal static string OutlookDateLastWeek { get { return ResourceManager.GetString("OutlookDateLastWeek"); } }
        internal static string OutlookDateLaterThisMonth { get { return ResourceManager.GetString("OutlookDateLaterThisMonth"); } }
        internal static string OutlookDateNextMonth { get { return ResourceManager.GetString("OutlookDateNextMonth"); } }
        internal static string OutlookDateNextWeek { get { return ResourceManager.GetString("OutlookDateNextWeek"); } }
        internal static string OutlookDateOlder { get { return ResourceManager.GetString("OutlookDateOlder"); } }
        internal static string OutlookDateThreeWeeksAgo { get { return ResourceManager.GetString("OutlookDateThreeWeeksAgo"); } }
        internal static string OutlookDateThreeWeeksAway { get { return ResourceManager.GetString("OutlookDateThreeWeeksAway"); } }
        internal static string OutlookDateToday { get { return ResourceManager.GetString("OutlookDateToday"); } }
        internal static string OutlookDateTomorrow { get { return ResourceManager.GetString("OutlookDateTomorrow"); } }
        internal static string OutlookDateTwoWeeksAgo { get { return ResourceManager.GetString("OutlookDateTwoWeeksAgo"); } }
        internal static string OutlookDateTwoWeeksAway { get { return ResourceManager.GetString("OutlookDateTwoWeeksAway"); } }
        internal static string OutlookDateYesterday { get { return ResourceManager.GetString("OutlookDateYesterday"); } }
        internal static string RecordNavigator { get { return ResourceManager.GetString("RecordNavigator"); } }
        internal static string RecordNavigatorError { get { return ResourceManager.GetString("RecordNavigatorError"); } }
        internal static string ExportToExcel { get { return ResourceManager.GetString("ExportToExcel"); } }
        internal static string MSFileFilter_Excel { get { return ResourceManager.GetString("MSFileFilter_Excel"); } }
        internal static string ExportToCSV { get { return ResourceManager.GetString("ExportToCSV"); } }
        internal static string MSFileFilter_CSV { get { return ResourceManager.GetString("MSFileFilter_CSV"); } }
    }
}
