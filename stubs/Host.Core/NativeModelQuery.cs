// Stand-in for the host program: the host's C API (stubs/native/ustation.c) answers questions about model
// references (a DgnModelRef* is a model's handle) by asking the managed model table through this query, and sends
// the keyins it is given to the host's keyin dispatch; the first model registers both. Without the C library (a run
// with no native stand-in) nothing is registered.
using System;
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
    }
}
