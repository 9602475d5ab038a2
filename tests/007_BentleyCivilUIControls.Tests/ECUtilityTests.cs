using System;
using System.ComponentModel;
using System.Drawing.Design;
using Bentley.Civil.UI.Controls;
using Bentley.ECObjects;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.UI;
using Xunit;

namespace CivilControls.Tests
{
    public class ECUtilityTests
    {
        class WidthEditor : UITypeEditor
        {
        }

        static ECProperty Attributed (string name, IECType type, params string[] attributeClasses)
        {
            ECProperty property = new ECProperty (name, type);
            foreach (string attributeClass in attributeClasses)
                property.SetCustomAttribute (new ECClass (attributeClass).CreateInstance ());
            return property;
        }

        [Fact]
        public void ConverterFactoryPrefersStandardValuesThenBooleanDisplayThenThePane ()
        {
            Assert.Equal (typeof (ECStandardValuesTypeConverter), ECTypeConverterFactory.GetTypeConverter (Attributed ("Kind", ECObjects.IntegerType, "StandardValues", "BooleanDisplay")));
            Assert.Equal (typeof (ECBooleanDisplayTypeConverter), ECTypeConverterFactory.GetTypeConverter (Attributed ("Flag", ECObjects.BooleanType, "BooleanDisplay")));
            Assert.Null (ECTypeConverterFactory.GetTypeConverter (Attributed ("At", new ECPrimitiveType ("point3d", typeof (Bentley.Geometry.DPoint3d)), "BooleanDisplay")));

            ECProperty angle = new ECProperty ("Angle", ECObjects.DoubleType);
            IECInstance extendedType = ECPropertyPane.CreateExtendedType ("Angle");
            ECPropertyPane.SetExtendedTypeTypeConverter (extendedType, typeof (DoubleConverter));
            ECPropertyPane.SetExtendedType (angle, extendedType);
            Assert.IsType<DoubleConverter> (ECTypeConverterFactory.GetTypeConverterInstance (angle));
            Assert.Null (ECTypeConverterFactory.GetTypeConverterInstance (new ECProperty ("Plain", ECObjects.StringType)));
        }

        [Fact]
        public void EditorsComeFromTheRegisteredExtendType ()
        {
            ECClass extendType = new ECClass ("ExtendType");
            extendType.Add (new ECProperty ("Name", ECObjects.StringType));
            IECInstance widthType = extendType.CreateInstance ();
            widthType["Name"].StringValue = "UtilityTestWidth";
            ECHelper.SetExtendedTypeWinFormUIEditor (widthType, typeof (WidthEditor));
            Assert.Throws<ArgumentException> (() => ECHelper.SetExtendedTypeWinFormUIEditor (widthType, typeof (WidthEditor)));

            ECProperty width = new ECProperty ("Width", ECObjects.DoubleType);
            width.SetCustomAttribute (widthType);
            Assert.Equal (typeof (WidthEditor), ECTypeConverterFactory.GetTypeEditor (width));
            Assert.Null (ECTypeConverterFactory.GetTypeEditor (new ECProperty ("Other", ECObjects.DoubleType)));

            // A hidden property's editor gets its descriptor from the descriptor factory, with the editor and the label.
            ECPropertyPane.HideProperty (width);
            width.DisplayLabel = "Lane width";
            ECClass lane = new ECClass ("Lane");
            lane.Add (width);
            Bentley.Civil.UI.Controls.ECTypeEditorControl editor = new Bentley.Civil.UI.Controls.ECTypeEditorControl (lane.CreateInstance ()["Width"]);
            PropertyDescriptor descriptor = editor.PropertyDescriptor;
            Assert.IsType<ECBasePropertyDescriptor> (descriptor);
            Assert.Equal ("Lane width", descriptor.DisplayName);
            Assert.Equal (typeof (double), descriptor.PropertyType);
            Assert.IsType<WidthEditor> (descriptor.GetEditor (typeof (UITypeEditor)));
        }

        [Fact]
        public void HelperMarksLocksToolsHiddenAndPriority ()
        {
            IECInstance segment = ECEditorTests.Segment (1, 1);
            IECProperty width = segment.ClassDefinition["Width"];
            Assert.True (ECHelper.IsLockProperty (segment.ClassDefinition["WidthLock"]));
            Assert.False (ECHelper.IsLockProperty (width));
            Assert.Same (segment["WidthLock"].Instance, ECHelper.GetLockPropertyValue (segment["Width"]).Instance);
            Assert.Equal ("WidthLock", ECHelper.GetLockPropertyValue (segment["Width"]).AccessString);
            Assert.Null (ECHelper.GetLockPropertyValue (segment["Superelevated"]));
            Assert.Throws<ArgumentNullException> (() => ECHelper.HideProperty (null));

            ECHelper.ToolProperty (width);
            Assert.Equal ("CivilToolProperty", Assert.Single (width.GetCustomAttributeList (), a => a.ClassDefinition.Name.StartsWith ("CivilTool")).ClassDefinition.Name);
        }

        [Fact]
        public void CivilFilterValuesMapToTheFrameworksAndBack ()
        {
            foreach (CivilPresentationFilterReturnValue value in Enum.GetValues (typeof (CivilPresentationFilterReturnValue)))
                Assert.Equal (value, CivilECPresentationFilterHelper.CivilFromPresentationFilterReturnValue (CivilECPresentationFilterHelper.PresentationFilterReturnValueFromCivil (value)));
            Assert.Equal (PresentationFilterReturnValue.UnDefined, CivilECPresentationFilterHelper.PresentationFilterReturnValueFromCivil ((CivilPresentationFilterReturnValue)7));
        }
    }
}
