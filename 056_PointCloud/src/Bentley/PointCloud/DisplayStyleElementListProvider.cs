/*
 * A navigator provider named "DisplayStyleElement" that shows check boxes and has a
 * DisplayStyleNavHeader for the model's reference as its root. CreateRoot builds the header and
 * its node, keeps both for HeaderDisplayStyle and HeaderNode, and registers the element action
 * generator. The AddIn callbacks pass XAttribute changes and undo/redo to the base handlers. A new
 * design file, or the end of a file compress, refreshes the point cloud display handler. After a
 * compress it also schedules a refill, and through the base timer that refills the header node's
 * children.
 */
using System;
using System.Windows.Forms;

using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;

using Bentley.MicroStation;
using Bentley.MicroStation.Templates.Support;
using Bentley.UI.Controls.WinForms;

using Bentley.DesignExplorer;
using Bentley.DesignExplorer.ElementExplorer;
using Bentley.Windowing;
using Bentley.UI.Controls.WinForms.GroupPanel;

using DesignExplorer = Bentley.DesignExplorer;
using DEEx = Bentley.DesignExplorer.ElementExplorer;


namespace Bentley.PointCloud
{
    //Navigator Provider
    public class DisplayStyleElementListProvider : AutoSelectDgnModelProvider
    {
        /// <summary>
        /// The fixed name also prefixes this provider's stored selected-node preference.
        /// </summary>
        public DisplayStyleElementListProvider
            (
            Bentley.MicroStation.AddIn              addIn,
            IStringLocalizer                        stringLocalizerIn,
            Bentley.Internal.MicroStation.ModelHandle modelHandleIn
            )
            : base(addIn, "DisplayStyleElement", stringLocalizerIn, modelHandleIn)
        {
            bool initialized = false;
            try
            {
                ShowCheckBoxes = true;
                initialized = true;
            }
            finally
            {
                //Clean up if we failed during our initialization
                if (!initialized)
                    Dispose(true);
            }
        }

        /// <summary>
        /// Runs when the tree builds its root; the header and node it makes are the ones later
        /// refilled and returned by the header properties.
        /// </summary>
        public override NavigatorNode CreateRoot()
            {
            DisplayStyleNavHeader displayStyleNavHeader = new DisplayStyleNavHeader(ModelHandle.LightWeightModelReference.DgnModelRefPtr);
            m_DisplayStyleNavHeader = displayStyleNavHeader;
            m_DisplayStyleNavHeaderNode = new NavigatorNode(this, displayStyleNavHeader);

            IActionGenerator elementListElementActionGenerator = DisplayStyleElementNodeCreator.Instance;
            // Removing before adding keeps repeated CreateRoot calls from leaving the shared
            // generator registered more than once.
            ActionGeneratorManager.RemoveActionGenerator(elementListElementActionGenerator);
            ActionGeneratorManager.AddActionGenerator(elementListElementActionGenerator);

            return m_DisplayStyleNavHeaderNode;
            }

        /// <summary>
        /// Unhooks the four AddIn events only while enabled, then lets the base disable. Each new
        /// delegate with the same target and method removes the matching subscription.
        /// </summary>
        public override void Disable()
            {
            if (IsEnabled)
                {
                AddIn.XAttributeChangedEvent -= new MicroStation.AddIn.XAttributeChangedEventHandler(XattributeChangeCallback);
                AddIn.NewDesignFileEvent -= new MicroStation.AddIn.NewDesignFileEventHandler (FileChangeCallback);
                AddIn.XAttributeUndoRedoEvent -= new MicroStation.AddIn.XAttributeUndoRedoEventHandler (XattributeUndoRedoCallback);
                AddIn.CompressDesignFileEvent -= new MicroStation.AddIn.CompressDesignFileEventHandler (CompressDesignFileCallback);
                base.Disable();
                }
            }

        public DisplayStyleNavHeader HeaderDisplayStyle { get { return m_DisplayStyleNavHeader; } }
        public NavigatorNode HeaderNode { get { return m_DisplayStyleNavHeaderNode; } }

        /// <summary>
        /// Refills only when the header node is shown in a tree view, i.e. has a TreeNode.
        /// </summary>
        protected override void OnRefillTimeout(object senderIn, System.EventArgs eventArgsIn)
            {     
            if (HeaderNode.TreeNode != null)
                HeaderNode.RefillChildren();
            }

        private void XattributeChangeCallback(Bentley.MicroStation.AddIn addIn, Bentley.MicroStation.AddIn.XAttributeChangedEventArgs eventArgsIn)
            {
            OnXattributeChange(eventArgsIn.XAttribute, eventArgsIn.Change);
            }

        private void XattributeUndoRedoCallback(Bentley.MicroStation.AddIn addIn, Bentley.MicroStation.AddIn.XAttributeUndoRedoEventArgs eventArgsIn)
            {
            OnXattributeChangeUndoRedo(eventArgsIn.XAttribute, eventArgsIn.Change);
            }

        private void FileChangeCallback(Bentley.MicroStation.AddIn addIn, Bentley.MicroStation.AddIn.NewDesignFileEventArgs eventArgsIn)
            {
            PointCloudDisplayHandler.UpdatePointCloudDisplayHandlerInDGNFile ();
            }

        private void CompressDesignFileCallback(Bentley.MicroStation.AddIn addIn, Bentley.MicroStation.AddIn.CompressDesignFileEventArgs eventArgsIn)
            {
            // Only the After phase acts, so the display handler is updated on the compressed file
            // and the tree refreshed after it.
            if (eventArgsIn.WhenCode == Bentley.MicroStation.AddIn.CompressDesignFileEventArgs.When.After)
                {
                PointCloudDisplayHandler.UpdatePointCloudDisplayHandlerInDGNFile ();
                ScheduleRefill ();
                }
            }


        #region Private Implementations

        DisplayStyleNavHeader m_DisplayStyleNavHeader;
        NavigatorNode m_DisplayStyleNavHeaderNode;

        protected override void Dispose(bool isDisposing)
            {
            base.Dispose(isDisposing);
            }
        #endregion
    }
}  
