/*
 * Tree-node adapter for note elements: a leaf node with a fixed localized name and a note icon,
 * with all other behaviour inherited from NavElement.
 */
using Bentley.UI.Controls.WinForms;
using Bentley.DesignExplorer;
using Bentley.Internal.MicroStation.Elements;

namespace Bentley.DesignExplorer.ElementExplorer
	{
    using DesignExplorer = Bentley.DesignExplorer.DesignExplorerPackage.DesignExplorer;
	public class NavNote : NavElement
		{
		public NavNote(Element elementIn) : base (elementIn)
		{}

	
            public override string GetName
                (
                NavigatorNode       nodeIn
                )
                {
                // Without an element the node has no name; otherwise every note shows the same
                // localized label and no text from the element.
                if (null == m_element)
                    return null;
                
                return ElementExplorer.Get().GetLocalizedString ("NODE_NAME_Note");


                }


        #region IDisplayImageHandler members
		public override int GetImageIndex
		    (
		    NavigatorNode       nodeIn,
		    ImageType           imageTypeIn
		    )
            {
            // Returns -1 when no element is wrapped; otherwise the "PlaceNote" icon is used for
            // every image type.
            if (null == m_element)
                return -1;
                
            return DesignExplorer.Get().GetImageIndexFromName(nodeIn.NavigatorTree.NamedImageList, ElementExplorer.Get(), "PlaceNote");            
            }        
        #endregion
        /// <summary>
        /// Notes are leaves and never have children.
        /// </summary>
        public override bool CanHaveChildren
            (
            NavigatorNode       nodeIn
            )
            {
            return false;
            }
		}
	} // Bentley.DesignExplorer.ElementExplorer
