using System;
using System.IO;
using Bentley.EC.Presentation.Navigation;
using Bentley.Internal.MicroStation;
using Bentley.MicroStation.StartPoint;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace StartPoint.Tests
{
    public class StartPointKeyinTests : IDisposable
    {
        private static readonly object s_load = new object();
        private readonly StringWriter m_output = new StringWriter();
        private readonly TextWriter m_console = Console.Out;
        private readonly string m_library = Path.Combine(Path.GetTempPath(), "sp-library-" + Guid.NewGuid().ToString("N"));

        public StartPointKeyinTests()
        {
            lock (s_load)
                if (!HostSession.IsAddInLoaded("StartPoint"))
                    HostSession.LoadAddIn(typeof(Controller).Assembly.Location);
            Directory.CreateDirectory(Path.Combine(m_library, "Drawings"));
            File.WriteAllText(Path.Combine(m_library, "Drawings", "plan.dgn"), "first");
            StartPointUstationHooks.CurrentRepositoryConnection = null;
            MSSession.IntegratedMode = eIntegratedMode.LocalFileSystem;
            Console.SetOut(m_output);
        }

        public void Dispose()
        {
            Console.SetOut(m_console);
            if (MSSession.InIntegratedMode())
                MSSession.ToggleIntegratedMode();
            Directory.Delete(m_library, true);
        }

        [Fact]
        public void LoginOpensTheLibraryButTheLicenceRefusesIntegratedMode()
        {
            Assert.True(HostSession.ProcessKeyin("startpoint login " + m_library));

            Assert.NotNull(StartPointUstationHooks.CurrentRepositoryConnection);
            Assert.True(StartPointUstationHooks.IsConnected());
            Assert.True(StartPointUstationHooks.IsLicenseDisabled);
            Assert.Equal(32768, StartPointUstationHooks.Login(m_library));
            Assert.False(MSSession.InIntegratedMode());

            // A location that is no library opens nothing and says why.
            StartPointUstationHooks.CurrentRepositoryConnection = null;
            HostSession.ProcessKeyin("startpoint login " + Path.Combine(m_library, "missing"));
            Assert.Null(StartPointUstationHooks.CurrentRepositoryConnection);
            Assert.Contains("No document library at", m_output.ToString());
        }

        [Fact]
        public void IntegrationTogglesOnlyWithAConnectionAndRegistersTheDocumentPropertyEnabler()
        {
            HostSession.ProcessKeyin("startpoint integration");
            Assert.False(MSSession.InIntegratedMode());

            StartPointUstationHooks.Login(m_library);
            HostSession.ProcessKeyin("startpoint integration");
            Assert.True(MSSession.InIntegratedMode());
            Assert.NotNull(Bentley.Properties.PropertyManager.Instance.GetObjectPropertyEnabler("SPDocPropertyEnabler"));

            HostSession.ProcessKeyin("startpoint integration");
            Assert.False(MSSession.InIntegratedMode());
            Assert.Null(Bentley.Properties.PropertyManager.Instance.GetObjectPropertyEnabler("SPDocPropertyEnabler"));
        }

        [Fact]
        public void CheckedOutCopyIsPutBackAsANewVersionAndReleased()
        {
            StartPointUstationHooks.Login(m_library);
            string moniker = m_library + "/Drawings/plan.dgn";
            NavNode node = ECOMProvider.GetNodeByMoniker(moniker);
            Assert.True(ECOMProvider.IsFileOutToMe(node, true));

            string local = ECOMProvider.GetLocalFile(node, FileGetMode.CheckOut);
            Assert.Equal("first", File.ReadAllText(local));
            Assert.True(ECOMProvider.IsFileOutToMe(node, false));
            Assert.True(ECOMProvider.IsLocalCopySynchronized(node));

            File.WriteAllText(local, "second");
            Assert.False(ECOMProvider.IsLocalCopySynchronized(node));
            ECOMProvider.UpdateFile(node, FilePutMode.Put, "saved", 1, true);

            Assert.Equal("second", File.ReadAllText(Path.Combine(m_library, "Drawings", "plan.dgn")));
            Assert.Equal("first", File.ReadAllText(Path.Combine(m_library, ".versions", "Drawings_plan.dgn.1")));
            Assert.False(ECOMProvider.IsFileOutToMe(node, false));
            ECOMProvider.PurgeLocalCopies(node, false);
            Assert.False(File.Exists(local));
        }

        [Fact]
        public void TestWorkerModeFailsOnItsAbsentProgram()
        {
            Assert.Throws<System.ComponentModel.Win32Exception>(() => StartPointUstationHooks.TestWorkerMode(""));
        }
    }
}
