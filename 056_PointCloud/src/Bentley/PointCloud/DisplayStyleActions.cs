using System.Collections.Generic;
using System.Windows.Forms;
using Bentley.DesignExplorer;
using Bentley.Internal.MicroStation;
using Bentley.Ustn.PointCloud;

namespace Bentley.PointCloud
{
    /// <summary>What the styles tree and its tool bar do to point cloud display styles: create, duplicate, delete, and
    /// apply a style to views; each returns how many styles it acted on.</summary>
    public static class DisplayStyleActions
    {
        /// <summary>The point cloud display style each view (1 to 8) shows; none: the attachments' own colours.</summary>
        public static readonly PointCloudDisplayStyle[] ViewStyles = new PointCloudDisplayStyle[8];

        /// <summary>Set by ScheduleViewUpdate, cleared when the views have been drawn again.</summary>
        public static bool ViewUpdatePending;

        private static List<PointCloudDisplayStyle> Styles(List<NavigatorNode> nodes)
        {
            List<PointCloudDisplayStyle> styles = new List<PointCloudDisplayStyle>();
            foreach (NavigatorNode node in nodes)
            {
                DisplayStyleNavObject style = node.DomainAdapter as DisplayStyleNavObject;
                if (null != style && null != style.Style && !Utilities.IsElementReadOnly(style.GetElement()))
                    styles.Add(style.Style);
            }
            return styles;
        }

        private static void Refill(List<NavigatorNode> nodes)
        {
            foreach (NavigatorNode node in nodes)
            {
                NavigatorNode header = node;
                while (null != header && !(header.DomainAdapter is DisplayStyleNavHeader))
                    header = header.Parent;
                if (null != header)
                {
                    header.RefillChildren();
                    return;
                }
            }
        }

        public static int CreateDisplayStyleAction(List<NavigatorNode> nodes)
        {
            PointCloudDisplayStyleListManager.Create(ModelReference.Active, null);
            Refill(nodes);
            return 1;
        }

        public static int DuplicateAction(List<NavigatorNode> nodes)
        {
            List<PointCloudDisplayStyle> styles = Styles(nodes);
            foreach (PointCloudDisplayStyle style in styles)
                style.Duplicate(style.Name + " - " + Utilities.GetLocalizedString("Copy"));
            Refill(nodes);
            return styles.Count;
        }

        public static int DeleteAction(List<NavigatorNode> nodes)
        {
            List<PointCloudDisplayStyle> styles = Styles(nodes);
            foreach (PointCloudDisplayStyle style in styles)
            {
                PointCloudDisplayStyleListManager.Delete(style);
                for (int i = 0; i < ViewStyles.Length; i++)
                    if (ViewStyles[i] == style)
                        ViewStyles[i] = null;
            }
            Refill(nodes);
            if (0 != styles.Count)
                ScheduleViewUpdate(false);
            return styles.Count;
        }

        /// <summary>One style (Module1.OnlyOneStyleInSelection) goes to the views the user picks; the stand-in host has
        /// no pointer to pick with, so the picked view is view 1.</summary>
        public static int ApplyToSelectedViewsAction(List<NavigatorNode> nodes)
        {
            return ApplyToViews(nodes, 1);
        }

        public static int ApplyToOpenViewsAction(List<NavigatorNode> nodes)
        {
            return ApplyToViews(nodes, ViewStyles.Length);
        }

        private static int ApplyToViews(List<NavigatorNode> nodes, int viewCount)
        {
            if (!Module1.OnlyOneStyleInSelection(nodes))
            {
                Utilities.OutputToMessageCenter(11, Utilities.GetLocalizedString("Select only one display style"), null, 0, 0);
                return 0;
            }
            List<PointCloudDisplayStyle> styles = Styles(nodes);
            if (0 == styles.Count)
                return 0;
            for (int i = 0; i < viewCount; i++)
                ViewStyles[i] = styles[0];
            ScheduleViewUpdate(false);
            return 1;
        }

        /// <summary>Asks for the views to be drawn again with the current display style settings; at once when
        /// immediate, else on the next idle time.</summary>
        public static void ScheduleViewUpdate(bool immediate)
        {
            ViewUpdatePending = !immediate;
            Application.Idle -= OnIdle;
            if (!immediate)
                Application.Idle += OnIdle;
        }

        private static void OnIdle(object sender, System.EventArgs e)
        {
            Application.Idle -= OnIdle;
            ViewUpdatePending = false;
        }

        /// <summary>The tree's context menu entries for a style (all five) or the header (create only).</summary>
        internal static void AddStyleActions(List<Action> actions, IActionGenerator generator, bool forStyle)
        {
            actions.Add(NewAction("Create", "TOOLTIP_PointCloudCreateDisplayStyle", CreateDisplayStyleAction, generator));
            if (!forStyle)
                return;
            actions.Add(NewAction("Duplicate", "TOOLTIP_PointCloudDuplicateDisplayStyle", DuplicateAction, generator));
            actions.Add(NewAction("Delete", "TOOLTIP_PointCloudDeleteDisplayStyle", DeleteAction, generator));
            actions.Add(NewAction("ApplyToSelectedViews", "TOOLTIP_ApplyDisplayStyleToSelectedViews", ApplyToSelectedViewsAction, generator));
            actions.Add(NewAction("ApplyToOpenViews", "TOOLTIP_ApplyDisplayStyleToOpenViews", ApplyToOpenViewsAction, generator));
        }

        private static Action NewAction(string name, string label, ActionFunction function, IActionGenerator generator)
        {
            return new Action(name, Utilities.GetLocalizedString(label), null, ActionType.Function, ActionItemType.TopMenu, function, Action.ACTION_GROUP_1, 0, null, null, null, generator);
        }
    }

    /// <summary>Hides the check box of one tree node (the display style nodes: only classes can be switched).</summary>
    public class CheckBoxHider
    {
        private const int TVIF_STATE = 0x8, TVIS_STATEIMAGEMASK = 0xF000, TV_FIRST = 0x1100, TVM_SETITEM = TV_FIRST + 63;

        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential)]
        private struct TVITEM { public int mask; public System.IntPtr hItem; public int state; public int stateMask; public System.IntPtr pszText; public int cchTextMax; public int iImage; public int iSelectedImage; public int cChildren; public System.IntPtr lParam; }

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern System.IntPtr SendMessage(System.IntPtr hWnd, int msg, System.IntPtr wParam, ref TVITEM item);

        public CheckBoxHider(TreeNode node)
        {
            Node = node;
            if (null == node || null == node.TreeView)
                return;
            if (System.Environment.OSVersion.Platform == System.PlatformID.Win32NT && node.TreeView.IsHandleCreated)
            {
                TVITEM item = new TVITEM { mask = TVIF_STATE, hItem = node.Handle, stateMask = TVIS_STATEIMAGEMASK };
                SendMessage(node.TreeView.Handle, TVM_SETITEM, System.IntPtr.Zero, ref item);
            }
        }

        public TreeNode Node { get; private set; }
    }

    /// <summary>The display handler of the point cloud attachments of the design file: the display styles the views
    /// show must exist in it.</summary>
    public static class PointCloudDisplayHandler
    {
        /// <summary>After a new design file or a compress: views whose style no longer exists show none.</summary>
        public static void UpdatePointCloudDisplayHandlerInDGNFile()
        {
            for (int i = 0; i < DisplayStyleActions.ViewStyles.Length; i++)
            {
                PointCloudDisplayStyle style = DisplayStyleActions.ViewStyles[i];
                if (null != style && null == PointCloudDisplayStyleListManager.FromElement(style.Element))
                    DisplayStyleActions.ViewStyles[i] = null;
            }
        }
    }
}
