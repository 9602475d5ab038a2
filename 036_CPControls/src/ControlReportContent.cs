namespace CPControls
{
    /// <summary>
    /// Enumerated type to describe what is shown in the report 
    /// </summary>
    public enum ControlReportContent : int
    {
        /// <summary>
        /// Undefined is 0, so an uninitialized field means no content.
        /// </summary>
        Undefined = 0,

        Hour,

        Date,

        DateHour,

        PageNumber,

        PageNumberOf,

        ReportName,

        ProjectName,

        Site,

        CompanyName,

        UserText,

        /// <summary>
        /// The label's text taken as a report expression.
        /// </summary>
        Expression
    }
}
