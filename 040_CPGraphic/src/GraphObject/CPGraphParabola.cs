/*
 * Wraps a CPParabola as a drawable graph object whose origin is the parabola's PCV point.
 * PopulateDrawableCollection samples the curve from PCV to PTV and emits it as one continuous line
 * in the colour of line attribute 0, which the LineColor, LinePattern and LineThickness properties
 * read and write. SerializeIn and SerializeOut store the base object data followed by the
 * parabola's own data.
 */
#region References

using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using SysaNix;
using CPEngineControl;
using CPEngineControl.Drawable;
using TortaTix.BasicObjects;
using TortaTix.Point;
using CPGraphic.GraphObject.CurveH;
using CPGraphic.Layer;
using CPGraphic.Style;
using GraphType = CPGraphic.GraphObject.GraphType;
using CPLayer = CPGraphic.Layer.CPLayer;
using CPStyle = CPGraphic.Style.CPStyle;

#endregion

namespace CPGraphic.GraphObject
{
    public class CPGraphParabola : CPExtendedGraphObject
    {
        #region Properties

        public CPParabola Parabola { get; private set; }

        /// <summary>
        /// Derived from Parabola.PCV and null when there is no parabola. Assignments are ignored,
        /// so the origin moves only with the parabola.
        /// </summary>
        public override CPPoint3D PtOrigin
        {
            get
            {
                if (Parabola != null) return Parabola.PCV;
                return null;
            }
            set { }
        }

        #endregion Properties

        #region Line Attributes

        public Color LineColor
        {
            get { return GetLineColor(0); }
            set { SetLineColor(0, value); }
        }
        public Pattern.CPPatternLine LinePattern
        {
            get { return GetLinePattern(0); }
            set { SetLinePattern(0, value); }
        }
        public double LineThickness
        {
            get { return GetLineThickness(0); }
            set { SetLineThickness(0, value); }
        }
        #endregion 

        #region Ctor

        /// <summary>
        /// Creates an empty CPParabola, which SerializeIn can then fill from a stream.
        /// </summary>
        public CPGraphParabola(CPLayer layer = null, CPStyle style = null, CPPoint3D piv = null,
            double inSlope =0, double outSlope = 0, CPParabolaParam parabolaParam = null) 
            : base(layer, style, GraphType.Parabola, false)
        {
            Parabola = new CPParabola();
        }

        /// <summary>
        /// Gives the copy its own CPParabola built from the source's, which is the path
        /// CPGraphObjCollection.Duplicate uses.
        /// </summary>
        public CPGraphParabola(CPGraphParabola parabola)
            : base(parabola)
        {
            Parabola = new CPParabola(parabola.Parabola);
        }
        #endregion

        #region Methods

        public override CPDrawableCollection PopulateDrawableCollection(CPObjectFilter filter, bool isLink)
        {
            DrawableCollection.Clear();
            var lineAttrib = GetLineAttribute(0);

            DrawableCollection.AddDrawableFormat(DrawableType.Begin, this);
            DrawableCollection.AddDrawableFormat(DrawableType.SetColor, lineAttrib.Color);
            DrawableCollection.AddDrawable(DrawableType.Continuous);

            // Samples at whole-unit steps along X: x is the offset from PCV passed to GetY, and
            // xEnd is the absolute X. Example: PCV.X = 100 and PTV.X = 102.5 give points at X 100,
            // 101 and 102; the loop stops at 103, and PTV is then added at 102.5.
            var iStep = 1;
            double x = 0;
            double xEnd = Parabola.PCV.X;
            while (xEnd < Parabola.PTV.X)
            {
                var y = Parabola.GetY(x);
                // GetY returns a change measured from PCV.Y, so PCV.Y is added to get the
                // elevation.
                var yEnd = Parabola.PCV.Y + y;
                if (xEnd <= Parabola.PTV.X)
                {
                    // The elevation goes into the third coordinate with 0 in the second, so the
                    // curve is drawn in the X-Z plane.
                    DrawableCollection.AddDrawablePoint(xEnd, 0.0, yEnd);
                    x += iStep;
                }
                xEnd += iStep;
            }
            // PTV is always added last, so the curve ends exactly there even when PTV.X is not a
            // whole step from PCV.X. If PTV.X is not greater than PCV.X, it is the only point
            // drawn.
            DrawableCollection.AddDrawablePoint(Parabola.PTV.X, 0.0, Parabola.PTV.Y);
            DrawableCollection.AddDrawable(DrawableType.ContinuousEnd);

            if (isLink)
                DrawableCollection.AddDrawableFormat(DrawableType.AlphaColor, GraphDoc.Settings.DrawingSettings.AlphaColorForLinks);

            DrawableCollection.AddDrawable(DrawableType.End);

            // Extents are recomputed after every rebuild of the drawables.
            CalculateMaxMin();

            return DrawableCollection;
       }

       /// <summary>
       /// A parabola returns no blips.
       /// </summary>
       protected override List<CPBlip> CalculateBlips(CPObjectFilter filter)
       {
           var retBlips = new List<CPBlip>();

           return retBlips;
       }

       public override string ToString()
       {
           var sParabolaInfo = base.ToString() + "\n" + Parabola.ToString();
           return sParabolaInfo;
       }

       /// <summary>
       /// Deserialize this parabola graph from a binary stream.
       /// </summary>
       /// <param name="binStream">Binary stream.</param>
       public override void SerializeIn(BinaryReader binStream)
       {
           //Deserializar el grafico
           base.SerializeIn(binStream);

           // Parabola data is read only when Version is 1; otherwise only the base data is
           // consumed.
           if (Version != 1)
               return;

           Parabola.SerializeIn(binStream);
       }
       public override void SerializeOut(BinaryWriter binStream)
       {
            //Serailize curveV properties
            base.SerializeOut(binStream);
            // Written after the base data, which is the order SerializeIn expects.
            Parabola.SerializeOut(binStream);
        }
       #endregion
   }
}
