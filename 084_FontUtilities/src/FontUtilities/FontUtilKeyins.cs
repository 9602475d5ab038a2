using Bentley.MicroStation.Interop;
using Bentley.MicroStation.General;
using Bentley.Interop.MicroStationDGN;

namespace FontUtilities
	{
    /// <summary>
    /// Holds the keyin entry points; DialogOpen is static, so no instance is needed for it.
    /// </summary>
    public class FontUtilKeyins
        {

        #region Methods

        /// <summary>
        /// Class constructor. Initialize your keyin class with this method.
        /// </summary>
        public FontUtilKeyins()
            {
            return;
            }

        /// <summary>
        /// Shows the dialog
        /// </summary>
        public static void DialogOpen(string unparsed)
            {
            // Call ShowDialog() just to show the dialog.   
            FontUtilitiesApplication addonInstance = FontUtilitiesApplication.Application;
            // Application can be null when the add-in is not loaded, and the keyin then does
            // nothing.
            if (null != addonInstance) 
                addonInstance.ShowDialog();   
            }

        #endregion /* End methods */

        } /* End class FontUtilKeyins */
    }
