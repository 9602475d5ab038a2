/*
 * Builds the add-link user interface for design links. A form lets the user pick a link type, then
 * either choose targets through a picker dialog or type an address. Depending on the type chosen
 * in a combo box, a validator enables a submit control only when the address text passes that
 * type's check. A process-wide table of recently used addresses, keyed by type label, fills the
 * address drop-down. Helpers check whether an element can carry a link, collect tree leaves for
 * clipboard monikers and detect links whose target is already present. ManageCache is static, so
 * every form in the process shares its entries.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Bentley.ECObjects.Instance;
using Bentley.DesignLinks;
using Bentley.Internal.MicroStation.Interop;
using Bentley.UI.Controls.WinForms;

namespace Bentley.DesignLinksApp
{

    /// <summary>
    /// Links a protocol control, an address control and a submit control. Both protocol and address
    /// must be ComboBox instances, because the constructor casts them with as and subscribes to
    /// their events directly. m_currentValidator is chosen from the protocol selection and is used
    /// by every later Validate call.
    /// </summary>
    internal class ValidateAndEnableControls
    {
        private Control m_protocol;
        private Control m_address;
        private Control m_submitControl;
        private IValidator m_urlValidator;
        private IValidator m_linkLinkSetValidator;
        private IValidator m_currentValidator;

        /// <summary>
        /// Empty text always disables submit. With no validator chosen, any non-empty text enables
        /// it. Otherwise the chosen validator decides. For example, with a protocol label that is
        /// neither the URL nor the linkset label, "abc" enables submit. The return value mirrors
        /// the new Enabled state.
        /// </summary>
        public bool Validate(Control control)
        {
            if (String.IsNullOrEmpty(control.Text))
            {
                m_submitControl.Enabled = false;
                return m_submitControl.Enabled;
            }

            if (null == m_currentValidator)
            {
                m_submitControl.Enabled = true;
                return m_submitControl.Enabled;
            }

            m_submitControl.Enabled = m_currentValidator.IsValid(control.Text);
            return m_submitControl.Enabled;
        }

        private void ValidatingHandler(object sender, CancelEventArgs e)
        {
            Validate(sender as Control);
        }

        private void CheckOnKeystrokeHandler(object sender, KeyEventArgs e)
        {
            Validate(sender as Control);
        }

        /// <summary>
        /// Attached to both the protocol and the address combos. It always reads the protocol's
        /// selected item to pick the validator, then validates whichever combo raised the event.
        /// </summary>
        private void SelectionChangeHandler(object sender, EventArgs e)
        {
            //
            //text is read only, so validation is unnecessary, but text can hold an expression
            //
            string selected = (m_protocol as ComboBox).SelectedItem.ToString();

            // The labels come from resources, so the comparison matches the localized label text
            // exactly, case included.
            if (0 == String.Compare(selected, DesignLinksApp.GetResourceString("LABEL_Url")))
            {
                m_currentValidator = m_urlValidator;
            }
            else if (0 == String.Compare(selected, DesignLinksApp.GetResourceString("LABEL_Linkset")))
            {
                m_currentValidator = m_linkLinkSetValidator;
            }
            else
            {
                // Any other label clears the validator, so any non-empty address is accepted.
                m_currentValidator = null;
            }

            Validate(sender as Control);
        }

        /// <summary>
        /// ValidateAndEnableControls : constructor
        /// Given forms controls, set event handlers so when user changes fields,
        /// validation is done and m_submitControl is enabled based on the form validity
        /// </summary>
        /// <param name="protocolIn"></param>
        /// <param name="addressIn"></param>
        public ValidateAndEnableControls(Control protocolIn, Control addressIn, Control submitControlIn)
        {
            m_protocol = protocolIn;
            m_address = addressIn;
            m_submitControl = submitControlIn;
            //
            //combo boxes do not perform validation, so we have handlers for other triggers
            //
            m_address.Validating += new CancelEventHandler(ValidatingHandler);
            // Validating fires only when focus leaves the control, so KeyUp re-checks the address
            // after each keystroke.
            m_address.KeyUp += new KeyEventHandler(CheckOnKeystrokeHandler);

            (m_protocol as ComboBox).SelectedIndexChanged += new EventHandler(SelectionChangeHandler);
            (m_address as ComboBox).SelectedIndexChanged += new EventHandler(SelectionChangeHandler);
            m_urlValidator = new URLValidator();
            m_linkLinkSetValidator = new LinkLinkSetValidator();

            // Submit stays disabled until the first validation runs.
            m_submitControl.Enabled = false;
        }
    }

    /// <summary>
    /// Two-level table from protocol label to a table whose keys and values are the same address
    /// string. Nothing in this code removes entries, so the table grows for the life of the
    /// process.
    /// </summary>
    public class ManageCache
    {
        static private Hashtable recentURIs = null;

        /// <summary>
        /// A null protocol or a null address is ignored. Adding an address that is already stored
        /// leaves a single entry, because the address is both key and value.
        /// </summary>
        internal static void AddToCache(string protocol, string uri)
        {
            if (null==protocol || null==uri)
                return;
            if (null == recentURIs)
            {
                recentURIs = new Hashtable();
            }
            // The inner table for a protocol is created on first use.
            Hashtable currentProt = recentURIs[protocol] as Hashtable;
            if (null == currentProt)
            {
                currentProt = new Hashtable();
                recentURIs[protocol] = currentProt;
            }
            if (currentProt[uri]==null)
                currentProt[uri] = uri;
            currentProt[uri] = uri;
        }

        /// <summary>
        /// GetRecentViewedURI
        /// </summary>
        /// <remarks>
        /// </remarks>
        /// <param name="schema">
        /// Protocol schema, e.g "http", "file", e.t.c.
        /// </param>
        /// <returns>
        /// The list contained URI for given schema.
        /// </returns>
        internal static ICollection GetRecentViewedURI(string schema)
        {
            // Returns null, not an empty collection, for a schema that has never been added, so
            // callers must check for null. The values come in Hashtable order, not insertion
            // order.
            if (null == recentURIs)
            {
                recentURIs = new Hashtable();
            }
            Hashtable currentProt = recentURIs[schema] as Hashtable;
            if (null == currentProt)
            {
                return null;
            }
            return currentProt.Values;
        }
    }

    /// <summary>
    /// Helper class to manage link to element
    /// </summary>
    internal class LinkToElement
    {
        /// <summary>
        /// Any element that is there can carry links; for an element that is gone the reason is written (as a C
        /// string, when a buffer is given) and false returned.
        /// </summary>
        public static unsafe bool IsLinkAllowedOnElement(IElementRef* elementRef, sbyte* cantAcceptReason)
        {
            // An element type of 0 is treated as no element.
            if (null != elementRef && 0 != elementRef->GetElementType())
                return true;
            if (null != cantAcceptReason)
            {
                // The reason is converted to ASCII, where characters outside ASCII become '?'. The
                // caller's buffer must hold the reason length plus one byte for the terminating
                // zero written below.
                byte[] reason = System.Text.Encoding.ASCII.GetBytes(DesignLinksApp.GetResourceString("ERROR_NoElement"));
                for (int i = 0; i < reason.Length; i++)
                    cantAcceptReason[i] = (sbyte) reason[i];
                cantAcceptReason[reason.Length] = 0;
            }
            return false;
        }

        /// <summary>
        /// userArgIn must be an ArrayList. Each moniker that resolves to a leaf in the opened tree
        /// is appended to it, and monikers without a leaf are skipped. A null list or a tree that
        /// fails to open adds nothing.
        /// </summary>
        public static void ClipboardDataSetupCallback(string fileName, string treeName, ECInstanceList monikerInstanceListIn, Object userArgIn)
        {
            if (null == monikerInstanceListIn)
                return;
            ILinkTree linkTree = DesignLinks.DesignLinks.Open(fileName, treeName);
            if (null == linkTree)
                return;
            ArrayList nodeList = userArgIn as ArrayList;
            IEnumerator monikerInstanceIter = monikerInstanceListIn.GetEnumerator();
            while (monikerInstanceIter.MoveNext())
            {
                ILinkTreeLeaf pLeaf = linkTree.FindLeaf(monikerInstanceIter.Current as ECInstance);
                if (null != pLeaf)
                    nodeList.Add(pLeaf);
            }
            return;             
        } 

        /// <summary>
        /// Avoid link to targets with the same link.
        /// i.e. calling InsertPastedNode() with same file will throw a 
        ///      'This link has already been copied' exception.
        /// </summary>
        /// <remarks>
        /// </remarks>
        /// <param name="pLeaf">
        /// Leaf of source link.
        /// </param>
        /// <param name="elementTree">
        /// Target tree.
        /// </param>
        /// <returns>
        /// True if has the same target
        /// </returns>
        public static bool FindLink(ILinkTreeLeaf pLeaf, ILinkTree elementTree)
        {
            // With no link manager the method reports a match, so a caller that skips matches adds
            // nothing. Only direct leaf children of the target root are compared, and branch
            // children are passed over.
            ILinkManager linkManager = DesignLinks.DesignLinks.GetManager();
            if (null == linkManager)
                return true;

            ILinkTreeBranch targetRoot = elementTree.GetRoot();
            int nCount = targetRoot.GetChildCount();
            for (int i = 0; i < nCount; i++)
            {
                ILinkTreeLeaf leaf = targetRoot.GetChild(i) as ILinkTreeLeaf;
                if( null != leaf )
                {
                    if ( linkManager.HasSameTarget(leaf.GetLink(), pLeaf.GetLink()) )
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Custom ILinkTargetPickerDialog    
    /// </summary>
    public class DesignLinksPickerDialog : Bentley.DesignExplorer.ElementExplorer.DesignLinksDialog
    {
        /// <summary>
        /// Set by SetLocation. It must be set before the form is created or shown, because both
        /// steps read it.
        /// </summary>
        private System.Drawing.Point m_desktopLocation;
        private Bentley.UI.Controls.WinForms.IconPopup m_popUp;

        public DesignLinksPickerDialog(Bentley.UI.Controls.WinForms.IconPopup popup, 
                                       Bentley.DesignLinks.ILinkTree tree, 
                                       Bentley.DesignExplorer.ElementExplorer.DialogType dlgTyp, 
                                       string               stringIn)
            : base (tree, dlgTyp, stringIn)
        {
            m_popUp = popup;
        }

        public void SetLocation(System.Drawing.Point location)
        {
            m_desktopLocation = location;
        }

        /// <summary>
        /// Creates a borderless, topmost 500 by 200 form at the stored location. Deactivation
        /// closes it, so it acts like a popup that goes away when focus leaves. When the form is
        /// disposed, FormDisposedCallback disposes this dialog as well.
        /// </summary>
        public override Form CreateTopLevelForm(GuiForm guiFormIn)
        {
            Bentley.MicroStation.WinForms.Adapter form = new Bentley.MicroStation.WinForms.Adapter();
            form.SuspendLayout();
            System.Drawing.Size size = new Size(500, 200);
            form.Size = size;
            form.Location = m_desktopLocation;
            form.StartPosition = FormStartPosition.Manual;

            form.FormBorderStyle = FormBorderStyle.None;
            form.TopMost = true;
            form.Deactivate += new EventHandler(DeactivateCallback);
            form.Disposed += new System.EventHandler(FormDisposedCallback);
            form.ResumeLayout(false);
            return form;
        }

        public void FormDisposedCallback(object senderIn, EventArgs eventArgsIn)
        {
            if (this != null)
                Dispose();
        }

        /// <summary>
        /// Runs the base show, then moves the underlying form to the stored location and shows it
        /// without blocking. The result is 0 whatever the user does.
        /// </summary>
        public override int ShowDialog()
        {
            base.ShowDialog();
            Bentley.MicroStation.WinForms.Adapter form = m_form.WinformsControl;            
            form.Location = m_desktopLocation;
            form.Show();

            return 0;
        }

        public void HideDialog()
        {
            m_form.WinformsControl.Hide();
        }

        /// <summary>
        /// Reads false once DeactivateCallback has dropped m_form or when no WinForms control
        /// exists.
        /// </summary>
        public bool Visible
        {
            get
            {
                Bentley.UI.Controls.WinForms.GuiForm pM_Form = m_form;
                if (null == pM_Form)
                    return false;

                Bentley.MicroStation.WinForms.Adapter winFormCtl = pM_Form.WinformsControl;
                if (null == winFormCtl)
                    return false;
                else
                    return winFormCtl.Visible;
            }
        }

        /// <summary>
        /// Closes and disposes the form and clears m_form, so Visible reports false from then on.
        /// </summary>
        private void DeactivateCallback(object sender, EventArgs e)
        {
            Bentley.MicroStation.WinForms.Adapter form = m_form.WinformsControl;
            if (null != form)
            {
                form.Close();
                if (null != m_form)
                    m_form.Dispose();
                m_form = null;
            }
        }
    }

    /// <summary>
    /// Custom Form
    /// AddLink
    /// </summary>
    public class AddLinkToolForm : Bentley.MicroStation.WinForms.Adapter
    {
        private System.Windows.Forms.Label    m_typeLabel;
        private System.Windows.Forms.ComboBox m_typeComboBox;
        private System.Windows.Forms.Label    m_addressLabel;
        private System.Windows.Forms.ComboBox m_uriComboBox;
        private System.Windows.Forms.TextBox  m_uriTextBox;
        private BButton                       m_browseButton;
        private ImageList                     m_imageList;
        private ToolTip                       m_toolTip;
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.CheckBox m_accessibleFromMembers;
        private System.Windows.Forms.Button   m_okButton;
        private System.Windows.Forms.Button   m_cancelButton;        
        /// <summary>
        /// Leaves chosen through the browse button. They are replaced on each non-empty pick and
        /// cleared when the user switches away from the from-file type.
        /// </summary>
        private ArrayList                     m_nodeList;
        /// <summary>
        /// Starts true, so the first type change also clears the node list and the text box.
        /// </summary>
        private bool                          m_isLastSelectionFromFile;

        /// <summary>
        /// If any step throws before construction completes, the finally block disposes the base
        /// form. In the modal case the form is validated and attached as a top-level form. The
        /// non-modal case returns before either step.
        /// </summary>
        public AddLinkToolForm(bool modal, bool forNamedGroup)
        {
            bool constructionComplete = false;
            try
            {
                InitializeComponent(modal, forNamedGroup);
                // Selecting index 0, the from-file label, raises m_typeComboBox_SelectionChange.
                // That handler leaves the text box and browse button on the form and keeps the
                // address combo off it.
                m_typeComboBox.SelectedIndex = 0;
                string namespacceStr = MdlConfigVar.GetExpandedConfigVar("_USTN_HELPNAMESPACE");
                string helpTagStr    = MdlConfigVar.GetExpandedConfigVar("_USTN_HELPTAG_ADDLINKTOELEMENT");    
                this.SetHelpInfo(namespacceStr, helpTagStr);
                
                if (!modal)
                {
                    constructionComplete = true;
                    return;
                }
                Validate();
                this.Modal = true;
                AttachAsTopLevelForm(DesignLinksApp.Get(), true, this.Text);

                constructionComplete = true;
            }
            finally
            {
                if (!constructionComplete)
                    base.Dispose(true);
            }

        }

        /// <summary>
        /// The OK and Cancel buttons are created only when modal, and the checkbox only for a named
        /// group. Otherwise those fields stay null, which is why AccessibleFromMembers checks for
        /// null. The address combo is not added here, because the type handler adds it when needed.
        /// </summary>
        protected void InitializeComponent(bool modal, bool forNamedGroup)
        {
            m_typeLabel                     = new System.Windows.Forms.Label();
            m_typeComboBox                  = new System.Windows.Forms.ComboBox();
            m_uriComboBox                   = new System.Windows.Forms.ComboBox();
            m_uriTextBox                    = new System.Windows.Forms.TextBox();
            m_browseButton                  = new Bentley.UI.Controls.WinForms.BButton();
            m_imageList                     = DesignLinksApp.Get().GetImageList();
            m_toolTip                       = new ToolTip();
            m_toolTip.ShowAlways            = true;
            m_isLastSelectionFromFile       = true;
            m_nodeList                      = new ArrayList();
            this.SuspendLayout();
            //
            // label
            //
            m_typeLabel.AutoSize  = true;
            m_typeLabel.Location  = DesignLinksApp.GetResourcePoint("LOCATION_AddLinkToolTypeLabel");
            m_typeLabel.Name      = "TypeLabel";
            m_typeLabel.Size      = DesignLinksApp.GetResourceSize("SIZE_AddLinkToolTypeLabel");
            m_typeLabel.TabIndex  = 0;
            m_typeLabel.Text      = DesignLinksApp.GetResourceString("LABEL_Type");
            //
            // typeComboBox
            //
            m_typeComboBox.FormattingEnabled  = true;
            m_typeComboBox.Location           = DesignLinksApp.GetResourcePoint("LOCATION_AddLinkToolTypeComboBox");
                
            m_typeComboBox.Items.AddRange(new object[] {
                                                        DesignLinksApp.GetResourceString("LABEL_FromFile"),
                                                        DesignLinksApp.GetResourceString("LABEL_KeyIn"),
                                                        DesignLinksApp.GetResourceString("LABEL_Url")});
            m_typeComboBox.Name               = "TypeComboBox";
            m_typeComboBox.Size               = DesignLinksApp.GetResourceSize("SIZE_AddLinkToolTypeComboBox");
            m_typeComboBox.TabIndex           = 1;
            m_typeComboBox.SelectedIndexChanged += new System.EventHandler(m_typeComboBox_SelectionChange);
            m_typeComboBox.DropDownStyle      = ComboBoxStyle.DropDownList;
            //
            // addressComboBox
            //
            m_uriComboBox.FormattingEnabled  = true;
            m_uriComboBox.Location           = DesignLinksApp.GetResourcePoint("LOCATION_AddLinkToolAddressComboBox");
            m_uriComboBox.Name               = "AddressComboBox";
            m_uriComboBox.Size               = DesignLinksApp.GetResourceSize("SIZE_AddLinkToolAddressComboBox");
            m_uriComboBox.TabIndex           = 2;
            //
            // addressTextBox
            //
            m_uriTextBox.Location = DesignLinksApp.GetResourcePoint("LOCATION_AddLinkToolAddressTextBox");
            m_uriTextBox.Name     = "AddressTextBox";
            m_uriTextBox.Size     = DesignLinksApp.GetResourceSize("SIZE_AddLinkToolAddressTextBox");
            m_uriTextBox.TabIndex = 2;
            m_uriTextBox.ReadOnly = true;
            //
            // browseButton
            //
            m_browseButton.Location                     = DesignLinksApp.GetResourcePoint("LOCATION_AddLinkToolBrowseButton");
            m_browseButton.Name                         = "button1";
            m_browseButton.BImageList                   = m_imageList;
            m_browseButton.Size                         = DesignLinksApp.ButtonSizeFromImage(m_imageList);
            m_browseButton.TabIndex                     = 3;
            m_browseButton.UseVisualStyleBackColor      = true;
            m_browseButton.ImageIndex                   = 0;
            
            m_toolTip.SetToolTip(m_browseButton, DesignLinksApp.GetResourceString("TOOLTIP_SelectFromFile"));
            m_browseButton.MouseUp                     += new MouseEventHandler(MouseUpCallback);

            if (modal)
            {
                // m_okButton
                m_okButton                              = new System.Windows.Forms.Button();
                m_okButton.Location                     = DesignLinksApp.GetResourcePoint("LOCATION_AddLinkToolOkButton");
                m_okButton.DialogResult                 = System.Windows.Forms.DialogResult.OK;
                m_okButton.Size                         = DesignLinksApp.GetResourceSize("SIZE_AddLinkToolOkButton");
                m_okButton.TabIndex                     = 10;
                m_okButton.Text                         = DesignLinksApp.GetResourceString("BUTTON_Ok");

                // m_cancelButton
                m_cancelButton                          = new System.Windows.Forms.Button();
                m_cancelButton.Location                 = DesignLinksApp.GetResourcePoint("LOCATION_AddLinkToolCancelButton");
                m_cancelButton.DialogResult             = System.Windows.Forms.DialogResult.Cancel;
                m_cancelButton.Size                     = DesignLinksApp.GetResourceSize("SIZE_AddLinkToolCancelButton");
                m_cancelButton.TabIndex                 = 11;
                m_cancelButton.Text                     = DesignLinksApp.GetResourceString("BUTTON_Cancel");                
            }
            if (forNamedGroup)
            {
                m_accessibleFromMembers                 = new System.Windows.Forms.CheckBox();
                m_accessibleFromMembers.Location        = DesignLinksApp.GetResourcePoint("LOCATION_AddLinkToolCheckBox");
                m_accessibleFromMembers.Size            = DesignLinksApp.GetResourceSize("SIZE_AddLinkToolCheckBox");
                m_accessibleFromMembers.TabIndex        = 12;
                m_accessibleFromMembers.Text            = DesignLinksApp.GetResourceString("CHECKBOX_AccessibleFromMembers");
            }
            //
            // Form
            //
            SizeF sizeFactorF              = new SizeF(6.0F, 13.0F);
            this.AutoScaleDimensions       = sizeFactorF;
            this.AutoScaleMode             = System.Windows.Forms.AutoScaleMode.Font;
            string clientSizeID = modal ? "SIZE_AddLinkFormModal" : "SIZE_AddLinkToolClient";
            this.ClientSize                = DesignLinksApp.GetResourceSize(clientSizeID);
            this.Controls.Add(this.m_uriTextBox);
            this.Controls.Add(this.m_typeComboBox);
            this.Controls.Add(this.m_typeLabel);
            this.Controls.Add(this.m_browseButton);
            this.Name                      = "Add Link to Element";
            string formName                = forNamedGroup ? "FORM_NAME_NamedGroupCreateLink" : "FORM_NAME_ToolCreateLink";
            this.Text                      = DesignLinksApp.GetResourceString(formName);
            if (forNamedGroup)
            {
                this.Controls.Add(this.m_accessibleFromMembers);
            }
            if (modal)
            {
                this.Controls.Add(this.m_okButton);
                this.Controls.Add(this.m_cancelButton);
                this.FormBorderStyle           = System.Windows.Forms.FormBorderStyle.FixedDialog;
                this.MaximizeBox               = false;
                this.MinimizeBox               = false;                
            }
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void m_typeComboBox_SelectionChange(object sender, EventArgs e)
        {
            string selectedString = m_typeComboBox.SelectedItem.ToString();
            // The test looks at the previous type, not the new one. A from-file pick is dropped as
            // soon as any type change happens.
            if (m_isLastSelectionFromFile &&
                !String.IsNullOrEmpty(DesignLinksApp.GetResourceString("LABEL_FromFile")))
            {
                m_nodeList.Clear();  // clear the list of last file selection
                m_uriTextBox.Text = null;
                m_toolTip.SetToolTip(m_uriTextBox, "");
            }

            // Any typed address is discarded on every type change, so LinkAddress must be set
            // after LinkType.
            m_uriComboBox.Items.Clear();
            m_uriComboBox.Text = null;
            m_uriComboBox.Update();
            
            this.SuspendLayout();
            if (0 == String.Compare(selectedString, DesignLinksApp.GetResourceString("LABEL_FromFile")))
            {
                if (!this.Controls.Contains(m_uriTextBox))
                {
                    this.Controls.Add(m_uriTextBox);
                }
                if (!this.Controls.Contains(m_browseButton))
                {
                    this.Controls.Add(m_browseButton);
                }
                if (this.Controls.Contains(m_uriComboBox))
                {
                    this.Controls.Remove(m_uriComboBox);
                }
                m_isLastSelectionFromFile = true;
            }
            else
            {
                if (this.Controls.Contains(m_uriTextBox))
                {
                    this.Controls.Remove(m_uriTextBox);
                }
                if (this.Controls.Contains(m_browseButton))
                {
                    this.Controls.Remove(m_browseButton);
                }
                if (!this.Controls.Contains(m_uriComboBox))
                {
                    this.Controls.Add(m_uriComboBox);
                }

                m_isLastSelectionFromFile = false;
            }

            // For the URL type, the scheme prefixes come first in the list and the recent
            // addresses follow them.
            if (0 == String.Compare(selectedString, DesignLinksApp.GetResourceString("LABEL_Url")))
            {
                m_uriComboBox.Items.AddRange(new object[] { "http://", "https://", "mailto:" });
            }
            
            this.ResumeLayout(false);

            // The cache is keyed by the displayed label. Entries appear here only if AddToCache
            // was given the same localized label.
            ICollection recentList = ManageCache.GetRecentViewedURI(selectedString);

            if (null != recentList)
            {
                IEnumerator uriIter;
                uriIter = recentList.GetEnumerator();
                while (uriIter.MoveNext())
                {
                    m_uriComboBox.Items.Add(uriIter.Current);
                }
            }
        }

        /// <summary>
        /// Opens the target picker. A non-empty result replaces m_nodeList, and the leaf names are
        /// joined with ';' in reverse order. For example, a pick of A, B, C shows "C;B;A". An empty
        /// or null result leaves the list and the text unchanged.
        /// </summary>
        private void MouseUpCallback(object sender, MouseEventArgs e)
        {
            var target = ProjectDialog.ProcessDesignLinksTargetPicker();
            if (null != target)
            {
                int nCount = target.Count;
                if (nCount > 0)
                {
                    m_nodeList.Clear();
                    m_nodeList.AddRange(target);
                }

                string totalString = null;
                for (int i = nCount - 1; i >= 0; --i)
                {
                    ILinkTreeLeaf leaf = target[i] as ILinkTreeLeaf;
                    if (null != totalString)
                    {
                        totalString += ";";
                    }
                    totalString += leaf.GetName();
                }
                if (null != totalString)
                {
                    m_uriTextBox.Text = totalString;
                    m_toolTip.SetToolTip(m_uriTextBox, totalString);
                }
            }
        }

        /// <summary>
        /// Quick set
        /// </summary>
        /// <param>
        /// index of the LinkType
        /// </param>
        public int LinkType
        {
            // The index follows the AddRange order: 0 is from-file, 1 is key-in and 2 is URL.
            // Setting it runs the selection handler, which clears the address.
            set {m_typeComboBox.SelectedIndex = value;}
        }

        /// <summary>
        /// Quick set/get
        /// </summary>
        /// <param>
        /// flag AccessibleFromMembers
        /// </param>
        public bool AccessibleFromMembers
        {
            get
            {
                // Without the named-group checkbox the getter returns false and the setter does
                // nothing.
                return (null != m_accessibleFromMembers) ? m_accessibleFromMembers.Checked : false;
            }
            set
            {
                if (null != m_accessibleFromMembers)
                {
                    m_accessibleFromMembers.Checked = value;
                }
            }
        }

        /// <summary>
        /// Quick set
        /// </summary>
        /// <param>
        /// set string of the LinkAddress
        /// </param>
        public string LinkAddress
        {
            set
            {
                // Writes to the address combo, which is on the form only for types other than
                // from-file.
                m_uriComboBox.Text = value;
                m_toolTip.SetToolTip(m_uriComboBox, value);
            }
        }

        /// <summary>
        /// Set focus when form is loaded
        /// </summary>
        /// <remarks>
        /// </remarks>
        public void SetFocus()
        {
            // Gives input focus to the window that mdlDialog_getToolSettings returns, then focuses
            // the type combo.
            unsafe { Bentley.Internal.MicroStation.Interop.MDLApiLib.mdlWindow_setInputFocus(Bentley.Internal.MicroStation.Interop.MDLApiLib.mdlDialog_getToolSettings(), 1, 0); }
            m_typeComboBox.Focus();
        }

        /// <summary>
        /// Internal only : Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // Detaching comes first. The finally block still runs base disposal if
                    // detaching or disposing the components throws.
                    DetachFromMicroStation();//<<<<<<<< Get the hook off
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                finally
                {
                    base.Dispose(true);
                }
                return;
            }
            base.Dispose(false);
        }

    }

}
