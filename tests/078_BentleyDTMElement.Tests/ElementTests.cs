using System;
using System.Collections.Generic;
using System.Linq;
using Bentley.Geometry;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Bentley.Ustn.Element;
using Bentley.DTM.Element;
using Xunit;

namespace TerrainElementTests
{
    /// <summary>The element's jobs as 097 and 098 call them: create, find, use.</summary>
    public class ElementTests
    {
        [Fact]
        public void ScheduleFromDtmPutsATerrainElementHoldingTheDtmIntoTheModel ()
        {
            ModelReference model = new ModelReference ("create");
            Bentley.Civil.DTM.DTM dtm = Terrain.Sample (false);
            Element element = Terrain.Create (model, dtm);
            dtm.Dispose ();

            Assert.Contains (element, model.Elements);
            Assert.True (DTMElementManager.IsDTMElement (element));
            using (DTMElement dtmElement = DTMElementManager.FromElement (element))
                Assert.Equal (5, dtmElement.DTM.VerticesCount);
        }

        [Fact]
        public unsafe void ScheduleFromDtmWithoutADtmIsRefused ()
        {
            EditElemHandle* handle = stackalloc EditElemHandle[1];
            Assert.Throws<ArgumentNullException> (() => DTMElementManager.ScheduleFromDtm (handle, null, false));
        }

        [Fact]
        public void EnumeratorFindsTheTerrainElementsOfTheModelAndItsReferences ()
        {
            ModelReference model = new ModelReference ("find");
            Element first = Terrain.Create (model, Terrain.Sample (false));
            new Element (model, Element.ElementType.LINE);
            Element second = Terrain.Create (model, Terrain.Sample (true));
            Element inReference = Terrain.Create (model.AttachReference ("find-ref"), Terrain.Sample (false));

            List<long> found = DTMElementManager.GetEnumerator (model).Select (e => e.Element.ElementId).ToList ();

            Assert.Equal (new[] { first.ElementId, second.ElementId, inReference.ElementId }, found);
            Assert.Null (DTMElementManager.FromElement (model.Elements.First (e => e.Type == Element.ElementType.LINE)));
        }

        [Fact]
        public void EditsOfTheElementsDtmReachTheElementOnlyOnCommit ()
        {
            Element element = Terrain.Create (new ModelReference ("use"), Terrain.Sample (false));
            DTMElement dtmElement = DTMElementManager.FromElement (element);
            dtmElement.Name = "Ground";
            dtmElement.Description = "Survey 2026";
            Assert.Equal (new DPoint3d (10, 20, 7), dtmElement.Range.high);

            dtmElement.DTM.AddPoint (new DPoint3d (30, 40, 9));
            dtmElement.DTM.Triangulate ();
            Assert.Equal (10, DTMElementManager.FromElement (element).Range.high.x);
            dtmElement.Commit ();

            DTMElement again = DTMElementManager.FromElement (element);
            Assert.Equal (new DPoint3d (30, 40, 9), again.Range.high);
            Assert.Equal ("Ground", again.Name);
            Assert.Equal ("Survey 2026", again.Description);
        }
    }
}
