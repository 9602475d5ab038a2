// Stand-in for the host program: an element handler that describes its elements' properties to the property pane.
// Each property is a native descriptor: name and label (std::string), the kind at 0x40 and the sub-kind at 0x44,
// then the accessor callbacks (managed function pointers taking the element handle and a pointer to the value).
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Bentley.Internal.MicroStation.Native;

namespace Bentley.Ustn.Element
{
    public abstract unsafe class IEcPropertyHandler
    {
        [StructLayout (LayoutKind.Sequential)]
        public struct EcPropertyCategory
        {
            /// <summary>A standard pane category, or -1 for the one named below.</summary>
            public int standardCategory;
            public int priority;
            public StdString name;
            public StdString label;
        }

        [StructLayout (LayoutKind.Explicit, Size = 0x88)]
        public struct EcPropertyDescriptor
        {
            [FieldOffset (0x00)] public StdString name;
            [FieldOffset (0x20)] public StdString label;
            /// <summary>1 string, 3 integer, 4 string list, 5 double, 6 boolean, 7 point, 8 array, 9 named scale.</summary>
            [FieldOffset (0x40)] public int type;
            [FieldOffset (0x44)] public int subType;
            /// <summary>int (ElemHandle*, void* value): 0 on success.</summary>
            [FieldOffset (0x48)] public void* getValue;
            [FieldOffset (0x50)] public void* setValue;
            /// <summary>int (ElemHandle*, StdString* text, value)/(ElemHandle*, value*, char* text): formatting; may be null.</summary>
            [FieldOffset (0x58)] public void* toString;
            [FieldOffset (0x60)] public void* fromString;
            /// <summary>int (ElemHandle*, int* values, StdString* labels, int max): the choices of a list; returns their count.</summary>
            [FieldOffset (0x68)] public void* getIntStringPairs;
            [FieldOffset (0x70)] public EcPropertyCategory* category;
            /// <summary>The member of an array property.</summary>
            [FieldOffset (0x78)] public EcPropertyDescriptor* arrayMember;
            [FieldOffset (0x80)] public int readOnly;
        }

        public static class EcValueAccessor
        {
            public enum StandardIntType
            {
                Plain = 0,
                ElementColor = 1,
            }

            public enum StandardDoubleType
            {
                Plain = 0,
                Distance = 1,
                Angle = 2,
                Area = 3,
                Volume = 4,
                TimeMillis = 11,
            }

            public enum StandardBooleanType
            {
                TrueFalse = 0,
                YesNo = 1,
                OnOff = 2,
            }

            public enum StandardDPoint3dType
            {
                Plain = 0,
                Coordinates = 1,
            }
        }

        private static readonly Dictionary<long, IEcPropertyHandler> s_handlers = new Dictionary<long, IEcPropertyHandler> ();

        /// <summary>The handler's name, which names the class of its elements' properties.</summary>
        public abstract string HandlerName { get; }

        /// <summary>The descriptors of the element's properties and their count.</summary>
        public abstract EcPropertyDescriptor* GetEcProperties (ElemHandle* eh, out int count);

        /// <summary>Makes the handler the one of the element of that id.</summary>
        public static void SetHandler (long elementId, IEcPropertyHandler handler)
        {
            lock (s_handlers)
                s_handlers[elementId] = handler;
        }

        /// <summary>The handler of the element; null when its handler describes no properties.</summary>
        public static IEcPropertyHandler GetHandler (ElemHandle* eh)
        {
            IEcPropertyHandler handler;
            lock (s_handlers)
                return s_handlers.TryGetValue (eh->ElementId, out handler) ? handler : null;
        }
    }
}
