using System;
using Bentley.UI.Controls.WinForms;

namespace Bentley.ViewAttributesDialog.DynamicViewSettings
    {
    /// <summary>
    /// List entry that stands for the view's own display style (an empty style name).
    /// </summary>
    internal sealed class FromViewImageListBoxItem : ImageListBoxItem
        {
        public FromViewImageListBoxItem()
            {
            this.Emphasize = true;
            this.Text = Bentley.Internal.MicroStation.DisplayStyleHolder.GetFromViewName();
            }
        } // class FromViewImageListBoxItem
    }
