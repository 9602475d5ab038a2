// Stand-in for the Telerik reporting library: an item showing a text; a value starting with '=' is an expression
// (Fields.X, PageNumber, PageCount, 'literals', numbers, +, and the report's public static functions).
namespace Telerik.Reporting
{
    public abstract class TextItemBase : ReportItem
    {
        protected TextItemBase()
        {
            CanGrow = true;
            TextWrap = true;
        }

        public string Value { get; set; }

        /// <summary>Grows downward when the text needs more room than its size.</summary>
        public bool CanGrow { get; set; }

        public bool CanShrink { get; set; }

        public bool TextWrap { get; set; }

        /// <summary>A composite format applied to the value, e.g. "{0:F3}".</summary>
        public string Format { get; set; }
    }
}
