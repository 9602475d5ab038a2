/*
 * Declares the conversion of TortaTix geometry (arcs, circles, clothoids, lines, pixels,
 * polylines, text and B-splines) into elements of a given model. Each conversion carries a color,
 * a Guid, a level and a construction flag, and returns an int. Block and complex conversions come
 * as Begin and End pairs. Only the End call of each pair takes a level and a construction flag and
 * returns an int.
 */
using System;
using System.Drawing;
using TortaTix;
using TortaTix.BasicObjects;
using TortaTix.Point;

namespace Bentley.topoGRAPH.Core
{
    public interface ITGObjectConverter
    {
        void ConvertBlockBegin(ITGModel model, CPPoint3D origin);
        int ConvertBlockEnd(ITGModel model, int levelId, bool isConstruction);
        void ConvertComplexBegin(ITGModel model); 
        int  ConvertComplexEnd(ITGModel model, int levelId, bool isConstruction);
        int ConvertArc(ITGModel model, CPArc arc, Color color, Guid guid, int levelId, int linestyleId, bool isConstruction);
        int ConvertCircle(ITGModel model, CPArc arc, Color color, Guid guid, int levelId, int linestyleId, bool isConstruction );
        int ConvertClothoid(ITGModel model, CPClothoid clothoid, Color color, Guid guid, int levelId, int linestyleId, bool isConstruction);
        int ConvertLine(ITGModel model, CPLine line, Color color, Guid guid, int levelId, int linestyleId, bool isConstruction );
        int ConvertPixel(ITGModel model, CPPoint3D pt, Color color, Guid guid, int levelId, int linestyleId, bool isConstruction);
        int ConvertPolyline(ITGModel model, CPPoint3DCollection points, Color color, Guid guid, int levelId, int linestyleId, bool isConstruction);
        /// <summary>
        /// Text is the only shape conversion that takes no line style id; it takes a width and
        /// height instead.
        /// </summary>
        int ConvertText(ITGModel model, string text, CPPoint3D position, double rotation,
            double width, double height, Color color, Guid guid, int levelId, bool isConstruction);
        int ConvertBSpline(ITGModel model, CPPoint3D[] points, Color color, Guid guid, int levelId, 
            int linestyleId, bool isConstruction);
        /// <summary>
        /// spiralData is passed by ref, so the callee can fill or replace the caller's variable for
        /// the given element id, apart from the int it returns.
        /// </summary>
        int	GetClothoidDataFromModel(ITGModel model, int id, 
	        ref CPTransitionSpiralData spiralData);
     }
}
