/*
 * Hands product branding strings, a product ID and command and application checks to native
 * callers as raw pointers and 1/0 integers, and gives managed code feature-aspect answers. Each
 * string getter copies one resource value into a new unmanaged buffer, in UTF-16 or ANSI form, so
 * every call allocates again and the caller owns what it gets. The command and application checks
 * turn a native task ID into a managed string, ask MdlCommands or ProductApps, and fold the bool
 * answer into 1 or 0. FeatureAspects sends IsAllowed to the native aspect table and answers
 * everything else with fixed values. MdlCommand matches and orders commands by task ID and number,
 * with a zero number on the calling side matching any number in its task.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

/// <summary>
/// Groups static entry points that use native pointer and integer types; it keeps no state, so its
/// methods can be called in any order.
/// </summary>
internal class Module1
{
    /// <summary>
    /// Implemented in native code (the host's feature-aspect table). Security stack walks are
    /// suppressed on each call, and any non-zero result means allowed.
    /// </summary>
    [DllImport("PowerPlatform.dll", CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int featureAspect_isAllowed(int param0);

    /// <summary>
    /// Marshal.StringToHGlobalUni makes a null-terminated UTF-16 copy of the product name. The
    /// caller owns that buffer and must free it with Marshal.FreeHGlobal, and each call allocates a
    /// separate buffer rather than reusing an earlier one.
    /// </summary>
    internal static unsafe char* GetProductNameUni()
    {
        IntPtr buffer = Marshal.StringToHGlobalUni(Bentley.PowerPlatform.Resx.ProductNames_ProductName);
        // ToPointer only reinterprets the address and copies nothing, so the pointer stays valid
        // until the buffer is freed.
        return (char*)buffer.ToPointer();
    }

    /// <summary>
    /// Works like the UTF-16 getter but calls StringToHGlobalAnsi, which encodes with the system
    /// ANSI code page, so characters outside that page may not round-trip. Free the result with
    /// Marshal.FreeHGlobal as well.
    /// </summary>
    internal static unsafe sbyte* GetProductNameAnsi()
    {
        IntPtr buffer = Marshal.StringToHGlobalAnsi(Bentley.PowerPlatform.Resx.ProductNames_ProductName);
        return (sbyte*)buffer.ToPointer();
    }

    /// <summary>
    /// Every getter pair from here on repeats the same pattern for another resource: a Uni form
    /// that returns char* and an Ansi form that returns sbyte*, each a fresh buffer the caller must
    /// free.
    /// </summary>
    internal static unsafe char* GetProductShortNameUni()
    {
        IntPtr buffer = Marshal.StringToHGlobalUni(Bentley.PowerPlatform.Resx.ProductNames_ProductShortName);
        return (char*)buffer.ToPointer();
    }

    internal static unsafe sbyte* GetProductShortNameAnsi()
    {
        IntPtr buffer = Marshal.StringToHGlobalAnsi(Bentley.PowerPlatform.Resx.ProductNames_ProductShortName);
        return (sbyte*)buffer.ToPointer();
    }

    internal static unsafe char* GetShortMarketingNameUni()
    {
        IntPtr buffer = Marshal.StringToHGlobalUni(Bentley.PowerPlatform.Resx.ProductNames_ShortMarketingName);
        return (char*)buffer.ToPointer();
    }

    internal static unsafe sbyte* GetShortMarketingNameAnsi()
    {
        IntPtr buffer = Marshal.StringToHGlobalAnsi(Bentley.PowerPlatform.Resx.ProductNames_ShortMarketingName);
        return (sbyte*)buffer.ToPointer();
    }

    internal static unsafe char* GetFullMarketingNameUni()
    {
        IntPtr buffer = Marshal.StringToHGlobalUni(Bentley.PowerPlatform.Resx.ProductNames_FullMarketingName);
        return (char*)buffer.ToPointer();
    }

    internal static unsafe sbyte* GetFullMarketingNameAnsi()
    {
        IntPtr buffer = Marshal.StringToHGlobalAnsi(Bentley.PowerPlatform.Resx.ProductNames_FullMarketingName);
        return (sbyte*)buffer.ToPointer();
    }

    internal static unsafe char* GetTitleBarNameUni()
    {
        IntPtr buffer = Marshal.StringToHGlobalUni(Bentley.PowerPlatform.Resx.ProductNames_TitleBarName);
        return (char*)buffer.ToPointer();
    }

    internal static unsafe sbyte* GetTitleBarNameAnsi()
    {
        IntPtr buffer = Marshal.StringToHGlobalAnsi(Bentley.PowerPlatform.Resx.ProductNames_TitleBarName);
        return (sbyte*)buffer.ToPointer();
    }

    internal static unsafe char* GetFileBaseNameUni()
    {
        IntPtr buffer = Marshal.StringToHGlobalUni(Bentley.PowerPlatform.Resx.ProductNames_FileBaseName);
        return (char*)buffer.ToPointer();
    }

    internal static unsafe sbyte* GetFileBaseNameAnsi()
    {
        IntPtr buffer = Marshal.StringToHGlobalAnsi(Bentley.PowerPlatform.Resx.ProductNames_FileBaseName);
        return (sbyte*)buffer.ToPointer();
    }

    internal static unsafe char* GetDgnlibBaseNameUni()
    {
        IntPtr buffer = Marshal.StringToHGlobalUni(Bentley.PowerPlatform.Resx.ProductNames_DgnlibBaseName);
        return (char*)buffer.ToPointer();
    }

    internal static unsafe sbyte* GetDgnlibBaseNameAnsi()
    {
        IntPtr buffer = Marshal.StringToHGlobalAnsi(Bentley.PowerPlatform.Resx.ProductNames_DgnlibBaseName);
        return (sbyte*)buffer.ToPointer();
    }

    internal static unsafe char* GetConfigVarNameUni()
    {
        IntPtr buffer = Marshal.StringToHGlobalUni(Bentley.PowerPlatform.Resx.ProductNames_ConfigVarName);
        return (char*)buffer.ToPointer();
    }

    internal static unsafe sbyte* GetConfigVarNameAnsi()
    {
        IntPtr buffer = Marshal.StringToHGlobalAnsi(Bentley.PowerPlatform.Resx.ProductNames_ConfigVarName);
        return (sbyte*)buffer.ToPointer();
    }

    internal static unsafe char* GetDirectoryNameUni()
    {
        IntPtr buffer = Marshal.StringToHGlobalUni(Bentley.PowerPlatform.Resx.ProductNames_DirectoryName);
        return (char*)buffer.ToPointer();
    }

    internal static unsafe sbyte* GetDirectoryNameAnsi()
    {
        IntPtr buffer = Marshal.StringToHGlobalAnsi(Bentley.PowerPlatform.Resx.ProductNames_DirectoryName);
        return (sbyte*)buffer.ToPointer();
    }

    internal static unsafe char* GetFileTypeNameUni()
    {
        IntPtr buffer = Marshal.StringToHGlobalUni(Bentley.PowerPlatform.Resx.ProductNames_FileTypeName);
        return (char*)buffer.ToPointer();
    }

    internal static unsafe sbyte* GetFileTypeNameAnsi()
    {
        IntPtr buffer = Marshal.StringToHGlobalAnsi(Bentley.PowerPlatform.Resx.ProductNames_FileTypeName);
        return (sbyte*)buffer.ToPointer();
    }

    internal static unsafe char* GetCopyrightYearsUni()
    {
        IntPtr buffer = Marshal.StringToHGlobalUni(Bentley.PowerPlatform.Resx.CopyrightYears);
        return (char*)buffer.ToPointer();
    }

    internal static unsafe sbyte* GetCopyrightYearsAnsi()
    {
        IntPtr buffer = Marshal.StringToHGlobalAnsi(Bentley.PowerPlatform.Resx.CopyrightYears);
        return (sbyte*)buffer.ToPointer();
    }

    /// <summary>
    /// This is the only product getter that returns a value instead of a pointer, so it allocates
    /// nothing and there is nothing for the caller to free.
    /// </summary>
    internal static int GetPowerProductID()
    {
        return (int)Bentley.PowerPlatform.Resx.PowerProductID;
    }

    /// <summary>
    /// The icon and bitmap getters return the resource's string value, not image data.
    /// </summary>
    internal static unsafe char* GetExeLogoUni()
    {
        IntPtr buffer = Marshal.StringToHGlobalUni(Bentley.PowerPlatform.Resx.ProductIcons_ExeLogo);
        return (char*)buffer.ToPointer();
    }

    internal static unsafe sbyte* GetExeLogoAnsi()
    {
        IntPtr buffer = Marshal.StringToHGlobalAnsi(Bentley.PowerPlatform.Resx.ProductIcons_ExeLogo);
        return (sbyte*)buffer.ToPointer();
    }

    internal static unsafe char* GetDialogIconUni()
    {
        IntPtr buffer = Marshal.StringToHGlobalUni(Bentley.PowerPlatform.Resx.ProductIcons_Dialog);
        return (char*)buffer.ToPointer();
    }

    internal static unsafe sbyte* GetDialogIconAnsi()
    {
        IntPtr buffer = Marshal.StringToHGlobalAnsi(Bentley.PowerPlatform.Resx.ProductIcons_Dialog);
        return (sbyte*)buffer.ToPointer();
    }

    internal static unsafe char* GetTextWindowIconUni()
    {
        IntPtr buffer = Marshal.StringToHGlobalUni(Bentley.PowerPlatform.Resx.ProductIcons_TextWindow);
        return (char*)buffer.ToPointer();
    }

    internal static unsafe sbyte* GetTextWindowIconAnsi()
    {
        IntPtr buffer = Marshal.StringToHGlobalAnsi(Bentley.PowerPlatform.Resx.ProductIcons_TextWindow);
        return (sbyte*)buffer.ToPointer();
    }

    internal static unsafe char* GetSplashScreenBitmapUni()
    {
        IntPtr buffer = Marshal.StringToHGlobalUni(Bentley.PowerPlatform.Resx.SplashScreen_Bitmap);
        return (char*)buffer.ToPointer();
    }

    internal static unsafe sbyte* GetSplashScreenBitmapAnsi()
    {
        IntPtr buffer = Marshal.StringToHGlobalAnsi(Bentley.PowerPlatform.Resx.SplashScreen_Bitmap);
        return (sbyte*)buffer.ToPointer();
    }

    /// <summary>
    /// Opacity is handed over as text, and any parsing is left to the caller.
    /// </summary>
    internal static unsafe char* GetSplashScreenOpacityUni()
    {
        IntPtr buffer = Marshal.StringToHGlobalUni(Bentley.PowerPlatform.Resx.SplashScreen_Opacity);
        return (char*)buffer.ToPointer();
    }

    internal static unsafe sbyte* GetSplashScreenOpacityAnsi()
    {
        IntPtr buffer = Marshal.StringToHGlobalAnsi(Bentley.PowerPlatform.Resx.SplashScreen_Opacity);
        return (sbyte*)buffer.ToPointer();
    }

    internal static unsafe char* GetSplashScreenTransparentColorUni()
    {
        IntPtr buffer = Marshal.StringToHGlobalUni(Bentley.PowerPlatform.Resx.SplashScreen_TransparentColor);
        return (char*)buffer.ToPointer();
    }

    internal static unsafe sbyte* GetSplashScreenTransparentColorAnsi()
    {
        IntPtr buffer = Marshal.StringToHGlobalAnsi(Bentley.PowerPlatform.Resx.SplashScreen_TransparentColor);
        return (sbyte*)buffer.ToPointer();
    }

    internal static unsafe char* GetProductFeatureStringUni()
    {
        IntPtr buffer = Marshal.StringToHGlobalUni(Bentley.PowerPlatform.Resx.ProductFeatureString);
        return (char*)buffer.ToPointer();
    }

    internal static unsafe sbyte* GetProductFeatureStringAnsi()
    {
        IntPtr buffer = Marshal.StringToHGlobalAnsi(Bentley.PowerPlatform.Resx.ProductFeatureString);
        return (sbyte*)buffer.ToPointer();
    }

    internal static unsafe char* GetProductVersionUni()
    {
        IntPtr buffer = Marshal.StringToHGlobalUni(Bentley.PowerPlatform.Resx.ProductVersion);
        return (char*)buffer.ToPointer();
    }

    internal static unsafe sbyte* GetProductVersionAnsi()
    {
        IntPtr buffer = Marshal.StringToHGlobalAnsi(Bentley.PowerPlatform.Resx.ProductVersion);
        return (sbyte*)buffer.ToPointer();
    }

    /// <summary>
    /// Reads taskID as a null-terminated 8-bit string and asks whether that command number is
    /// allowed for the task, returning 1 for yes and 0 for no. The pointer is only read, so the
    /// caller keeps ownership of it.
    /// </summary>
    internal static unsafe int platformCommand_isAllowed(sbyte* taskID, int cmdNumber)
    {
        if (!Bentley.PowerPlatform.MdlCommands.IsCommandAllowed(new string(taskID), cmdNumber))
            return 0;
        return 1;
    }

    /// <summary>
    /// Uses the same 1/0 folding; a return of 1 means the command is hidden or disallowed, so 0
    /// means it is both visible and allowed.
    /// </summary>
    internal static unsafe int platformCommand_isHiddenOrDisallowed(sbyte* taskID, int cmdNumber)
    {
        if (!Bentley.PowerPlatform.MdlCommands.IsCommandHiddenOrDisallowed(new string(taskID), cmdNumber))
            return 0;
        return 1;
    }

    internal static unsafe int platformCommand_isHidden(sbyte* taskID, int cmdNumber)
    {
        if (!Bentley.PowerPlatform.MdlCommands.IsCommandHidden(new string(taskID), cmdNumber))
            return 0;
        return 1;
    }

    internal static unsafe int platformCommand_isPrivileged(sbyte* taskID, int cmdNumber)
    {
        if (!Bentley.PowerPlatform.MdlCommands.IsCommandPrivileged(new string(taskID), cmdNumber))
            return 0;
        return 1;
    }

    /// <summary>
    /// No string is involved here, so the application id passes straight through and only the bool
    /// is folded into 1 or 0.
    /// </summary>
    internal static int productApplication_isVerified(int applicationId)
    {
        if (!Bentley.PowerPlatform.ProductApps.IsApplicationVerified(applicationId))
            return 0;
        return 1;
    }
}

namespace Bentley
{
namespace PowerPlatform
{
    /// <summary>
    /// Only IsAllowed consults native state. Every nested property returns a constant, so those
    /// answers cannot change while the program runs.
    /// </summary>
    public static class FeatureAspects
    {
        /// <summary>
        /// U1 marshaling hands the bool to native callers as a single byte. Any non-zero native
        /// result maps to true: for example, 2 or -1 gives true, and only 0 gives false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsAllowed(Bentley.PowerPlatform.AspectID id)
        {
            // The aspect is passed as its underlying integer, so the native side sees only the
            // numeric value of the AspectID member.
            if (0 == Module1.featureAspect_isAllowed((int)id))
                return false;
            return true;
        }

        public static class DrawingAids
        {
            public static class AccuDraw
            {
                /// <summary>
                /// The AccuDraw dialog is fixed to dock at the bottom (value 4); this getter never
                /// consults the native table.
                /// </summary>
                public static DialogDockEnum DialogDock
                {
                    get
                    {
                        return DialogDockEnum.Bottom;
                    }
                }
            }
        }

        public static class Product
        {
            public static class Application
            {
                /// <summary>
                /// Fixed at FullFunctionality (value 0) whatever the native aspect table holds.
                /// </summary>
                public static LoaderProfileEnum LoaderProfile
                {
                    get
                    {
                        return LoaderProfileEnum.FullFunctionality;
                    }
                }

                public static PasswordBaseProductEnum PasswordBaseProduct
                {
                    get
                    {
                        return PasswordBaseProductEnum.None;
                    }
                }
            }
        }

        public static class ProjectNavigation
        {
            public static class DesignLinks
            {
                /// <summary>
                /// default(...) gives the zero value of DockLocation, whichever member that is.
                /// </summary>
                public static Windowing.DockLocation DialogDock
                {
                    get
                    {
                        return default(Windowing.DockLocation);
                    }
                }

                /// <summary>
                /// CheckModelRefReadOnly is fixed to false, while DeleteProjectTree and
                /// ModifyLinkTrees below are fixed to true.
                /// </summary>
                public static class CheckModelRefReadOnly
                {
                    public static bool Allowed
                    {
                        // Each bool getter here uses U1, so native callers read a one-byte value.
                        [return: MarshalAs(UnmanagedType.U1)]
                        get
                        {
                            return false;
                        }
                    }
                }

                public static class DeleteProjectTree
                {
                    public static bool Allowed
                    {
                        [return: MarshalAs(UnmanagedType.U1)]
                        get
                        {
                            return true;
                        }
                    }
                }

                public static class ModifyLinkTrees
                {
                    public static bool Allowed
                    {
                        [return: MarshalAs(UnmanagedType.U1)]
                        get
                        {
                            return true;
                        }
                    }
                }
            }
        }

        public static class Properties
        {
            public static class ElementInfo
            {
                public static Windowing.DockLocation DialogDock
                {
                    get
                    {
                        return default(Windowing.DockLocation);
                    }
                }
            }
        }

        public static class SheetComposition
        {
            public static class DrawingScale
            {
                /// <summary>
                /// The drawing-scale dialog is fixed to NotDocked, value 0.
                /// </summary>
                public static DialogDockEnum DialogDock
                {
                    get
                    {
                        return DialogDockEnum.NotDocked;
                    }
                }
            }
        }

        /// <summary>
        /// Explicit values pin each member's integer, so adding or reordering members does not
        /// change what a stored or passed int means.
        /// </summary>
        public enum DialogDockEnum : int
        {
            NotDocked = 0,
            Left = 1,
            Right = 2,
            Top = 3,
            Bottom = 4,
            NotShown = 5,
            Center = 6
        }

        public enum LoaderProfileEnum : int
        {
            FullFunctionality = 0,
            RequiresApiAuthorization = 1,
            RequiresLoadAuthorization = 2
        }

        public enum PasswordBaseProductEnum : int
        {
            None = 0,
            Navigator = 1,
            PowerMap = 2,
            PowerDraft = 3,
            Redline = 4,
            View = 5
        }
    }
}

}

namespace Bentley
{
namespace PowerPlatform
{
    /// <summary>
    /// Names a command by task ID and number and carries its disposition; the disposition plays no
    /// part in Equals or CompareTo. Because this is a struct with public fields, each copy is
    /// independent and its fields can be changed after construction.
    /// </summary>
    public struct MdlCommand : IEquatable<MdlCommand>, IComparable<MdlCommand>
    {
        public string taskID;
        public int cmdNumber;
        public CommandDisposition cmdDisposition;

        /// <summary>
        /// Only code in this assembly can call this constructor. Other code gets default values, a
        /// null taskID and number 0, unless it sets the public fields itself.
        /// </summary>
        internal MdlCommand(string taskIDArg, int cmdNumberArg, CommandDisposition cmdDispositionArg)
        {
            taskID = taskIDArg;
            cmdNumber = cmdNumberArg;
            cmdDisposition = cmdDispositionArg;
        }

        /// <summary>
        /// Task IDs are compared ordinally, ignoring case, and two null IDs count as equal. A
        /// cmdNumber of 0 on this instance matches any number on other. For example,
        /// ("A",0).Equals(("a",5)) is true, but ("a",5).Equals(("A",0)) is false, because 5 differs
        /// from 0 and the left number is not zero.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool Equals(MdlCommand other)
        {
            if (0 == string.Compare(taskID, other.taskID, StringComparison.OrdinalIgnoreCase) && ((this.cmdNumber == other.cmdNumber) || (this.cmdNumber == 0)))
                return true;
            return false;
        }

        public int CompareTo(MdlCommand other)
        {
            // The task ID decides first, using the same case-insensitive ordinal rule as Equals;
            // string.Compare puts null before any string.
            int taskOrder = string.Compare(taskID, other.taskID, StringComparison.OrdinalIgnoreCase);
            if (0 != taskOrder)
                return taskOrder;
            int thisNumber = this.cmdNumber;
            // A zero number on this side compares equal to any number in the same task, as in
            // Equals; a zero only on the other side does not. For example, this 0 against other 9
            // gives 0, and this 9 against other 0 gives 1.
            if (thisNumber != 0)
            {
                int otherNumber = other.cmdNumber;
                if (otherNumber != thisNumber)
                {
                    // Starts at -1 and flips to 1 when this number is larger: 3 against 7 returns
                    // -1, and 7 against 3 returns 1. Only the sign is returned, never a
                    // difference, so very large numbers cannot overflow.
                    int result = -1;
                    if (thisNumber >= otherNumber)
                        result = -result;
                    return result;
                }
            }
            return 0;
        }
    }
}
}
