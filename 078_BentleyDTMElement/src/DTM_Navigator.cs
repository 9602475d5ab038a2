/*
 * Provides the domain objects behind DTM navigator nodes. DTMContourNavObject handles the contours
 * tree, and DTMFeatureNavObject handles root feature nodes and their subelement children. Each
 * object is either a root or a subelement node, chosen by constructor and fixed afterwards. Root
 * nodes report children and build property lists from the whole element, while subelement nodes
 * can be highlighted, grey out when not visible, and list properties for their own subelement.
 * Both return EC instances whose ReferenceObject is the owning element. The file also declares an
 * action list interface and a delegate with a one-byte boolean return.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using Bentley.ECObjects;
using Bentley.ECObjects.Instance;
using static Bentley.ECObjects.UI.ECPropertyPane;
using Bentley.DesignExplorer;
using Bentley.DesignExplorer.ElementExplorer;
using Bentley.Ustn.Element;
using Bentley.Internal.MicroStation.Elements;
using Bentley.General;
using Bentley.Interop.MicroStationDGN;
using Bentley.UI;
using Bentley.Geometry;

namespace Bentley.DTM.Element
{
    internal partial class DTMContourNavObject : IChildHandler, IGetNameHandler, IPropertyHandler, IDisplayImageHandler, IPropertyGenerator, IPropertyDisplayHandler, IDomainObjectHiliteHandler, IDisplayForeColorHandler, IDisposable
    {
        /// <summary>
        /// Null on the contours root node; set for subelement nodes by the second constructor.
        /// </summary>
        private DTMSubElement m_subElement;
        /// <summary>
        /// The major and minor fields are filled only by AddSubElement, so a root node needs those
        /// calls before GetPropertyList uses them.
        /// </summary>
        private DTMSubElement m_majorElement;
        private DTMSubElement m_minorElement;
        private Bentley.Internal.MicroStation.Elements.Element m_element;
        /// <summary>
        /// True between Hilite and Dehilite; disposal checks it to undo a pending highlight.
        /// </summary>
        private Boolean m_highlit;
        /// <summary>
        /// Fixed by the constructor chosen, and never changed afterwards.
        /// </summary>
        private Boolean m_contourRoot;

        // Contours ROOT node
        public DTMContourNavObject(Bentley.Internal.MicroStation.Elements.Element elementIn)
        {
            m_highlit = false;
            m_subElement = null;
            m_contourRoot = true;
            m_element = elementIn;
        }

        // Contours or SubElement NODE
        public DTMContourNavObject(DTMSubElement subElement, Bentley.Internal.MicroStation.Elements.Element elementIn)
        {
            // A non-root node reads m_subElement.Visible in GetForegroundColor, so the subelement
            // given here must not be null.
            m_highlit = false;
            m_subElement = subElement;
            m_contourRoot = false;
            m_element = elementIn;
        }

        #region Dispose Pattern

        /// <summary>
        /// Both flags lead to the same steps: dehighlight if highlighted, then drop the subelement
        /// reference.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] Boolean DisposeAll)
        {
            // Dispose all members if DisposeAll==TRUE
            if (DisposeAll)
            {
                DisposeAll_2_2();
            }
            else
            {
                // Dispose not-managed members
                DisposeWithoutAll_2_2();
            }
        }

        /// <summary>
        /// Dispose(true) already suppresses finalization inside DisposeAll_2_2, so the call here
        /// repeats it.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
        #region Dispose 2 Calls

        private void DisposeAll_2_2()
        {
            // no need to finalize both if one of them has finished
            GC.SuppressFinalize(this);

            // Clean-up for DisposeAll==true here
            if (m_highlit)
            {
                Dehilite();
            }
            if (null != m_subElement)
            {
                m_subElement = null;
            }
        }

        private void DisposeWithoutAll_2_2()
        {
            // Clean-up for DisposeAll==false here
            if (m_highlit)
            {
                Dehilite();
            }
            if (null != m_subElement)
            {
                m_subElement = null;
            }
        }

        #endregion // Dispose 2 Calls

        /// <summary>
        /// Subelements that are not DTMContourElement are ignored. A later contour of the same kind
        /// replaces the earlier one, so each node keeps at most one major and one minor.
        /// </summary>
        public void AddSubElement(DTMSubElement subElement)
        {
            DTMContourElement contourElement = subElement as DTMContourElement;
            if (null != contourElement)
            {
                if (true == contourElement.IsMajorContour)
                {
                    m_majorElement = subElement;
                }
                else
                {
                    m_minorElement = subElement;
                }
            }
        }

        /// <summary>
        /// Has no effect on the root node. Only subelement nodes set m_highlit and call
        /// HiliteOrDehilite.
        /// </summary>
        public virtual void Hilite()
        {
            if (false == m_contourRoot)
            {
                m_highlit = true;
                HiliteOrDehilite(true);
            }
        }

        public virtual void Dehilite()
        {
            if (false == m_contourRoot)
            {
                m_highlit = false;
                HiliteOrDehilite(false);
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual Boolean CanHaveChildren(NavigatorNode nodeIn)
        {
            // Only the root node reports that it can have children.
            return m_contourRoot;
        }

        public virtual Color GetForegroundColor(NavigatorNode nodeIn)
        {
            Boolean isGrayed = false;

            // Example: a non-root node whose subelement has Visible false returns GrayText. The
            // root returns GrayText when ContoursVisible() is false.
            if (false == m_contourRoot)
            {
                if (false == m_subElement.Visible)
                {
                    isGrayed = true;
                }
            }
            else
            {
                if (false == ContoursVisible()) // check all if we override any of them - in root only!
                {
                    isGrayed = true;
                }
            }

            if (isGrayed)
            {
                return System.Drawing.SystemColors.GrayText;
            }
            else
            {
                return System.Drawing.SystemColors.WindowText;
            }
        }

        // IPropertyHandler interface

        public virtual String GetPropertyString(NavigatorNode nodeIn, String propertyNameIn)
        {
            // Returns the property name unchanged as its value.
            return propertyNameIn;
        }

        /// <summary>
        /// Always reports failure, so navigator edits through this handler are rejected.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual Boolean SetPropertyString(NavigatorNode nodeIn, String propertyNameIn, String valueIn)
        {
            return false;
        }

        public virtual ECInstanceList GetPropertyList(NavigatorNode nodeIn)
        {
            ECInstanceList ecInstanceList = new ECInstanceList();
            // Property lists from this class are always marked 3D and never 2D.
            ecInstanceList.Has2DData = false;
            ecInstanceList.Has3DData = true;

            if (m_contourRoot)
            {
                // The root node lists three instances: general contours built from the major and
                // minor pair, then major, then minor.
                IECInstance reflectedInstance = DTMPropertyEnabler.Instance.DTMGeneralContoursClass.CreateInstance(new MajorMinor(m_majorElement, m_minorElement));
                reflectedInstance.ReferenceObject = m_element;
                ecInstanceList.Add(reflectedInstance);

                IECInstance typeDerivedInstance = DTMPropertyEnabler.Instance.DTMGeneralContoursMajorClass.CreateInstance(m_majorElement);
                typeDerivedInstance.ReferenceObject = m_element;
                ecInstanceList.Add(typeDerivedInstance);

                IECInstance typeDerivedInstance2 = DTMPropertyEnabler.Instance.DTMGeneralContoursMinorClass.CreateInstance(m_minorElement);
                typeDerivedInstance2.ReferenceObject = m_element;
                ecInstanceList.Add(typeDerivedInstance2);
            }
            else
            {
                // A subelement node always gets display properties; a DTMContourElement also gets
                // a contour instance after them.
                IECInstance typeDerivedInstance3 = DTMPropertyEnabler.Instance.SubElementDisplayPropertiesClass.CreateInstance(m_subElement);
                typeDerivedInstance3.ReferenceObject = m_element;
                ecInstanceList.Add(typeDerivedInstance3);
                DTMSubElement subElement_lcl = m_subElement;

                if (null != subElement_lcl as DTMContourElement)
                {
                    IECInstance typeDerivedInstance = DTMPropertyEnabler.Instance.DTMContoursClass.CreateInstance(subElement_lcl);
                    typeDerivedInstance.ReferenceObject = m_element;
                    ecInstanceList.Add(typeDerivedInstance);
                }
            }

            return ecInstanceList;
        }

        // IPropertyDisplayHandler interface

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual Boolean PassesThruChildrenProperties(NavigatorNode nodeIn)
        {
            // Children's properties are never merged into this node's list.
            return false;
        }

        public virtual String GetPropertyDisplayString(NavigatorNode nodeIn, String propertyNameIn)
        {
            return propertyNameIn;
        }

    };

    internal partial class DTMFeatureNavObject : IChildHandler, IGetNameHandler, IPropertyHandler, IDisplayImageHandler, IPropertyGenerator, IPropertyDisplayHandler, IDomainObjectHiliteHandler, IDisplayForeColorHandler, IDisposable
    {
        private DTMSubElement m_subElement;
        private Boolean m_highlit;
        private Boolean m_featureRoot;
        private DTMRootElement m_rootElement;

        // Root level Spots, Contours, Regions etc
        public DTMFeatureNavObject(DTMRootElement rootElement)
        {
            // Root feature node. Subelement children use the private constructor, so only this
            // class can create them.
            m_highlit = false;
            m_subElement = null;
            m_featureRoot = true;
            m_rootElement = rootElement;
        }

        // Subelement level - i.e. points within a spot element
        private DTMFeatureNavObject(DTMSubElement subElement, DTMRootElement rootElement)
        {
            // Keeps the shared root element so that every instance created for the subelement
            // still references the root's Element.
            m_highlit = false;
            m_subElement = subElement;
            m_featureRoot = false;
            m_rootElement = rootElement;
        }

        #region Dispose Pattern

        /// <summary>
        /// As in the contour object, both flags clear a pending highlight and drop the subelement
        /// reference.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] Boolean DisposeAll)
        {
            // Dispose all members if DisposeAll==TRUE
            if (DisposeAll)
            {
                DisposeAll_2_2();
            }
            else
            {
                // Dispose not-managed members
                DisposeWithoutAll_2_2();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
        #region Dispose 2 Calls

        private void DisposeAll_2_2()
        {
            // no need to finalize both if one of them has finished
            GC.SuppressFinalize(this);

            // Clean-up for DisposeAll==true here
            if (m_highlit)
            {
                Dehilite();
            }

            if (null != m_subElement)
            {
                m_subElement = null;
            }
        }

        private void DisposeWithoutAll_2_2()
        {
            // Clean-up for DisposeAll==false here
            if (m_highlit)
            {
                Dehilite();
            }

            if (null != m_subElement)
            {
                m_subElement = null;
            }
        }

        #endregion // Dispose 2 Calls

        /// <summary>
        /// Root feature nodes are never highlighted; only subelement nodes change m_highlit.
        /// </summary>
        public virtual void Hilite()
        {
            if (false == m_featureRoot)
            {
                m_highlit = true;
                HiliteOrDehilite(true);
            }
        }

        public virtual void Dehilite()
        {
            if (false == m_featureRoot)
            {
                m_highlit = false;
                HiliteOrDehilite(false);
            }
        }


        [return: MarshalAs(UnmanagedType.U1)]
        public virtual Boolean CanHaveChildren(NavigatorNode nodeIn)
        {
            // Only root feature nodes report that they can have children.
            return m_featureRoot;
        }

        public virtual Color GetForegroundColor(NavigatorNode nodeIn)
        {
            // Root nodes are never greyed. A subelement node is grey only when its Visible is
            // false, and needs a non-null subelement.
            if (false == m_featureRoot && false == m_subElement.Visible)
            {
                // Gray out subelement text colors                                                                       
                return System.Drawing.SystemColors.GrayText;
            }

            return System.Drawing.SystemColors.WindowText;
        }

        // IPropertyHandler interface

        public virtual String GetPropertyString(NavigatorNode nodeIn, String propertyNameIn)
        {
            return propertyNameIn;
        }

        /// <summary>
        /// Always returns false, so no property string is written through this handler.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual Boolean SetPropertyString(NavigatorNode nodeIn, String propertyNameIn, String valueIn)
        {
            return false;
        }

        public virtual ECInstanceList GetPropertyList(NavigatorNode nodeIn)
        {
            ECInstanceList ecInstanceList = new ECInstanceList();
            ecInstanceList.Has2DData = false;
            ecInstanceList.Has3DData = true;

            // A root node returns a single feature-properties instance built from the root
            // element.
            if (m_featureRoot) // A ROOT node gets the feature properties of the root element
            {
                IECInstance typeDerivedInstance = DTMPropertyEnabler.Instance.DTMFeaturePropertiesClass.CreateInstance(m_rootElement);
                typeDerivedInstance.ReferenceObject = m_rootElement.Element;
                ecInstanceList.Add(typeDerivedInstance);
            }
            else // A SUBELEMENT node. Get only the properties associated with the SUBELEMENT, NOT the root node
            {
                // Display properties come first for every subelement node, and then at most one
                // type-specific instance.
                IECInstance typeDerivedInstance = DTMPropertyEnabler.Instance.SubElementDisplayPropertiesClass.CreateInstance(m_subElement);
                typeDerivedInstance.ReferenceObject = m_rootElement.Element;
                ecInstanceList.Add(typeDerivedInstance);

                DTMSubElement subElement_lcl = m_subElement;

                // Type tests run in this order and the first match wins. A subelement that matches
                // none of them gets only the display instance.
                if (null != subElement_lcl as  DTMContourElement)
                {
                    IECInstance typeDerivedInstanceL = DTMPropertyEnabler.Instance.DTMContoursClass.CreateInstance(subElement_lcl);
                    typeDerivedInstanceL.ReferenceObject = m_rootElement.Element;
                    ecInstanceList.Add(typeDerivedInstanceL);
                }
                else
                    if (null != subElement_lcl as DTMRegionElement)
                    {
                        IECInstance typeDerivedInstanceL = DTMPropertyEnabler.Instance.DTMRegionsClass.CreateInstance(subElement_lcl);
                        typeDerivedInstanceL.ReferenceObject = m_rootElement.Element;
                        ecInstanceList.Add(typeDerivedInstanceL);
                    }
                    else
                       if (null != subElement_lcl as DTMTrianglesElement)
                       {
                           IECInstance typeDerivedInstanceL = DTMPropertyEnabler.Instance.DTMTrianglesClass.CreateInstance(subElement_lcl);
                           typeDerivedInstanceL.ReferenceObject = m_rootElement.Element;
                           ecInstanceList.Add(typeDerivedInstanceL);
                       }
                       else
                           if (null != subElement_lcl as DTMRasterDrapingElement)
                           {
                               IECInstance typeDerivedInstanceL = DTMPropertyEnabler.Instance.DTMRasterDrapingClass.CreateInstance(subElement_lcl);
                               typeDerivedInstanceL.ReferenceObject = m_rootElement.Element;
                               ecInstanceList.Add(typeDerivedInstanceL);
                           }
                           else
                               if (null != subElement_lcl as DTMSpotElement)
                               {
                                   IECInstance typeDerivedInstanceL = DTMPropertyEnabler.Instance.DTMSpotsClass.CreateInstance(subElement_lcl);
                                   typeDerivedInstanceL.ReferenceObject = m_rootElement.Element;
                                   ecInstanceList.Add(typeDerivedInstanceL);
                               }
                               else
                                   if (null != subElement_lcl as DTMFlowArrowElement)
                                   {
                                       IECInstance typeDerivedInstanceL = DTMPropertyEnabler.Instance.DTMFlowArrowsClass.CreateInstance(subElement_lcl);
                                       typeDerivedInstanceL.ReferenceObject = m_rootElement.Element;
                                       ecInstanceList.Add(typeDerivedInstanceL);
                                   }
                                   else
                                       if (null != subElement_lcl as DTMLowPointElement)
                                       {
                                           IECInstance typeDerivedInstanceL = DTMPropertyEnabler.Instance.DTMLowPointsClass.CreateInstance(subElement_lcl);
                                           typeDerivedInstanceL.ReferenceObject = m_rootElement.Element;
                                           ecInstanceList.Add(typeDerivedInstanceL);
                                       }
                                       else
                                           if (null != subElement_lcl as DTMHighPointElement)
                                           {
                                               IECInstance typeDerivedInstanceL = DTMPropertyEnabler.Instance.DTMHighPointsClass.CreateInstance(subElement_lcl);
                                               typeDerivedInstanceL.ReferenceObject = m_rootElement.Element;
                                               ecInstanceList.Add(typeDerivedInstanceL);
                                           }
                                           else
                                           {
                                               // DTMFeatureElement is tested before
                                               // DTMFeatureSpotElement, so any object passing both
                                               // tests gets the features class instance.
                                               if (null != subElement_lcl as DTMFeatureElement)
                                               {
                                                   IECInstance typeDerivedInstanceL = DTMPropertyEnabler.Instance.DTMFeaturesClass.CreateInstance(subElement_lcl);
                                                   typeDerivedInstanceL.ReferenceObject = m_rootElement.Element;
                                                   ecInstanceList.Add(typeDerivedInstanceL);
                                               }
                                               else
                                                   if (null != subElement_lcl as DTMFeatureSpotElement)
                                                   {
                                                       IECInstance typeDerivedInstanceL = DTMPropertyEnabler.Instance.DTMFeatureSpotsClass.CreateInstance(subElement_lcl);
                                                       typeDerivedInstanceL.ReferenceObject = m_rootElement.Element;
                                                       ecInstanceList.Add(typeDerivedInstanceL);
                                                   }
                                           }
            }

            return ecInstanceList;
        }

        // IPropertyDisplayHandler interface

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual Boolean PassesThruChildrenProperties(NavigatorNode nodeIn)
        {
            // Child properties are never passed through to this node.
            return false;
        }

        public virtual String GetPropertyDisplayString(NavigatorNode nodeIn, String propertyNameIn)
        {
            return propertyNameIn;
        }

    };

    /// <summary>
    /// Declared as implemented by DTMNavElement. Callers pass in a list for it to fill with actions
    /// and get an Int32 back.
    /// </summary>
    internal interface IDTMActionGenerator
    {
        Int32 GetDTMActionList(NavigatorNode nodeIn, List<Bentley.DesignExplorer.Action> actionListOut);
    };

    /// <summary>
    /// The boolean result is marshalled as a single byte to match the native return size; the
    /// argument is a raw model reference pointer.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public delegate Boolean IsFriendModelDelegate(System.IntPtr modelRef);
}
