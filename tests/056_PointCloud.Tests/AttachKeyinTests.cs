using System.IO;
using System.Linq;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Bentley.PointCloud;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace Bentley.PointCloud.Tests
{
    /// <summary>POINTCLOUD ATTACH through the host stand-in, as a user types it.</summary>
    public class AttachKeyinTests
    {
        public AttachKeyinTests ()
        {
            Host.Load ();
        }

        private static string[] AttachedFiles ()
        {
            return ModelReference.Active.Elements.Where (e => Element.ElementType.PointCloud == e.Type).Select (e => e.Text).ToArray ();
        }

        private static string NewFile (string name)
        {
            string path = Path.Combine (Path.GetTempPath (), "i3pc_" + name);
            File.WriteAllText (path, "1 2 3\n");
            return path;
        }

        [Fact]
        public void AttachNamedFileAddsOneAttachment ()
        {
            string file = NewFile ("one.pod");
            int before = AttachedFiles ().Length;
            Assert.True (HostSession.ProcessKeyin ("POINTCLOUD ATTACH " + file));
            Assert.Equal (before + 1, AttachedFiles ().Length);
            Assert.Contains (Path.GetFullPath (file), AttachedFiles ());
        }

        [Fact]
        public void AttachWithoutNameAttachesEveryPickedFileIn3DOnly ()
        {
            string first = NewFile ("first.pod"), second = NewFile ("second.pod");
            int before = AttachedFiles ().Length;
            MSDocumentManager.AnswerFileName = first + ";" + second;
            HostSession.ProcessKeyin ("POINTCLOUD ATTACH");
            Assert.Equal (before + 2, AttachedFiles ().Length);

            ModelReference.Active.Is3D = false;
            try
            {
                MSDocumentManager.AnswerFileName = first;
                HostSession.ProcessKeyin ("POINTCLOUD ATTACH");
                Assert.Equal (before + 2, AttachedFiles ().Length);
                Assert.NotNull (MSDocumentManager.AnswerFileName);
            }
            finally
            {
                ModelReference.Active.Is3D = true;
                MSDocumentManager.AnswerFileName = null;
            }
        }

        [Fact]
        public void AttachOfMissingFileIsRefused ()
        {
            int before = AttachedFiles ().Length;
            HostSession.ProcessKeyin ("POINTCLOUD ATTACH /nonexistent/none.pod");
            Assert.Equal (before, AttachedFiles ().Length);
        }
    }
}
