using System;
using System.Linq;
using Bentley.Internal.MicroStation;
using Bentley.topoGRAPH.Core;
using Xunit;

namespace TopographCoreTests
{
    /// <summary>Project data: blobs kept on the project data model by data id.</summary>
    public class ProjectDataTests
    {
        [Fact]
        public void BlobsAreKeptByIdReadBackAndRemoved ()
        {
            ITGProjectDataModel data = TestApplication.Load ().ModelManager.Factory.NewProjectDataModel ("Project " + Guid.NewGuid ());

            Assert.True (data.WriteData (3, new byte[] { 1, 2, 3 }));
            Assert.True (data.WriteData (1, new byte[] { 9 }));
            Assert.Equal (new byte[] { 1, 2, 3 }, data.RetrieveData (3));
            Assert.Equal (new[] { 1, 3 }, data.GetUsedDataIds ().Cast<int> ());

            Assert.True (data.RemoveData (3));
            Assert.Null (data.RetrieveData (3));
            Assert.Equal (new[] { 1 }, data.GetUsedDataIds ().Cast<int> ());
        }

        [Fact]
        public void WritingAgainReplacesTheBlobAndMissingIdsAreRefused ()
        {
            ITGProjectDataModel data = TestApplication.Load ().ModelManager.Factory.NewProjectDataModel ("Project " + Guid.NewGuid ());
            byte[] written = { 5, 6 };
            data.WriteData (7, written);
            written[0] = 0;
            data.WriteData (7, new byte[] { 8 });

            Assert.Equal (new byte[] { 8 }, data.RetrieveData (7));
            Assert.Single (data.GetModelReference ().XAttributes, x => x.ID == 1007);
            Assert.False (data.RemoveData (99));
            Assert.False (data.WriteData (8, null));
            Assert.Null (new TGProjectDataModel ("Not cached").RetrieveData (7));
        }
    }
}
