using System;
using Bentley.topoGRAPH.Core;
using CoreElementTests;
using CPGraphic.Font;
using TortaTix.Point;
using Xunit;

namespace CoreXAttributeTests
{
    public class XAttributeTests
    {
        private static ulong Line (TGModel model)
        {
            return (ulong)new TGElementFactory ().CreateLine (model, new CPPoint3D (0, 0, 0), new CPPoint3D (1, 0, 0), Guid.NewGuid ());
        }

        [Fact]
        public void AnObjectStoredOnAnElementReadsBackWithItsType ()
        {
            TGModel model = SurveyModel.New ("Construction");
            ulong id = Line (model);
            CPTextProperties properties = new CPTextProperties { Face = "Arial", Height = 2.5 };
            byte[] data = properties.SaveToMemory ();

            Assert.Equal (0, TGXAttribute.AddConstructionData (model, data, data.Length, id, topoGRAPH_CONSTRUCTIONDATATYPE.Point_Text));

            CPTextProperties read = TGXAttribute.ReadConstructionDataIntoObject<CPTextProperties> (model, id);
            Assert.Equal ("Arial", read.Face);
            Assert.Equal (2.5, read.Height);
            Assert.Equal (topoGRAPH_CONSTRUCTIONDATATYPE.Point_Text, TGXAttribute.ReadConstructionDataType (model, id));
        }

        [Fact]
        public void AnUpdateReplacesTheDataAndAnElementWithoutDataReadsAsNone ()
        {
            TGModel model = SurveyModel.New ("Updates");
            ulong id = Line (model), other = Line (model);
            TGXAttribute.AddConstructionData (model, new byte[] { 1, 2, 3 }, 3, id, topoGRAPH_CONSTRUCTIONDATATYPE.Lot);
            TGXAttribute.UpdateConstructionData (model, new byte[] { 9, 8, 7 }, 2, id, topoGRAPH_CONSTRUCTIONDATATYPE.Parcel);

            Assert.Equal (new byte[] { 9, 8 }, TGXAttribute.ReadConstructionData (model, id));
            Assert.Equal (topoGRAPH_CONSTRUCTIONDATATYPE.Parcel, TGXAttribute.ReadConstructionDataType (model, id));
            Assert.Null (TGXAttribute.ReadConstructionData (model, other));
            Assert.Null (TGXAttribute.ReadConstructionDataIntoObject<CPTextProperties> (model, other));
            Assert.Equal (topoGRAPH_CONSTRUCTIONDATATYPE.Unknown, TGXAttribute.ReadConstructionDataType (model, other));
            Assert.Equal (-1, TGXAttribute.AddConstructionData (model, new byte[1], 1, other + 1000, topoGRAPH_CONSTRUCTIONDATATYPE.Lot));
        }
    }
}
