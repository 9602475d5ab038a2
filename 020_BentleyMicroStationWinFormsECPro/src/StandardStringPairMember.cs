namespace Bentley.MicroStation.WinForms.ECPropertyPane
{
    /// <summary>
    /// A class for holding 2 strings 
    /// </summary>
    public class StandardStringPairMember
    {
        private string m_DisplayString;
        private string m_ValueString;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="displayString">Value to display in UI</param>
        /// <param name="valueString">A corresponding internal value</param>
        public StandardStringPairMember(string displayString, string valueString)
        {
            this.m_DisplayString = displayString;
            this.m_ValueString = valueString;
        }
        /// <summary>
        /// Accessor for DipslayString property
        /// </summary>
        public string DisplayString
        {
            get { return this.m_DisplayString; }
            set { this.m_DisplayString = value; }
        }
        /// <summary>
        /// Accessor for ValueString property
        /// </summary>
        public string ValueString
        {
            get { return this.m_ValueString; }
            set { this.m_ValueString = value; }
        }

        /// <summary>
        /// Override ToString() so this type can be displayed in lists.
        /// </summary>
        /// <returns>this.DisplayString</returns>
        public override string ToString()
        {
            return this.DisplayString;
        }
    }
}
