/*
 * Holds a named symbol definition as a graph block, working out its extent from the drawables of
 * its child objects and turning those drawables into scaled point lists for a library preview.
 * DefineMaxMin rebuilds DrawableCollection from ObjCollection and passes each point to InitMaxMin
 * and UpdateMaxMin. Width and Height read the PtMax and PtMin values those calls maintain.
 * PreCalculateSymbolVectors walks a Begin/End bracketed drawable stream and appends each line or
 * polyline to lists the caller owns. Serialization stores Name and Description after the base
 * block data.
 */
using System;
using System.Collections.Generic;
using System.IO;

using SysaNix;
using CPEngineControl;
using CPEngineControl.Drawable;
using TortaTix.Point;
using CPGraphic.Layer;
using CPGraphic.Pattern;
using CPGraphic.Style;
using CPGraphic.Symbol;

namespace CPGraphic.GraphObject
{
    public class CPGraphSymbol : CPGraphBlock
    {
        /// <summary>
        /// Copies PtMax and PtMin into 2D points and returns the X span, so PtMax.X 5 and PtMin.X
        /// -1 give 6.
        /// </summary>
        public double Width
        {
            get
            {
                CPPoint2D pt1 = new CPPoint2D(PtMax.X, PtMax.Y);
                CPPoint2D pt2 = new CPPoint2D(PtMin.X, PtMin.Y);
                return pt1.X - pt2.X;
            }
        }

        /// <summary>
        /// Same as Width but along Y, from the extents last computed by InitMaxMin and
        /// UpdateMaxMin.
        /// </summary>
        public double Height
        {
            get
            {
                CPPoint2D pt1 = new CPPoint2D(PtMax.X, PtMax.Y);
                CPPoint2D pt2 = new CPPoint2D(PtMin.X, PtMin.Y);
                return pt1.Y - pt2.Y;
            }
        }

        public bool Reserved { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public CPSymbol Symbol { get; set; }

        public CPGraphSymbol(string name = "", string description = "")
            : base(null, null, null, 0.0, 1.0, GraphType.Symbol, true)
        {
            //  Position at origin of design file
            base.PtOrigin = new CPPoint3D(0.0, 0.0, 0.0);
            this.Name = name;
            this.Description = description;
        }

        /// <summary>
        /// Only Name and Description are copied here, so Symbol and Reserved keep their defaults on
        /// the new object.
        /// </summary>
        public CPGraphSymbol(CPGraphSymbol graphSymbol)
            : base(graphSymbol)
        {
            this.Name = graphSymbol.Name;
            this.Description = graphSymbol.Description;
        }

        /// <summary>
        /// Calculate the drawable collection, MAXIMUM and MINIMUM points of an object
        /// </summary>
        /// <returns>CPStatus value</returns>
        public virtual CPStatus DefineMaxMin()
        {
            CPStatus iStatus = CPStatus.OK;
            // Clearing first keeps repeated calls from piling up drawables from earlier runs.
            DrawableCollection.Clear();
            foreach (CPExtendedGraphObject curObj in ObjCollection) {
                // Each child rebuilds its own drawables with no filter before they are appended.
                curObj.PopulateDrawableCollection(null, false);
                DrawableCollection.AddRange(curObj.DrawableCollection);
            }

            // Nothing above changes iStatus, so the extent pass is always reached.
            if (iStatus == CPStatus.OK) {
                iStatus = InitMaxMin();
                foreach (CPDrawable curEntity in DrawableCollection) {
                    // Only point drawables affect extents, and iStatus ends up holding the result
                    // of the last UpdateMaxMin call.
                    if (curEntity.DrawableType == DrawableType.Point) {
                        CPDrawablePoint curPoint = (CPDrawablePoint)curEntity;
                        iStatus = UpdateMaxMin(curPoint.X, curPoint.Y, curPoint.Z);
                    }
                }
            }
            return iStatus;
        }

        public override string ToString()
        {
            return this.Name;
        }

        /// <summary>
        /// Prepare a unit vectors list to be drawn in symbol library preview
        /// </summary>
        public void PreCalculateSymbolVectors(double scale, List<List<CPPoint3D>> VectorLineList, List<List<CPPoint3D>> VectorPolylineList, CPPatternLine pattern)
        {
            // Resets extents so the preview bounds come only from the scaled points gathered
            // below.
            InitMaxMin();
            CPObjectFilter objFilter = new CPObjectFilter(false);
            CPDrawableCollection drawableCollection = new CPDrawableCollection();
            foreach (CPExtendedGraphObject curObj in ObjCollection) {
                // Nested symbol children are skipped and contribute nothing to the preview.
                if (curObj.GraphType != GraphType.Symbol) {
                    curObj.PopulateDrawableCollection(objFilter, false);
                    drawableCollection.Scale(1.000);
                    drawableCollection.AddRange(curObj.DrawableCollection);
                }
            }

            List<CPPoint3D> CurLine = null;
            List<CPPoint3D> CurPolyline = null;

            // Points count only between a Begin and its End, and anything outside a bracket is
            // ignored.
            bool bBuilding = false;
            #region Build Unit Vectors
            foreach (CPDrawable curEntity in drawableCollection) {
                switch (curEntity.DrawableType) {
                    case DrawableType.Begin:
                        bBuilding = true;
                        break;

                    // End hands any open line or polyline to the caller's lists and closes the
                    // bracket.
                    case DrawableType.End:
                        if (bBuilding) {
                            if (CurLine != null) {
                                VectorLineList.Add(CurLine);
                                CurLine = null;
                            }

                            if (CurPolyline != null) {
                                VectorPolylineList.Add(CurPolyline);
                                CurPolyline = null;
                            }
                            bBuilding = false;
                        }
                        break;

                    // A new Pair replaces any line list that has not been flushed by an End.
                    case DrawableType.Pair:
                        if (bBuilding) {
                            CurLine = new List<CPPoint3D>();
                        }
                        break;

                    case DrawableType.Continuous:
                        if (bBuilding) {
                            CurPolyline = new List<CPPoint3D>();
                        }
                        break;

                    case DrawableType.Point:
                        if (bBuilding) {
                            CPDrawablePoint curPoint = (CPDrawablePoint)curEntity;
                            // Extents are in scaled units, so with scale 2 the point (1,3,0) is
                            // stored as (2,6,0).
                            UpdateMaxMin(curPoint.X * scale, curPoint.Y * scale, curPoint.Z * scale);
                            CPPoint3D curPt = new CPPoint3D(curPoint.X * scale, curPoint.Y * scale, curPoint.Z * scale);
                            // If both a line and a polyline are open, the same point goes into
                            // both.
                            if (CurLine != null) {
                                CurLine.Add(curPt);
                            }
                            if (CurPolyline != null) {
                                CurPolyline.Add(curPt);
                            }
                        }
                        break;

                    case DrawableType.PixelEnd:
                        break;
                }
            }
            #endregion
        }

        #region Serialization methods
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            // Name and Description are read only for version 1, and otherwise keep their current
            // values.
            if (Version == 1) {
                Name = binStream.ReadString();
                Description = binStream.ReadString();
            }
        }

        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            // Written after the base data in the order SerializeIn reads them back, and
            // BinaryWriter.Write throws on a null string, so both must be non-null.
            binStream.Write(Name);
            binStream.Write(Description);
        }
        #endregion
    }
}
