/*
 * Backs a DTM source node in the navigator tree. An object built from the root element stands for
 * the source root, which can have children and shows the source properties. Objects built around
 * one sub-element stand for its leaves. Leaf nodes choose an icon by feature type, show grey text
 * when their sub-element is hidden, and can be highlighted. Each property instance carries the
 * root's element as its reference object. Disposal removes any highlight that is still applied.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using BD = Bentley.Interop.MicroStationDGN;

using Bentley.DesignExplorer;
using Bentley.DesignExplorer.ElementExplorer;
using Bentley.ECObjects.Instance;
using Bentley.UI.Controls.WinForms;

using Bentley.Civil.DTM;
using Bentley.Civil.DTM.ECCategory;
using Bentley.Civil.DTM.Element;

/*__PUBLISH_SECTION_START__*/
namespace Bentley.DTM.Element
/*__PUBLISH_SECTION_END__*/
{
    //_DOCUMENTATION_START_
    //!%CLASS:/DTMElement/DTMSourceNavObject
    //!Class used to manage the properties of items in the TreeView
    //_DOCUMENTATION_END_

    internal partial class DTMSourceNavObject : IChildHandler, IGetNameHandler, IPropertyHandler, IDisplayImageHandler, IPropertyGenerator, IPropertyDisplayHandler,  IDomainObjectHiliteHandler, IDisplayForeColorHandler, IDisposable
    {
        /// <summary>
        /// m_subElement is null exactly when m_sourceRoot is true, as the two constructors set them
        /// together.
        /// </summary>
        DTMSubElement m_subElement;
        /// <summary>
        /// Records whether this node applied a highlight, so disposal knows to remove it.
        /// </summary>
        bool m_highlit;
        bool m_sourceRoot;
        DTMRootElement m_rootElement;

        public DTMSourceNavObject(DTMRootElement rootElement)
        {
            m_rootElement = rootElement;
            m_highlit = false;
            m_subElement = null;
            m_sourceRoot = true;
        }

        private DTMSourceNavObject(DTMSubElement subElement, DTMRootElement rootElement)
        {
            m_highlit = false;
            m_subElement = subElement;
            m_sourceRoot = false;
            m_rootElement = rootElement;
        }
        private void ManagedObjectCleanup()
        {
            System.GC.SuppressFinalize(this); // supress finalizer
            if (m_highlit)
                Dehilite();
            if (m_subElement != null)
                m_subElement = null;
        }
      
        private void NativeObjectCleanup()
        {
            if (m_highlit)
                Dehilite();
            if (m_subElement != null)
                m_subElement = null;
        }
        
        /// <summary>
        /// Bold is used only when drawMode is 2 and every other mode clears the highlight; id is
        /// passed to the element reference as an unsigned value.
        /// </summary>
        unsafe public static void setPathHiliteState(Bentley.Ustn.Element.ElemHandle* elem, int drawMode, int id)
        {
            IElementRef *t = Module1.elStruct_getElementRef(elem); // GetElementRef
            
            int hlm;
            if (2 != drawMode)
                hlm = (int)ElementHiliteState.None;
            else
                hlm = (int)ElementHiliteState.Bold;

            ElementHiliteState hiliteMode = (ElementHiliteState) hlm;
            
            Module1.elementRef_setElementHiliteStatus(t, (uint) id, hiliteMode);    // elementId
        }
    

        /// <summary>
        /// Root nodes ignore highlighting, so m_highlit only ever becomes true for sub-element
        /// nodes.
        /// </summary>
        public virtual void Hilite()
        {
            if (!m_sourceRoot)
            {
                m_highlit = true;
                HiliteOrDehilite(true);
            }
        }
      
        /// <summary>
        /// Also a no-op for the root; for a sub-element it clears the flag before removing the
        /// highlight.
        /// </summary>
        public virtual void Dehilite()
        {
            if (!m_sourceRoot)
            {
                m_highlit = false;
                HiliteOrDehilite(false);
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool CanHaveChildren(NavigatorNode nodeIn)
        {
            return m_sourceRoot;
        }

        /// <summary>
        /// A hidden sub-element shows grey text, while the root and visible sub-elements use the
        /// normal window text color.
        /// </summary>
        public virtual System.Drawing.Color GetForegroundColor(NavigatorNode nodeIn)
        {
            if (!m_sourceRoot)
            {
                if (m_subElement.Visible == false)
                    return System.Drawing.SystemColors.GrayText;
            }
            return System.Drawing.SystemColors.WindowText;
        }

        /// <summary>
        /// visibility stays true for the root and for spot nodes; only feature elements pass their
        /// Visible flag to the image lookup, and an unlisted feature type falls back to
        /// SplitMeshFacets.
        /// </summary>
        public virtual int GetImageIndex(NavigatorNode nodeIn, ImageType imageTypeIn)
        {
            string imageName = null;
            bool visibility = true;
            if (!m_sourceRoot)
            {
                DTMSubElement subElement = m_subElement;
                DTMFeatureElement featureElement = subElement as DTMFeatureElement;
                if (null != featureElement)
                {
                    visibility = subElement.Visible;
                    if (featureElement.GetFeatureType == DTMElementFeaturesHandler.FeatureTypes.Breakline)
                        imageName = "DTMPropertiesBreaklines";
                    else if (featureElement.GetFeatureType == DTMElementFeaturesHandler.FeatureTypes.Hole)
                        imageName = "DTMPropertiesHole";
                    else if (featureElement.GetFeatureType == DTMElementFeaturesHandler.FeatureTypes.Island)
                        imageName = "DTMPropertiesIsland";
                    else if (featureElement.GetFeatureType == DTMElementFeaturesHandler.FeatureTypes.Boundary)
                        imageName = "DTMPropertiesBoundary";
                    else if (featureElement.GetFeatureType == DTMElementFeaturesHandler.FeatureTypes.Contour)
                        imageName = "DTMPropertiesImportedContours";
                    else if (featureElement.GetFeatureType == DTMElementFeaturesHandler.FeatureTypes.DrapeVoid)
                        imageName = "DTMPropertiesVoid";
                    else
                        imageName = "SplitMeshFacets";
                                      
                }
                else if (subElement is DTMFeatureSpotElement)
                {
                    imageName = "DTMPropertiesSpots";
                }
                else
                {
                    imageName = "SplitMeshFacets";
                }
            }
            else
            {
                imageName = "DTMPropertiesTreeSourceFeat";
            }

            return BitmapUtilities.GetImageIndex(nodeIn, imageTypeIn, imageName, visibility);
        }

        public virtual string GetPropertyString(NavigatorNode nodeIn, string propertyNameIn)
        {
            return propertyNameIn;
        }

        /// <summary>
        /// Always returns false, so names typed into the tree are never applied.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool SetPropertyString(NavigatorNode nodeIn, string propertyNameIn, string valueIn)
        {
            return false;
        }
        
        /// <summary>
        /// A sub-element node gets a display-properties instance, plus a spots instance for spot
        /// elements, and the root gets a source-properties instance. Each one points
        /// ReferenceObject at the root's element so converters can reach its model.
        /// </summary>
        public virtual ECInstanceList GetPropertyList(NavigatorNode nodeIn)
        {
            ECInstanceList propList = new ECInstanceList();
            propList.Has2DData = false;
            propList.Has3DData = true;
            
            if (!m_sourceRoot)
            {
                IECInstance instance = DTMPropertyEnabler.Instance.SubElementDisplayPropertiesClass.CreateInstance(m_subElement);
                instance.ReferenceObject = m_rootElement.Element;
                propList.Add(instance);

                DTMSubElement subElement = m_subElement;
                if (subElement is DTMFeatureSpotElement)
                {
                    IECInstance newInstance = DTMPropertyEnabler.Instance.DTMFeatureSpotsClass.CreateInstance(subElement);
                    newInstance.ReferenceObject = m_rootElement.Element;
                    propList.Add(newInstance);
                }
            }
            else
            {
                IECInstance instance = DTMPropertyEnabler.Instance.DTMSourcePropertiesClass.CreateInstance(m_rootElement);
                instance.ReferenceObject = m_rootElement.Element;
                propList.Add(instance);
            }
            return propList;
            
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool PassesThruChildrenProperties(NavigatorNode nodeIn)
        {
            return false;
        }

        public virtual string GetPropertyDisplayString(NavigatorNode nodeIn, string propertyNameIn)
        {
            return propertyNameIn;
        }



        #region IDisposable Members

        /// <summary>
        /// The disposing path and the finalizer path both remove an active highlight and drop the
        /// sub-element reference; the finalizer path does this through NativeObjectCleanup.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                GC.SuppressFinalize(this);
                if (m_highlit)
                    Dehilite();
                if (m_subElement != null)
                    m_subElement = null;
            }
            else
            {
                NativeObjectCleanup();
            }
        }

        public void Dispose()
        {
            // Dispose(true) already suppresses finalization, so this second call only repeats it.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }

}
