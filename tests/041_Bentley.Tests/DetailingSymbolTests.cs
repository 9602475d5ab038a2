using System.Runtime.InteropServices;
using Bentley.DesignLinks;
using Bentley.ECObjects.Instance;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Bentley.MicroStation.Templates.Support;
using Xunit;

namespace DetailingSymbol.Tests
{
    public unsafe class DetailingSymbolTests
    {
        [DllImport ("libustation.so")]
        private static extern int standin_queuedCommand (int index, int* sync);

        [Fact]
        public void StandardStyleTakesTheActiveSettingsOnce ()
        {
            ModelReference model = ModelReference.Active;
            model.ActiveLevel = model.AddLevel ("Annotation", (LevelID)7).Number;
            model.ActiveWeight = 3;
            model.ActiveColor = new ElementColor (5);
            model.ActiveLineStyle = (LineStyleID)2;

            Module1.symbol_createStyleCommand ();

            ECXDataTreeNode node = DetailingStyleCreator.StyleTree.CurrentFile.Nodes["Standard"];
            IECInstance style = node.GetECInstanceByClassName ("DetailingSymbolStyle");
            Assert.Equal ("Annotation", style["SectionMarker.Level"].StringValue);
            Assert.Equal ("", style["SectionMarker.TailWing.Cell"].StringValue);
            Assert.Equal (3, style["ElevationMarker.MainWing.Weight"].IntValue);
            Assert.Equal (5, ((ElementColor)style["DetailMarker.DetailArea.Color"].NativeValue).Index);
            Assert.Null (style["DetailMarker.DetailArea.Cell"]);
            Assert.Equal ("2", style["DrawingViewMarker.Title.Style"].StringValue);
            Assert.Equal ("", style["DrawingViewMarker.Title.Cell"].StringValue);
            Assert.Equal ("TitleText", style["TitleText.Title.Cell"].StringValue);

            // A second run keeps the file's existing style.
            model.ActiveWeight = 9;
            Module1.symbol_createStyleCommand ();
            Assert.Same (node, DetailingStyleCreator.StyleTree.CurrentFile.Nodes["Standard"]);
            Assert.Equal (3, style["PlanMarker.Leader.Weight"].IntValue);
        }

        [Fact]
        public void TogglesQueueTheirCommands ()
        {
            int first = 0, sync;
            while (0 != standin_queuedCommand (first, &sync))
                first++;
            Module1.SetToggleState (2, true);
            Module1.SetToggleState (2, false);
            Module1.SetToggleState (3, true);
            Module1.SetToggleState (3, false);
            Module1.SetToggleState (4, true);

            int[] expected = { 67174656, 67174912, 67502336, 67502592 };
            for (int i = 0; i < expected.Length; i++)
            {
                Assert.Equal (expected[i], standin_queuedCommand (first + i, &sync));
                Assert.Equal (i < 2 ? 1 : 0, sync);
            }
            Assert.Equal (0, standin_queuedCommand (first + expected.Length, &sync));
        }

        [Fact]
        public void ViewProxyHandlerTakesOnlyItsIds ()
        {
            Module1.detailingSymbol_registerUserDataHandlers ();

            IUserDataHandler handler = UserDataHandlerRegistry.FindHandler (22272, 14);
            Assert.NotNull (handler);
            Assert.Null (UserDataHandlerRegistry.FindHandler (22272, 15));
            Assert.Null (UserDataHandlerRegistry.FindHandler (22273, 14));

            IECInstance tag = handler.CreateUserData (22272, 14).ToECInstance ();
            Assert.Equal ("ViewProxyTag", tag.ClassDefinition.Name);
            Assert.Equal ("BentleyViewProxyData.01.00", tag.ClassDefinition.Schema.FullName);
            Assert.Equal ("bvpd", ((Bentley.ECObjects.Schema.ECSchema)handler.GetECSchema ()).NamespacePrefix);
        }

        [Fact]
        public void KeyinOfATaskNotLoadedHasNoCommandNumber ()
        {
            uint commandNumber = 0;
            sbyte* keyin = (sbyte*)Marshal.StringToHGlobalAnsi ("detailingsymbol create");
            sbyte* taskId = (sbyte*)Marshal.StringToHGlobalAnsi ("DETAILINGSYMBOL");
            try
            {
                Assert.Equal (32768, Module1.GetCommandNumberFromKeyin (&commandNumber, keyin, taskId));
            }
            finally
            {
                Marshal.FreeHGlobal ((System.IntPtr)keyin);
                Marshal.FreeHGlobal ((System.IntPtr)taskId);
            }
        }
    }
}
