using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Janus.Windows.UI;
using Janus.Windows.GridEX;
using Janus.Windows.EditControls;
using Janus.Windows.GridEX.EditControls;
using Bentley.topoGRAPH.Dialogs.DlgBasic;

namespace Bentley.topoGRAPH.Dialogs.Surveying
{
    /// <summary>
    /// This class is used to display a list of errors
    /// </summary>
    public partial class DlgReportErrors : DlgParent
    {
        private StringBuilder message;

        /// <summary>
        /// Initialization of the dialog
        /// </summary>
        /// <param name="listMessage">The string errors</param>
        /// <param name="title">The dialog title</param>
        public DlgReportErrors(List<String> listMessage, String title)
            : base()         
        {
            InitializeComponent();            
            Text = title;            

            message = new StringBuilder();

            // Each message is followed by CRLF, including the last, so the multiline box shows one
            // error per line. An empty list leaves the box empty.
            foreach (string s in listMessage)
            {
                message.Append(s + "\r\n");
            }
        }

        private void DlgReportErrors_Load(object sender, EventArgs e)
        {
            // The text is built in the constructor and shown once the form loads.
            editErrors.Text = message.ToString();

        }
    }
}
