/*
 * An emphasized list item whose text is the localized style-not-found label in parentheses; unlike
 * the from-parent item, it sets no Tag.
 */
using System;
using System.Windows.Forms;
using Bentley.UI.Controls.WinForms;

namespace Bentley.ViewAttributesDialog.DynamicViewSettings
    {
    internal sealed class StyleNotFoundImageListBoxItem : ImageListBoxItem
        {
        public StyleNotFoundImageListBoxItem()
            {
            this.Emphasize = true;
            this.Text = String.Format("({0:g})", Utils.GetLocalizedString("ITEMNAME_StyleNotFound"));
            }
        } // class StyleNotFoundImageListBoxItem
    }
