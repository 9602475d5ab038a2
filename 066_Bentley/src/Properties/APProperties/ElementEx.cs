using System;
using System.Windows.Forms;

using Bentley.Ustn.Relationship;
using Bentley.ECObjects.UI;
using Bentley.ECObjects.Properties;
using Bentley.EC.Persistence.Query;
using Bentley.ECObjects.DgnECManager;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Units;
using Bentley.ECObjects.XML;
using Bentley.Ustn;
using ustn;

using Bentley.Internal.MicroStation.Mdl;
using Bentley.Internal.MicroStation.Runtime;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Bentley.Internal.InteropServices;

namespace Bentley.Properties.APProperties
{
	/// <summary>
	/// This class defines a wrapper of an element and its model reference.
	/// </summary>
	partial class ElementEx
    {
        private ulong m_elementId;
        private unsafe DgnModelRef *m_modelRef;
        private unsafe IElementRef *m_elemRef;
        private Element m_element;

        private string m_apmName;
        private string m_elmName;

        /// <summary>
        /// Gets the element identifier.
        /// </summary>
        public ulong ElementId
        {
            get
            {
                return m_elementId;
            }
        }

        /// <summary>
        /// Gets the model reference of this element.
        /// </summary>
        public unsafe DgnModelRef *ModelRefP
        {
            get
            {
                return m_modelRef;
            }
        }

        /// <summary>
        /// Gets the file position for search. 
        /// </summary>
        public unsafe uint FilePos
        {
            get
            {
                return NativeMethods.elementRef_getFilePos(ElemRef);
            }
        }

        /// <summary>
        /// Determines if this element is locked.
        /// </summary>
        public unsafe bool IsLocked
        {
            get
            {
                // An unresolved element reference counts as not locked, and the native call is
                // skipped.
                return (null != ElemRef && 0 != NativeMethods.mdlElementRef_isLocked(m_modelRef, ElemRef, 0)) ? true : false;
            }
        }

        /// <summary>
        /// Determins if this element is selected.
        /// </summary>
        public unsafe bool IsSelected
        {
            get
            {
                // An unresolved element reference counts as not selected, and the native call is
                // skipped.
                return (null != ElemRef && 0 != NativeMethods.elementRef_isInSelectionSet(ElemRef, m_modelRef)) ? true : false;
            }
        }

        /// <summary>
        /// Constructs a host.
        /// </summary>
        /// <param name="elemRef">An element reference.</param>
        /// <param name="modelRef">A model reference.</param>
        public unsafe ElementEx(IElementRef *elemRef, DgnModelRef *modelRef)
        {
            Init(elemRef, modelRef);
        }

        /// <summary>
        /// Constructs a host.
        /// </summary>
        /// <param name="id">An element identifier.</param>
        /// <param name="modelRef">A model reference.</param>
        public unsafe ElementEx(ulong id, DgnModelRef *modelRef)
        {
            Init(id, modelRef);
        }

        /// <summary>
        /// Constructs a host.
        /// </summary>
        /// <param name="pPath">A pointer to a path of type DisplayPath.</param>
        /// <param name="index">An index into the path at which to extract an element.</param>
        public unsafe ElementEx(DisplayPath *pPath, int index)
        {
            Init(pPath, index);
        }

        /// <summary>
        /// Constructs a host.
        /// </summary>
        /// <param name="element">An element.</param>
        public ElementEx(Element element)
        {
            Init(element);
        }

        /// <summary>
        /// Constructs a host.
        /// </summary>
        /// <param name="eh">An element handle instance.</param>
        public unsafe ElementEx(Bentley.Ustn.Element.ElemHandle *eh)
        {
            Init(eh);
        }

        /// <summary>
        /// Constructs a host.
        /// </summary>
        public unsafe ElementEx()
        {
            // ulong.MaxValue with a null model reference is the empty-wrapper state that every
            // other Init falls back to on null input.
            Init(ulong.MaxValue, null);
        }

        /// <summary>
        /// Initializes this interface.
        /// </summary>
        /// <param name="id">An element identifier.</param>
        /// <param name="modelRef">A model reference.</param>
        public unsafe void Init(ulong id, DgnModelRef *modelRef)
        {
            m_elementId = id;
            m_modelRef = modelRef; 
            // Setting by id clears any cached element reference and element, so a reused wrapper
            // does not keep stale resolved data.
            m_elemRef = null;
            m_element = null;
        }

        /// <summary>
        /// Initializes this interface.
        /// </summary>
        /// <param name="elemRef">An element reference.</param>
        /// <param name="modelRef">A model reference.</param>
        public unsafe void Init(IElementRef *elemRef, DgnModelRef *modelRef)
        {
            if (null != elemRef)
            {
                // The id is read from the reference, so it and the reference always agree after
                // this overload.
                m_elementId = NativeMethods.elementRef_getElemID(elemRef);
                m_modelRef = modelRef;
                m_elemRef = elemRef;
                m_element = null;

                // When no model reference is given, the model owning the element's cache is tried
                // first, then the active model; the active model may not be the element's real
                // owner.
                if (null == m_modelRef)
                    m_modelRef = NativeMethods.mdlModelRef_findFromCache(NativeMethods.elementRef_getCache(elemRef));
                if (null == m_modelRef)
                    m_modelRef = NativeMethods.mdlModelRef_getActive();
            }
            else
            {
                Init(ulong.MaxValue, null);
            }
        }

        /// <summary>
        /// Initializes this interface.
        /// </summary>
        /// <param name="pPath">A pointer to a path of type DisplayPath.</param>
        /// <param name="index">An index into the path at which to extract an element.</param>
        public unsafe void Init(DisplayPath *pPath, int index)
        {
            if (null == pPath)
            {
                Init(ulong.MaxValue, null);
            }
            else
            {
                // The element comes from the path index while the model comes from the path root,
                // which for a nested element can differ from its own model.
                IElementRef *elemRef = NativeMethods.mdlDisplayPath_getElem(pPath, index);

                DgnModelRef *modelRef = NativeMethods.mdlDisplayPath_getPathRoot(pPath);

                Init(elemRef, modelRef);
            }
        }

        /// <summary>
        /// Initializes this interface.
        /// </summary>
        /// <param name="element">An element.</param>
        public unsafe void Init(Element element)
        {
            if (null != element)        
            {
                Init((IElementRef*)element.ElemRef, (DgnModelRef*)element.DgnModelRefP);
            }
            else
            {
                Init(ulong.MaxValue, null);
            }

            // The element is assigned after the overload call because that overload clears
            // m_element; doing it first would lose it. A null element leaves it null.
            m_element = element;
        }

        /// <summary>
        /// Initializes this interface.
        /// </summary>
        /// <param name="eh">An element handle structure.</param>
        public unsafe void Init(Bentley.Ustn.Element.ElemHandle *eh)
        {
            // The handle's reference and model pass through the reference overload, so a handle
            // with no element reference yields the empty wrapper.
            Init(NativeMethods.elemHandle_getElementRef(eh), NativeMethods.elemHandle_getModelRef(eh));
        }

        /// <summary>
        /// Invalidates this interface.
        /// </summary>
        public unsafe void Invalidate()
        {
            // Only the resolved reference, element and cached names are dropped; id and model
            // reference stay so the wrapper can still be compared and resolved again.
            m_elemRef = null;
            m_element = null;

            m_apmName = string.Empty;
            m_elmName = string.Empty;
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>true if the specified object is equal to the current object; otherwise, false.</returns>
        public override unsafe bool Equals(object obj)
        {
            if (Object.ReferenceEquals(obj, this))
            {
                return true;
            }

            ElementEx ex = obj as ElementEx;
            if (null == ex)
            {
                return false;
            }

            // Equality is decided by id first; the model references are compared only when both
            // sides have one.
            if (ex.m_elementId != m_elementId)
            {
                return false;
            }

            // A null model reference on either side matches any model, so equal ids alone make the
            // two equal.
            if (null != m_modelRef)
            {
                DgnModelRef *modelRef = ex.m_modelRef;
                if (null != modelRef)
                    return (m_modelRef == modelRef) ? true : false;
            }

            return true;
        }

        /// <summary>
        /// Converts any of this interface as an implicit conversion to a destiantion "element" type.
        /// </summary>
        /// <param name="val">A source element type.</param>
        /// <returns>A converted destination element value.</returns>
        public static implicit operator Element(ElementEx val)
        {
            // This converts through the Element property and dereferences val, so it must not be
            // null.
            return val.Element;
        }

        /// <summary>
        /// Converts a managed element type as an implicit conversion to a ElementEx type.
        /// </summary>
        /// <param name="val">An element handle instance to convert from.</param>
        /// <returns>An element reference.</returns>
        public static unsafe implicit operator ElementEx(Bentley.Ustn.Element.ElemHandle *val)
        {
            return new ElementEx(val);
        }

        /// <summary>
        /// Converts a managed element type as an implicit conversion to a ElementEx type.
        /// </summary>
        /// <param name="val">An element to convert from.</param>
        /// <returns>An element reference.</returns>
        public static implicit operator ElementEx(Element val)
        {
            return new ElementEx(val);
        }

        /// <summary>
        /// Constructs a wrapper for an element handle.
        /// </summary>
        /// <param name="eh">An element handle instance to convert from.</param>
        /// <returns>An element instance.</returns>
        static unsafe Element ElementFrom(Bentley.Ustn.Element.ElemHandle *eh)
        {
            if (null == NativeMethods.elemHandle_getElementRef(eh))
                return null;

            // A top-level element is resolved directly; a complex component is looked up inside
            // its outermost root element.
            if (0 == NativeMethods.elementRef_isComplexComponent(NativeMethods.elemHandle_getElementRef(eh)))
            {
                return ElementFrom(NativeMethods.elemHandle_getElementRef(eh), NativeMethods.elemHandle_getModelRef(eh));
            }

            Element el;
            Element root = RootElementFrom(NativeMethods.elemHandle_getElementRef(eh));
            el = GetSubElement(root, NativeMethods.elemHandle_getElementRef(eh));
            // If the component cannot be found among the root's components, the root itself is
            // returned.
            return (null != el ? el : root);
        }

        static unsafe Element RootElementFrom(IElementRef *sub)
        {
            if (null == sub)
                return null;

            // This walks parent links up to the top-most ancestor; an element with no parent is
            // its own root.
            IElementRef *host = sub, parent = NativeMethods.elementRef_getParent(sub);
            if(null != parent)
            {
                do
                {
                    host = parent;
                    parent = NativeMethods.elementRef_getParent(parent);
                }while(null != parent);
            }
            // A null model reference is passed, so model resolution is left to the called
            // overload.
            return ElementFrom(host, null);
        }
 
        static unsafe Element GetSubElement(Element host, IElementRef *sub)
        {
            ComplexElement element = host as ComplexElement;
            if(null != element && null != sub && null != element.Components)
            {
                // Direct components are checked before any recursion, so a match at a shallower
                // level wins over one deeper down.
                foreach(Element el in element.Components)
                {
                    if(null != el && el.ElemRef == (IntPtr)sub)
                        return el;
                }
            
                foreach(Element el in element.Components)
                {
                    // Each component is searched depth-first; non-complex components give null and
                    // are skipped.
                    Element child = GetSubElement(el, sub);
                    if(null != child)
                        return child;
                }
            }
            return null;
        }
	}
}
