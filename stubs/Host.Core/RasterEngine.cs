// Stand-in for the host program: its raster engine's side of the raster manager add-in. The engine's commands open
// the add-in's dialogs through the entry points the add-in exports (its Module1's RasterManager_* functions, and the
// Show*Dialog ones); the stand-in binds them when the add-in loads and calls them by name, pointer arguments given as
// IntPtr, as the engine passes its own records.
using System;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.InteropServices;

namespace Bentley.Internal.MicroStation
{
    public static class RasterEngine
    {
        private delegate int SaveAsHook (IntPtr settings);

        private static readonly SaveAsHook s_saveAsHook = OnSaveAsSettings;
        private static Type s_entryPoints;

        [DllImport ("ustation")]
        private static extern void standin_setRasterSaveAsHook (SaveAsHook hook);

        /// <summary>Binds the entry points when the loaded assembly exports them; the save-as command then opens its dialog.</summary>
        public static void Bind (Assembly assembly)
        {
            Type module = assembly.GetType ("Module1");
            if (null == module || null == module.GetMethod ("RasterManager_openSaveAsSettingDialog", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                return;
            s_entryPoints = module;
            standin_setRasterSaveAsHook (s_saveAsHook);
        }

        /// <summary>Calls the add-in's entry point of that name and returns what it returns.</summary>
        public static object Call (string entryPoint, params object[] arguments)
        {
            if (null == s_entryPoints)
                throw new InvalidOperationException ("the raster manager is not loaded");
            MethodInfo method = s_entryPoints.GetMethod (entryPoint, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            if (null == method)
                throw new MissingMethodException (s_entryPoints.FullName, entryPoint);
            // A call through IL, where a pointer is the native int an IntPtr holds.
            ParameterInfo[] parameters = method.GetParameters ();
            DynamicMethod call = new DynamicMethod (entryPoint, typeof (object), new[] { typeof (object[]) }, typeof (RasterEngine).Module, true);
            ILGenerator il = call.GetILGenerator ();
            for (int i = 0; i < parameters.Length; i++)
            {
                il.Emit (OpCodes.Ldarg_0);
                il.Emit (OpCodes.Ldc_I4, i);
                il.Emit (OpCodes.Ldelem_Ref);
                il.Emit (OpCodes.Unbox_Any, parameters[i].ParameterType.IsPointer ? typeof (IntPtr) : parameters[i].ParameterType);
            }
            il.Emit (OpCodes.Call, method);
            if (typeof (void) == method.ReturnType)
                il.Emit (OpCodes.Ldnull);
            else if (method.ReturnType.IsValueType)
                il.Emit (OpCodes.Box, method.ReturnType);
            il.Emit (OpCodes.Ret);
            return ((Func<object[], object>)call.CreateDelegate (typeof (Func<object[], object>))) (arguments);
        }

        private static int OnSaveAsSettings (IntPtr settings)
        {
            return (int)Call ("RasterManager_openSaveAsSettingDialog", settings);
        }
    }
}
