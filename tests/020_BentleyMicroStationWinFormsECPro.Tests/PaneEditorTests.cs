using System;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Bentley.ECObjects;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.UI;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Bentley.MicroStation.WinForms.ECPropertyPane;
using Bentley.UI.Controls.WinForms;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class PaneEditorTests
{
    /// <summary>The pane's drop-down service: shows the control, lets the user's pick run on it, then returns once closed.</summary>
    private class DropDownService : IWindowsFormsEditorService, IServiceProvider
    {
        private readonly Action<Control> m_pick;
        public bool Closed;

        public DropDownService (Action<Control> pick)
        {
            m_pick = pick;
        }

        public object GetService (Type serviceType)
        {
            return serviceType == typeof (IWindowsFormsEditorService) ? this : null;
        }

        public void DropDownControl (Control control)
        {
            m_pick (control);
        }

        public void CloseDropDown ()
        {
            Closed = true;
        }

        public DialogResult ShowDialog (Form dialog)
        {
            return DialogResult.Cancel;
        }
    }

    private static void PressEnter (Control control)
    {
        control.GetType ().GetMethod ("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke (control, new object[] { new KeyEventArgs (Keys.Enter) });
    }

    private static IECPropertyValue Value (IECType type, object value, object referenceObject)
    {
        ECClass ecClass = new ECClass ("Element");
        ecClass.Add (new ECProperty ("Value", type));
        IECInstance instance = ecClass.CreateInstance ();
        instance.ReferenceObject = referenceObject;
        instance["Value"].NativeValue = value;
        return instance["Value"];
    }

    private static object PickFromPanel (ECPropertyUITypeEditor editor, IECPropertyValue value, int picked)
    {
        DropDownService service = new DropDownService (panel =>
        {
            panel.GetType ().GetProperty ("SelectedValue").SetValue (panel, picked);
            PressEnter (panel);
        });
        object result = editor.EditValue (null, service, value.NativeValue, value, new ECEnumerablePropertyDescriptor ("Value", value));
        Assert.True (service.Closed);
        return result;
    }

    [Fact]
    public void ValuePickedInTheDropDownPanelIsWrittenBack ()
    {
        Assert.Equal (4, PickFromPanel (new WeightEditor (), Value (ECObjects.IntegerType, 1, null), 4));
        Assert.Equal (35.0, PickFromPanel (new TransparencyEditor (), Value (ECObjects.DoubleType, 80.0, null), 35));
        Assert.Equal (-20, PickFromPanel (new DisplayPriorityEditor (), Value (ECObjects.IntegerType, 9000000, null), -20));
    }

    [Fact]
    public void LevelPickedByNameInTheElementsModelGivesItsNumber ()
    {
        ModelReference model = new ModelReference ("Levels");
        model.AddLevel ("Walls", (LevelID)7);
        IECPropertyValue value = Value (ECObjects.IntegerType, (int)LevelID.Default, new Element (model, Element.ElementType.LINE));
        DropDownService service = new DropDownService (control =>
        {
            EnterKeyImageListBox list = (EnterKeyImageListBox)control;
            foreach (object item in list.Items)
                if (item is ImageListBoxItem && "Walls" == item.ToString ())
                    list.SelectedItem = item;
            PressEnter (list);
        });

        Assert.Equal (7, new LevelEditor ().EditValue (null, service, value.NativeValue, value, null));
        Assert.True (service.Closed);
    }

    [Fact]
    public void ColorPickedInTheColorControlIsWrittenBackUnlessCancelled ()
    {
        ElementColor byLevel = new ElementColor (ColorSource.Level);
        ECClass ecClass = new ECClass ("Element");
        ecClass.Add (new ECProperty ("Color", new ECPrimitiveType ("ElementColor", typeof (ElementColor))));
        IECInstance instance = ecClass.CreateInstance ();
        instance.ReferenceObject = new Element (new ModelReference ("Colors"), Element.ElementType.LINE);
        IECPropertyValue value = instance["Color"];
        value.NativeValue = byLevel;
        ECEnumerablePropertyDescriptor descriptor = new ECEnumerablePropertyDescriptor ("Color", value);
        Keys key = Keys.Enter;
        DropDownService service = new DropDownService (control =>
        {
            ((ListBox)control.Controls[0]).SelectedItem = "5";
            control.GetType ().GetMethod ("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke (control, new object[] { new KeyEventArgs (key) });
        });

        ElementColor picked = (ElementColor)new ColorEditor ().EditValue (null, service, byLevel, value, descriptor);
        Assert.Equal (5, picked.Index);
        Assert.Equal (ColorSource.Element, picked.Source);
        Assert.Equal (ColorSource.Level, byLevel.Source);
        key = Keys.Escape;
        Assert.Same (byLevel, new ColorEditor ().EditValue (null, service, byLevel, value, descriptor));
    }

    private class NamesListEditor : BasePropertyValuesListEditor
    {
        public NamesListEditor () : base (null) { }

        protected override void LoadPropertyList (System.ComponentModel.ITypeDescriptorContext context, object value, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor, IServiceProvider provider, ListBox pListBox)
        {
            pListBox.Items.Add ("Walls");
            pListBox.Items.Add ("Doors");
        }
    }

    private class MissingMemberRangeEditor : BaseRangePropertyValueEditor
    {
        public MissingMemberRangeEditor () : base ("Missing", 0, 255, 1, 10) { }
    }

    [Fact]
    public void DropDownsClosedWithoutAPickKeepTheValue ()
    {
        DropDownService service = new DropDownService (control => { });
        IECPropertyValue name = Value (ECObjects.StringType, "Roofs", null);
        Assert.Equal ("Roofs", new NamesListEditor ().EditValue (null, service, name.NativeValue, name, new ECEnumerablePropertyDescriptor ("Value", name)));
        Assert.Equal ("Roofs", name.StringValue);
        IECPropertyValue number = Value (ECObjects.IntegerType, 300, null);
        Assert.Equal (255, new MissingMemberRangeEditor ().EditValue (null, service, number.NativeValue, number, new ECEnumerablePropertyDescriptor ("Value", number)));
    }
}
