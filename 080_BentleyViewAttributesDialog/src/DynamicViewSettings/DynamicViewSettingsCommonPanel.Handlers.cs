using System;
using Bentley.Internal.MicroStation;
using Bentley.Ustn;
using Bentley.ViewAttributesDialog.Core;

namespace Bentley.ViewAttributesDialog.DynamicViewSettings
{
    /// <summary>
    /// The panel's half that writes a changed attribute of its section to the view and releases its native proxy.
    /// </summary>
    internal sealed partial class DynamicViewSettingsCommonPanel
    {
        public unsafe void SetEditingContext(VADEditingContext* editingContext)
        {
            this.m_editingContext = editingContext;
        }

        private unsafe void ReleaseUnmanagedResources()
        {
            NativeProxy.Destroy_DisplayStyleEventHandlerProxy(this.m_displayStyleEventHandlerProxy);
            this.m_displayStyleEventHandlerProxy = null;
        }

        /// <summary>
        /// Opens the display styles dialog on the selected style.
        /// </summary>
        private void OnDisplayStyleBrowseButtonClick(object sender, EventArgs args)
        {
            string keyin = "MDL KEYIN CUSTOMDISPMODE DIALOG DISPLAYSTYLES";
            if (null != this.m_displayStyleComboBox.SelectedItem)
                keyin += string.Format(@" ""{0}""", this.m_displayStyleComboBox.SelectedItem);
            Session.Instance.EnqueueKeyinFromExtended(keyin, true, Session.InputQueuePosition.Back, null, Session.InputSource.vAdvancedBrowse, true, false);
        }

        /// <summary>
        /// Sends the clip-volume attribute keyin for this section of the context's view, then has the views and the
        /// dialog follow. A display style goes by its number in the active file (-1, the view's own, for an empty name).
        /// </summary>
        private unsafe void SetAttributeByKeyIn(ClipVolumeAttributeName attributeName, string attributeValue)
        {
            if (null == this.m_editingContext)
                return;

            if (ClipVolumeAttributeName.DisplayStyle == attributeName)
            {
                int styleIndex = -1;
                ModelReference activeModel = ModelReference.Active;
                if (!String.IsNullOrEmpty(attributeValue) && null != activeModel)
                {
                    foreach (DisplayStyleHolder style in activeModel.DisplayStyles)
                    {
                        if (style.Name == attributeValue)
                            styleIndex = style.Index;
                    }
                }
                attributeValue = styleIndex.ToString();
            }

            string keyin = String.Format("VAD SETCLIPVOLUMEATTRIBUTE {0} {1} {2} {3}", this.m_editingContext->ViewIndex, this.m_sectionDirection, attributeName, attributeValue);
            this.m_suppressViewSynchronization = true;
            try
            {
                Session.Instance.EnqueueKeyinFromExtended(keyin, true, Session.InputQueuePosition.Back, null, Session.InputSource.AddIn, true, false);
                ViewAttributesDialogAddIn.SynchronizeViewSettings(null);
            }
            finally
            {
                this.m_suppressViewSynchronization = false;
            }
        }
    }
}
