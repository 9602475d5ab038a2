// Stand-in for the host program: the native holder of a text style; its first field points at the style (null when
// the named style does not exist).
using System.Runtime.InteropServices;

namespace Bentley.Ustn.Text
{
    [StructLayout (LayoutKind.Sequential)]
    public unsafe struct NativeStyle
    {
        public DgnTextStyle* Style;

        /// <summary>A new holder of the active file's style of that name.</summary>
        public static NativeStyle* FromName (string name)
        {
            NativeStyle* holder = (NativeStyle*) Marshal.AllocHGlobal (sizeof (NativeStyle));
            holder->Style = DgnTextStyle.FromName (name);
            return holder;
        }

        /// <summary>Frees the style the holder points at; the holder stays until DgnTextStyle.Delete.</summary>
        public static void Destroy (NativeStyle* holder)
        {
            if (null != holder && null != holder->Style)
            {
                Marshal.FreeHGlobal ((System.IntPtr) holder->Style);
                holder->Style = null;
            }
        }
    }
}
