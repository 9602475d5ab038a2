/*
 * Declares the DTM contract that ITGElementFactory inherits: build a DTM inside an element or a
 * DTMElement from an existing DTM, and read a scale factor from either a raw or a managed model
 * reference.
 */
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Bentley.Civil.DTM;
using Bentley.DTM.Element;
using Bentley.Civil.DTM.ImportExport;

namespace Bentley.topoGRAPH.Core
{
    public interface ITGDtmElementManager
    {
        Bentley.Civil.DTM.DTM CreateDtmInElement(ITGModel model);
        DTMElement CreateFromDtm(ref Bentley.Civil.DTM.DTM dtm, ITGModel model);
        unsafe double GetDtmScaleFactor(Bentley.Ustn.DgnModelRef* modelRef, FileUnits units);
        double GetDtmScaleFactor(ModelReference modelRef, FileUnits units);
    }
}
