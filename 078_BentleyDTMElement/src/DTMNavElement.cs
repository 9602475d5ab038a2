/*
 * Presents one DTM element as a Design Explorer navigator element and builds the property list
 * shown for it in the property pane. The constructor keeps an optional pass-through navigator node
 * and its domain adapter, and wraps the element in a DTMRootElement. GetName and GetPropertyList
 * hand off to the adapter when it implements the matching handler interface, and otherwise use the
 * base class. GetPropertyList then filters and adds to the native list and appends DTM instances.
 * The write-only Node property registers navigator nodes with their provider only when the root
 * element's symbology element differs from its element; disposal clears it and disposes the
 * pass-through node.
 */
using System;
using System.Runtime.InteropServices;
using Bentley.DesignExplorer;
using Bentley.DesignExplorer.ElementExplorer;
using Bentley.ECObjects.Instance;
using static Bentley.ECObjects.UI.ECPropertyPane;
using Bentley.Ustn.Element;
using Bentley.Interop.MicroStationDGN;
using Bentley.Internal.MicroStation.Elements;
using Bentley.ECObjects;
using Bentley.ECObjects.Lightweight;

namespace Bentley.DTM.Element
{
    internal partial class DTMNavElement : NavElement, IDTMActionGenerator
    {
        /// <summary>
        /// Disposed and set to null in DisposeWithoutAll_2_2, so the node passed to the constructor
        /// is disposed along with this object.
        /// </summary>
        private NavigatorNode mPassThruNode;            // Navigator node for the complex dtm component
        private NavigatorNode mNode;
        /// <summary>
        /// Null when no pass-through node was given; GetName and GetPropertyList then use the base
        /// class.
        /// </summary>
        private Object mPassThru;                       // Pass through node domain adapter
        /// <summary>
        /// Created once in the constructor; comparing its SymbologyElement with its Element decides
        /// registration in Node and the symbology override in GetPropertyList.
        /// </summary>
        private DTMRootElement mRootElement;

        // Represents a single element that has types of data are displayed in the Property pane grid
        public DTMNavElement(Bentley.Internal.MicroStation.Elements.Element elementIn, NavigatorNode passThruNode)
            : base(elementIn)
        {
            // If building the root element throws, base.Dispose(true) runs before the rethrow, so
            // base cleanup still happens for an object that never finished construction.
            try
            {
                mPassThruNode = passThruNode;
                mPassThru = passThruNode?.DomainAdapter;
                mRootElement = new DTMRootElement(Element);
            }
            catch
            {
                base.Dispose(true);
                throw;
            }
        }
        #region Dispose Pattern

        /// <summary>
        /// In both branches the local cleanup runs inside try and base.Dispose inside finally, so
        /// base cleanup runs even when the local step throws.
        /// </summary>
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool DisposeAll)
        {
            if (DisposeAll)
            {
                try
                {
                    // Clean-up for DisposeAll==true here
                    DisposeAll_2_2();
                }
                finally
                {
                    base.Dispose(DisposeAll);
                }
            }
            else
            {
                try
                {
                    // Clean-up for DisposeAll==false here
                    DisposeWithoutAll_2_2();
                }
                finally
                {
                    base.Dispose(DisposeAll);
                }
            }
        }

        #endregion
        #region Dispose 2 Calls

        /// <summary>
        /// Suppresses finalization, then runs the same cleanup as the false path.
        /// </summary>
        private void DisposeAll_2_2()
        {
            // no need to finalize both if one of them has finished
            GC.SuppressFinalize(this);

            // Clean-up for DisposeAll==true here
            DisposeWithoutAll_2_2();
        }
        private void DisposeWithoutAll_2_2()
        {
            // Clean-up for DisposeAll==false here
            if (mPassThruNode != null)
            {
                ((IDisposable)mPassThruNode).Dispose();
                mPassThruNode = null;
            }
            // Goes through the Node setter, which deregisters the current node only when the
            // symbology element differs from Element; otherwise it just clears the field.
            Node = null; // deregister
        }

        #endregion

        #region Public properties

        /// <summary>
        /// When SymbologyElement equals Element, this only stores the value. Otherwise m_element is
        /// switched to the symbology element, the old node is deregistered, the new one is stored
        /// and registered, and m_element is restored to Element, so both provider calls see the
        /// symbology element.
        /// </summary>
        public NavigatorNode Node
        {
            set
            {
                if (mRootElement.SymbologyElement != mRootElement.Element)
                {

                    m_element = mRootElement.SymbologyElement;
                }
                if (mRootElement.SymbologyElement != mRootElement.Element)
                {
                    if (mNode != null && mNode.Provider != null)
                    {
                        mNode.Provider.DeregisterNode(mNode);
                    }
                }
                mNode = value;
                if (mRootElement.SymbologyElement != mRootElement.Element)
                {
                    if (mNode != null)
                    {
                        // A non-null new node must have a Provider, because it is used here
                        // without a check.
                        mNode.Provider.RegisterNode(mNode);
                    }
                }
                if (mRootElement.SymbologyElement != mRootElement.Element)
                {
                    m_element = mRootElement.Element;
                }
            }
        }

        #endregion

        #region Public methods
        [return: MarshalAs(UnmanagedType.U1)]
        public override Boolean PassesThruChildrenProperties(NavigatorNode nodeIn)
        {
            return false;
        }

        public override String GetName(NavigatorNode nodeIn)
        {
            IGetNameHandler getNameHandler = mPassThru as IGetNameHandler;

            if (getNameHandler != null)
            {
                return getNameHandler.GetName(mPassThruNode);
            }
            return base.GetName(nodeIn);
        }

        public override ECInstanceList GetPropertyList(NavigatorNode nodeIn)
        {
            ECInstanceList baseECList = null;
            DTMRootElement rootElementP = null;
            IECInstance typeDerivedInstanceL;

            IPropertyGenerator propertyGenerator = mPassThru as IPropertyGenerator;
            // The root element gets the current node before any instance is created from it.
            mRootElement.SetNode(nodeIn);
            ECInstanceList nativeECInstanceList;  // = child entries
            
            if (propertyGenerator != null)
            {
                nativeECInstanceList = propertyGenerator.GetPropertyList(mPassThruNode);
            }
            else
            {
                nativeECInstanceList = base.GetPropertyList(nodeIn);
            }
            // With no native list the loop is skipped, and the list below starts empty.
            if (nativeECInstanceList != null) 
            {
                baseECList = new ECInstanceList();
                baseECList.Has2DData = nativeECInstanceList.Has2DData;
                baseECList.Has3DData = nativeECInstanceList.Has3DData;
                foreach (IECInstance instance in nativeECInstanceList)
                {
                    if (instance.ClassDefinition == DTMPropertyEnabler.Instance.DTMPropertiesClass)
                    {
                        // For some reason the base class eats the pointer to the navigator node, so we need to record it again
                        Node = nodeIn;
                    }
                    if (instance.ClassDefinition == DTMPropertyEnabler.Instance.DTMEdgeMethodClass)
                    {
                        // We need to pass this through to the property enabler - messy using property data but we can't type it explicitly
                        (instance as LightweightInstance).InstanceData = mRootElement;
                    }
                    // Example: with a differing symbology element, native [MstnGraphHeader, X]
                    // becomes [template, MstnGraphHeader, X]. The template goes in ahead of the
                    // header, which is added at the filter step below.
                    if ((instance.ClassDefinition.Name == "MstnGraphHeader") && mRootElement.Element != mRootElement.SymbologyElement)
                    {
                        instance.ExtendedDataValueSetter.Add("DTMSymbologyOverride", true);
                        typeDerivedInstanceL = DTMPropertyEnabler.Instance.DTMOSTemplateClass.CreateInstance(mRootElement);
                        typeDerivedInstanceL.ReferenceObject = Element;
                        baseECList.Add(typeDerivedInstanceL);
                    }

                    // Material instances and the native DTMPropertiesClass instance are dropped,
                    // so exactly one DTMPropertiesClass instance, the one added below, reaches the
                    // pane.
                    if (instance.ClassDefinition.Name != "MstnRenderingMaterial" && instance.ClassDefinition.Name != "MstnAssignedMaterial" &&
                        instance.ClassDefinition != DTMPropertyEnabler.Instance.DTMPropertiesClass)
                    {
                        baseECList.Add(instance);
                    }
                }
            }

            if (baseECList == null)
            {
                baseECList = new ECInstanceList();
            }
            rootElementP = mRootElement;
            if (rootElementP != null)
            {
                IECInstance typeDerivedInstance = DTMPropertyEnabler.Instance.DTMPropertiesClass.CreateInstance(rootElementP);
                typeDerivedInstance.ReferenceObject = Element;
                baseECList.Add(typeDerivedInstance);
                IECInstance typeDerivedInstance2L = DTMPropertyEnabler.Instance.DTMInformationClass.CreateInstance(mRootElement);
                typeDerivedInstance2L.ReferenceObject = Element;
                baseECList.Add(typeDerivedInstance2L);

                rootElementP = mRootElement;
                // Runs last, on the merged list with PropertyCategory.All.
                DTMPropertyEnabler.Instance.GetPropertiesDTM(baseECList, rootElementP.Element, PropertyCategory.All, rootElementP);
            }
            return baseECList;
        }
        #endregion
    }
}
