// Stand-in for the design-explorer framework: an action of a node's menu, in a group ordered by priority; running
// it calls its function on the picked nodes.
using System.Collections.Generic;
using Bentley.UI.Controls.WinForms;

namespace Bentley.DesignExplorer
{
    public class Action
    {
        public const uint ACTION_GROUP_1 = 1;
        public const uint ACTION_GROUP_2 = 2;
        public const uint ACTION_GROUP_3 = 3;
        public const uint ACTION_GROUP_5 = 5;
        public const uint ACTION_GROUP_6 = 6;
        public const uint ACTION_GROUP_7 = 7;
        public const uint ACTION_GROUP_8 = 8;

        public string Name;
        public string DisplayName;
        public string ImageName;
        public ActionType Type;
        public ActionItemType ItemType;
        public ActionFunction ActionFunction;
        public uint Group;
        public uint GroupPriority;
        public Action ParentAction;
        public IImageHandler ImageHandler;
        public IStringLocalizer StringLocalizer;
        public IActionGenerator ActionGenerator;
        public bool IsEnabled = true;
        public bool IsDoubleClickAction;

        public Action (string name, string displayName, string imageNameIn, ActionType type, ActionItemType itemType, ActionFunction function, uint groupIn, uint groupPriorityIn, Action parentAction, IImageHandler imageHandler, IStringLocalizer stringLocalizer, IActionGenerator actionGeneratorIn)
        {
            Name = name;
            DisplayName = displayName;
            ImageName = imageNameIn;
            Type = type;
            ItemType = itemType;
            ActionFunction = function;
            Group = groupIn;
            GroupPriority = groupPriorityIn;
            ParentAction = parentAction;
            ImageHandler = imageHandler;
            StringLocalizer = stringLocalizer;
            ActionGenerator = actionGeneratorIn;
        }

        /// <summary>An action with no image of its own; the localizer also gives its images when it can.</summary>
        public Action (string name, string displayName, ActionType type, ActionItemType itemType, ActionFunction function, uint groupIn, uint groupPriorityIn, Action parentAction, IStringLocalizer stringLocalizer, IActionGenerator actionGeneratorIn)
            : this (name, displayName, null, type, itemType, function, groupIn, groupPriorityIn, parentAction, stringLocalizer as IImageHandler, stringLocalizer, actionGeneratorIn)
        {
        }

        /// <summary>Runs the action's function on the nodes; -1 when it has none or is disabled.</summary>
        public int Execute (List<NavigatorNode> nodesIn)
        {
            return null == ActionFunction || !IsEnabled ? -1 : ActionFunction (nodesIn);
        }
    }
}
