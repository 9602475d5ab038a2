/*
 * Previews the names that a name expression produces for a set of print definitions. The mode
 * chooses between output file names and new print definition names, and it sets the title, the
 * column headers and the help keyword. PopulateList numbers the definitions 1, 2, 3 through their
 * Sequence property, evaluates the expression for each one and shows the result next to its
 * current name. It runs on Load, and again whenever the caller passes a new expression to
 * UpdateNames. On close, every definition's Sequence is set back to 0 and DialogClosedEvent is
 * raised.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Bentley.MicroStation.Print;
using Bentley.Internal.MicroStation;
using System.Collections.Specialized;

namespace PrintOrganizer
    {
    /*=================================================================================**//**
    * @bsiclass
    +===============+===============+===============+===============+===============+======*/
    internal partial class FilenamesPreviewDialog : Form
        {
        /// <summary>
        /// Output file names or print definition names; this controls the title, the headers, the
        /// help topic, the dummy-definition path and the file extension.
        /// </summary>
        NameExpressionDialogMode            m_dialogMode;
        string                              m_expression;
        /// <summary>
        /// The caller's definitions themselves; PopulateList and the close handler write their
        /// Sequence property.
        /// </summary>
        ICollection<IPrintDefinition>       m_psPrintDefs; 
        /// <summary>
        /// When set, output file names get this printer's default extension. When null, bare names
        /// are shown.
        /// </summary>
        IPrinter                            m_printer;
        /// <summary>
        /// Raised from FormClosed, after the Sequence values are reset.
        /// </summary>
        public EventHandler                 DialogClosedEvent;

        /*-----------------------------------------------------------------------------**//**
        * @bsimethod
        +---------------+---------------+---------------+---------------+---------------+------*/
        public FilenamesPreviewDialog (NameExpressionDialogMode mode, ICollection<IPrintDefinition> printDefs, string expression)
            {
            InitializeComponent();

            HelpRequested += new HelpEventHandler(this.FilenamesPreviewDialog_HelpRequested);

             m_dialogMode   = mode;
             m_psPrintDefs  = printDefs;
             m_expression   = expression;

            if (NameExpressionDialogMode.OutputFileName == m_dialogMode)
                {
                Text = LocalizableStrings.LABEL_DialogTitleOutputFilenamesPreview;
                }
            else
                {
                Text = LocalizableStrings.LABEL_DialogTitlePrintDefNamesPreview;
                }

            return;
            }
        /*-----------------------------------------------------------------------------**//**
        * @bsiproperty
        +---------------+---------------+---------------+---------------+---------------+------*/
        public IPrinter CurrentPrinter
            {
            set { m_printer = value; }
            }

        /*-----------------------------------------------------------------------------**//**
        * @bsimethod
        +---------------+---------------+---------------+---------------+---------------+------*/
        public void UpdateNames (string expression)
            {
            // This dialog's expression is a reference to the caller's string used on OK.
            // Need to copy the contents to the dialog's own string independently.
             m_expression = expression;
            // Evaluation can be slow for many definitions, so the wait cursor brackets the
            // refresh.
            App.BeginWaitCursor();
            PopulateList();
            App.EndWaitCursor();
            return;
            }

        /*-----------------------------------------------------------------------------**//**
        * @bsimethod                         
        +---------------+---------------+---------------+---------------+---------------+------*/
        void FilenamesPreviewDialog_HelpRequested (object sender, HelpEventArgs hlpevent)
            {
            string helpKeyword = NameExpressionDialogMode.OutputFileName == m_dialogMode
                               ? "PrintOrganizerFilenamesPreviewDialog"
                               : "PrintOrganizerPrintDefNamePreviewDialog";

            Utilities.ShowDialogHelp (this, helpKeyword);
            hlpevent.Handled = true;
            }
        /*-----------------------------------------------------------------------------**//**
        * @bsimethod                                        
        +---------------+---------------+---------------+---------------+---------------+------*/
        void FilenamesPreviewDialog_Load (object sender, EventArgs e)
            {
            // The size at load becomes the minimum.
            this.MinimumSize = this.Size;

            // Change the header labels.
            if (NameExpressionDialogMode.OutputFileName == m_dialogMode)
                {
                m_listViewNames.Columns[0].Text = LocalizableStrings.LABEL_FilenamesDlgColumnHeaderPrintDefName;
                m_listViewNames.Columns[1].Text = LocalizableStrings.LABEL_FilenamesDlgColumnHeaderOutputFileName;
                }
            else
                {
                m_listViewNames.Columns[0].Text = LocalizableStrings.LABEL_FilenamesDlgColumnHeaderOldPrintDefName;
                m_listViewNames.Columns[1].Text = LocalizableStrings.LABEL_FilenamesDlgColumnHeaderNewPrintDefName;
                }

            // Reset column widths to one half the ListView client size subtracting the borders.
            int columnWidth = (m_listViewNames.Width - 5)/2;
            // Each column gets half the width less the border. For example, a list 405 pixels wide
            // gives (405-5)/2 = 200 per column.
            m_listViewNames.Columns[0].Width = columnWidth;
            m_listViewNames.Columns[1].Width = columnWidth;

            PopulateList();
            }
        /*-----------------------------------------------------------------------------**//**
        * @bsimethod                                        
        +---------------+---------------+---------------+---------------+---------------+------*/
        void FilenamesPreviewDialog_FormClosed (object sender, FormClosedEventArgs e)
            {
            // Reset the Sequence property to 0 on each 
            foreach (IPrintDefinition printDef in m_psPrintDefs)
                printDef.SetPropertyValue ("Sequence", 0);

            // Invoked only when a handler is attached.
            if ( null != DialogClosedEvent)
                DialogClosedEvent.Invoke (this, new EventArgs());
            }
        /*-----------------------------------------------------------------------------**//**
        * @bsimethod                                        
        +---------------+---------------+---------------+---------------+---------------+------*/
        void PopulateList()
            {
            // Cleared so that repeated calls from UpdateNames replace the rows instead of
            // appending to them.
            this.m_listViewNames.Items.Clear();

            // One counter for all definitions, so dummies and real definitions share a single
            // sequence, 1, 2, 3 and so on in enumeration order.
            int index = 1;
            foreach (IPrintDefinition printDef in m_psPrintDefs)
                {
                ListViewItem  listItem = new ListViewItem();
                listItem.Text          = printDef.Name;

                // dropping under an "output file name" export tool in a query print def evaluates with a dummy print def
                // and the Model and Sheet wildcards are explicitly provided unlike other other queryprintdef processing.
                // note that some tools do not have the sequence attribute, in which case Evaluate() defaults to 0.
                object name;
                // Query definitions in output mode are evaluated through a dummy built with
                // preview model and sheet names, so the query definition's own Sequence is not
                // written here.
                if ((NameExpressionDialogMode.OutputFileName == m_dialogMode) && (PrintDefinitionType.Query == printDef.PrintDefinitionType))
                    {
                    IQueryPrintDefinition  queryPrintDef = printDef as IQueryPrintDefinition;
                    IPrintDefinition       dummyPrintDef = queryPrintDef.CreateDummyPrintDefinition (LocalizableStrings.LABEL_PreviewMasterModelName,
                                                                           LocalizableStrings.LABEL_PreviewSheetName);
                    dummyPrintDef.SetPropertyValue ("Sequence", index++);
                    name = NamedExpressionManager.EvaluateExpression (m_expression, dummyPrintDef, null);
                    }
                else
                    {
                    printDef.SetPropertyValue ("Sequence", index++);
                    name = NamedExpressionManager.EvaluateExpression (m_expression, printDef, null);
                    }

                // A null result marks the expression as invalid, and an empty string shows the
                // no-value label. For example, an expression that yields "A" for printer extension
                // "pdf" shows "A.pdf".
                if (null == name)
                    {
                    listItem.SubItems.Add (LocalizableStrings.LABEL_InvalidExpression);
                    }
                else
                    {
                    string strName = name.ToString();
                    if (string.Empty == strName)
                        strName = LocalizableStrings.LABEL_NoValue;

                    // Output file name of evaluated expression includes printer's file extension.
                    if ((NameExpressionDialogMode.OutputFileName == m_dialogMode) && (null != m_printer))
                        {
                        listItem.SubItems.Add (string.Format ("{0}.{1}", strName, m_printer.DefaultExtension));
                        }
                    else
                        {
                        listItem.SubItems.Add (strName);
                        }
                    }

                this.m_listViewNames.Items.Add (listItem);
                }

            return;
            }
        }
    }
