/*
 * An emphasized list item labelled with a native display style's user display name, which is
 * copied into a managed string from a character pointer; displayStyle must point to a live native
 * style.
 */
using System;
using System.Windows.Forms;
using Bentley.Ustn;
using Bentley.UI.Controls.WinForms;
using Bentley.ViewAttributesDialog.Core;

namespace Bentley.ViewAttributesDialog.DynamicViewSettings
    {
    internal class TransientDisplayStyleListItem : ImageListBoxItem
        {
        unsafe public TransientDisplayStyleListItem(DisplayStyle* displayStyle)
            {
            this.Emphasize = true;
            this.Text = new String(NativeMethods.GetCharPointer(NativeMethods.GetUserDisplayName(displayStyle)));
            }
        } // class TransientDisplayStyleListItem
    }
