// Stand-in for the EC property pane: turns collected context-menu entries into WinForms menu items.
using System.Collections.Generic;
using System.Windows.Forms;

namespace Bentley.ECObjects.UI
{
    public static class ContextMenuUtils
    {
        /// <summary>Adds a menu item per entry (by priority, highest first; children in their parent's submenu), with
        /// separators where an entry asks for a break; picking an item calls the entry's OnSelected.</summary>
        public static void CreateCollectedMenuEntries (ContextMenuEntryArray entries, Menu.MenuItemCollection menuItems)
        {
            AddChildren (entries, null, menuItems);
        }

        private static void AddChildren (ContextMenuEntryArray entries, IECContextMenuEntry parent, Menu.MenuItemCollection menuItems)
        {
            List<IECContextMenuEntry> children = entries.FindAll (e => e.ParentEntry == parent);
            children.Sort ((a, b) => b.Priority.CompareTo (a.Priority));
            foreach (IECContextMenuEntry entry in children)
            {
                if (entry.BreakBefore && menuItems.Count > 0 && menuItems[menuItems.Count - 1].Text != "-")
                    menuItems.Add ("-");
                IECContextMenuEntry picked = entry;
                MenuItem item = new MenuItem (entry.DisplayLabel, (s, e) => picked.OnSelected ());
                item.Name = entry.Name;
                item.Enabled = entry.Enabled;
                menuItems.Add (item);
                AddChildren (entries, entry, item.MenuItems);
                if (entry.BreakAfter)
                    menuItems.Add ("-");
            }
        }
    }
}
