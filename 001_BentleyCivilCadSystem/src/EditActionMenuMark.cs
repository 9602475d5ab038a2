/*
 * Menu mark passed to CreateEditAction; None, the first member, is zero.
 */
namespace Bentley.Civil.CadSystem
    {
        public enum EditActionMenuMark
        {
            None,
            ToggleOut,
            ToggleIn,
            RadioOut,
            RadioIn,
            RightArrow,
        }
    }
