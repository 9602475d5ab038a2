/*
 * Menu action that holds a key-in string and runs SendKeyin when invoked. Both constructors set
 * the shared ElementExplorer instance as image handler and string localizer, and localize the
 * display name through it. The second constructor builds a top-menu item with no parent, while the
 * first lets the caller choose the parent action and the item type.
 */
using System;

namespace Bentley.DesignExplorer.ElementExplorer
    {
    public partial class KeyinMenuAction : Action
        {
        private String m_keyIn;
        public KeyinMenuAction(String name, String displayName, String imageNameIn, String keyIn, UInt32 groupIn, UInt32 groupPriorityIn, IActionGenerator actionGeneratorIn, Action parentAction, ActionItemType itemType) : base(name, displayName, imageNameIn, ActionType.Function, itemType, null, groupIn, groupPriorityIn, parentAction, null, null, actionGeneratorIn) 
            {
            m_keyIn = keyIn;
            var elementExplorer = ElementExplorer.Get();
            ImageHandler = elementExplorer;
            StringLocalizer = elementExplorer;
            // This overwrites the raw displayName key that the base constructor received with its
            // localized text.
            DisplayName = elementExplorer.GetLocalizedString(displayName);
            ActionFunction = SendKeyin;
            }
        public KeyinMenuAction(String name, String displayName, String imageNameIn, String keyIn, UInt32 groupIn, UInt32 groupPriorityIn, IActionGenerator actionGeneratorIn) : base(name, displayName, imageNameIn, ActionType.Function, ActionItemType.TopMenu, null, groupIn, groupPriorityIn, null, null, null, actionGeneratorIn) 
            {
            m_keyIn = keyIn;
            var elementExplorer = ElementExplorer.Get();
            ImageHandler = elementExplorer;
            StringLocalizer = elementExplorer;
            DisplayName = elementExplorer.GetLocalizedString(displayName);
            ActionFunction = SendKeyin;
            }
        }
    }
