// Stand-in for the host program: the host's C API (stubs/native/ustation.c) answers questions about model
// references (a DgnModelRef* is a model's handle) and element descriptors (their vertices, for the parallel copy and
// intersection of 098's utilities) by asking the managed model table through this query, and sends
// the keyins it is given to the host's keyin dispatch; the first model registers both. Without the C library (a run
// with no native stand-in) nothing is registered.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Bentley.Internal.MicroStation.Elements;

namespace Bentley.Internal.MicroStation
{
    internal static class NativeModelQuery
    {
        private enum Question
        {
            Active = 0,
            ReadOnly = 1,
            Is3D = 2,
            IsReference = 3,
            ModelID = 4,
            RootParent = 5,
            Hilite = 6,
            Unhilite = 7,
            Select = 8,
            ClearSelection = 9,
            UorPerMaster = 10,
            Activate = 11,
            DescriptorVertices = 12,
            DescriptorFromVertices = 13,
            ModelName = 14,
        }

        [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
        private delegate IntPtr QueryDelegate (int question, IntPtr modelRef);

        [DllImport ("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void standin_setModelQuery (QueryDelegate query);

        [DllImport ("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void standin_setKeyinSink (IntPtr keyinDispatch);

        private static QueryDelegate s_query;

        internal static void Register ()
        {
            if (null != s_query)
                return;
            s_query = Answer;
            try
            {
                standin_setModelQuery (s_query);
                standin_setKeyinSink (CoreHook.get_InstanceDelegateAsFunctionPtr (false));
            }
            catch (DllNotFoundException)
            {
            }
            catch (EntryPointNotFoundException)
            {
            }
        }

        private static IntPtr Answer (int question, IntPtr modelRef)
        {
            switch ((Question) question)
            {
                case Question.Active:
                    return ModelReference.Active.Handle;
                case Question.Hilite:
                case Question.Unhilite:
                case Question.Select:
                {
                    // The argument is an element reference: the element's id.
                    Element element = Element.FromElementId (modelRef.ToInt64 ());
                    if (null == element)
                        return IntPtr.Zero;
                    if (Question.Select == (Question) question)
                        SelectionSet.Add (element);
                    else
                        element.IsHilited = Question.Hilite == (Question) question;
                    return new IntPtr (1);
                }
                case Question.ClearSelection:
                    SelectionSet.Clear ();
                    return new IntPtr (1);
                case Question.DescriptorVertices:
                    return DescriptorVertices (modelRef.ToInt32 ());
                case Question.DescriptorFromVertices:
                    return DescriptorFromVertices (modelRef);
                case Question.ModelName:
                    return ModelName (modelRef);
            }
            ModelReference model = ModelReference.FromHandle (modelRef);
            if (null == model)
                return IntPtr.Zero;
            switch ((Question) question)
            {
                case Question.ReadOnly:
                    return new IntPtr (model.IsReadOnly ? 1 : 0);
                case Question.Is3D:
                    return new IntPtr (model.Is3D ? 1 : 0);
                case Question.IsReference:
                    return new IntPtr (model.IsRoot ? 0 : 1);
                case Question.ModelID:
                    return new IntPtr (model.Handle.ToInt32 () - 1);
                case Question.UorPerMaster:
                    return new IntPtr ((long)model.UorPerMaster);
                case Question.Activate:
                    // The model becomes the active one and the add-ins are told.
                    ModelReference.Active = model;
                    Bentley.MicroStation.AddIn.RaiseModelChanged (Bentley.MicroStation.AddIn.ModelChangedEventArgs.ChangeType.Active, model);
                    return new IntPtr (1);
                case Question.RootParent:
                    while (!model.IsRoot)
                        model = model.Parent;
                    return model.Handle;
            }
            return IntPtr.Zero;
        }

        private static IntPtr s_modelName;

        /// <summary>
        /// The name of a design file's index'th model (a block: the file's UTF-16 name, then the index in 64 bits), as
        /// the session holds the file's models, kept until the next answer; 0 past the last model.
        /// </summary>
        private static IntPtr ModelName (IntPtr block)
        {
            long index = Marshal.ReadInt64 (block, IntPtr.Size);
            IList<ModelReference> models = HostSession.GetModels (Marshal.PtrToStringUni (Marshal.ReadIntPtr (block)));
            Marshal.FreeHGlobal (s_modelName);
            s_modelName = index < models.Count ? Marshal.StringToHGlobalUni (models[(int)index].Name) : IntPtr.Zero;
            return s_modelName;
        }

        /// <summary>
        /// The vertices of a descriptor's element in units of resolution of the active model, in a block the C API
        /// reads: the descriptor, their count, whether the element is closed, then x, y, z each; 0 for no descriptor.
        /// </summary>
        private static IntPtr DescriptorVertices (int descriptor)
        {
            Bentley.Interop.MicroStationDGN.Element element = Bentley.Interop.MicroStationDGN.Element.FromDescriptor (descriptor);
            if (null == element)
                return IntPtr.Zero;
            IntPtr block = Marshal.AllocHGlobal (16 + 24 * element.Points.Count);
            Marshal.WriteInt64 (block, descriptor);
            Marshal.WriteInt32 (block, 8, element.Points.Count);
            Marshal.WriteInt32 (block, 12, element is Bentley.Interop.MicroStationDGN.ClosedElement ? 1 : 0);
            for (int i = 0; i < element.Points.Count; i++)
            {
                Bentley.Geometry.DPoint3d point = Bentley.Interop.MicroStationDGN.Point3d.FromDPoint3d (element.Points[i]).ToUors (ModelReference.Active);
                Marshal.Copy (new[] { point.X, point.Y, point.Z }, 0, block + 16 + 24 * i, 3);
            }
            return block;
        }

        /// <summary>
        /// A descriptor of an element like the block's descriptor's through the block's vertices (a complex shape's
        /// parts are the lines between them), the block freed; 0 when it holds none.
        /// </summary>
        private static IntPtr DescriptorFromVertices (IntPtr block)
        {
            Bentley.Interop.MicroStationDGN.Element element = Bentley.Interop.MicroStationDGN.Element.FromDescriptor ((int)Marshal.ReadInt64 (block));
            double[] xyz = new double[3 * Marshal.ReadInt32 (block, 8)];
            Marshal.Copy (block + 16, xyz, 0, xyz.Length);
            Marshal.FreeHGlobal (block);
            if (null == element || 0 == xyz.Length)
                return IntPtr.Zero;
            var vertices = new List<Bentley.Interop.MicroStationDGN.Point3d> ();
            for (int i = 0; i < xyz.Length; i += 3)
                vertices.Add (Bentley.Interop.MicroStationDGN.Point3d.FromUors (new Bentley.Geometry.DPoint3d (xyz[i], xyz[i + 1], xyz[i + 2]), ModelReference.Active));
            Bentley.Interop.MicroStationDGN.ComplexShapeElement shape = element as Bentley.Interop.MicroStationDGN.ComplexShapeElement;
            if (null != shape)
            {
                var parts = new List<Bentley.Interop.MicroStationDGN.ChainableElement> ();
                for (int i = 1; i < vertices.Count; i++)
                    parts.Add (new Bentley.Interop.MicroStationDGN.LineElement (new[] { vertices[i - 1], vertices[i] }));
                element = new Bentley.Interop.MicroStationDGN.ComplexShapeElement (parts.ToArray (), shape.FillMode);
            }
            else
            {
                element.Points.Clear ();
                foreach (Bentley.Interop.MicroStationDGN.Point3d vertex in vertices)
                    element.Points.Add (vertex.ToDPoint3d ());
            }
            return new IntPtr (element.MdlElementDescrP ());
        }
    }
}
