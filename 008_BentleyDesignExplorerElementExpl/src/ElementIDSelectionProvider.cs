/*
 * Shows a fixed set of elements, given as a string of element IDs, as a selection tree, instead of
 * following the element selection. The constructor passes the string to AddElementIDs. CreateRoot
 * hands m_elementIDList to a selection header as an override of its selection set, and Unload
 * unloads the tree and drops the list.
 */
using Bentley.UI.Controls.WinForms;
using System.Collections;
using Bentley.MicroStation;
using Bentley.DesignExplorer;
namespace Bentley.DesignExplorer.ElementExplorer
{
    public partial class ElementIDSelectionProvider : SelectionProvider
    {
        private ArrayList m_elementIDList;

        //--------------------------------------------------------------------------------------------
        //! Constructor
        //--------------------------------------------------------------------------------------------
        public ElementIDSelectionProvider (MicroStation.AddIn addIn, string nameIn, IStringLocalizer stringLocalizerIn, string elementIDsStringIn):
            base(addIn, nameIn, stringLocalizerIn)
        {
            try
            {
                m_synchToElementSelection = false;
                AddElementIDs(elementIDsStringIn);
            }
            catch
            {
                // If parsing fails, the base provider is disposed and the exception is rethrown.
                base.Dispose(true);
                throw;
            }
        }

        static char DELIMITER_CHAR = ' ';
        static string FILE_PREFIX = "file:";

        protected override void Unload ()
        {
            this.NavigatorTree.Unload();
            // After Unload, CreateRoot passes a null override list to the header.
            m_elementIDList = null;
        }

        public override NavigatorNode CreateRoot ()
        {
            NavSelectionHeader header = new NavSelectionHeader();
            header.OverrideSelectionSet = m_elementIDList;
            return new NavigatorNode(this, header);
        }

        protected override void Dispose (bool disposeManagedResources)
        {
            if (disposeManagedResources)
            {
                try
                {
                }
                finally
                {
                    base.Dispose (true);
                }
            }
            else
            {
                base.Dispose (false);
            }
        }
    };

}
