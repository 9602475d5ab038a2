namespace Bentley.ViewAttributesDialog.Core
{
    using System;
    using System.Reflection;
    using System.Runtime.InteropServices;

    using Bentley.MicroStation.WinForms.ViewAttributesDialogInterface;

    /// <summary>
    /// The dialog-opening and view-setting half of the AddIn.
    /// </summary>
    public sealed partial class ViewAttributesDialogAddIn
    {
        [DllImport("ustation.dll", EntryPoint = "mdlView_isValidIndex", CallingConvention = CallingConvention.Cdecl)]
        private static extern int mdlView_isValidIndex(int viewIndex);

        [DllImport("ustation.dll", EntryPoint = "mdlView_isVisible", CallingConvention = CallingConvention.Cdecl)]
        private static extern int mdlView_isVisible(int viewIndex);

        [DllImport("ustation.dll", EntryPoint = "mdlWindow_getSelectedViewIndex", CallingConvention = CallingConvention.Cdecl)]
        private static extern int mdlWindow_getSelectedViewIndex();

        [DllImport("ustation.dll", EntryPoint = "mdlView_getMaxCount", CallingConvention = CallingConvention.Cdecl)]
        private static extern int mdlView_getMaxCount();

        [DllImport("ustation.dll", EntryPoint = "mdlView_updateSingle", CallingConvention = CallingConvention.Cdecl)]
        private static extern int mdlView_updateSingle(int viewIndex);

        [DllImport("ustation.dll", EntryPoint = "mdlView_getFlags", CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe int mdlView_getFlags(viewflags* flags, int viewIndex);

        [DllImport("ustation.dll", EntryPoint = "mdlView_setFlags", CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe int mdlView_setFlags(viewflags* flags, int viewIndex);

        [DllImport("ustation.dll", EntryPoint = "mdlUndo_mark", CallingConvention = CallingConvention.Cdecl)]
        private static extern void mdlUndo_mark();

        [DllImport("ustation.dll", EntryPoint = "mdlSystem_getCurrMdlDesc", CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe mdlDesc* mdlSystem_getCurrMdlDesc();

        [DllImport("ustation.dll", EntryPoint = "mdlSystem_setCurrMdlDesc", CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe void mdlSystem_setCurrMdlDesc(mdlDesc* descriptor);

        private unsafe ViewAttributesDialogAddIn(IntPtr descriptor)
            : base(descriptor)
        {
            m_myMDLDescriptor = (mdlDesc*)descriptor.ToPointer();
        }

        /// <summary>
        /// Opens the dialog on the view the arguments name (the selected view when they name none).
        /// </summary>
        public static unsafe void OpenDialog(string args)
        {
            VADEditingContext editingContext = new VADEditingContext();
            editingContext.ViewIndex = ParseViewIndex(args);
            editingContext.ActiveViewIndex = editingContext.ViewIndex;

            ViewAttributesDialogManager.RegisterProvider(Instance);
            Instance.InitializeDialog(&editingContext);
            Instance.Dialog.OpenMode = ViewAttributesDialog.DialogOpenMode.Normal;
            Instance.Dialog.Show();
        }

        /// <summary>
        /// Adds to the dialog a group of every plug-in group class the assembly holds.
        /// </summary>
        internal unsafe void AddGroupsFromAssembly(string assemblyName, VADEditingContext* editingContext)
        {
            if (String.IsNullOrEmpty(assemblyName))
                return;

            Assembly assembly;
            try
            {
                assembly = Assembly.LoadFrom(assemblyName);
            }
            catch (Exception)
            {
                return;
            }

            foreach (Type type in assembly.GetTypes())
            {
                if (!type.IsAbstract && typeof(ViewAttributesGroupPanel).IsAssignableFrom(type) &&
                    type.IsDefined(typeof(ViewAttributesPluginAttribute), false))
                {
                    ViewAttributesGroupPanel group = (ViewAttributesGroupPanel)Activator.CreateInstance(type, true);
                    m_dialog.AddGroup(group);
                }
            }
        }

        /// <summary>
        /// Brings the views and the open dialog in line with the view settings after they changed.
        /// </summary>
        public static void SynchronizeViewSettings(string args)
        {
            int viewCount = mdlView_getMaxCount();
            for (int viewIndex = 0; viewIndex < viewCount; viewIndex++)
            {
                if (0 != mdlView_isVisible(viewIndex))
                    mdlView_updateSingle(viewIndex);
            }

            if ((null != Instance) && Instance.IsDialogOpen())
                Instance.Dialog.SynchronizeGroups();
        }

        /// <summary>
        /// Sets one display attribute of a view (the selected view for -1): the view flags keep one bit per
        /// DisplayAttributeFlag.
        /// </summary>
        internal static unsafe void SetAttributeFlagValueForView(DisplayAttributeFlag attributeFlag, bool value, int viewIndex)
        {
            if (-1 == viewIndex)
                viewIndex = mdlWindow_getSelectedViewIndex();

            viewflags flags;
            if (0 != mdlView_getFlags(&flags, viewIndex))
                return;

            uint* bits = (uint*)&flags;
            uint mask = 1u << (int)attributeFlag;
            *bits = value ? (*bits | mask) : (*bits & ~mask);

            mdlUndo_mark();
            mdlView_setFlags(&flags, viewIndex);
        }
    }
}
