/*
 * Edits a geographic coordinate system property through a small drop-down of three icon buttons:
 * show details, pick a system from the coordinate dialog, or remove it. EditValue builds an
 * MPointCloudMstnGCS through the virtual GetGeoCoordinateSystem and hands it to a
 * GCSNameEditorControl. It then blocks in DropDownControl until a button calls CloseDropDown. Each
 * button acts on the coordinate system the control holds and records in m_wasChanged whether it
 * changed it. EditValue reports a change by returning an empty string, otherwise the original
 * value, and then disposes the coordinate system object it created.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Bentley.ECObjects.UI;
using Bentley.ECObjects;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.XML;
using Bentley.MicroStation.WinForms;


using Button = System.Windows.Forms.Button;
using ToolTip = System.Windows.Forms.ToolTip;
using Icon = Bentley.MicroStation.WinForms.Icon;
using UITypeEditorEditStyle = System.Drawing.Design.UITypeEditorEditStyle;
using PaintValueEventArgs = System.Drawing.Design.PaintValueEventArgs;

namespace Bentley.PointCloud
{
    /// <summary>
    /// Summary description for GCSNameEditor.
    /// </summary>
    public class GCSNameEditor : ECPropertyUITypeEditor
    {
        #region GCSNameEditorControl Class Control Definition

        protected class GCSNameEditorControl : UserControl
        {
            protected Button m_DetailButton;
            protected Button m_SelectButton;
            protected Button m_RemoveButton;
            protected ToolTip m_ToolTip;
            /// <summary>
            /// The editor service that opened the drop-down. Every button handler closes the
            /// drop-down through it, which ends EditValue's wait in DropDownControl.
            /// </summary>
            protected IWindowsFormsEditorService m_edSvc;
            /// <summary>
            /// Starts as the object EditValue created; it is replaced by the object the coordinate
            /// dialog returns when a different system is picked.
            /// </summary>
            protected MPointCloudMstnGCS m_MstnGCSP;
            protected bool m_wasChanged;

            public GCSNameEditorControl(IWindowsFormsEditorService edSvc, MPointCloudMstnGCS pointCloudMstnGCS)
            {
                m_MstnGCSP = pointCloudMstnGCS;
                m_wasChanged = false;
                // If building the buttons fails, the partly built control is disposed before the
                // exception is rethrown to the caller.
                try
                {
                    m_edSvc = edSvc;
                    InitializeComponent();
                }
                catch (Exception)
                {
                    this.Dispose(true);
                    throw;
                }
            }

            public MPointCloudMstnGCS SelectedGCS
            {
                get { return m_MstnGCSP; }
            }

            public bool GCSWasChanged
            {
                [return: MarshalAs (UnmanagedType.U1)]
                get { return m_wasChanged; }
            }

            /// <summary>
            /// Lays out a 90 by 30 control with three 28 by 28 buttons at x 1, 31 and 60. A button
            /// whose icon lookup returns null gets no image but still works. Tooltip texts come
            /// from localized strings.
            /// </summary>
            protected virtual void InitializeComponent()
            {
                this.m_DetailButton = new System.Windows.Forms.Button();
                this.m_SelectButton = new System.Windows.Forms.Button();
                this.m_RemoveButton = new System.Windows.Forms.Button();
                this.m_ToolTip = new System.Windows.Forms.ToolTip();
                this.SuspendLayout();

                Size bSize = new Size(90, 30);
                this.Size = bSize;

                Color bColor = Color.FromKnownColor(KnownColor.Control);
                this.BackColor = bColor;

                Size iconSize = new Size(24, 24);

                //
                // DetailButton:
                //
                System.Drawing.Bitmap GCSDetailIcon = null;

                using (var iconGCSDetail = new Icon("Properties", IconType.Cell, IconStyle.Up, ColorIndex.White, ref iconSize))
                {
                    if (iconGCSDetail.GetIcon() != null)
                        GCSDetailIcon = iconGCSDetail.GetIcon().ToBitmap();
                }


                this.m_DetailButton.Location = new System.Drawing.Point(1, 1);
                this.m_DetailButton.Name = "DetailButton";
                this.m_DetailButton.Size = new System.Drawing.Size(28, 28);
                this.m_DetailButton.TabIndex = 1;
                this.m_DetailButton.Image = GCSDetailIcon;
                this.m_DetailButton.Click += new EventHandler(this.DetailButton_Click);

                //
                // SelectButton:
                //
                System.Drawing.Bitmap GCSSelectIcon = null;

                using (var iconGCSSelect = new Icon("GeoCoordLibrary", IconType.Cell, IconStyle.Up, ColorIndex.White, ref iconSize))
                {
                    if (iconGCSSelect.GetIcon() != null)
                        GCSSelectIcon = iconGCSSelect.GetIcon().ToBitmap();
                }

                this.m_SelectButton.Location = new System.Drawing.Point(31, 1);
                this.m_SelectButton.Name = "SelectButton";
                this.m_SelectButton.Size = new System.Drawing.Size(28, 28);
                this.m_SelectButton.TabIndex = 2;
                this.m_SelectButton.Image = GCSSelectIcon;
                this.m_SelectButton.Click += new EventHandler(this.SelectButton_Click);

                //
                // RemoveButton:
                //
                System.Drawing.Bitmap GCSRemoveIcon = null;

                using (var iconGCSRemove = new Icon("DeleteGeoCoordinate", IconType.Cell, IconStyle.Up, ColorIndex.White, ref iconSize))
                {
                    if (iconGCSRemove.GetIcon() != null)
                        GCSRemoveIcon = iconGCSRemove.GetIcon().ToBitmap();
                }

                this.m_RemoveButton.Location = new System.Drawing.Point(60, 1);
                this.m_RemoveButton.Name = "RemoveButton";
                this.m_RemoveButton.Size = new System.Drawing.Size(28, 28);
                this.m_RemoveButton.TabIndex = 3;
                this.m_RemoveButton.Image = GCSRemoveIcon;
                this.m_RemoveButton.Click += new EventHandler(this.RemoveButton_Click);

                // 
                // tool tips for the button
                //
                this.m_ToolTip.SetToolTip(this.m_DetailButton, Utilities.GetLocalizedString("DetailGCS"));
                this.m_ToolTip.SetToolTip(this.m_RemoveButton, Utilities.GetLocalizedString("DeleteGCS"));
                this.m_ToolTip.SetToolTip(this.m_SelectButton, Utilities.GetLocalizedString("SelectGCS"));

                // 
                // GCS NameEditor Control
                // 
                this.Controls.Add(m_DetailButton);
                this.Controls.Add(m_SelectButton);
                this.Controls.Add(m_RemoveButton);
                this.ResumeLayout(false);
            }

            protected virtual unsafe void RemoveButton_Click(object sender, System.EventArgs e)
            {
                // Only a coordinate system that is present gets cleared, so Remove on an empty one
                // leaves m_wasChanged false and the property value untouched.
                if (m_MstnGCSP.GetMstnGCSP() != null)
                {
                    m_MstnGCSP.FillWithEmptyGCS();
                    m_wasChanged = true;
                }

                m_edSvc.CloseDropDown();
            }

            protected virtual void DetailButton_Click(object sender, System.EventArgs e)
            {
                // Viewing details never sets m_wasChanged, so EditValue returns the original value
                // afterwards.
                m_MstnGCSP.DisplayMstnGCSDetail();
                m_edSvc.CloseDropDown();
            }

            protected virtual unsafe void SelectButton_Click(object sender, System.EventArgs e)
            {
                MPointCloudMstnGCS GCSParam = m_MstnGCSP.GetMstnGCSFromCoordinateDialog();
                // The comparison is on the underlying native pointers. Picking the system already
                // held counts as no change, and the returned object is not kept.
                if (GCSParam.GetMstnGCSCP() != m_MstnGCSP.GetMstnGCSCP())
                {
                    m_wasChanged = true;
                    m_MstnGCSP = GCSParam;
                }
                m_edSvc.CloseDropDown();
            }
        }

        #endregion

        #region Constructors, Destructor, Finalizer etc.

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        #endregion

        #region ECPtopertyUITypeEditor overrides

        // Extend the EditValue method to accept
        // IECPropertyValue and ECEnumerablePropertyDescriptor
        public override object EditValue(ITypeDescriptorContext context,
                                         IServiceProvider provider,
                                         object value,
                                         IECPropertyValue propertyValue,
                                         ECEnumerablePropertyDescriptor propertyDescriptor)
        {
            if (null != propertyValue.Instance)
            {
                if (provider.GetService(typeof(IWindowsFormsEditorService)) is IWindowsFormsEditorService edSvc)
                {
                    IEnumerator enumerator = propertyDescriptor.GetEnumerator();
                    enumerator.MoveNext();
                    // The base editor ignores the enumerator and always creates the object with
                    // true; subclasses choose what to build.
                    MPointCloudMstnGCS mstnGCSParam = GetGeoCoordinateSystem(enumerator);
                    GCSNameEditorControl gCSNameEditorControl = new GCSNameEditorControl(edSvc, mstnGCSParam);
                    edSvc.DropDownControl(gCSNameEditorControl);
                    if (gCSNameEditorControl.GCSWasChanged)
                        value = "";
                    mstnGCSParam.Dispose();
                }
            }
            return value;
        }

        [return: MarshalAs (UnmanagedType.U1)]
        public override bool GetPaintValueSupported(ITypeDescriptorContext context,
                                                    IECPropertyValue propertyValue,
                                                    ECEnumerablePropertyDescriptor propertyDescriptor)
        {
            return false;
        }

        public override void PaintValue(PaintValueEventArgs args,
                                        IECPropertyValue propertyValue,
                                        ECEnumerablePropertyDescriptor propertyDescriptor)
        {
        }

        protected virtual MPointCloudMstnGCS GetGeoCoordinateSystem(IEnumerator enumerator)
        {
            return new MPointCloudMstnGCS(true);
        }

        #endregion
    }
}
