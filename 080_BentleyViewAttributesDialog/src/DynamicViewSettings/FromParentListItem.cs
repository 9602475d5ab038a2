/*
 * An emphasized list item whose text is the localized from-parent label in parentheses and whose
 * Tag is -2.
 */
using System;
using System.Windows.Forms;
using Bentley.UI.Controls.WinForms;

namespace Bentley.ViewAttributesDialog.DynamicViewSettings
    {
    internal sealed class FromParentListItem : ImageListBoxItem
        {
        public FromParentListItem()
            {
            this.Emphasize = true;
            this.Tag = -2;
            this.Text = String.Format("({0:g})", Utils.GetLocalizedString("RENDERMODE_FromParent"));
            }
        } // class FromParentListItem
    }
