using System.Runtime.InteropServices;
using Bentley.Internal.MicroStation;
using Bentley.ViewAttributesDialog.Core;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace Bentley.ViewAttributesDialog.Tests
{
    /// <summary>The add-in's keyins, sent through the host stand-in as a user types them.</summary>
    public class ViewAttributesDialogKeyinTests
    {
        [DllImport ("libustation.so")]
        private static extern unsafe int mdlView_getFlags (byte* flags, int viewIndex);

        [DllImport ("libustation.so")]
        private static extern int mdlView_getClipVolumeAttribute (int viewIndex, int direction, int attribute);

        public ViewAttributesDialogKeyinTests ()
        {
            if (!HostSession.IsAddInLoaded ("VAD"))
                HostSession.LoadAddIn (typeof (ViewAttributesDialogAddIn).Assembly.Location);
        }

        private static unsafe uint FlagBits (int viewIndex)
        {
            byte* flags = stackalloc byte[64];
            Assert.Equal (0, mdlView_getFlags (flags, viewIndex));
            return *(uint*) flags;
        }

        [Fact]
        public void SetAttributeSetsTheNamedFlagOfTheView ()
        {
            Assert.True (HostSession.ProcessKeyin ("VAD SETATTRIBUTE 2 fill true"));
            Assert.NotEqual (0u, FlagBits (2) & (1u << 13));
            Assert.True (HostSession.ProcessKeyin ("VAD SETATTRIBUTE 2 FILL false"));
            Assert.Equal (0u, FlagBits (2) & (1u << 13));
        }

        [Fact]
        public void SetAttributeIgnoresMalformedInput ()
        {
            uint before = FlagBits (3);
            foreach (string args in new[] { "3 LEVELS true", "3 Grid maybe", "3 Grid", "9 Grid true", "x Grid true" })
                HostSession.ProcessKeyin ("VAD SETATTRIBUTE " + args);
            Assert.Equal (before, FlagBits (3));
        }

        [Fact]
        public void SetClipVolumeAttributeSetsTheSectionAttribute ()
        {
            Assert.True (HostSession.ProcessKeyin ("VAD SETCLIPVOLUMEATTRIBUTE 1 Forward Display On"));
            Assert.Equal (1, mdlView_getClipVolumeAttribute (1, 0, 0));
            Assert.True (HostSession.ProcessKeyin ("VAD SETCLIPVOLUMEATTRIBUTE INFER cut snap Disabled"));
            Assert.Equal (0, mdlView_getClipVolumeAttribute (0, 2, 1));
            Assert.True (HostSession.ProcessKeyin ("VAD SETCLIPVOLUMEATTRIBUTE 1 Forward Display Off"));
            Assert.Equal (0, mdlView_getClipVolumeAttribute (1, 0, 0));
        }

        [Fact]
        public void InferInLowerCaseActsOnTheSelectedView ()
        {
            Assert.True (HostSession.ProcessKeyin ("VAD SETCLIPVOLUMEATTRIBUTE infer Cut Snap Enabled"));
            Assert.Equal (1, mdlView_getClipVolumeAttribute (0, 2, 1));
            HostSession.ProcessKeyin ("VAD SETCLIPVOLUMEATTRIBUTE INFER Cut Snap Disabled");
            Assert.True (HostSession.ProcessKeyin ("VAD SETATTRIBUTE Infer fill true"));
            Assert.NotEqual (0u, FlagBits (0) & (1u << 13));
            HostSession.ProcessKeyin ("VAD SETATTRIBUTE INFER fill false");
        }

        [Fact]
        public unsafe void ToggleDialogOpensClosesAndMovesToAnotherView ()
        {
            ViewAttributesDialogAddIn addIn = ViewAttributesDialogAddIn.Instance;
            Assert.True (HostSession.ProcessKeyin ("VAD TOGGLEDIALOG 2"));
            Assert.True (addIn.IsDialogOpen ());
            Assert.Equal (2, addIn.Dialog.GetEditingContext ()->ViewIndex);
            HostSession.ProcessKeyin ("VAD TOGGLEDIALOG 3");
            Assert.Equal (3, addIn.Dialog.GetEditingContext ()->ViewIndex);
            HostSession.ProcessKeyin ("VAD TOGGLEDIALOG 3");
            Assert.False (addIn.IsDialogOpen ());
            HostSession.ProcessKeyin ("VAD TOGGLEDIALOG nonsense");
            Assert.Equal (0, addIn.Dialog.GetEditingContext ()->ViewIndex);
            HostSession.ProcessKeyin ("VAD CLOSE");
            Assert.False (addIn.IsDialogOpen ());
        }
    }
}
