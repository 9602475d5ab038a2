using System.Runtime.InteropServices;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Bentley.Internal.MicroStation.Native;
using Bentley.Properties;
using Bentley.Ustn.Element;
using Xunit;

namespace HandlerProperties.Tests
{
    public unsafe class HandlerPropertiesTests
    {
        // The element's values as the handler keeps them (lengths and areas in units of resolution).
        static StdString s_name = StdString.Create ("Pipe 7");
        static double s_length = 2500.0;
        static double s_area = 3.0e6;
        static int s_color = 5;
        static int s_visible = 1;

        static int GetName (ElemHandle* eh, void* v) { *(StdString*)v = s_name; return 0; }
        static int SetName (ElemHandle* eh, void* v) { s_name = StdString.Create (new string (StdString.CStr ((StdString*)v))); return 0; }
        static int GetLength (ElemHandle* eh, void* v) { *(double*)v = s_length; return 0; }
        static int SetLength (ElemHandle* eh, void* v) { s_length = *(double*)v; return 0; }
        static int GetArea (ElemHandle* eh, void* v) { *(double*)v = s_area; return 0; }
        static int SetArea (ElemHandle* eh, void* v) { s_area = *(double*)v; return 0; }
        static int GetColor (ElemHandle* eh, void* v) { *(int*)v = s_color; return 0; }
        static int GetVisible (ElemHandle* eh, void* v) { *(int*)v = s_visible; return 0; }

        class PipeHandler : IEcPropertyHandler
        {
            readonly EcPropertyDescriptor* m_pds;

            public PipeHandler ()
            {
                m_pds = (EcPropertyDescriptor*)Marshal.AllocHGlobal (5 * sizeof (EcPropertyDescriptor));
                Describe (0, "Name", 1, 0, (delegate*<ElemHandle*, void*, int>)&GetName, (delegate*<ElemHandle*, void*, int>)&SetName);
                Describe (1, "Length", 5, 1, &GetLength, &SetLength);
                Describe (2, "Area", 5, 3, &GetArea, &SetArea);
                Describe (3, "Color", 3, 1, &GetColor, null);
                Describe (4, "Visible", 6, 0, &GetVisible, null);
            }

            void Describe (int i, string name, int type, int subType, delegate*<ElemHandle*, void*, int> get, delegate*<ElemHandle*, void*, int> set)
            {
                EcPropertyDescriptor* pd = &m_pds[i];
                *pd = new EcPropertyDescriptor ();
                pd->name = StdString.Create (name);
                pd->type = type;
                pd->subType = subType;
                pd->getValue = get;
                pd->setValue = set;
            }

            public override string HandlerName { get { return "PipeHandler"; } }

            public override EcPropertyDescriptor* GetEcProperties (ElemHandle* eh, out int count)
            {
                count = 5;
                return m_pds;
            }
        }

        [Fact]
        public void LoadedEnablerShowsHandlerPropertiesAndSetsEditsBack ()
        {
            // The host creates the part's [InstanceOnLoad] enabler, which registers with the property manager.
            HostSession.LoadAddIn (typeof (global::ElementHandlerPropertiesEnabler).Assembly.Location);
            ModelReference model = new ModelReference ("Pipes");
            Element pipe = new Element (model, Element.ElementType.LINE);
            IEcPropertyHandler.SetHandler (pipe.ElementId, new PipeHandler ());

            ECInstanceList list = PropertyManager.Instance.GetElementProperties (pipe, (ECPropertyPane.PropertyCategory)(-1), false);
            IECInstance props = Assert.Single (list);
            Assert.Equal ("PipeHandler", props.ClassDefinition.Name);
            Assert.Equal ("Pipe 7", props["Name"].StringValue);
            Assert.Equal (2.5, props["Length"].DoubleValue);
            Assert.Equal (3.0, props["Area"].DoubleValue);
            Assert.Equal (5, ((ElementColor)props["Color"].NativeValue).Index);
            Assert.Equal (true, props["Visible"].NativeValue);

            props["Name"].StringValue = "Pipe 8";
            props["Length"].DoubleValue = 4.0;
            props["Area"].DoubleValue = 2.0;
            Assert.Equal ("Pipe 8", props["Name"].StringValue);
            Assert.Equal (4000.0, s_length);
            Assert.Equal (2.0e6, s_area);
        }

        [Fact]
        public void ElementWithoutDescribedPropertiesGetsNoInstance ()
        {
            global::ElementHandlerPropertiesEnabler enabler = new global::ElementHandlerPropertiesEnabler ();
            PropertyManager.Instance.RemoveElementPropertyEnabler (enabler);
            Element plain = new Element (new ModelReference ("Plain"), Element.ElementType.SHAPE);
            ECInstanceList list = new ECInstanceList ();
            Assert.Equal (PropertyStatus.Error, enabler.GetProperties (list, plain, (ECPropertyPane.PropertyCategory)(-1)));
            Assert.Empty (list);
            Assert.Null (enabler.EvaluateProperty ("PipeHandler", "Name", plain));
        }
    }
}
