/*
 * Holds small data records for surveying dialogs. One is a tag for a coordinate document, pairing
 * its name, UTM flag, georeference frame, data type and graph document ID. The other holds the
 * back sight values of a station. Both records are filled by their constructors and expose public
 * fields.
 */
using TortaTix.Surveying.GeoDatum;
using TortaTix.Surveying.Configurations;
using TortaTix.Point;
using TortaTix.Surveying;
using SysaNix;
using CPGraphic;

namespace Bentley.topoGRAPH.Dialogs.Surveying
{
    /// <summary>
    /// Tag of a coordinate document with its UTM flag and georeference frame
    /// </summary>
    public class TagCoordinateType
    {
        public TagCoordinateType(string _name, bool _bUTM, CPGeoReferenceFrame _georref, CPGraphic.Document.TypeOfCoordinateData _type, int graphDocID)
        {
            name = _name;
            isUtm = _bUTM;
            georref = _georref;
            type = _type;
            GraphDocID = graphDocID;
        }

        public int GraphDocID { get; set; }

        public CPGraphic.Document.TypeOfCoordinateData type;
        public string name = "";

        public CPGeoReferenceFrame georref = new CPGeoReferenceFrame();
        public bool isUtm;

        /// <summary>
        /// Returning name lets list and combo controls holding these tags show the document name.
        /// </summary>
        public override string ToString()
        {
            return name;
        }
    }

    /// <summary>
    /// This class is used to store all the info of the back sight
    /// </summary>
    public class BackSightData
    {
        /// <summary>
        /// The azimuth runs from the station to the back sight point. psiBack is computed by the
        /// datum, with each point's Y passed before its X, and stays 0 when DatumClass is null.
        /// </summary>
        public BackSightData(CPDatumClass DatumClass, CPPoint3D station, CPPoint3D bsPoint)
        {
            backSight = bsPoint;
            backSightAzimuth = new TortaTix.General.CPAzimuth(station, backSight);

            if (DatumClass != null)
                psiBack = DatumClass.CalculatePsiByTwoPoints(station.Y, station.X, backSight.Y, backSight.X);            
        }

        public double psiBack = 0;
        public CPPoint3D backSight = new CPPoint3D();        
        public TortaTix.General.CPAzimuth backSightAzimuth = new TortaTix.General.CPAzimuth();
    }
}
