using System;
using System.Collections.Generic;
using Bentley.Internal.MicroStation;
using Bentley.Ustn;

namespace Bentley.ViewAttributesDialog
{
    /// <summary>
    /// What the dialog's groups ask of their editing context: the kind of context, its models and their view flags.
    /// </summary>
    internal sealed unsafe partial class Utils
    {
        // Models whose views ignore their display flags (SetUseViewFlags false).
        private static readonly HashSet<IntPtr> s_modelsIgnoringViewFlags = new HashSet<IntPtr> ();
        // Per editing context, the edit stamp: one byte per kind of settings changed, the view flags at 2.
        private static readonly Dictionary<IntPtr, IntPtr> s_editStamps = new Dictionary<IntPtr, IntPtr> ();
        // Per view, the global brightness set with the slider.
        private static readonly Dictionary<int, double> s_globalBrightness = new Dictionary<int, double> ();

        /// <summary>The host runs as the full product, never as the reduced viewer.</summary>
        public static bool IsPowerViewContext (VADEditingContext* editingContext)
        {
            return false;
        }

        public static bool IsFullPVContext (VADEditingContext* editingContext)
        {
            return IsPowerViewContext (editingContext);
        }

        public static bool IsPVPrefsContext (DgnModelRef* modelRef)
        {
            return false;
        }

        /// <summary>A context that names no view edits the workspace's settings.</summary>
        public static bool IsWorkspaceContext (VADEditingContext* editingContext)
        {
            return null == editingContext || editingContext->ViewIndex < 0;
        }

        /// <summary>A view has a global brightness when the rendering tools' task is loaded.</summary>
        public static bool HasGlobalBrightness (VADEditingContext* editingContext)
        {
            return null != Core.NativeMethods.render_getMptoolsTaskId ();
        }

        public static double GetGlobalBrightness (VADEditingContext* editingContext)
        {
            double value;
            return s_globalBrightness.TryGetValue (editingContext->ViewIndex, out value) ? value : 0.0;
        }

        public static void SetGlobalBrightness (VADEditingContext* editingContext, double value)
        {
            s_globalBrightness[editingContext->ViewIndex] = value;
        }

        // Per view, the name of its display style.
        private static readonly Dictionary<int, string> s_viewDisplayStyles = new Dictionary<int, string> ();

        public static string GetViewDisplayStyle (VADEditingContext* editingContext)
        {
            string name;
            return s_viewDisplayStyles.TryGetValue (editingContext->ViewIndex, out name) ? name : null;
        }

        public static void SetViewDisplayStyle (VADEditingContext* editingContext, string name)
        {
            s_viewDisplayStyles[editingContext->ViewIndex] = name;
        }

        /// <summary>The models of the context: the active model, then the models it references.</summary>
        private static IList<ModelReference> GetModels (VADEditingContext* editingContext)
        {
            List<ModelReference> models = new List<ModelReference> ();
            ModelReference active = ModelReference.Active;
            if (null != active)
            {
                models.Add (active);
                models.AddRange (active.References);
            }
            return models;
        }

        public static uint GetModelRefCount (VADEditingContext* editingContext)
        {
            return (uint) GetModels (editingContext).Count;
        }

        public static DgnModelRef* GetDgnModelRef (VADEditingContext* editingContext)
        {
            return GetActiveModelRef (editingContext);
        }

        public static DgnModelRef* GetDgnModelRef (VADEditingContext* editingContext, uint index)
        {
            IList<ModelReference> models = GetModels (editingContext);
            return index < models.Count ? (DgnModelRef*) models[(int) index].Handle : null;
        }

        public static DgnModelRef* GetModelRefPointer (DgnModelRef* modelRef)
        {
            return modelRef;
        }

        public static DgnModelRef* GetActiveModelRef (VADEditingContext* editingContext)
        {
            return GetDgnModelRef (editingContext, 0);
        }

        /// <summary>The model at the top of the active model's reference tree.</summary>
        public static DgnModelRef* GetRootModelRef (VADEditingContext* editingContext)
        {
            ModelReference model = ModelReference.Active;
            while (null != model && null != model.Parent)
                model = model.Parent;
            return null == model ? null : (DgnModelRef*) model.Handle;
        }

        public static bool ViewUsesDisplayFlags (DgnModelRef* modelRef)
        {
            return null != modelRef && !s_modelsIgnoringViewFlags.Contains ((IntPtr) modelRef);
        }

        public static void SetUseViewFlags (DgnModelRef* modelRef, bool value)
        {
            if (null == modelRef)
                return;
            if (value)
                s_modelsIgnoringViewFlags.Remove ((IntPtr) modelRef);
            else
                s_modelsIgnoringViewFlags.Add ((IntPtr) modelRef);
        }

        /// <summary>The edit stamp of the context's view: a byte per kind of settings changed.</summary>
        public static byte* GetEditStamp (VADEditingContext* editingContext)
        {
            IntPtr key = (IntPtr) (null == editingContext ? -1 : editingContext->ViewIndex);
            IntPtr stamp;
            if (!s_editStamps.TryGetValue (key, out stamp))
            {
                stamp = System.Runtime.InteropServices.Marshal.AllocHGlobal (8);
                for (int i = 0; i < 8; i++)
                    ((byte*) stamp)[i] = 0;
                s_editStamps[key] = stamp;
            }
            return (byte*) stamp;
        }
    }
}
