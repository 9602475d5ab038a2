/*
 * Turns a horizontal design curve into a drawable polyline for the graphics engine. The graphic's
 * origin is the curve's own start point, so reading or moving it acts on the curve.
 * PopulateDrawableCollection rebuilds the shared DrawableCollection: a Begin/SetColor/Continuous
 * header, then sampled points, then ContinuousEnd, an optional link tint and End. Every point is
 * given the start point's Z, so the result is flat.
 */
using SysaNix;
using CPEngineControl;
using System.Drawing;
using System.Windows.Forms;
using TortaTix.Point;
using CPGraphic.Layer;
using TortaTix.Roads.HorizontalAlignment;
using CPGraphic.Style;
using CPGraphic.Attribute;
using CPEngineControl.Drawable;
using TortaTix;
using TortaTix.Roads;


namespace CPGraphic.GraphObject.CurveH
{
    public class CPGraphCurveH : CPExtendedGraphObject
    {
        #region --> Public Properties
        /// <summary>
        /// Oggetto curva di progetto alla quale è associato il grafico.
        /// </summary>
        public CPCurveH Curve { get; set; }

        public override CPPoint3D PtOrigin
        {
            // Returns null when no curve is attached.
            get
            {
                if (Curve != null)
                {
                    return Curve.StartPoint;
                }
                return null;
            }
            // Without an attached curve the assignment is dropped with no error.
            set
            {

                if (Curve != null)
                {
                    Curve.StartPoint = value;
                }
            }
        }
        #endregion --> Public Properties

        #region --> Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="layer"></param>
        /// <param name="style"></param>
        /// <param name="type"></param>
        /// <param name="bAddToLayer"></param>
        protected CPGraphCurveH( CPLayer layer, CPStyle style, GraphType type, bool bAddToLayer ) : base( layer, style, type, bAddToLayer )
        {
        }
        #endregion

        #region --> Public Methods
        /// <summary>
        /// Popola la collezione di drawable.
        /// </summary>
        /// <param name="filter"></param>
        /// <param name="isLink"></param>
        /// <returns></returns>
        public override CPDrawableCollection PopulateDrawableCollection( CPObjectFilter filter, bool isLink )
        {
            // Clearing first makes repeated calls rebuild the drawables instead of appending to
            // the previous ones.
            DrawableCollection.Clear();

            // An infinite length would keep the sampling loop below from ever ending, so an empty
            // collection is returned instead.
            if ( Curve.Length == double.PositiveInfinity || double.IsNaN( Curve.Length ) )
            {
                return DrawableCollection;
            }


            CPPoint2D point;

            double bearing = 0;
            double d = Curve.Length;
            
            double prog = Curve.StartProgressive ;
            // Sampling step in progressive units. Example: start progressive 100 and length 3.5
            // give the start point, samples at 101, 102 and 103, then the end point. A zero length
            // gives only the start and end points.
            double r = 1;

            CPAttributeLine attrLine = GetLineAttribute( 0 );
            Color color = attrLine.Color;

            // If any header entry fails, nothing after it is added and the partly filled
            // collection is returned.
            if ( DrawableCollection.AddDrawableFormat( DrawableType.Begin, this ) == CPStatus.OK )
            {
                if ( DrawableCollection.AddDrawableFormat( DrawableType.SetColor, color ) == CPStatus.OK )
                {
                    if ( DrawableCollection.AddDrawable( DrawableType.Continuous ) == CPStatus.OK )
                    {
                        point = Curve.StartPoint;
                        DrawableCollection.AddDrawablePoint( point.X, point.Y, Curve.StartPoint.Z );

                        prog += r;
                        while ( prog < Curve.StartProgressive + d )
                        {
                            double x = point.X, y = point.Y;
                            // CalculateXY receives the distance from the curve start, not the
                            // absolute progressive; x and y are seeded with the start coordinates
                            // and the bearing result is not used.
                            Curve.CalculateXY( prog - Curve.StartProgressive, ref x, ref y, ref bearing );

                            DrawableCollection.AddDrawablePoint( x, y, Curve.StartPoint.Z );
                            prog += r;
                        }

                        // The loop stops before the full length, so the exact end point is added
                        // separately.
                        point = Curve.EndPoint;
                        DrawableCollection.AddDrawablePoint( point.X, point.Y, Curve.StartPoint.Z );

                        DrawableCollection.AddDrawable( DrawableType.ContinuousEnd );

                        // Cambia il colore nel caso i punti siano dei link.
                        if ( isLink )
                        {
                            // The link tint goes after the polyline is closed and before End.
                            DrawableCollection.AddDrawableFormat( DrawableType.AlphaColor, this.GraphDoc.Settings.DrawingSettings.AlphaColorForLinks );
                        }
                        DrawableCollection.AddDrawable( DrawableType.End );
                    }
                }
            }

            return DrawableCollection;
        }
        #endregion
    }
}
