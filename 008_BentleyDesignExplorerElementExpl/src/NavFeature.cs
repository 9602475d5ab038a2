/*
 * Tree-node adapter for modeler feature elements that reuses NavCell's renaming and property
 * handling but shows a fixed localized label and a feature-solid icon.
 */
using Bentley.UI.Controls.WinForms;
using System;

using Bentley.DesignExplorer;
using Bentley.Internal.MicroStation.Elements;

namespace Bentley.DesignExplorer.ElementExplorer
	{
    using DesignExplorer = Bentley.DesignExplorer.DesignExplorerPackage.DesignExplorer;
	public class NavFeature : NavCell
		{
		public NavFeature(Element elementIn) : base (elementIn)
		{}

        public override string GetName
            (
            NavigatorNode       nodeIn
            )
            {
            string nameStr = base.GetName    (nodeIn);
            // The base name is kept only when it is exactly "SOLID_HEADER"; any other name is
            // replaced by the localized modeler-feature label.
            if (nameStr.Equals ("SOLID_HEADER"))
                return nameStr;

            return ElementExplorer.Get().GetLocalizedString ("NODE_NAME_ModelerFeature");
            }

        #region IDisplayImageHandler members
		public override int GetImageIndex
		    (
		    NavigatorNode       nodeIn,
		    ImageType           imageTypeIn
		    )
            {                
            // The same icon is used for every image type; imageTypeIn is ignored.
            return DesignExplorer.Get().GetImageIndexFromName(nodeIn.NavigatorTree.NamedImageList, ElementExplorer.Get(), "FeatureSolid");            
            }        
        #endregion
		}
	}
