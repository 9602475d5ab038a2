/*
 * Immutable pairing of an integer with a display label. ToString returns the label, so list and
 * combo controls that show items through ToString display the text, while callers read the number
 * back with GetValue.
 */
namespace Bentley.ViewAttributesDialog.Core
    {
    internal sealed class IntWithLabel
        {
        #region Member Data
        private int m_value;
        private string m_label;
        #endregion // Member Data
        
        #region Accessors/Mutators
        public int GetValue()
            {
            return this.m_value;
            }

        public string GetLabel()
            {
            return this.m_label;
            }
        #endregion
        
        #region Construction
        public IntWithLabel(int value, string label)
            {
            this.m_value = value;
            this.m_label = label;
            }
        #endregion // Construction

        #region Base Method Implementations
        public sealed override string ToString()
            {
            return this.m_label;
            }
        #endregion // Base Method Implementations
        } // class IntWithLabel
    }
