/*
 * Wraps native MicroStation element handles that the DTM element handler accepts, exposing
 * per-feature visibility and feature elements, and enumerates such elements in a model. A
 * DTMElement copies a read-only handle into native memory it allocates. When it is built from an
 * edit handle it also keeps that edit handle, which then takes precedence in every accessor that
 * picks a handle. DTMElementManager is the public entry point: it tests elements, schedules a DTM
 * onto an edit handle, and hands out an enumerable that creates a fresh DTMElementIterator, over a
 * native DTMIterator, for each enumeration.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Bentley.Internal.MicroStation;
using Bentley.Ustn;
using Bentley.Ustn.Element;

namespace Bentley.DTM.Element
{
public partial class DTMElement : IDisposable
    {
    /// <summary>
    /// Set only by FromEditElemHandle; when non-null, GetElemHandle, ElementReference and DgnModel
    /// use it instead of m_elem.
    /// </summary>
    private unsafe EditElemHandle* m_editElem;
    /// <summary>
    /// Native copy owned by this object, filled in by the constructor; null if the allocation
    /// returned null.
    /// </summary>
    private unsafe ElemHandle* m_elem;
    private unsafe DTMDataRef* m_ref;

    internal static unsafe bool IsDTMElement (ElemHandle* elmHandle)
        {
        return DTMElementHandler.IsApplicableElement (elmHandle);
        }

    internal unsafe DTMElement (ElemHandle* elem)
        {
        // Allocates raw native storage the size of an ElemHandle, then copies the caller's handle
        // into it, so this object keeps its own handle rather than pointing at the caller's.
        ElemHandle* copy = (ElemHandle*) NativeMethods.New ((uint) sizeof (ElemHandle));
        bool constructed = false;
        try
            {
            m_elem = copy != null ? NativeMethods.CopyElemHandle (copy, elem) : null;
            constructed = true;
            }
        finally
            {
            // If the copy threw, constructed is still false, so the raw allocation is freed here
            // before the exception propagates.
            if (!constructed)
                NativeMethods.Delete (copy);
            }
        m_ref = null;
        }

    internal unsafe ElemHandle* GetElemHandle ()
        {
        if (m_editElem != null)
            return (ElemHandle*) m_editElem;
        else
            return m_elem;
        }

    internal unsafe EditElemHandle* GetEditElement ()
        {
        return m_editElem;
        }

    internal static unsafe DTMElement FromElemHandle (ElemHandle* elem)
        {
        if (DTMElementHandler.IsApplicableElement (elem))
            return new DTMElement (elem);
        else
            return null;
        }

    /// <summary>
    /// The edit handle is first copied like a read-only handle, then kept as-is in m_editElem; a
    /// non-applicable element leaves result null, which is why the assignment is guarded.
    /// </summary>
    internal static unsafe DTMElement FromEditElemHandle (EditElemHandle* elemHandle)
        {
        DTMElement result = null;

        if (DTMElementHandler.IsApplicableElement ((ElemHandle*) elemHandle))
            result = new DTMElement ((ElemHandle*) elemHandle);
        if (null != result)
            result.m_editElem = elemHandle;
        return result;
        }

    /// <summary>
    /// Each Want* property reads or writes the visibility of one feature type through
    /// GetFeatureVisibility and SetFeatureVisibility; the Boundary property maps to the
    /// drape-boundary type.
    /// </summary>
    public bool WantBreaklineFeatures
        {
        get { return GetFeatureVisibility (DTMElementFeaturesHandler.FeatureTypes.FEATURETYPE_Breakline); }
        set { SetFeatureVisibility (value, DTMElementFeaturesHandler.FeatureTypes.FEATURETYPE_Breakline); }
        }

    public bool WantHoleFeatures
        {
        get { return GetFeatureVisibility (DTMElementFeaturesHandler.FeatureTypes.FEATURETYPE_Hole); }
        set { SetFeatureVisibility (value, DTMElementFeaturesHandler.FeatureTypes.FEATURETYPE_Hole); }
        }

    public bool WantIslandFeatures
        {
        get { return GetFeatureVisibility (DTMElementFeaturesHandler.FeatureTypes.FEATURETYPE_Island); }
        set { SetFeatureVisibility (value, DTMElementFeaturesHandler.FeatureTypes.FEATURETYPE_Island); }
        }

    public bool WantVoidFeatures
        {
        get { return GetFeatureVisibility (DTMElementFeaturesHandler.FeatureTypes.FEATURETYPE_Void); }
        set { SetFeatureVisibility (value, DTMElementFeaturesHandler.FeatureTypes.FEATURETYPE_Void); }
        }

    public bool WantBoundaryFeatures
        {
        get { return GetFeatureVisibility (DTMElementFeaturesHandler.FeatureTypes.FEATURETYPE_DrapeBoundary); }
        set { SetFeatureVisibility (value, DTMElementFeaturesHandler.FeatureTypes.FEATURETYPE_DrapeBoundary); }
        }

    public bool WantContourFeatures
        {
        get { return GetFeatureVisibility (DTMElementFeaturesHandler.FeatureTypes.FEATURETYPE_Contour); }
        set { SetFeatureVisibility (value, DTMElementFeaturesHandler.FeatureTypes.FEATURETYPE_Contour); }
        }

    /// <summary>
    /// Each Feature*Element property returns the feature element for one type through
    /// GetFeatureElement, using the same type mapping as the Want* properties.
    /// </summary>
    public DTMFeatureElement FeatureBreaklineElement
        {
        get { return GetFeatureElement (DTMElementFeaturesHandler.FeatureTypes.FEATURETYPE_Breakline); }
        }

    public DTMFeatureElement FeatureHoleElement
        {
        get { return GetFeatureElement (DTMElementFeaturesHandler.FeatureTypes.FEATURETYPE_Hole); }
        }

    public DTMFeatureElement FeatureIslandElement
        {
        get { return GetFeatureElement (DTMElementFeaturesHandler.FeatureTypes.FEATURETYPE_Island); }
        }

    public DTMFeatureElement FeatureVoidElement
        {
        get { return GetFeatureElement (DTMElementFeaturesHandler.FeatureTypes.FEATURETYPE_Void); }
        }

    public DTMFeatureElement FeatureBoundaryElement
        {
        get { return GetFeatureElement (DTMElementFeaturesHandler.FeatureTypes.FEATURETYPE_DrapeBoundary); }
        }

    public DTMFeatureElement FeatureContourElement
        {
        get { return GetFeatureElement (DTMElementFeaturesHandler.FeatureTypes.FEATURETYPE_Contour); }
        }

    public unsafe IElementRef* ElementReference
        {
        get
            {
            if (m_editElem != null)
                return NativeMethods.GetElementRef ((ElemHandle*) m_editElem);
            else
                return NativeMethods.GetElementRef (m_elem);
            }
        }

    public unsafe DgnModelRef* DgnModel
        {
        get
            {
            if (m_editElem != null)
                return NativeMethods.GetModelRef ((ElemHandle*) m_editElem);
            else
                return NativeMethods.GetModelRef (m_elem);
            }
        }

    private void Finalizer ()
        {
        DoDispose ();
        GC.SuppressFinalize (this);
        }

    private void privateDispose ()
        {
        DoDispose ();
        }

    /// <summary>
    /// Both branches release native state through DoDispose; only the disposing branch also
    /// suppresses finalization.
    /// </summary>
    protected virtual void Dispose (bool disposing)
        {
        if (disposing)
            {
            DoDispose ();
            GC.SuppressFinalize (this);
            }
        else
            {
            DoDispose ();
            }
        }

    public void Dispose ()
        {
        Dispose (true);
        GC.SuppressFinalize (this);
        }
    }

public partial class DTMElementManager
    {
    public static bool IsDTMElement (Bentley.Internal.MicroStation.Elements.Element element)
        {
        return DTMElement.IsDTMElement (element);
        }

    public static unsafe bool IsDTMElement (ElemHandle* elem)
        {
        return DTMElement.IsDTMElement (elem);
        }

    /// <summary>
    /// The managed DTM's ExternalHandle is reinterpreted as a native IBcDTM pointer and passed,
    /// together with disposeDTM, to the native scheduler; any nonzero status becomes an exception.
    /// </summary>
    public static unsafe void ScheduleFromDtm (EditElemHandle* editHandlePtr, Bentley.Civil.DTM.DTM dtm, bool disposeDTM)
        {
        if (dtm == null)
            throw new ArgumentNullException ("dtm");
        IBcDTM* dtmP = (IBcDTM*) dtm.ExternalHandle.ToPointer ();
        if (NativeMethods.ScheduleFromDTM (editHandlePtr, NativeMethods.GetIBcDTM (dtmP), disposeDTM) != 0)
            throw new Exception ("Failed to create DTM probably out of memory");
        }

    /// <summary>
    /// Returns a lazily evaluated sequence: no native iterator exists until enumeration begins, and
    /// each foreach creates its own.
    /// </summary>
    public static IEnumerable<DTMElement> GetEnumerator (ModelReference modelRef)
        {
        return new DTMElementElements (modelRef);
        }

    public DTMElementManager ()
        {
        }
    }

internal class DTMElementElements : IEnumerable<DTMElement>
    {
    private ModelReference m_modelRef;

    public DTMElementElements (ModelReference modelRef)
        {
        m_modelRef = modelRef;
        }

    public virtual IEnumerator<DTMElement> GetEnumerator ()
        {
        return new DTMElementIterator (m_modelRef);
        }

    IEnumerator IEnumerable.GetEnumerator ()
        {
        return new DTMElementIterator (m_modelRef);
        }
    }

public partial class DTMElementIterator : IEnumerator<DTMElement>
    {
    private unsafe DTMIterator* m_iterator;

    public unsafe DTMElementIterator (ModelReference modelRef)
        {
        // Uses the same allocate-then-construct pattern as DTMElement: the native iterator is
        // built in place for the model, and the storage is freed if construction throws.
        DTMIterator* iterator = (DTMIterator*) NativeMethods.New ((uint) sizeof (DTMIterator));
        bool constructed = false;
        try
            {
            m_iterator = iterator != null ? NativeMethods.ConstructDTMIterator (iterator, (DgnModelRef*) modelRef.DgnModelRefPtr, true) : null;
            constructed = true;
            }
        finally
            {
            if (!constructed)
                NativeMethods.Delete (iterator);
            }
        }

    private unsafe void Finalizer ()
        {
        DTMIterator* nativePtr = m_iterator;
        if (nativePtr != null)
            {
            NativeMethods.DestroyElementList (nativePtr);
            NativeMethods.Delete (nativePtr);
            }
        }

    private unsafe void privateDispose ()
        {
        DTMIterator* nativePtr = m_iterator;
        if (nativePtr != null)
            {
            NativeMethods.DestroyElementList (nativePtr);
            NativeMethods.Delete (nativePtr);
            }
        }

    /// <summary>
    /// Advances the native index and compares it, as unsigned, with the native element count. After
    /// Reset sets the index to -1, the first call gives 0, which succeeds only if the count is at
    /// least 1, so an empty model returns false at once. A negative index would wrap to a large
    /// unsigned value and also return false.
    /// </summary>
    public virtual unsafe bool MoveNext ()
        {
        m_iterator->m_i++;
        return (uint) m_iterator->m_i < NativeMethods.GetElementCount (m_iterator);
        }

    public virtual unsafe void Reset ()
        {
        m_iterator->m_i = -1;
        }

    /// <summary>
    /// The disposing path destroys the iterator, frees it and clears the field, so a later Dispose
    /// finds null and does nothing; the other path goes through privateDispose, which destroys the
    /// element list instead.
    /// </summary>
    protected virtual unsafe void Dispose (bool disposing)
        {
        if (disposing)
            {
            DTMIterator* tempPtr = m_iterator;
            if (tempPtr != null)
                {
                NativeMethods.DestroyDTMIterator (tempPtr);
                NativeMethods.Delete (tempPtr);
                m_iterator = null;
                }
            }
        else
            {
            privateDispose ();
            }
        }

    public void Dispose ()
        {
        Dispose (true);
        GC.SuppressFinalize (this);
        }
    }
}
