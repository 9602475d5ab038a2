using System;
using System.Collections;
using System.IO;
using System.Threading;
using Bentley.PDFLibInterface;
using Xunit;

namespace PDFLibInterface.Tests
{
    public class ReaderTests : IDisposable
    {
        private class Document : IDocument
        {
            public string FileName { get; set; }
            public ICollection Bookmarks { get { return new ArrayList (); } }
            public IBookmark FindBookmark (string name, int sequenceNumber, bool searchTree) { return null; }
            public void Dispose () { }
        }

        private class Action : IAction
        {
            public int PageNumber { get; set; }
            public string NamedDestination { get; set; }
            public IAction.Type ActionType { get { return IAction.Type.GoTo; } }
        }

        private class Bookmark : IBookmark
        {
            public IAction Action { get; set; }
            public IDocument Document { get; set; }
            public string Title { get { return "b"; } }
            public int SequenceNumber { get { return 0; } }
            public ICollection SubBookmarks { get { return new ArrayList (); } }
            public IBookmark Parent { get { return null; } }
            public IBookmark FindBookmark (string name, int sequenceNumber, bool searchTree) { return null; }
            public override string ToString () { return Title; }
        }

        private readonly string m_dir = Path.Combine (Path.GetTempPath (), "pdfreader_" + Guid.NewGuid ().ToString ("N"));
        private readonly string m_args, m_dde;
        private readonly Document m_doc;

        /// <summary>The reader is a script that writes down its arguments; DDE commands go to a file.</summary>
        public ReaderTests ()
        {
            Directory.CreateDirectory (m_dir);
            m_args = Path.Combine (m_dir, "args");
            m_dde = Path.Combine (m_dir, "dde");
            string reader = Path.Combine (m_dir, "reader.sh");
            File.WriteAllText (reader, "#!/bin/sh\nfor a in \"$@\"; do echo \"$a\"; done > '" + m_args + "'\nsleep 2\n");
            System.Diagnostics.Process.Start ("chmod", "+x " + reader).WaitForExit ();
            Environment.SetEnvironmentVariable ("MS_PDFREADER", reader);
            Environment.SetEnvironmentVariable ("DDE_RECORD", m_dde);
            m_doc = new Document { FileName = Path.Combine (m_dir, "a b.pdf") };
        }

        public void Dispose ()
        {
            Environment.SetEnvironmentVariable ("MS_PDFREADER", null);
            Environment.SetEnvironmentVariable ("MS_PDFREADER_DDE", null);
            Environment.SetEnvironmentVariable ("DDE_RECORD", null);
        }

        private string[] ReaderArgs ()
        {
            for (int i = 0; i < 100 && !File.Exists (m_args); i++)
                Thread.Sleep (50);
            Thread.Sleep (50);
            return File.ReadAllLines (m_args);
        }

        [Fact]
        public void CommandReaderOpensThePageOrNamedDestinationThenSendsTheDdeCommand ()
        {
            using (Reader reader = Reader.Create ())
            {
                reader.Show (new Bookmark { Document = m_doc, Action = new Action { PageNumber = 0 } });
                Assert.Equal (new[] { "/A", "page=1", m_doc.FileName }, ReaderArgs ());
                File.Delete (m_args);
                reader.Show (new Bookmark { Document = m_doc, Action = new Action { PageNumber = 4, NamedDestination = "Ch\"1" } });
                Assert.Equal (new[] { "/A", "nameddest=Ch1", m_doc.FileName }, ReaderArgs ());
            }
            Assert.Equal (new[] { "[DocGoTo(\"" + m_doc.FileName + "\", 0)]", "[DocGoToNameDest(\"" + m_doc.FileName + "\", \"Ch1\")]" }, File.ReadAllLines (m_dde));
        }

        [Fact]
        public void DdeReaderStartsTheReaderBareThenSendsTheDdeCommand ()
        {
            Environment.SetEnvironmentVariable ("MS_PDFREADER_DDE", "1");
            using (Reader reader = Reader.Create ())
                reader.Show (m_doc);
            Assert.Empty (ReaderArgs ());
            Assert.Equal (new[] { "[FileOpen(\"" + m_doc.FileName + "\")]" }, File.ReadAllLines (m_dde));
        }

        [Fact]
        public void NothingHappensWithoutAReader ()
        {
            Environment.SetEnvironmentVariable ("MS_PDFREADER", null);
            using (Reader reader = Reader.Create ())
                reader.Show (m_doc);
            Assert.False (File.Exists (m_dde));
        }
    }
}
