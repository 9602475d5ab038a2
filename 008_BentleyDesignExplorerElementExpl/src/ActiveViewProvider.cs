/*
 * Base for providers that have no tree root of their own but report the Element objects behind the
 * nodes selected in their navigator tree. GetElementList walks the selected nodes and keeps only
 * those whose domain object is an Element. ElementListChanged accepts subscribers and discards
 * them, so nothing here ever raises it. Disposal disables the provider first and then disposes the
 * base class.
 */
using Bentley.UI.Controls.WinForms;
using System.Collections;
using System.Collections.Generic;
using Bentley.Properties;
using Bentley.MicroStation;
using Bentley.Internal.MicroStation.Elements;

namespace Bentley.DesignExplorer.ElementExplorer
{
    public abstract class ActiveViewProvider : DgnProvider, IElementListProvider
    {
        public ActiveViewProvider (AddIn addIn, string nameIn, IStringLocalizer stringLocalizerIn):
            base (addIn, nameIn, stringLocalizerIn)
        {
        }
        #region Public Methods

        public override NavigatorNode CreateRoot ()
        {
            return null;
        }

        //--------------------------------------------------------------------------------
        //! Gets the elements that should be placed in the property manager
        //--------------------------------------------------------------------------------
        public virtual System.Collections.ICollection GetElementList ()
        {
            List<NavigatorNode> selectedList = NavigatorTree.GetSelectedNavigatorNodes ();
            // If there is no selection list, the method returns null rather than an empty list, so
            // callers must handle both.
            if (null == selectedList)
            {
                return null;
            }
            // Create a list to hold the elements because there may not be one element per node
            ArrayList elementList = new ArrayList ();
            Element nodeElement;
            foreach (NavigatorNode node in selectedList)
            {
                // Nodes whose domain object is not an Element are skipped, so the result can be
                // shorter than the selection.
                nodeElement = node.DomainObject as Element;
                if (null != nodeElement)
                {
                    elementList.Add (nodeElement);
                }
            }
            return elementList;
        }

        #endregion

        public virtual event ElementListChangedHandler ElementListChanged
        {
            add
            {
            }
            remove
            {
            }
        }

        protected override void Dispose (bool disposeManagedResources)
        {
            if (disposeManagedResources)
            {
                // The base class is disposed in finally, so this still happens if Disable throws.
                try
                {
                    Disable ();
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
    }
}
