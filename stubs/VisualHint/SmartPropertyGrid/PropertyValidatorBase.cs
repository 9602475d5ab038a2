// Stand-in for the VisualHint smart property grid: checks a value before the grid writes it.
namespace VisualHint.SmartPropertyGrid
{
    public abstract class PropertyValidatorBase
    {
        /// <summary>Message of the last failed check, shown by the grid.</summary>
        public static string Message = "";

        /// <summary>The row being validated; set by the grid before Check.</summary>
        public PropertyEnumerator Enumerator { get; set; }

        public abstract bool Check(object value, bool modify);
    }
}
