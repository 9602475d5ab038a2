namespace Bentley.DesignExplorer.ElementExplorer
    {
    /// <summary>
    /// Class that provides direct send key in options.
    /// </summary>
    public partial class KeyinAction :ProviderToolAction
        {
        /// <summary>
        /// Key-in text sent when the action runs; exposed read-only through Keyin.
        /// </summary>
        string m_keyIn;
        /// <summary>
        /// Constructor that takes in some additional arguments.
        /// </summary>
        /// <param name="labelResourceStringIn">string that is used to render the user interface components.</param>
        /// <param name="toolTipResourceStringIn">tool tip string to provide extra information to the user.</param>
        /// <param name="imageNameIn">image name or header string to render the icon.</param>
        /// <param name="keyIn">especial type of string that is used to send directives to the system.</param>
        /// <param name="stringLocalizerIn"></param>
        public KeyinAction(string labelResourceStringIn, string toolTipResourceStringIn, string imageNameIn, string keyIn, IStringLocalizer stringLocalizerIn) : base(null, labelResourceStringIn, toolTipResourceStringIn, imageNameIn, null, stringLocalizerIn)
            {
            // The base gets a null action function, so SendKeyin has to be assigned here after
            // base construction.
            m_keyIn = keyIn;
            this.ActionFunction = SendKeyin;
            }

        /// <summary>
        /// Getter for the key in data.
        /// </summary>
        public string Keyin
        {
            get { return m_keyIn; }
        }

        /// <summary>
        /// The Dispose method of the class.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
            {
            // Nothing of its own to release; disposal only forwards.
            base.Dispose(disposing);
            }
        }
    }
