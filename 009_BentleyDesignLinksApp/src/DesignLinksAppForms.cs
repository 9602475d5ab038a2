/// This file contains form definitions for the display
///  (cls file) version of the DesignLinksApp.

using System;
using System.Collections;
using System.IO;
using System.Xml.Serialization;
using System.Windows.Forms;

using System.Drawing;

using System.Runtime.InteropServices;

using Bentley.UI.Controls.WinForms;

using Bentley.Interop.MicroStationDGN;
using Bentley.Internal.MicroStation.Interop;
using Bentley.MicroStation;
using Bentley.MicroStation.Elements;
using Bentley.MicroStation.WinForms;
using Bentley.MicroStation.WinForms.Controls; // Bentley Native Controls

using Bentley.Windowing;
using Bentley.ResourceManagement;

using System.Runtime;
using Bentley.Designlinks;

using Module1 = c.Module1;

namespace Bentley.DesignLinksApp
{
    #region Class SheetNumberForm
    /// <summary>
    /// State data for sheet numbering
    /// </summary>
    internal class SheetNumberState
    {
        /// <summary>
        /// Overwritten with the parsed start box text on every edit and once at construction, so
        /// any value the caller set beforehand is replaced.
        /// </summary>
        public int startNumber;
        /// <summary>
        /// Starts from the increment box, which is given the text "1", and is re-parsed on every
        /// edit.
        /// </summary>
        public int increment;
    }

    /// <summary>
    /// Dialog to configure sheet numbering
    /// </summary>
    /// Layout:
    ///
    /// <code>
    /// +------------------------------------------------+
    /// | Sheet Numbers                                  |
    /// |                                                |
    /// | Start Index:    _______                        |
    /// | Increment:      _______                        |
    /// |                                                |
    /// |   OK   Cancel                                  |
    /// +------------------------------------------------+
    /// </code>
    internal partial class SheetNumberForm : AspectRatioDialogBase
    {
        /// <summary>
        /// The caller owns this object and reads the numbers from it after the dialog closes,
        /// because the form writes into it directly instead of returning values.
        /// </summary>
        private SheetNumberState m_stateData;
        private System.Windows.Forms.Label StartNumberLabel;
        private System.Windows.Forms.Label IncrementLabel;
        private System.Windows.Forms.TextBox StartNumberText;
        private System.Windows.Forms.TextBox IncrementText;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.Button CancelButton;

        internal SheetNumberForm(SheetNumberState stateData)
        {
            try
            {
                // Must be stored before CustomInitialization runs, because that method writes into
                // this object.
                m_stateData = stateData;

                InitializeComponent();
                // Runs after the controls exist because it reads their text to seed the state.
                CustomInitialization();

                // IMPORTANT: All forms must have these two statements for
                // lifetime control and keystroke forwarding.
                this.Modal = true;
                AttachAsTopLevelForm(DesignLinksApp.Get(), true, this.Text);
            }
            catch
            {
                Dispose(true);
                throw;
            }
        }

        /// <summary>
        /// Override base class AspectRatioDialogBase default ratio keyname.
        /// </summary>
        protected override string AspectRatioKey
        {
            get
            {
                // Names the stored aspect ratio entry that AspectRatioDialogBase uses for this
                // dialog.
                return ("ASPECT_SheetNumber");
            }
        }

        /// <summary>
        /// Do any initialization that cannot be done visually.
        /// </summary>
        unsafe private void CustomInitialization()
        {
            // Module1.atoi takes an sbyte pointer, so the managed text is first copied to a
            // null-terminated ANSI buffer in unmanaged memory.
            IntPtr pIndex = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(StartNumberText.Text);
            sbyte* indexStr = (sbyte*)pIndex.ToPointer();
            m_stateData.startNumber = Module1.atoi(indexStr);
            IntPtr pincrement = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(IncrementText.Text);
            sbyte* incrementStr = (sbyte*)pincrement.ToPointer();
            m_stateData.increment = Module1.atoi(incrementStr);
        }

        /// <summary>
        /// Load the visual components from the resource, localized for the current locale.
        /// </summary>
        private void InitializeComponent()
        {
            this.Name = "SheetNumberForm";
            this.Text = DesignLinksApp.GetResourceString("FORM_NAME_SheetNumber");
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;

            StartNumberLabel       = new System.Windows.Forms.Label();
            StartNumberLabel.Name  = "StartNumber";
            StartNumberLabel.Location = ItemLocation(16, 8);
            StartNumberLabel.Size  = ItemSize(64, 16);
            StartNumberLabel.TabIndex = 0;
            StartNumberLabel.Text = DesignLinksApp.GetResourceString("MISC_StartIndex");
            StartNumberLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            IncrementLabel       = new System.Windows.Forms.Label();
            IncrementLabel.Name  = "Increment";
            IncrementLabel.Location = ItemLocation(24, 32);
            IncrementLabel.Size  = ItemSize(56, 16);
            IncrementLabel.TabIndex = 0;
            IncrementLabel.Text = DesignLinksApp.GetResourceString("MISC_Increment");
            IncrementLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            StartNumberText      = new System.Windows.Forms.TextBox();
            StartNumberText.Name = "StartNumber";
            StartNumberText.Location = ItemLocation(96, 8);
            StartNumberText.Size = ItemSize(100, 20);
            StartNumberText.TabIndex = 1;
            StartNumberText.HandleCreated += new System.EventHandler(this.StartNumberText_HandleCreated);
            StartNumberText.TextChanged += new System.EventHandler(StartNumberText_TextChanged);

            IncrementText      = new System.Windows.Forms.TextBox();
            IncrementText.Name = "Increment";
            IncrementText.Location = ItemLocation(96, 32);
            IncrementText.Size = ItemSize(100, 20);
            IncrementText.TabIndex = 2;
            IncrementText.Text = "1";
            IncrementText.TextChanged += new System.EventHandler(IncrementText_TextChanged);

            OKButton        = new System.Windows.Forms.Button();
            OKButton.Name   = "OK";
            OKButton.Location = ItemLocation(16, 64);
            OKButton.Size   = ItemSize(75, 23);
            OKButton.TabIndex = 3;
            OKButton.Text   = DesignLinksApp.GetResourceString("BUTTON_Ok");
            OKButton.DialogResult = DialogResult.OK;

            CancelButton        = new System.Windows.Forms.Button();
            CancelButton.Name   = "Cancel";
            CancelButton.Location = ItemLocation(112, 64);
            CancelButton.Size   = ItemSize(75, 23);
            CancelButton.TabIndex = 4;
            CancelButton.Text   = DesignLinksApp.GetResourceString("BUTTON_Cancel");
            CancelButton.DialogResult = DialogResult.Cancel;

            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = ItemSize(200, 94);
            this.Controls.Add(StartNumberLabel);
            this.Controls.Add(IncrementLabel);
            this.Controls.Add(StartNumberText);
            this.Controls.Add(IncrementText);
            this.Controls.Add(OKButton);
            this.Controls.Add(CancelButton);
        }

        /// <summary>
        /// Each edit reparses the whole text, so a partial entry such as "-" is stored as 0 until a
        /// digit follows.
        /// </summary>
        // The start number is selected when the box is made, so typing replaces it.
        private void StartNumberText_HandleCreated(System.Object sender, System.EventArgs e)
        {
            StartNumberText.SelectAll();
        }

        /// <summary>
        /// Each edit re-parses the whole box and replaces startNumber, so the state always reflects
        /// the latest text rather than the individual keystrokes.
        /// </summary>
        unsafe private void StartNumberText_TextChanged(System.Object sender, System.EventArgs e)
        {
            IntPtr pIndex = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(StartNumberText.Text);
            sbyte* indexStr = (sbyte*)pIndex.ToPointer();
            m_stateData.startNumber = Module1.atoi(indexStr);
        }

        /// <summary>
        /// Works the same way as the start number handler but writes to increment, so typing "12"
        /// leaves increment at 12 once the second digit arrives.
        /// </summary>
        unsafe private void IncrementText_TextChanged(System.Object sender, System.EventArgs e)
        {
            IntPtr pincrement = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(IncrementText.Text);
            sbyte* incrementStr = (sbyte*)pincrement.ToPointer();
            m_stateData.increment = Module1.atoi(incrementStr);
        }
    }
    #endregion

    #region Class ImportWarningForm
    /// <summary>
    /// State data for the import name conflict dialog
    /// </summary>
    internal class ImportWarningState
    {
        /// <summary>
        /// The caller's initial value chooses which radio button starts checked, and it holds the
        /// user's choice when the dialog closes.
        /// </summary>
        public bool Replace;
        /// <summary>
        /// Inserted into the localized warning text by GetAlertString.
        /// </summary>
        public string LinkTreeName;
    }

    /// <summary>
    /// Dialog to configure properties for replacing
    ///  </summary>
    /// Layout:
    ///
    /// <code>
    /// +------------------------------------------------+
    /// |  !             Import File Name Conficts       |
    /// |                                                |
    /// |   ( ) Replace                                  |
    /// |                   <StartNumber>                |
    /// |   (x) Rename                                   |
    /// |         <New Name> : <_________>               |
    /// |       <Refs...>    : <_________>               |
    /// |                                                |
    /// |    OK   Cancel                                 |
    /// +------------------------------------------------+
    /// </code>
    internal class ImportWarningForm : AspectRatioDialogBase
    {
        /// <summary>
        /// Shared with the caller; the radio handler writes the Replace choice back into it.
        /// </summary>
        private ImportWarningState m_stateData;
        private Bentley.UI.Controls.WinForms.BButton Picture;
        private System.Windows.Forms.Label AlertLabel;
        private System.Windows.Forms.RadioButton ReplaceOption;
        private System.Windows.Forms.RadioButton RenameOption;
        private System.Windows.Forms.Button YesButton;
        /// <summary>
        /// YesToAll returns DialogResult.OK rather than Yes, so callers tell "yes to all" from
        /// "yes" by that result.
        /// </summary>
        private System.Windows.Forms.Button YesToAllButton;
        private System.Windows.Forms.Button NoButton;
        private System.Windows.Forms.Button CancelButton;


        internal ImportWarningForm(ImportWarningState stateData)
        {
            try
            {
                m_stateData = stateData;
                // The state must be stored first, because the layout reads Replace and
                // LinkTreeName while building the controls.
                InitializeComponents();

                // IMPORTANT: All forms must have these two statements for
                // lifetime control and keystroke forwarding.
                this.Modal = true;
                AttachAsTopLevelForm(DesignLinksApp.Get(), true, this.Text);
            }
            catch
            {
                Dispose(true);
                throw;
            }
        }

        /// <summary>
        /// Override base class AspectRatioDialogBase default ratio keyname.
        /// </summary>
        protected override string AspectRatioKey
        {
            get
            {
                return ("ASPECT_ImportAlert");
            }
        }

        private void CustomInitialization()
        {
        }

        /// <summary>
        /// Load the visual components from the resource, localized for the current locale.
        /// </summary>
        private void InitializeComponents()
        {
            Picture = new BButton();
            AlertLabel = new System.Windows.Forms.Label();
            ReplaceOption = new System.Windows.Forms.RadioButton();
            RenameOption = new System.Windows.Forms.RadioButton();
            YesButton = new System.Windows.Forms.Button();
           
            YesToAllButton = new System.Windows.Forms.Button();
            NoButton = new System.Windows.Forms.Button();
            CancelButton = new System.Windows.Forms.Button();

            this.SuspendLayout();

            // The default button size drives the layout of the whole dialog.
            int yesWidth = YesButton.Width;
            // With the standard 75 by 23 button size, the row is laid out from a width of 75 and a
            // height of 23.
            int yesHeight = YesButton.Height;

            // With 75-pixel buttons this gives 75 * 4 + 50 = 350, which covers four buttons, three
            // 10-pixel gaps and the margins.
            int width = yesWidth * 4 + 50; // Wide enough for all buttons (currently OK, YesToAll, No, Cancel)
            // Places the button row so its bottom sits at 145 in the 150-high client area; 145 -
            // 23 gives 122.
            int buttonsY = 145 - yesHeight; // one side of buttons,

            // BButton draws from an image list, so the system warning icon goes into a list sized
            // to the icon at 32-bit colour depth.
            System.Drawing.Icon icon = System.Drawing.SystemIcons.Warning;
            System.Windows.Forms.ImageList imageList = new System.Windows.Forms.ImageList();
            imageList.ImageSize = icon.Size;
            imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            imageList.Images.Add(icon);

            Picture.Name = "WarningPicture";
            Picture.Location = ItemLocation(10, 10);
            Size bsize = DesignLinksApp.ButtonSizeFromImage(imageList);
            Picture.Size = bsize;
            Picture.TabIndex = 0;
            Picture.BImageList = imageList;
            Picture.ImageIndex = 0;
            Picture.Selectable = false;
            Picture.DrawBorder = false;

            // The label starts 20 pixels right of the icon and fills the rest of the width minus a
            // 10-pixel margin, and it matches the icon's height.
            int x = Picture.Width + 20;
            int labelHeight = Picture.Height;
            AlertLabel.Name = "AlertLabel";
            AlertLabel.Location = ItemLocation(x, 10);
            AlertLabel.Size = ItemSize(width - x - 10, labelHeight);
            AlertLabel.TabIndex = 0;
            AlertLabel.Text = GetAlertString();
            AlertLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            ReplaceOption.Name = "ReplaceOption";
            // Integer arithmetic: 350 * 3 / 4 gives 262.
            int labelWidth = width*3/4 ;
            ReplaceOption.Width = labelWidth;
            // The two radio buttons sit 65 and 40 above the button row, at 57 and 82 when the row
            // is at 122.
            ReplaceOption.Location = ItemLocation(60, buttonsY - 65);
            ReplaceOption.TabIndex = 1;
            ReplaceOption.Text = DesignLinksApp.GetResourceString("MISC_ImportConflictReplace");
            ReplaceOption.Checked = m_stateData.Replace;
            // Only Replace subscribes. Checking Rename unchecks Replace in the same container,
            // which raises this event with Checked false, so one handler keeps the state in sync.
            ReplaceOption.CheckedChanged += new System.EventHandler(this.RadioButtonCheckedChangedCallback);

            RenameOption.Name = "RenameOption";
            RenameOption.Width = labelWidth;
            RenameOption.AutoSize = true;
            RenameOption.Location = ItemLocation(60, buttonsY - 40);
            RenameOption.TabIndex = 1;
            RenameOption.Text = DesignLinksApp.GetResourceString("MISC_ImportConflictRename");
            // Starts as the opposite of Replace so exactly one option is checked.
            RenameOption.Checked = !m_stateData.Replace;

            YesButton.Name = "YesButton";
            YesButton.Location = ItemLocation(10, buttonsY);
            YesButton.Size = ItemSize(yesWidth, yesHeight);
            YesButton.TabIndex = 1;
            YesButton.Text = DesignLinksApp.GetResourceString("BUTTON_Yes");
            YesButton.DialogResult = DialogResult.Yes;

            // The buttons start at x = 10, yesWidth + 20, 2 * yesWidth + 30 and 3 * yesWidth + 40.
            // With a width of 75 that is 10, 95, 180 and 265, so the last button ends at 340, 10
            // short of the 350 width.
            int yesToAllX = yesWidth + 20;
            YesToAllButton.Name = "YesToAllButton";
            YesToAllButton.Location = ItemLocation(yesToAllX, buttonsY);
            YesToAllButton.Size = ItemSize(yesWidth, yesHeight);
            YesToAllButton.TabIndex = 2;
            YesToAllButton.Text = DesignLinksApp.GetResourceString("BUTTON_YesToAll");
            YesToAllButton.DialogResult = DialogResult.OK;

            int noX = yesWidth + yesToAllX + 10;
            NoButton.Name = "NoButton";
            NoButton.Location = ItemLocation(noX, buttonsY);
            NoButton.Size = ItemSize(yesWidth, yesHeight);
            NoButton.TabIndex = 3;
            NoButton.Text = DesignLinksApp.GetResourceString("BUTTON_No");
            NoButton.DialogResult = DialogResult.No;

            CancelButton.Name = "CancelButton";
            CancelButton.Location = ItemLocation(yesWidth + noX + 10, buttonsY);
            CancelButton.Size = ItemSize(yesWidth, yesHeight);
            CancelButton.TabIndex = 4;
            CancelButton.Text = DesignLinksApp.GetResourceString("BUTTON_Cancel");
            CancelButton.DialogResult = DialogResult.Cancel;
            
            this.Name = "ImportWarningForm";
            this.Text = DesignLinksApp.GetResourceString("FORM_NAME_Alert");
            this.ClientSize = ItemSize(width, 150);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Controls.Add(Picture);
            this.Controls.Add(AlertLabel);
            this.Controls.Add(ReplaceOption);
            this.Controls.Add(RenameOption);
            this.Controls.Add(YesButton);
            this.Controls.Add(YesToAllButton);
            this.Controls.Add(NoButton);
            this.Controls.Add(CancelButton);

            this.ResumeLayout(false);
        }

        private string GetAlertString()
        {
            // LinkTreeName fills the placeholder in the localized warning format string.
            return string.Format(DesignLinksApp.GetResourceString("WARNING_ImportNameConflict"), m_stateData.LinkTreeName);
        }

        private void RadioButtonCheckedChangedCallback(object sender, EventArgs eventArgs)
        {
            RadioButton senderButton = sender as RadioButton;
            if (null != senderButton)
            {
                // Only ReplaceOption is wired to this handler, so Replace always equals whether
                // that option is checked.
                m_stateData.Replace = senderButton.Checked;
            }
        }
    }
    #endregion
    #region ImportTreeState
    /// <summary>
    /// State data for import list
    /// </summary>
    internal class ImportTreeState
    {
        public string m_sourceFileName = null;
        /// <summary>
        /// Stays null until assigned by code outside this class.
        /// </summary>
        public System.Collections.ArrayList m_selectedTrees = null;
    }
    #endregion
}
