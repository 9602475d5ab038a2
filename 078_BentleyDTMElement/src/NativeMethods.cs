using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Bentley.DTM;
using Bentley.Internal.MicroStation;
using Bentley.Ustn;
using Bentley.Ustn.Element;

namespace Bentley.DTM.Element
{
    /// <summary>
    /// What a terrain element holds behind its DTMDataRef: its DTM, name, description and the display settings
    /// set through its Properties (by DTMPropertySelector, or by sub-element).
    /// </summary>
    internal class DTMDataRefData
    {
        public Bentley.Civil.DTM.DTM Dtm;
        public long ElementId;
        public string Name = String.Empty;
        public string Description = String.Empty;
        public readonly Dictionary<string, object> Values = new Dictionary<string, object> ();
    }

    /// <summary>
    /// The element-handle, iterator and DTM glue of the terrain element, over the host's elements: native blocks
    /// are unmanaged memory, and a block that stands for managed data holds a GCHandle to it.
    /// </summary>
    internal static unsafe class NativeMethods
    {
        internal static void* New (uint size)
        {
            IntPtr block = Marshal.AllocHGlobal ((int) Math.Max (size, 1u));
            byte* bytes = (byte*) block;
            for (uint i = 0; i < size; i++)
                bytes[i] = 0;
            return (void*) block;
        }

        internal static void Delete (void* block)
        {
            if (block != null)
                Marshal.FreeHGlobal ((IntPtr) block);
        }

        internal static ElemHandle* CopyElemHandle (ElemHandle* copy, ElemHandle* elem)
        {
            *copy = *elem;
            return copy;
        }

        internal static IElementRef* GetElementRef (ElemHandle* elem)
        {
            return elem == null ? null : (IElementRef*) elem->ElementId;
        }

        internal static DgnModelRef* GetModelRef (ElemHandle* elem)
        {
            return elem == null ? null : (DgnModelRef*) elem->ModelRef;
        }

        /// <summary>
        /// The terrain elements of the model (and, with wantReferences, of its reference attachments), in model order.
        /// </summary>
        internal static DTMIterator* ConstructDTMIterator (DTMIterator* iterator, DgnModelRef* modelRef, bool wantReferences)
        {
            List<long> ids = new List<long> ();
            AddTerrainElements (ModelReference.FromHandle ((IntPtr) modelRef), wantReferences, ids);
            iterator->m_i = -1;
            iterator->m_list = GCHandle.ToIntPtr (GCHandle.Alloc (ids));
            return iterator;
        }

        private static void AddTerrainElements (ModelReference model, bool wantReferences, List<long> ids)
        {
            if (null == model)
                return;
            foreach (Bentley.Internal.MicroStation.Elements.Element element in model.Elements)
                if (DTMElementHandler.IsDTMElement (element))
                    ids.Add (element.ElementId);
            if (wantReferences)
                foreach (ModelReference reference in model.References)
                    AddTerrainElements (reference, true, ids);
        }

        private static List<long> ElementList (DTMIterator* iterator)
        {
            return iterator == null || iterator->m_list == IntPtr.Zero ? null : (List<long>) GCHandle.FromIntPtr (iterator->m_list).Target;
        }

        internal static uint GetElementCount (DTMIterator* iterator)
        {
            List<long> ids = ElementList (iterator);
            return null == ids ? 0u : (uint) ids.Count;
        }

        /// <summary>The handle of the iterator's current element.</summary>
        internal static ElemHandle GetCurrentElement (DTMIterator* iterator)
        {
            List<long> ids = ElementList (iterator);
            if (null == ids || iterator->m_i < 0 || iterator->m_i >= ids.Count)
                throw new InvalidOperationException ("The iterator is not on an element.");
            Bentley.Internal.MicroStation.Elements.Element element = Bentley.Internal.MicroStation.Elements.Element.FromElementId (ids[iterator->m_i]);
            return null == element ? new ElemHandle { ElementId = ids[iterator->m_i] } : new ElemHandle (element);
        }

        internal static void DestroyElementList (DTMIterator* iterator)
        {
            if (iterator == null || iterator->m_list == IntPtr.Zero)
                return;
            GCHandle.FromIntPtr (iterator->m_list).Free ();
            iterator->m_list = IntPtr.Zero;
        }

        internal static void DestroyDTMIterator (DTMIterator* iterator)
        {
            DestroyElementList (iterator);
        }

        /// <summary>The native DTM interface of a DTM handle: the same native object.</summary>
        internal static IBcDTM* GetIBcDTM (IBcDTM* dtm)
        {
            return dtm;
        }

        /// <summary>
        /// Makes the edit handle a new terrain element of its model (the active model when it names none), holding a
        /// copy of the DTM in its DTMDataRef; the element's id is put into the handle. 0: done; 1: no DTM or no model.
        /// The caller keeps its DTM either way: disposeDTM only says it no longer needs it.
        /// </summary>
        internal static int ScheduleFromDTM (EditElemHandle* editHandle, IBcDTM* dtm, bool disposeDTM)
        {
            if (editHandle == null || dtm == null)
                return 1;
            ModelReference model = editHandle->ModelRef == IntPtr.Zero ? ModelReference.Active : ModelReference.FromHandle (editHandle->ModelRef);
            if (null == model)
                return 1;
            DTMDataRefData data = new DTMDataRefData ();
            data.Dtm = Bentley.Civil.DTM.DTM.FromHandle ((IntPtr) dtm).Clone ();
            Bentley.Internal.MicroStation.Elements.Element element = DTMElementHandler.CreateElement (model, data);
            editHandle->ElementId = element.ElementId;
            editHandle->ModelRef = element.ModelRef;
            return 0;
        }

        internal static DTMDataRef* NewDataRef (DTMDataRefData data)
        {
            DTMDataRef* dataRef = (DTMDataRef*) New ((uint) sizeof (DTMDataRef));
            dataRef->m_data = GCHandle.ToIntPtr (GCHandle.Alloc (data));
            return dataRef;
        }

        internal static DTMDataRefData GetData (DTMDataRef* dataRef)
        {
            return dataRef == null || dataRef->m_data == IntPtr.Zero ? null : (DTMDataRefData) GCHandle.FromIntPtr (dataRef->m_data).Target;
        }
    }
}
