using System;
using System.Linq;
using System.Runtime.InteropServices;
using CPGraphic.GraphObject;
using HostElement = Bentley.Internal.MicroStation.Elements.Element;
using HostXAttribute = Bentley.Internal.MicroStation.Elements.XAttribute;

namespace Bentley.topoGRAPH.Core
{
    /// <summary>
    /// The data the application keeps on elements, each in an XAttribute of the application's handler (major id 0x5929)
    /// with its own minor id: the construction data (its type, then the object's bytes), the graph type, the terrain
    /// line type and the element lists of parcels and ramps. Writing one replaces what the element held of it.
    /// </summary>
    public partial class TGXAttribute
    {
        private const uint MajorId = 0x5929;
        private const ushort TypeMinorId = 0x0B;
        private const ushort DTMLineTypeMinorId = 0x0C;
        private const ushort ParcelListMinorId = 0x0D;
        private const ushort RampListMinorId = 0x0E;

        #region Construction data
        /// <summary>
        /// Stores the first length bytes of data, with their type, on the element; 0 when stored, -1 when the model
        /// holds no such element (or the length is out of range).
        /// </summary>
        public static int AddConstructionData(ITGModel model, byte[] data, int length, ulong elementId, topoGRAPH_CONSTRUCTIONDATATYPE type)
        {
            if (data == null || length < 0 || length > data.Length)
                return -1;
            byte[] stored = new byte[length + 4];
            BitConverter.GetBytes((int)type).CopyTo(stored, 0);
            Array.Copy(data, 0, stored, 4, length);
            return Write(model, elementId, _MinorId, stored) ? 0 : -1;
        }

        /// <summary>
        /// As AddConstructionData: the element's construction data becomes this.
        /// </summary>
        public static int UpdateConstructionData(ITGModel model, byte[] data, int length, ulong elementId, topoGRAPH_CONSTRUCTIONDATATYPE type)
        {
            return AddConstructionData(model, data, length, elementId, type);
        }

        /// <summary>
        /// The construction data bytes of the element; null when it holds none.
        /// </summary>
        public static byte[] ReadConstructionData(ITGModel model, ulong elementId)
        {
            byte[] stored = Read(model, elementId, _MinorId);
            return stored == null ? null : stored.Skip(4).ToArray();
        }

        public static unsafe byte[] ReadConstructionData(IElementRef* elementRef)
        {
            byte[] stored = Read(HostElement.FromElementId((long)elementRef), _MinorId);
            return stored == null ? null : stored.Skip(4).ToArray();
        }

        /// <summary>
        /// The type the element's construction data was stored with; Unknown when it holds none.
        /// </summary>
        public static topoGRAPH_CONSTRUCTIONDATATYPE ReadConstructionDataType(ITGModel model, ulong elementId)
        {
            byte[] stored = Read(model, elementId, _MinorId);
            return stored == null ? topoGRAPH_CONSTRUCTIONDATATYPE.Unknown : (topoGRAPH_CONSTRUCTIONDATATYPE)BitConverter.ToInt32(stored, 0);
        }

        public static unsafe topoGRAPH_CONSTRUCTIONDATATYPE ReadConstructionDataType(uint filePosition, ITGModel model)
        {
            byte[] stored = Read(HostElement.FromElementId((long)mdlModelRef_getElementRef(model.GetModelRef(), filePosition)), _MinorId);
            return stored == null ? topoGRAPH_CONSTRUCTIONDATATYPE.Unknown : (topoGRAPH_CONSTRUCTIONDATATYPE)BitConverter.ToInt32(stored, 0);
        }
        #endregion

        #region Graph type, terrain line type, element lists
        public static bool WriteTypeElement(ITGModel model, GraphType type, uint elementId)
        {
            return Write(model, elementId, TypeMinorId, BitConverter.GetBytes((int)type));
        }

        /// <summary>
        /// The graph type the element was tagged with; Invalid when it holds none.
        /// </summary>
        public static GraphType ReadTypeElement(ITGModel model, ulong elementId)
        {
            byte[] stored = Read(model, elementId, TypeMinorId);
            return stored == null ? GraphType.Invalid : (GraphType)BitConverter.ToInt32(stored, 0);
        }

        public static bool WriteDTMLineType(ITGModel model, topoGRAPH_DTMLINETYPE lineType, ulong elementId)
        {
            return Write(model, elementId, DTMLineTypeMinorId, BitConverter.GetBytes((int)lineType));
        }

        /// <summary>
        /// False, lineType unchanged, when the element holds no terrain line type.
        /// </summary>
        public static bool ReadDTMLineType(ITGModel model, ulong elementId, ref topoGRAPH_DTMLINETYPE lineType)
        {
            byte[] stored = Read(model, elementId, DTMLineTypeMinorId);
            if (stored == null)
                return false;
            lineType = (topoGRAPH_DTMLINETYPE)BitConverter.ToInt32(stored, 0);
            return true;
        }

        public static bool DeleteDTMLineType(ITGModel model, ulong elementId)
        {
            HostElement element = Find(model, elementId);
            return element != null && Remove(element, DTMLineTypeMinorId) > 0;
        }

        /// <summary>
        /// The first count ids of the parcel's elements, kept on the parcel.
        /// </summary>
        public static bool WriteParcelList(ITGModel model, ulong[] ids, int count, ulong elementId)
        {
            return Write(model, elementId, ParcelListMinorId, ids.Take(count).SelectMany(BitConverter.GetBytes).ToArray());
        }

        public static bool WriteRampList(ITGModel model, ulong[] ids, int count, ulong elementId)
        {
            return Write(model, elementId, RampListMinorId, ids.Take(count).SelectMany(BitConverter.GetBytes).ToArray());
        }
        #endregion

        #region Element XAttributes
        private static HostElement Find(ITGModel model, ulong elementId)
        {
            return HostElement.FromElementID(elementId, model.GetModelReference().DgnModelRefIntPtr);
        }

        private static uint HandlerId(ushort minorId)
        {
            return (MajorId << 16) | minorId;
        }

        private static bool Write(ITGModel model, ulong elementId, ushort minorId, byte[] data)
        {
            HostElement element = Find(model, elementId);
            if (element == null)
                return false;
            Remove(element, minorId);
            element.XAttributes.Add(new HostXAttribute(HandlerId(minorId), 0, data) { ElemRefPtr = element.ElemRef });
            return true;
        }

        private static byte[] Read(ITGModel model, ulong elementId, ushort minorId)
        {
            return Read(Find(model, elementId), minorId);
        }

        private static byte[] Read(HostElement element, ushort minorId)
        {
            HostXAttribute xAttribute = element == null ? null : element.XAttributes.FirstOrDefault(x => x.HandlerId == HandlerId(minorId));
            return xAttribute == null ? null : xAttribute.ReadRawData();
        }

        private static int Remove(HostElement element, ushort minorId)
        {
            int removed = 0;
            for (int i = element.XAttributes.Count - 1; i >= 0; i--)
                if (element.XAttributes[i].HandlerId == HandlerId(minorId))
                {
                    element.XAttributes.RemoveAt(i);
                    removed++;
                }
            return removed;
        }
        #endregion

        #region Host C API
        [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe IElementRef* mdlModelRef_getElementRef(Bentley.Ustn.DgnModelRef* modelRef, uint filePosition);

        [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe IElementRef* dgnCache_findElemByID(Bentley.DgnCache* cache, ulong elementId);

        [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe Bentley.DgnCache* mdlModelRef_getCache(Bentley.Ustn.DgnModelRef* modelRef);

        [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe Bentley.Ustn.DgnModelRef* mdlModelRef_getActive();

        [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe void el_hilite_drawNewElement(IElementRef* elementRef);

        [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe void el_hilite_undrawNewElement(IElementRef* elementRef);

        [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe msElementUnion* el_unconstElm(IElementRef* elementRef);

        [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe int mdlText_extractString(sbyte* text, msElementUnion* element);

        [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe void* calloc(uint count, uint size);

        [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe void free(void* memory);
        #endregion
    }
}
