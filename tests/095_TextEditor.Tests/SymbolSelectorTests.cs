using System;
using System.IO;
using System.Linq;
using Bentley.Internal.MicroStation;
using Bentley.Remoting;
using TextEditor;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace TextEditor.Tests
{
    public class SymbolSelectorTests
    {
        private static readonly IRemoteable s_addIn;

        static SymbolSelectorTests ()
        {
            HostSession.DefineConfigurationVariable ("MS_ARCHIVE", Path.GetDirectoryName (typeof (SymbolSelector).Assembly.Location) + "/");
            s_addIn = (IRemoteable)HostSession.LoadAddIn (typeof (SymbolSelector).Assembly.Location);
        }

        [Fact]
        public void WriteDescriptionsListsEachNamedCodePointOfTheShippedTable ()
        {
            string file = Path.GetTempFileName ();
            try
            {
                Assert.True (HostSession.ProcessKeyin ("SYMBOLSELECTOR WRITEDESCRIPTIONS " + file));
                string[] lines = File.ReadAllLines (file);
                Assert.Contains ("0041 LATIN CAPITAL LETTER A", lines);
                Assert.Contains ("20AC EURO SIGN", lines);
                Assert.DoesNotContain (lines, l => l.StartsWith ("0000 ") || l.StartsWith ("4E00 "));
                Assert.All (lines, l => Assert.Matches ("^[0-9A-F]{4} [ -~]+$", l));
            }
            finally
            {
                File.Delete (file);
            }
        }

        [Fact]
        public void TheRemotingObjectIsMadeOnceAndAFileThatCannotBeCreatedWritesNothing ()
        {
            MarshalByRefObject remote = s_addIn.GetMarshalByRefObject ();
            Assert.IsType<Remote> (remote);
            Assert.Same (remote, s_addIn.GetMarshalByRefObject ());
            Assert.True (HostSession.ProcessKeyin ("SYMBOLSELECTOR WRITEDESCRIPTIONS /no/such/folder/out.txt"));
            Assert.False (File.Exists ("/no/such/folder/out.txt"));
        }
    }
}
