using System;
using System.Windows.Forms;
using System.Collections.Generic;

namespace PrintOrganizer
{
    public partial class ReplacedFilesDlg : Form
    {

        /// <summary>
        /// Each entry in fileSpecUfs becomes one grid row, in list order; an empty list gives an
        /// empty grid, and a null list throws.
        /// </summary>
        public ReplacedFilesDlg(List<string> fileSpecUfs)
        {
            InitializeComponent();

            m_labelPWReplacedFilesInfo.Text = LocalizableStrings.MESSAGE_PWReplacedFilesInfo;
            // Replace the literal "\n" sequence with a real line break.
            m_labelPWReplacedFilesInfo.Text = m_labelPWReplacedFilesInfo.Text.Replace("\\n", "\n");

            // Populating data to grid-view
            foreach (string fileSpec in fileSpecUfs)
            {
                ReplacedFileNamesGridView.Rows.Add(fileSpec);
            }
        }
    }
}
