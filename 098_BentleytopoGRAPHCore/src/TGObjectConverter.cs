/*
 * Turns TortaTix geometry (arcs, circles, clothoids, lines, points, polylines, B-splines and text)
 * into MicroStation elements through the Create methods inherited from TGElementFactory. Each
 * overridable conversion first sets the colour override from the Color passed in and then hands
 * points and guid to a single Create call, returning its int result. ConvertText also applies
 * level and construction overrides and clears line style, text style and line weight overrides,
 * and then picks one of three routes from the block and complex flags. Block text is chained onto
 * the descriptor stored in Module1.openElementDescr, which the constructor resets to 0 and which
 * other code shares.
 */
using System;
using System.Drawing;
using TortaTix;
using TortaTix.BasicObjects;
using TortaTix.Point;
using TortaTix.General;
using Bentley.MicroStation.Interfaces;
using System.Runtime.InteropServices;
namespace Bentley.topoGRAPH.Core
{
    public partial class TGObjectConverter : TGElementFactory, ITGObjectConverter
    {
        /// <summary>
        /// When set, text is appended to the open element descriptor held in Module1.openElementDescr instead of
        /// being drawn as a standalone element.
        /// </summary>
        private bool _IsBlockConvert;
        /// <summary>
        /// When set and block mode is not, ConvertText produces nothing and returns 0.
        /// </summary>
        private bool _IsComplexConvert;

        public unsafe TGObjectConverter()
            : base()
        {
            _IsBlockConvert = false;
            _IsComplexConvert = false;
            // Clears the shared open descriptor so a new converter never appends block text to a
            // descriptor left by earlier work.
            Module1.openElementDescr = 0;
        }

        #region "Publicly Exposed Methods"

        /// <summary>
        /// Overrides are set before branching, so they are already in effect for both block and
        /// plain text. When both flags are set, block mode wins because it is tested first. The
        /// result is 1 when block text was appended, 0 when block text failed or complex mode is
        /// on, and otherwise whatever ConvertTextInternal returns.
        /// </summary>
        public virtual unsafe int ConvertText(ITGModel model,
            string text,
            CPPoint3D position,
            double rotation,
            double width,
            double height,
            Color color,
            Guid guid,
            int levelId,
            [MarshalAs(UnmanagedType.U1)]bool isConstruction)
        {
            bool isOk = true;
            //override level and construction,
            //clear line style, text style and line weight
            SetLevelOverride(levelId);
            SetIsConstruction(isConstruction);
            ClearLineStyleOverride();
            ClearTextStyleOverride();
            ClearLineWeightOverride();

            // isOk is always true here, so this is a plain check that block mode is on.
            if (_IsBlockConvert == isOk)
            {
                msElementDescr* pTextDesrc =
                    ConvertBlockText(model, 
                    text, 
                    position, 
                    rotation,
                    width, 
                    height,
                    color);

                // A null descriptor from ConvertBlockText means nothing can be appended, so the
                // call reports 0.
                if (pTextDesrc != null)
                {
                    // The new descriptor is chained onto Module1.openElementDescr rather than written to the
                    // model as its own element.
                    Module1.mdlElmdscr_appendDscr(Module1.openElementDescr, pTextDesrc);
                    return 1;
                }
                else
                    return 0;
            }
            else if (_IsComplexConvert == isOk)
            {
                // Complex mode returns 0 without creating or appending any element.
                return 0;
            }
            else
            {
                //draw MicroStation Text
                return ConvertTextInternal(model,
                                           text,
                                           position,
                                           rotation,
                                           width,
                                           height,
                                           color,
                                           guid);
            }
        }

        #endregion

        #region "Internal Helper methods that can be overridden"

        /// <summary>
        /// CreateArc receives the arc's end points with a computed point between them, so the arc
        /// is fixed by three points and not by its centre and radius.
        /// </summary>
        protected virtual int ConvertArcInternal(ITGModel model,
                                                CPArc arc,
                                                Color color,
                                                Guid guid)
        {
            //override current style
            SetColorOverride(model, color.R, color.G, color.B, color.A);

            // CounterClockwise swaps the two ends so the arc is always passed from the point with the
            // larger sweep reference.
            CPPoint3D middlePoint = new CPPoint3D();
            CPPoint3D endPoint = new CPPoint3D();
            double angle;

            //compute the intermediate point of the arc.
            if (arc.Sense == ArcSense.CounterClockwise)
            {
                endPoint = arc.StartPoint;
                middlePoint = arc.EndPoint;
            }
            else
            {
                middlePoint = arc.StartPoint;
                endPoint = arc.EndPoint;
            }
            CPAzimuth m1 = new CPAzimuth(arc.Center, middlePoint);
            angle = (new CPAzimuth(arc.Center, endPoint)).Radian;
            double first = m1.Radian;

            // Raises the end angle by a full turn when it lies below the start, so the midpoint
            // falls inside the sweep. With first 5.0 and angle 1.0, angle becomes about 7.283 and
            // the midpoint angle is about 6.142, not 3.0, which would sit on the opposite side.
            if (angle < first)
                angle += 2 * Math.PI;

            CPAzimuth intermediateAngle = new CPAzimuth((first + angle) * 0.5);
            // Places the midpoint at the arc's radius from the centre in the halfway direction.
            CPPoint3D intermediatePoint = new CPPoint3D(arc.Center, (double)intermediateAngle, arc.Radius);

            // The variable called endPoint goes first and middlePoint goes last, with the computed
            // point between them.
            return CreateArc(model,
                    endPoint,
                    intermediatePoint,
                    middlePoint,
                    guid);
        }

        protected virtual int ConvertCircleInternal(ITGModel model,
                                                    CPArc arc,
                                                    Color color,
                                                    Guid guid)
        {
            //override current style
            SetColorOverride(model, color.R, color.G, color.B, color.A);

            //get three points on the circle
            CPPoint3D firstPoint, middlePoint, endPoint;
            // Three separate points at angle values 0, 1 and 2 around the centre, all at the
            // radius, are enough to fix a circle. The circle's own start and end points are not
            // used.
            firstPoint = new CPPoint3D(arc.Center, 0, arc.Radius);
            middlePoint = new CPPoint3D(arc.Center, 1, arc.Radius);
            endPoint = new CPPoint3D(arc.Center, 2, arc.Radius);

            return CreateCircle(model,
                        firstPoint,
                        middlePoint,
                        endPoint,
                        guid);
        }

        protected virtual int ConvertClothoidInternal(ITGModel model,
                                                    CPClothoid clothoid,
                                                    Color color,
                                                    Guid guid)
        {
            //override current style
            SetColorOverride(model, color.R, color.G, color.B, color.A);
            double level;
            //build a new CPPoint3D start point with a Z axis equal to 0
            CPPoint3D startPoint;

            double startRadian, endRadian;
            startRadian = clothoid.Azimuth.ToAngle().Radian;
            endRadian = clothoid.OutputAzimuth.ToAngle().Radian;

            // Only X and Y of the start point are kept, so the spiral begins at Z = 0 whatever the
            // clothoid's start height.
            startPoint = new CPPoint3D(clothoid.StartPoint.X, clothoid.StartPoint.Y, 0);

            level = 0;

            // When L1 is positive, the ratio L1 / L goes to CreateSpiral, otherwise 0. For
            // example, L1 = 20 and L = 80 give 0.25.
            if (clothoid.L1 > 0)
            {
                level = clothoid.L1 / clothoid.L;
            }

            return CreateSpiral(model,
                startPoint,
                startRadian,
                0,
                endRadian,
                clothoid.R,
                level,
                guid);
        }

        protected virtual int ConvertLineInternal(ITGModel model,
                                                CPLine line,
                                                Color color,
                                                Guid guid)
        {
            //override current style
            SetColorOverride(model, color.R, color.G, color.B, color.A);
            {

                return CreateLine(model, line.StartPoint, line.EndPoint, guid);
            }
        }

        protected virtual int ConvertPixelInternal(ITGModel model,
                                                    CPPoint3D pt,
                                                    Color color,
                                                    Guid guid)
        {
            //override current style
            SetColorOverride(model, color.R, color.G, color.B, color.A);

            // A point is drawn as a line whose start and end are the same point.
            return CreateLine(model, pt, pt, guid);
        }

        protected virtual int ConvertPolylineInternal(ITGModel model,
                                                    CPPoint3DCollection points,
                                                    Color color,
                                                    Guid guid)
        {
            //override current style
            SetColorOverride(model, color.R, color.G, color.B, color.A);

            return CreateLineString(model, points, guid);
        }

        protected virtual int ConvertTextInternal(ITGModel model,
            string text,
          CPPoint3D position,
          double rotation,
          double width,
          double height,
          Color color,
          Guid guid)
        {
            SetColorOverride(model, color.R, color.G, color.B, color.A);
            return CreateText(model,
                              text,
                              position,
                              rotation,
                              width,
                              height,
                              guid);
        }

        protected virtual int ConvertBSplineInternal(ITGModel model, CPPoint3D[] points, Color color, Guid guid)
        {
            //override current style in seedelement
            SetColorOverride(model, color.R, color.G, color.B, color.A);
            int orderReceived;
            // The order reported by CreateBSpline goes into a local and is not passed on. Only the
            // int result is returned.
            return CreateBSpline(model, points, guid, out orderReceived);
        }
        #endregion
    }
}
