using System;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;

namespace Bentley.MicroStation.Templates.Support
{
    using ECObjects = Bentley.ECObjects.ECObjects;

    /// <summary>
    /// The UI template extender: the schema of task, tool box and tool nodes. Each node holds one instance of
    /// BaseClassName whose UIType names the struct member that describes it (ToolContainer, NamedTool,
    /// NamedToolRef, ApplicationToolRef, ToolSeparator, TaskRef, MainTaskRef).
    /// </summary>
    public class BaseUIExtender : IUIExtender
    {
        public const String BaseClassName = "BaseUIExtender";
        private readonly IECSchema m_schema;

        public BaseUIExtender()
        {
            m_schema = new ECSchema("UITemplate");
            ECClass iconClass = Struct("Icon", "Name", ECObjects.StringType, "Source", ECObjects.IntegerType);
            ECClass rscIconClass = Struct("RscIcon", "Owner", ECObjects.StringType, "RscType", ECObjects.IntegerType, "RscId", ECObjects.IntegerType);
            ECClass processingClass = Struct("ProcessingData", "Keyin", ECObjects.StringType, "BalloonText", ECObjects.StringType);

            ECClass toolContainer = Struct("ToolContainer", "Icon", iconClass, "ShowIcon", ECObjects.BooleanType, "ShowHideCriteria", ECObjects.StringType,
                "Dimension", ECObjects.IntegerType, "HelpID", ECObjects.StringType, "TaskLayoutMode", ECObjects.IntegerType, "VerboseTask", ECObjects.IntegerType);
            ECClass namedTool = Struct("NamedTool", "Icon", iconClass, "ToolDisplay", ECObjects.StringType, "ToolType", ECObjects.IntegerType, "ShowHideCriteria", ECObjects.StringType,
                "Dimension", ECObjects.IntegerType, "HelpID", ECObjects.StringType, "ProcessingData", processingClass);
            ECClass applicationToolRef = Struct("ApplicationToolRef", "RscIcon", rscIconClass, "ShowHideCriteria", ECObjects.StringType, "Label", ECObjects.StringType,
                "Unparsed", ECObjects.StringType, "PushButton", ECObjects.BooleanType, "HelpID", ECObjects.StringType);

            ECClass baseClass = new ECClass(BaseClassName);
            baseClass.Add(new ECProperty("UIType", ECObjects.StringType));
            baseClass.Add(new ECProperty("ToolContainer", toolContainer));
            baseClass.Add(new ECProperty("NamedTool", namedTool));
            baseClass.Add(new ECProperty("NamedToolRef", Struct("NamedToolRef", "ToolPath", ECObjects.StringType)));
            baseClass.Add(new ECProperty("ApplicationToolRef", applicationToolRef));
            baseClass.Add(new ECProperty("ToolSeparator", Struct("ToolSeparator", "ShowHideCriteria", ECObjects.StringType)));
            baseClass.Add(new ECProperty("TaskRef", Struct("TaskRef", "TaskPath", ECObjects.StringType)));
            baseClass.Add(new ECProperty("MainTaskRef", Struct("MainTaskRef", "TaskPath", ECObjects.StringType)));
            m_schema.AddClass(baseClass);
        }

        /// <summary>A struct class of the members given as name, type pairs.</summary>
        private static ECClass Struct(String name, params object[] members)
        {
            ECClass structClass = new ECClass(name, true);
            for (int index = 0; index + 1 < members.Length; index += 2)
                structClass.Add(new ECProperty((String)members[index], (IECType)members[index + 1]));
            return structClass;
        }

        public String ClassName
        {
            get { return BaseClassName; }
        }

        public IECSchema Schema
        {
            get { return m_schema; }
        }

        public void CreateNewInstanceData(ECXDataTreeNode newTemplateInstance)
        {
            if (null == newTemplateInstance.GetECInstanceByClassName(BaseClassName))
                newTemplateInstance.OriginalECInstanceList.Add(m_schema[BaseClassName].CreateInstance());
        }

        public void SessionStart()
        {
        }

        public void SessionShutdown()
        {
        }

        public void HandleNewDesignFileEvent(AddIn.NewDesignFileEventArgs eventArgs)
        {
        }

        /// <summary>Activates the tool: queued as the activate-by-path command, or run at once.</summary>
        public void ActivateTool(ECXDataTreeNode toolToActivate, bool postQueingCommand)
        {
            String path = ToolBoxManager.GetToolPathString(toolToActivate);
            if (postQueingCommand)
                Bentley.Internal.MicroStation.Session.Instance.EnqueueCmd(TemplateExtensionManager.ActivateToolByPathCmdNum, "USTN", path, true);
            else
                TemplateExtensionManager.Instance.ActivateToolByPath(path);
        }

        /// <summary>Makes the task the main task of the tool boxes.</summary>
        public void ActivateTask(ECXDataTreeNode taskToActivate)
        {
            ToolBoxManager.ReLoadMainTaskToolbox(ToolBoxManager.GetToolPathString(taskToActivate));
        }
    }
}
