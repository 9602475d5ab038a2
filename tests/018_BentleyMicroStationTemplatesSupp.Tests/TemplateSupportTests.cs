using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Bentley.MicroStation.Templates.Support;
using Bentley.Ustn.Element;
using Xunit;

namespace TemplatesSupport.Tests
{
    /// <summary>The trees read the data file shipped with the library, named as host.cfg names it.</summary>
    [CollectionDefinition ("TemplateData", DisableParallelization = true)]
    public class TemplateDataCollection
    {
    }

    [Collection ("TemplateData")]
    public class TemplateSupportTests
    {
        public TemplateSupportTests ()
        {
            HostSession.DefineConfigurationVariable (TemplateExtensionManager.DataFileConfigVar, "TemplateData.xml");
            TemplateExtensionManager.ReloadTrees ();
        }

        [Fact]
        public void TaskTreesHoldTheShippedNodes ()
        {
            ECXDataTreeNode tool = TemplateExtensionManager.TaskDataTree.FindNodeByPath ("drawing\\Place Mark", null);
            Assert.Equal ("Drawing\\Place Mark", tool.FullPath);
            Assert.Equal ("Drawing", tool.Parent.Name);
            Assert.Equal ("NamedTool", tool.GetECInstanceByClassName (BaseUIExtender.BaseClassName)["UIType"].StringValue);
            Assert.Equal ("Drawing", Assert.Single (TemplateExtensionManager.Instance.MergedTaskTreeNodeCollection).Name);
            Assert.Null (TemplateExtensionManager.ToolBoxDataTree.FindNodeByPath ("Drawing Tools\\Nothing", null));
            Assert.Equal (3, TemplateExtensionManager.ToolBoxDataTree.FindNodeByPath ("Drawing Tools", null).Nodes.Count);
        }

        [Fact]
        public void ActivatingAToolReferenceRunsTheToolsKeyinBetweenTheEvents ()
        {
            List<string> events = new List<string> ();
            ToolActivatedEventHandler handler = (path, type) => events.Add (type + " " + path);
            TemplateExtensionManager.Instance.OnActivateTool += handler;
            StringWriter output = new StringWriter ();
            TextWriter saved = Console.Out;
            Console.SetOut (output);
            try
            {
                Session.Instance.EnqueueCmd (TemplateExtensionManager.ActivateToolByPathCmdNum, "USTN", "\\Drawing Tools\\Mark Again", true);
                Assert.False (TemplateExtensionManager.Instance.ActivateToolByPath ("\\Drawing Tools\\Missing"));
            }
            finally
            {
                Console.SetOut (saved);
                TemplateExtensionManager.Instance.OnActivateTool -= handler;
            }
            Assert.Equal (new[] { "ToolActivationType_StartCommandProcessing \\Drawing Tools\\Place Mark", "ToolActivationType_EndCommandProcessing \\Drawing Tools\\Place Mark" }, events);
            Assert.Contains ("geocoordinate placemark", output.ToString ());
            Assert.Contains ("No tool at \\Drawing Tools\\Missing", output.ToString ());
        }

        [Fact]
        public void ToolBoxStateFollowsReferencesHiddenToolsAndHelp ()
        {
            ECXDataTreeNode reference = TemplateExtensionManager.TaskDataTree.FindNodeByPath ("Drawing\\Tools", null);
            ECXDataTreeNode mainTask = ToolBoxManager.GetEffectiveTaskContainerNode (reference, null);
            Assert.Equal ("\\Drawing Tools", ToolBoxManager.GetToolPathString (mainTask));
            Assert.Equal ("\\Drawing Tools", ToolBoxManager.GetPathForMainFromTaskPath (null, null));

            ToolBoxManager.UpdateHiddenToolList ("\\Drawing", "MGDSHOOK", new[] { "GEOCOORDINATE", "GEOCOORDINATE" }, new[] { 1, 1 }, new[] { 101, 102 }, new[] { true, true });
            ToolBoxManager.UpdateHiddenToolList ("\\Drawing", "MGDSHOOK", "geocoordinate", 1, 102, false);
            Assert.Equal (101, Assert.Single (ToolBoxManager.LoadHiddenToolList ("\\Drawing", "MGDSHOOK")).ResourceId);
            ToolBoxManager.ClearHiddenToolList ("\\Drawing", "MGDSHOOK");
            Assert.Empty (ToolBoxManager.LoadHiddenToolList ("\\Drawing", "MGDSHOOK"));

            Assert.Equal ("PlaceMark", ToolBoxManager.GetHelpTopicForCommandNumber ((uint)TemplateExtensionManager.ActivateToolByPathCmdNum, "USTN", "\\Drawing Tools\\Place Mark"));
            Assert.Equal ("CoordinateSettings", ToolBoxManager.GetHelpTopicForCommandNumber (101, "GEOCOORDINATE", null));

            List<string> roots = new List<string> ();
            ToolBoxManager.GetRootPathsFromFile (roots, Path.Combine (Path.GetDirectoryName (typeof (ToolBoxManager).Assembly.Location), "TemplateData.xml"));
            Assert.Equal (new[] { "\\Drawing Tools" }, roots);
        }

        [Theory]
        [InlineData (null, true)]
        [InlineData ("!false && (true || false)", true)]
        [InlineData ("IsDefined(\"MS_TEMPLATEDATA\") && !IsDefined(\"NO_SUCH_VARIABLE\")", true)]
        [InlineData ("true && false", false)]
        [InlineData ("true &&", true)]
        [InlineData ("Unknown.Thing", true)]
        public void ShowHideCriteriaAreEvaluated (string criteria, bool expected)
        {
            IECInstance instance = TemplateExtensionManager.UIExtender.Schema[BaseUIExtender.BaseClassName].CreateInstance ();
            instance["NamedTool.ShowHideCriteria"].StringValue = criteria;
            Assert.Equal (expected, ToolBoxManager.IsCriteriaTrue (instance["NamedTool.ShowHideCriteria"], IntPtr.Zero, true));
        }

        [Fact]
        public unsafe void ElementTemplatesActivateAndApplyTheirSettings ()
        {
            ECXDataTreeNode boundary = TemplateExtensionManager.ElementTemplateDataTree.CurrentFile.Nodes["Survey"].Nodes["Boundary"];
            Assert.NotNull (TemplateExtensionManager.ElementParamsExtender.Schema[BaseElementParamsExtender.ElementParamsClassName]["Levels"]);

            ModelReference model = ModelReference.Active;
            Level level = model.AddLevel ("Boundary Level", (LevelID)200);
            model.ActiveLevel = level.Number;
            model.ActiveLineStyle = LineStyleID.Solid;
            Element element = new Element (model, Element.ElementType.LINE);
            TemplateExtensionManager.ElementParamsExtender.ActivateElementParams (boundary);
            Assert.Equal (LevelID.Default, model.ActiveLevel);
            Assert.Equal (3, model.ActiveColor.Index);
            Assert.Equal (2, model.ActiveWeight);
            Assert.Equal (LineStyleID.StyleByLevel, model.ActiveLineStyle);

            EditElemHandle handle = new EditElemHandle { ElementId = element.ElementId };
            Assert.True (TemplateExtensionManager.ElementParamsExtender.ApplyElementParamsToHandle (&handle, boundary));
            Assert.Equal (LevelID.Default, element.LevelID);
            Assert.Equal (2, element.Weight);
            Assert.Equal (LineStyleID.StyleByLevel, element.LineStyle);
        }

        [Fact]
        public void LocalizedStringsComeFromTheResources ()
        {
            Assert.Equal ("Pattern Component", TemplateExtensionManager.GetLocalizedString ("PatternComponent"));
            Assert.Equal ("NoSuchKey", TemplateExtensionManager.GetLocalizedString ("NoSuchKey"));
        }

        [Fact]
        public void PaneShowsTemplateArraysThroughTheSchemasConverters ()
        {
            IECInstance boundary = TemplateExtensionManager.ElementTemplateDataTree.FindNodeByPath ("Survey\\Boundary", null).GetECInstanceByClassName (BaseElementParamsExtender.ElementParamsClassName);
            Assert.Equal ("Construction", Display (boundary["ElementClasses"]));
            Assert.Equal ("ByLevel", Display (boundary["LineStyles"]));
            Assert.Equal ("", Display (boundary["CellNames"]));

            ECPropertyValue entry = ((ECPropertyValue)boundary["ElementClasses"])[0];
            CriteriaStructTypeConverter converter = new ElementClassStructTypeConverter ();
            Assert.Same (entry, converter.ConvertFromString (entry, null, 0, CultureInfo.InvariantCulture, "Primary Rule"));
            Assert.Equal (4, entry.GetPropertyValue ("Value").IntValue);
            Assert.Null (converter.ConvertFromString (entry, null, 0, CultureInfo.InvariantCulture, "Nothing"));
            Assert.Null (new PatternDeltaStructTypeConverter ().ConvertFromString (entry, null, 0, CultureInfo.InvariantCulture, "1.5"));
            Assert.Null (new NonZeroPointTypeConverter ().ConvertFromString (null, null, 0, CultureInfo.InvariantCulture, "1 0 1"));
        }

        private static string Display (IECPropertyValue array)
        {
            return ((ECCustomFormatTypeConverter)Activator.CreateInstance ((Type)((IECInstance)array.Property.Attributes["ExtendedType"])["TypeConverter"].NativeValue))
                .ConvertToString (array, null, 0, CultureInfo.InvariantCulture, null);
        }

        private class PickingEditorService : IServiceProvider, IWindowsFormsEditorService
        {
            private readonly int m_pick;

            public PickingEditorService (int pick)
            {
                m_pick = pick;
            }

            public object GetService (Type serviceType)
            {
                return serviceType == typeof (IWindowsFormsEditorService) ? this : null;
            }

            public void DropDownControl (Control control)
            {
                ((ListBox)control).SelectedIndex = m_pick;
            }

            public void CloseDropDown ()
            {
            }

            public DialogResult ShowDialog (Form dialog)
            {
                return DialogResult.Cancel;
            }
        }

        [Fact]
        public void StructEditorWritesThePickedValueIntoTheEntry ()
        {
            IECInstance mark = TemplateExtensionManager.ElementTemplateDataTree.FindNodeByPath ("Survey\\Mark", null).GetECInstanceByClassName (BaseElementParamsExtender.ElementParamsClassName);
            ECPropertyValue classes = (ECPropertyValue)mark["ElementClasses"];
            ECPropertyValue entry = classes.AddArrayElement ();
            new ElementClassStructEditor ().EditValue (null, new PickingEditorService (2), entry, entry, new ECEnumerablePropertyDescriptor ("ElementClasses", entry));
            Assert.Equal (2, entry.GetPropertyValue ("Value").IntValue);

            ECPropertyValue cell = ((ECPropertyValue)mark["CellNames"])[0];
            new CellNameStructEditor ().EditValue (null, new PickingEditorService (0), cell, cell, new ECEnumerablePropertyDescriptor ("CellNames", cell));
            Assert.Equal ("SURVEYMARK", cell.GetPropertyValue ("Value").StringValue);
        }
    }
}
