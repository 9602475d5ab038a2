using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Bentley.Internal.MicroStation;

namespace Bentley.ViewAttributesDialog.Native.Bind.DisplayStyle
{
    /// <summary>
    /// Binds the display styles of a design file to native display style blocks: each block starts with the style's
    /// name (zero-ended UTF-16), and one block stands for one style for the session.
    /// </summary>
    internal static unsafe class Bind
    {
        private static readonly Dictionary<string, IntPtr> s_blocks = new Dictionary<string, IntPtr>();

        /// <summary>The display style with the number in the file's model; null when it has none.</summary>
        public static Bentley.Ustn.DisplayStyle* GetDefaultFromId(uint id, Bentley.Ustn.MSDgnFile* dgnFile)
        {
            foreach (ModelReference model in ModelReference.Models)
            {
                if (model.MSDgnFileIntPtr != (IntPtr)dgnFile)
                    continue;
                foreach (DisplayStyleHolder style in model.DisplayStyles)
                {
                    if (style.Index == id)
                        return GetBlock(style.Name);
                }
            }
            return null;
        }

        public static char* GetName(Bentley.Ustn.DisplayStyle* displayStyle)
        {
            return null == displayStyle ? null : *(char**)displayStyle;
        }

        private static Bentley.Ustn.DisplayStyle* GetBlock(string name)
        {
            IntPtr block;
            if (!s_blocks.TryGetValue(name, out block))
            {
                block = Marshal.AllocHGlobal(sizeof(Bentley.Ustn.DisplayStyle));
                *(IntPtr*)block = Marshal.StringToHGlobalUni(name);
                s_blocks[name] = block;
            }
            return (Bentley.Ustn.DisplayStyle*)block;
        }
    }
}
