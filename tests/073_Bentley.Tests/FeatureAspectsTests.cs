using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Bentley.PowerPlatform;
using Bentley.Windowing;
using Xunit;

namespace PowerPlatform.Tests
{
    public class FeatureAspectsTests
    {
        private unsafe delegate int PlatformCommand (sbyte* taskID, int cmdNumber);

        private static readonly Type s_module1 = typeof (FeatureAspects).Assembly.GetType ("Module1");

        private static object CallModule1 (string name, params object[] args)
        {
            return s_module1.GetMethod (name, BindingFlags.Static | BindingFlags.NonPublic).Invoke (null, args);
        }

        [Fact]
        public void AspectsAreAllowedUnlessSwitchedOff ()
        {
            Assert.True (FeatureAspects.IsAllowed (AspectID.GpsToolbarCommandTrack));
            Environment.SetEnvironmentVariable ("FEATUREASPECTS_OFF", "12, " + (int) AspectID.GpsToolbarCommandTrack);
            try
            {
                Assert.False (FeatureAspects.IsAllowed (AspectID.Geographic_GPS_Track));
                Assert.True (FeatureAspects.IsAllowed (AspectID.GpsToolbarCommandTrail));
            }
            finally
            {
                Environment.SetEnvironmentVariable ("FEATUREASPECTS_OFF", null);
            }
        }

        [Fact]
        public void UiDefaultsAreFixed ()
        {
            Assert.Equal (DockLocation.Floating, FeatureAspects.ProjectNavigation.DesignLinks.DialogDock);
            Assert.Equal (FeatureAspects.DialogDockEnum.Bottom, FeatureAspects.DrawingAids.AccuDraw.DialogDock);
            Assert.False (FeatureAspects.ProjectNavigation.DesignLinks.CheckModelRefReadOnly.Allowed);
            Assert.True (FeatureAspects.ProjectNavigation.DesignLinks.ModifyLinkTrees.Allowed);
            Assert.Equal (FeatureAspects.LoaderProfileEnum.FullFunctionality, FeatureAspects.Product.Application.LoaderProfile);
        }

        [Fact]
        public unsafe void ListedCommandsAreRefusedOthersAllowed ()
        {
            Assert.Equal (22, MdlCommands.InnerList.Count);
            Assert.False (MdlCommands.IsCommandAllowed ("markup", 0x2030300));
            Assert.True (MdlCommands.IsCommandHiddenOrDisallowed ("USTN", 0x77024B00));
            Assert.False (MdlCommands.IsCommandHidden ("USTN", 0x77024B00));
            Assert.True (MdlCommands.IsCommandAllowed ("USTN", 0x77024B01));
            Assert.False (MdlCommands.IsCommandPrivileged ("ANIMATOR", 0x11E0000));

            PlatformCommand isAllowed = (PlatformCommand) Delegate.CreateDelegate (typeof (PlatformCommand),
                s_module1.GetMethod ("platformCommand_isAllowed", BindingFlags.Static | BindingFlags.NonPublic));
            IntPtr task = Marshal.StringToHGlobalAnsi ("RASTMGR");
            try
            {
                Assert.Equal (0, isAllowed ((sbyte*) task, 0x3760200));
                Assert.Equal (1, isAllowed ((sbyte*) task, 0x3760201));
            }
            finally
            {
                Marshal.FreeHGlobal (task);
            }
        }

        [Fact]
        public void ApplicationsAreUnverifiedWhileTheListIsEmpty ()
        {
            Assert.False (ProductApps.IsApplicationVerified (0));
            Assert.Equal (0, CallModule1 ("productApplication_isVerified", 1234));
        }

        [Fact]
        public unsafe void ProductIdentityIsResourceTextCopiedToUnmanagedMemory ()
        {
            IntPtr uni = (IntPtr) Pointer.Unbox (CallModule1 ("GetProductNameUni"));
            IntPtr ansi = (IntPtr) Pointer.Unbox (CallModule1 ("GetTitleBarNameAnsi"));
            try
            {
                Assert.Equal (Resx.ProductNames_ProductName, Marshal.PtrToStringUni (uni));
                Assert.Equal (Resx.ProductNames_TitleBarName, Marshal.PtrToStringAnsi (ansi));
                Assert.NotEqual (uni, (IntPtr) Pointer.Unbox (CallModule1 ("GetProductNameUni")));
            }
            finally
            {
                Marshal.FreeHGlobal (uni);
                Marshal.FreeHGlobal (ansi);
            }
            Assert.Equal ((int) Resx.PowerProductID, CallModule1 ("GetPowerProductID"));
        }
    }
}
