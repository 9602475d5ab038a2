/*
 * Declares native MicroStation entry points for abort handling, message-center output, work DGN
 * files, reference reloading, fence, selection and view state, and configuration variables,
 * together with the seed-copy flags and file format codes they use. The fence, selection and view
 * imports are private and are reached only through wrappers that turn a positive native result
 * into true.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Bentley.ECAttach.ECFileIO
{
    public class MDLFunctions
    {
        /// <summary>
        /// A raw mask cast straight to SeedFlag rather than built from the named members.
        /// </summary>
        public const SeedFlag SEED_CopyAllData = (SeedFlag)0x0FE7FFFF;
        /// <summary>
        /// Combines six flags: TCB, default views, level, color and line style tables, and the
        /// material palette.
        /// </summary>
        public const SeedFlag SEED_CopyDefaultData = SeedFlag.SEED_CopyTCB | SeedFlag.SEED_CopyDefaultViews | SeedFlag.SEED_CopyLevelTable | SeedFlag.SEED_CopyColorTable | SeedFlag.SEED_CopyLineStyleTable | SeedFlag.SEED_CopyMaterialPalette;

        [DllImport("ustation.dll", EntryPoint = "mdlSystem_extendedAbortEnable")]
        public static extern void ExtendedAbortEnable(int enable);

        [DllImport("ustation.dll", EntryPoint = "mdlSystem_extendedAbortRequested")]
        public static extern int ExtendedAbortRequested();

        [DllImport("stdmdlbltin.dll", EntryPoint = "mdlOutput_setAddToMessageCenter")]
        public static extern void SetAddToMessageCenter(int add);

        /// <summary>
        /// Declared with a Unicode character set, so fileName is marshaled as UTF-16. seedFlags is
        /// an int, so a SeedFlag value must be cast before it is passed.
        /// </summary>
        [DllImport("ustation.dll", EntryPoint = "mdlWorkDgn_createFileW", CharSet = CharSet.Unicode)]
        public static extern int WorkDgn_createFile(out IntPtr modelRef, string fileName, int format, IntPtr seedModelRef, int seedFlags, IntPtr seedFunc, IntPtr userData, int isThreeD);

        /// <summary>
        /// No CharSet is given, so fileName and modelName use the default ANSI marshaling, unlike
        /// the wide create call above.
        /// </summary>
        [DllImport("ustation.dll", EntryPoint = "mdlWorkDgn_openFile")]
        public static extern int WorkDgn_openFile
        (
            out IntPtr modelRef,
            out int format,
            out int isThreeD,
            string fileName,
            string modelName,
            int readOnly);

        [DllImport("ustation.dll", EntryPoint = "mdlWorkDgn_closeFile")]
        public static extern int WorkDgn_closeFile(IntPtr modelRef);

        [DllImport("ustation.dll", EntryPoint = "mdlWorkDgn_saveChanges")]
        public static extern int WorkDgn_saveChanges(IntPtr modelRef);

        [DllImport("ustation.dll", EntryPoint = "mdlWorkDgn_write")]
        public static extern int WorkDgn_write(IntPtr elemDescr, UInt32 filePos, IntPtr modelRef);

        [DllImport("ustation.dll", EntryPoint = "mdlRefFile_reload")]
        public static extern int RefFile_reload(IntPtr modelRef, int updateDisplay, int forceReload);

        public enum DgnFileFormat
        {
            Version7 = 1, // format for Version 7 DGN files
            Version8 = 2,// format for Version 8 DGN files
            AutoDeskDWG = 3// format for AutoDesk DWG files
        }

        /// <summary>
        /// Each member is a single bit, so members can be combined with | and passed to the native
        /// seedFlags argument after an int cast.
        /// </summary>
        [Flags]
        public enum SeedFlag
        {
            SEED_CopyTCB = 0x00000002,
            SEED_CopyDefaultViews = 0x00000004,
            SEED_CopyAllViewGroups = 0x00000008,
            SEED_CopyLevelTable = 0x00000010,
            SEED_CopyColorTable = 0x00000020,
            SEED_CopyFontTable = 0x00000040,
            SEED_CopyTextStyleTable = 0x00000080,
            SEED_CopyDimStyleTable = 0x00000100,
            SEED_CopyMlineStyleTable = 0x00000200,
            SEED_CopyLineStyleTable = 0x00000400,
            SEED_CopyFilterTable = 0x00000800,
            SEED_CopyDictionaryTable = 0x00001000,
            SEED_CopyReferenceAttach = 0x00002000,
            SEED_CopyRasterRefs = 0x00004000,
            SEED_CopyAllNamedViews = 0x00008000,
            SEED_CopyNamedViewsOfSeed = 0x00010000,
            SEED_CopyApplicationInfo = 0x00020000,
            SEED_CopyAuxCoordSystem = 0x00040000,
            SEED_CopyAllLevelTables = 0x00080000,
            SEED_CreateDefaultModel = 0x00100000,
            SEED_CopyMaterialPalette = 0x00200000
        }

        /// <summary>
        /// These imports are private. Callers use the boolean wrappers below instead.
        /// </summary>
        [DllImport("ustation.dll", EntryPoint = "mdlFence_isDefined")]
        private static extern int Fence_isDefined();

        [DllImport("ustation.dll", EntryPoint = "mdlSelect_isActive")]
        private static extern int Select_isActive();

        [DllImport("ustation.dll", EntryPoint = "mdlView_isActive")]
        private static extern int View_isActive(int viewNumber);

        [DllImport("ustation.dll", EntryPoint = "mdlView_isVisible")]
        private static extern int View_isVisible(int viewNumber);

        [DllImport("ustation.dll", EntryPoint = "mdlFence_isDefinedByElement")]
        private static extern int Fence_isDefinedByElement();

        [DllImport("ustation.dll", EntryPoint = "mdlParams_setActive")]
        public static extern int Params_setActive(ref int param, int paramName);

        [DllImport("ustation.dll", EntryPoint = "mdlSystem_defineCfgVar")]
        public static extern int System_defineCfgVar(string variable, string value, int level);

        [DllImport("ustation.dll", EntryPoint = "mdlSystem_deleteCfgVar")]
        public static extern int System_deleteCfgVar(string variable);

        /// <summary>
        /// The native side writes into the StringBuilder, so its capacity must be at least maxlen
        /// before the call.
        /// </summary>
        [DllImport("ustation.dll", EntryPoint = "mdlSystem_getCfgVar")]
        public static extern int System_getCfgVar(StringBuilder value, string varName, int maxlen);

        /// <summary>
        /// Zero and negative native results both map to false. Only a positive result means the
        /// fence is defined.
        /// </summary>
        public static bool IsFenceDefined()
        {
            return (0 < Fence_isDefined());
        }

        public static bool IsSelectActive()
        {
            return (0 < Select_isActive());
        }

        /// <summary>
        /// The view number is passed unchanged to the native call. The positive-result rule gives
        /// true, and any other result gives false.
        /// </summary>
        public static bool IsViewActive(int viewNumber)
        {
            return (0 < View_isActive(viewNumber));
        }

        public static bool IsViewVisible(int viewNumber)
        {
            return (0 < View_isVisible(viewNumber));
        }

        public static bool IsFenceDefinedByElement()
        {
            return (0 < Fence_isDefinedByElement());
        }
    }
}
