using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml;
using Bentley.ECObjects.Instance;
using Bentley.Internal.MicroStation;

namespace Bentley.MicroStation.Templates.Support
{
    /// <summary>
    /// Tool box state: tool paths, the task a reference stands for, the main task, the tools the user hid, help
    /// topics and the show/hide criteria of tools.
    /// </summary>
    public static class ToolBoxManager
    {
        private static readonly Dictionary<String, List<HiddenToolData>> s_hiddenTools = new Dictionary<String, List<HiddenToolData>>(StringComparer.OrdinalIgnoreCase);
        private static int s_userPrefFileOpenCount;
        private static String s_mainTaskPath;

        /// <summary>The path a tool is activated by: its node's path from the root, led by a backslash.</summary>
        public static String GetToolPathString(ECXDataTreeNode node)
        {
            return null == node ? null : "\\" + node.FullPath;
        }

        /// <summary>
        /// The task a node stands for: the task a TaskRef or MainTaskRef node points at, else the node itself;
        /// null when the reference leads nowhere.
        /// </summary>
        public static ECXDataTreeNode GetEffectiveTaskContainerNode(ECXDataTreeNode node, DgnFileEntry fileEntry)
        {
            IECInstance instance = null == node ? null : node.GetECInstanceByClassName(BaseUIExtender.BaseClassName);
            IECPropertyValue uiType = null == instance ? null : instance.GetPropertyValue("UIType");
            if (null == uiType || ("TaskRef" != uiType.StringValue && "MainTaskRef" != uiType.StringValue))
                return node;
            IECPropertyValue taskPath = instance.GetPropertyValue(uiType.StringValue + ".TaskPath");
            ECXDataTree tree = "TaskRef" == uiType.StringValue ? TemplateExtensionManager.TaskDataTree : TemplateExtensionManager.MainTaskDataTree;
            String path = null == taskPath ? null : taskPath.StringValue;
            return null == path ? null : GetEffectiveTaskContainerNode(tree.FindNodeByPath(path.TrimStart('\\'), fileEntry), fileEntry);
        }

        /// <summary>
        /// The main task path to show for a task path: the task path when given, else the root path, else the
        /// main task last loaded, else the first main task.
        /// </summary>
        public static String GetPathForMainFromTaskPath(String useTaskPath, String rootTaskPath)
        {
            String path = useTaskPath ?? rootTaskPath ?? s_mainTaskPath;
            if (null != path)
                return path;
            foreach (DgnFileEntry file in TemplateExtensionManager.MainTaskDataTree.Files)
                if (file.Nodes.Count > 0)
                    return GetToolPathString(file.Nodes[0]);
            return null;
        }

        /// <summary>Reads the task and tool box data again and makes the path the main task.</summary>
        public static void ReLoadMainTaskToolbox(String mainTaskPath)
        {
            TemplateExtensionManager.ReloadTrees();
            s_mainTaskPath = mainTaskPath;
        }

        /// <summary>The main task path last loaded.</summary>
        public static String MainTaskPath
        {
            get { return s_mainTaskPath; }
        }

        #region user preferences
        public static void InterfaceUserPrefFilePushOpen()
        {
            s_userPrefFileOpenCount++;
        }

        public static void InterfaceUserPrefFilePopClose()
        {
            if (s_userPrefFileOpenCount > 0)
                s_userPrefFileOpenCount--;
        }

        public static bool IsInterfaceUserPrefFileOpen
        {
            get { return s_userPrefFileOpenCount > 0; }
        }

        private static List<HiddenToolData> GetHiddenTools(String toolBoxPath, String owner)
        {
            String key = owner + "|" + toolBoxPath;
            List<HiddenToolData> hiddenTools;
            if (!s_hiddenTools.TryGetValue(key, out hiddenTools))
                s_hiddenTools[key] = hiddenTools = new List<HiddenToolData>();
            return hiddenTools;
        }

        /// <summary>The tools the user hid in the tool box.</summary>
        public static List<HiddenToolData> LoadHiddenToolList(String toolBoxPath, String owner)
        {
            return new List<HiddenToolData>(GetHiddenTools(toolBoxPath, owner));
        }

        /// <summary>Hides the tool in the tool box, or shows it again.</summary>
        public static void UpdateHiddenToolList(String toolBoxPath, String owner, String taskId, int resourceType, int resourceId, bool hide)
        {
            List<HiddenToolData> hiddenTools = GetHiddenTools(toolBoxPath, owner);
            hiddenTools.RemoveAll(tool => tool.Matches(taskId, resourceType, resourceId));
            if (hide)
                hiddenTools.Add(new HiddenToolData(taskId, resourceType, resourceId));
        }

        /// <summary>Hides or shows several tools; the arrays hold one entry a tool.</summary>
        public static void UpdateHiddenToolList(String toolBoxPath, String owner, String[] taskIds, int[] resourceTypes, int[] resourceIds, bool[] hide)
        {
            for (int index = 0; index < taskIds.Length; index++)
                UpdateHiddenToolList(toolBoxPath, owner, taskIds[index], resourceTypes[index], resourceIds[index], hide[index]);
        }

        public static void ClearHiddenToolList(String toolBoxPath, String owner)
        {
            GetHiddenTools(toolBoxPath, owner).Clear();
        }
        #endregion

        /// <summary>Adds the paths of the tool boxes at the root of the tool box tree of the data file.</summary>
        public static void GetRootPathsFromFile(List<String> rootPaths, String fileName)
        {
            XmlDocument document = new XmlDocument();
            document.Load(fileName);
            foreach (XmlElement node in document.SelectNodes("/*/Tree[@name='ToolBoxes']/File/Node"))
                rootPaths.Add("\\" + node.GetAttribute("name"));
        }

        /// <summary>
        /// The help topic of a command: for a tool activated by path its named tool's HelpID, else the HelpID of the
        /// application tool of that command number and task id; null when there is none.
        /// </summary>
        public static String GetHelpTopicForCommandNumber(uint commandNumber, String taskId, String unparsedCommandData)
        {
            if (TemplateExtensionManager.ActivateToolByPathCmdNum == commandNumber)
            {
                ECXDataTreeNode node = TemplateExtensionManager.ToolBoxDataTree.FindNodeByPath((unparsedCommandData ?? "").TrimStart('\\'), null);
                IECInstance instance = null == node ? null : node.GetECInstanceByClassName(BaseUIExtender.BaseClassName);
                return null == instance ? null : NonEmpty(instance.GetPropertyValue("NamedTool.HelpID"));
            }
            Stack<ECXDataTreeNode> nodes = new Stack<ECXDataTreeNode>();
            foreach (ECXDataTree tree in new ECXDataTree[] { TemplateExtensionManager.ToolBoxDataTree, TemplateExtensionManager.TaskDataTree })
                foreach (DgnFileEntry file in tree.Files)
                    file.Nodes.ForEach(nodes.Push);
            while (nodes.Count > 0)
            {
                ECXDataTreeNode node = nodes.Pop();
                node.Nodes.ForEach(nodes.Push);
                IECInstance instance = node.GetECInstanceByClassName(BaseUIExtender.BaseClassName);
                String displayText, toolTaskId, unparsed;
                bool pushButton;
                if (null != instance && commandNumber == TemplateExtensionManager.GetIconData(instance, out displayText, out toolTaskId, out unparsed, out pushButton)
                    && String.Equals(taskId, toolTaskId, StringComparison.OrdinalIgnoreCase))
                    return NonEmpty(instance.GetPropertyValue("ApplicationToolRef.HelpID"));
            }
            return null;
        }

        private static String NonEmpty(IECPropertyValue value)
        {
            return null == value || String.IsNullOrEmpty(value.StringValue) ? null : value.StringValue;
        }

        #region show/hide criteria
        private static readonly Regex s_token = new Regex(@"\s*(?:(&&|\|\||[!()])|(true|false)\b|IsDefined\(\s*""([^""]*)""\s*\))", RegexOptions.IgnoreCase);

        /// <summary>
        /// Evaluates a show/hide criteria: true, false, IsDefined("CONFIGVAR"), combined with !, &amp;&amp;, || and
        /// parentheses. An empty criteria, or one that cannot be read, gives defaultValue.
        /// </summary>
        public static bool IsCriteriaTrue(IECPropertyValue criteria, IntPtr dgnFile, bool defaultValue)
        {
            String text = null == criteria || criteria.IsNull ? null : criteria.StringValue;
            if (String.IsNullOrEmpty(text) || 0 == text.Trim().Length)
                return defaultValue;
            List<Match> tokens = new List<Match>();
            int position = 0;
            for (Match match = s_token.Match(text); match.Success && match.Index == position; match = match.NextMatch())
            {
                tokens.Add(match);
                position += match.Length;
            }
            if (position != text.TrimEnd().Length && position != text.Length)
                return defaultValue;
            int next = 0;
            bool? result = ParseOr(tokens, ref next);
            return null == result || next != tokens.Count ? defaultValue : result.Value;
        }

        private static bool? ParseOr(List<Match> tokens, ref int next)
        {
            bool? left = ParseAnd(tokens, ref next);
            while (null != left && next < tokens.Count && "||" == tokens[next].Groups[1].Value)
            {
                next++;
                bool? right = ParseAnd(tokens, ref next);
                left = null == right ? null : left.Value || right.Value;
            }
            return left;
        }

        private static bool? ParseAnd(List<Match> tokens, ref int next)
        {
            bool? left = ParseUnary(tokens, ref next);
            while (null != left && next < tokens.Count && "&&" == tokens[next].Groups[1].Value)
            {
                next++;
                bool? right = ParseUnary(tokens, ref next);
                left = null == right ? null : left.Value && right.Value;
            }
            return left;
        }

        private static bool? ParseUnary(List<Match> tokens, ref int next)
        {
            if (next >= tokens.Count)
                return null;
            Match token = tokens[next++];
            switch (token.Groups[1].Value)
            {
                case "!":
                    bool? operand = ParseUnary(tokens, ref next);
                    return null == operand ? null : !operand.Value;
                case "(":
                    bool? inner = ParseOr(tokens, ref next);
                    if (next >= tokens.Count || ")" != tokens[next++].Groups[1].Value)
                        return null;
                    return inner;
                case "":
                    if (token.Groups[2].Success)
                        return String.Equals(token.Groups[2].Value, "true", StringComparison.OrdinalIgnoreCase);
                    return null != HostSession.GetConfigurationVariable(token.Groups[3].Value);
            }
            return null;
        }
        #endregion
    }
}
