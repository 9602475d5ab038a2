/*
 * Modal dialog for picking a URL in an editable combo box, exposed through Filename. The
 * constructor builds the controls, attaches the form to RasterManager.Get() and calls
 * LoadUserPrefs, and disposes the form if any of that throws. Clicking Attach calls SaveUserPrefs
 * before the dialog closes with OK. Two helpers turn a semicolon-separated string into combo items
 * and back.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Bentley.MicroStation.WinForms;

namespace Bentley.RasterManager
{
/// <summary>
/// Summary description for ECWPForm.
/// </summary>
public partial class ECWPForm : Bentley.MicroStation.WinForms.Adapter
    {
    private System.Windows.Forms.Button cancelBtn;
    private System.Windows.Forms.Button attachBtn;
    private System.Windows.Forms.Label urlLbl;
    private System.Windows.Forms.ComboBox urlComboBox;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    public ECWPForm()
        {
        bool success = false;
        try
            {
            InitializeComponent();
            this.AbsolutePosition   = true;
            this.AllowTransparency  = false;
            this.Modal              = true;
            this.AttachAsTopLevelForm(RasterManager.Get(), true, Name);
            LoadUserPrefs();
            success = true;
            }
        finally
            {
            if (!success)
                this.Dispose(true);
            }
        }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
        {
        if( disposing )
            {
            try
                {
                if (components != null) 
                    {
                    components.Dispose();
                    }
                 }
            finally
                {
                base.Dispose(disposing);
                }
            }
        else
            base.Dispose(disposing);
        }

    public string Filename
        {
        get { return urlComboBox.Text; }
        set { urlComboBox.Text = value; }
        }

    /// <summary>
    /// The last split piece is never read, so the string is expected to end with ';'. For example,
    /// "a;b;;c;" gives five pieces, num is 4, and "a", "b" and "c" are added. Without a trailing
    /// ';' the final entry is dropped, so "a;b" adds only "a". At most 15 pieces are examined, and
    /// empty ones count toward that limit.
    /// </summary>
    protected void ComboBoxValuesFromSemicolonSeparatedString(String strFirstEntries)
        {
        string[] strValues = strFirstEntries.Split(';');
        int num = strValues.Length - 1;

        int numItemAllowed = 15;
        int numItem = 0;
        if (num < numItemAllowed) numItemAllowed = num;

        for (numItem = 0; numItem < numItemAllowed; numItem++)
            {
            if (strValues[numItem].Length == 0) continue;

            urlComboBox.Items.Add(strValues[numItem]);
            }
        }

    /// <summary>
    /// The current text comes first, followed by each item not yet found in the string. The test is
    /// a substring match, so text "x" with items "x" and "y" gives "x;y;". An empty text gives a
    /// leading ';', which the reader above skips.
    /// </summary>
    protected String ComboBoxValuesToSemicolonSeparatedString()
        {
        String strFirstEntries = "" + urlComboBox.Text + ";";
        foreach (Object item in urlComboBox.Items)
            {
            String strItem = item.ToString();
            if (!strFirstEntries.Contains(strItem))
                {
                strFirstEntries += strItem + ";";
                }
            }
        return strFirstEntries;
        }

    #region Windows Form Designer generated code
    /// <summary>
    ///  Required method for Designer support - do not modify
    ///  the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
        {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ECWPForm));
        this.cancelBtn = new System.Windows.Forms.Button();
        this.attachBtn = new System.Windows.Forms.Button();
        this.urlLbl = new System.Windows.Forms.Label();
        this.urlComboBox = new System.Windows.Forms.ComboBox();
        this.SuspendLayout();
        
        this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        resources.ApplyResources(this.cancelBtn, "cancelBtn");
        this.cancelBtn.Name = "cancelBtn";
        this.cancelBtn.UseVisualStyleBackColor = true;
        
        this.attachBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
        resources.ApplyResources(this.attachBtn, "attachBtn");
        this.attachBtn.Name = "attachBtn";
        this.attachBtn.UseVisualStyleBackColor = true;
        this.attachBtn.Click += new System.EventHandler(this.OnAttach);
        
        resources.ApplyResources(this.urlLbl, "urlLbl");
        this.urlLbl.Name = "urlLbl";
        
        this.urlComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
        this.urlComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
        this.urlComboBox.FormattingEnabled = true;
        resources.ApplyResources(this.urlComboBox, "urlComboBox");
        this.urlComboBox.Name = "urlComboBox";
        
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.cancelBtn;
        this.Controls.Add(this.urlComboBox);
        this.Controls.Add(this.urlLbl);
        this.Controls.Add(this.attachBtn);
        this.Controls.Add(this.cancelBtn);
        this.FormBorderStyle = FormBorderStyle.FixedSingle;
        this.Name = "ECWPForm";
        this.ResumeLayout(false);
        this.PerformLayout();
        }

    /// <summary>
    /// attachBtn already carries DialogResult.OK, so this handler only has to save the preferences
    /// before the dialog closes.
    /// </summary>
    private void OnAttach(object sender, System.EventArgs e)
        {
        SaveUserPrefs();
        this.DialogResult = DialogResult.OK;
        }

    #endregion
    }
}
