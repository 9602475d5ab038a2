/*
 * Collects edit actions for a menu: the Create methods build actions, submenus and separators, and
 * AddEditAction puts an action into the array.
 */
using Bentley.Geometry;
using Bentley.Civil.BCSystem;

namespace Bentley.Civil.CadSystem
    {
    public interface IEditActionArray
        {
        IEditAction CreateEditAction(EditActionPriority Priority, string label, bool enabled, EditActionMenuMark mark, 
                                           DoEditActionHandler doEditAction, string iconName);
        IEditActionSubMenu CreateEditActionSubMenu(EditActionPriority Priority, string label );
        IEditAction CreateSeparator( EditActionPriority Priority );
        void AddEditAction(IEditAction action);
        }
    }
