using System;
using System.Windows.Forms;

namespace Bentley.topoGRAPH.Dialogs.General
{
    /// <summary>
    /// Asks the owner to show a property panel (null: none) under the given caption.
    /// </summary>
    public class ShowPropertiesEventArgs : EventArgs
    {
        public Control PropertyPanel { get; private set; }

        public string Caption { get; private set; }

        public ShowPropertiesEventArgs(Control propertyPanel, string caption)
        {
            PropertyPanel = propertyPanel;
            Caption = caption;
        }
    }
}
