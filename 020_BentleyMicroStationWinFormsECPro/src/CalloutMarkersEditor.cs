/*
 * Supplies a drop-down editor for a boolean callout-markers property. EditValue looks up the
 * element behind the EC instance and reads its dynamic view settings. It then shows a popup with a
 * master checkbox and a tree of marker categories. Each check writes straight into that settings
 * object, which is handed back to the element once the drop-down closes. The property value itself
 * comes back unchanged, so edits reach the element only through the settings. The popup rebuilds
 * its tree from the settings whenever it becomes visible or a check changes.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;

using Bentley.MicroStation.WinForms.Controls;

using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;

namespace Bentley.MicroStation.WinForms.ECPropertyPane
{
    public class CalloutMarkersEditor : ECPropertyUITypeEditor
    {
        /// <summary>
        /// No custom swatch is painted, which matches the empty PaintValue below.
        /// </summary>
        public override bool GetPaintValueSupported(ITypeDescriptorContext context, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
        {
            return false;
        }

        public override void PaintValue(System.Drawing.Design.PaintValueEventArgs args, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
        {

        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
        {
            IECInstance elToolData;
            // Each guard fails quietly. Without an instance, an Element reference object, an
            // editor service or dynamic view settings, no drop-down is shown and the value is
            // returned as passed in.
            if (null != (elToolData = propertyValue.Instance))
            {
                Element el;
                if (null != (el = elToolData.ReferenceObject as Element))
                {
                    IWindowsFormsEditorService edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
                    DynamicViewSettings dvs = null;
                    IDynamicViewSettingsHost dynamicView = null;
                    // Only elements implementing IDynamicViewSettingsHost supply settings; for any
                    // other element dvs stays null.
                    if (null != (dynamicView = el as IDynamicViewSettingsHost))
                    {
                        dvs = dynamicView.GetDynamicViewSettings();
                    }

                    if (edSvc != null && dvs != null)
                    {
                        // The cast assumes the incoming value is a bool; any other type throws
                        // InvalidCastException here.
                        bool markerState = (bool)value;
                        CalloutMarkersEditorControl ed = new CalloutMarkersEditorControl(edSvc, markerState, dvs);
                        // DropDownControl blocks until the drop-down closes, so the write-back on
                        // the next line carries every change made in the popup.
                        edSvc.DropDownControl(ed);
                        dynamicView.SetDynamicViewSettings(dvs);
                    }
                }
            }

            return value;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        /// <summary>
        /// Popup that edits, in place, the DynamicViewSettings instance it is given.
        /// </summary>
        public sealed class CalloutMarkersEditorControl : PopupPanel
        {
            private TreeView m_treeView;
            private CheckBox m_checkBox;
            private IWindowsFormsEditorService m_edSvc;
            private DynamicViewSettings m_dvs;
            private bool m_markerState;

            public CalloutMarkersEditorControl(IWindowsFormsEditorService edSvc, bool value, DynamicViewSettings dvs)
            {
                m_markerState = value;
                m_edSvc = edSvc;
                m_dvs = dvs;
                CreateControls();
            }

            private void CreateControls()
            {
                m_checkBox = new CheckBox();
                m_treeView = new TreeView();

                // Width and Height are read during construction, so child sizes follow the panel
                // size at that moment. For example, a height of 150 gives the tree 150 - 25 - 15 =
                // 110 pixels.
                this.MinimumSize = new System.Drawing.Size(150, 150);
                this.AutoSize = true;
                this.Dock = DockStyle.Fill;

                m_checkBox.Text = Localization.GetLocalizedString("Markers");
                m_checkBox.Checked = m_markerState;

                m_checkBox.Left = 5;
                m_checkBox.Top = 5;
                m_checkBox.Width = Width;
                m_checkBox.Height = 25;

                // Click is used rather than CheckedChanged, so setting Checked from m_markerState
                // above does not write to the settings.
                m_checkBox.Click += new EventHandler(m_checkBox_Click);

                m_treeView.CheckBoxes = true;
                m_treeView.Left = 5;
                m_treeView.Top = 35;
                m_treeView.Width = Width;
                m_treeView.Height = Height - m_checkBox.Height - 15;

                m_treeView.AfterCheck += new TreeViewEventHandler(m_treeView_AfterCheck);
                m_treeView.BeforeCheck += new TreeViewCancelEventHandler(m_treeView_BeforeCheck);

                Controls.Add(m_checkBox);
                Controls.Add(m_treeView);
            }

            void m_checkBox_Click(object sender, System.EventArgs e)
            {
                // The master switch turns all markers on or off, then the tree is rebuilt so it
                // shows the new state.
                m_dvs.SetIsOn(m_checkBox.Checked);
                // The tree is refreshed only while the popup is shown; OnVisibleChanged fills it
                // when the popup appears.
                if (this.Visible)
                {
                    UpdateControlValues();
                }
            }

            void ToggleNode(TreeNode selectedNode)
            {
                // Assumes every node's Tag holds a MarkerCategoryNodeData, as added by
                // FillMarkerTreeView.
                MarkerCategoryNodeData nodeData = selectedNode.Tag as MarkerCategoryNodeData;
                // Stores this category's on/off state, keyed by its xAttributeId.
                m_dvs.SetIsOn(selectedNode.Checked, nodeData.xAttributeId);
                if (this.Visible)
                {
                    UpdateControlValues();
                }
            }

            void m_treeView_AfterCheck(object sender, TreeViewEventArgs e)
            {
                ToggleNode(e.Node);
            }

            void m_treeView_BeforeCheck(object sender, TreeViewCancelEventArgs e)
            {
                MarkerCategoryNodeData data = e.Node.Tag as MarkerCategoryNodeData;
                // Checks on categories not marked enabled are cancelled before they happen, so
                // AfterCheck and the settings write never run for them.
                if (!data.isEnabled)
                {
                    e.Cancel = true;
                }
            }

            protected override void OnVisibleChanged(System.EventArgs args)
            {
                base.OnVisibleChanged(args);
                if (this.Visible)
                {
                    UpdateControlValues();
                }
            }

            /// <summary>
            /// Rebuilds the tree from scratch. Clearing first keeps repeated refreshes from
            /// duplicating nodes, and the settings object adds the category nodes itself.
            /// </summary>
            void UpdateControlValues()
            {
                m_treeView.Nodes.Clear();
                m_dvs.FillMarkerTreeView(m_treeView.Nodes);
                if (m_treeView.Nodes == null)
                {
                    m_treeView.CheckBoxes = false;
                    m_treeView.Nodes.Add(Localization.GetLocalizedString("AllHUDMarkersDisabled"));
                }
                else if (m_treeView.Nodes.Count == 0)
                {
                    // With no categories, checkboxes are switched off and one localized message
                    // node is shown, so that untagged node cannot be checked.
                    m_treeView.CheckBoxes = false;
                    m_treeView.Nodes.Add(Localization.GetLocalizedString("NoHUDMarkers"));
                }
                else
                {
                    m_treeView.CheckBoxes = true;
                }

                // Expands every category so all markers are visible without clicking.
                m_treeView.ExpandAll();
            }
        }
    }
}
