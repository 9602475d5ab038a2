using System;
using System.Collections.Generic;
using System.IO;
using TortaTix;
using TortaTix.BasicObjects;
using TortaTix.Point;
using SysaNix;
using CPEngineControl;
using CPGraphic.Attribute;
using CPGraphic.Document;
using CPGraphic.Document.Settings;
using CPEngineControl.Drawable;
using System.Drawing;
using CPGraphic.Style;
using CPGraphic.Layer;
using CPEngineControl.Interfaces;
using System.Collections.ObjectModel;
using System.ComponentModel;
using CPGraphic.Pattern;
using TortaTix.General;

namespace CPGraphic.GraphObject
{
    /// <summary>
    /// Arco Arco geométrico asociado a un polígono de definición lineal, sólo se puede empalmar a arcos
    /// y a círculos, sólo es referenciable.
    /// </summary>
    public class CPGraphArc : CPExtendedGraphObject
    {
        #region Properties

        /// <summary>
        /// Color de línea del arco.
        /// </summary>
        public Color LineColor
        {
            get
            {
                return GetLineColor(0);
            }
            set
            {
                SetLineColor(0, value);
            }
        }

        /// <summary>
        /// Patrón de línea del arco
        /// </summary>
        public CPPatternLine LinePattern
        {
            get
            {
                return GetLinePattern(0);
            }
            set
            {
                SetLinePattern(0, value);
            }
        }

        /// <summary>
        /// Grosor de línea del arco
        /// </summary>
        public double LineThickness
        {
            get
            {
                return GetLineThickness(0);
            }
            set
            {
                SetLineThickness(0, value);
            }
        }

        /// <summary>
        /// Arco
        /// </summary>
        public CPArc Arc
        {
            get;
            private set;
        }

        /// <summary>
        /// Sentido del arco
        /// </summary>
        public ArcSense ArcSense
        {
            get
            {
                return Arc.Sense;
            }
            set
            {
                Arc.Sense = value;
            }
        }

        /// <summary>
        /// Longitud del arco
        /// </summary>
        [TypeConverter(typeof(TortaTix.General.CPDimensionConverter))]
        public double Length
        {
            get
            {
                return Arc.Length;
            }
        }

        /// <summary>
        /// Punto de origen del arco
        /// </summary>
        public override CPPoint3D PtOrigin
        {
            get
            {
                if (this.Arc == null)
                {
                    return null;
                }
                return Arc.Center;
            }
            set
            {
                if (this.Arc != null)
                {
                    this.Arc.Center = value;
                }
            }
        }

        /// <summary>
        /// Radio del arco
        /// </summary>
        [TypeConverter(typeof(TortaTix.General.CPDimensionConverter))]
        public double Radius
        {
            get
            {
                return Arc.Radius;
            }
            set
            {
                Arc.Radius = value;
            }
        }

        /// <summary>
        /// Tangente del arco
        /// </summary>
        [TypeConverter(typeof(TortaTix.General.CPDimensionConverter))]
        public double Tangent
        {
            get
            {
                return Arc.Tangent;
            }
        }

        /// <summary>
        /// Ángulo de inicio del arco
        /// </summary>
        public CPAngle StartAngle
        {
            get
            {
                return new CPAngle(Arc.StartAngle.Radian);
            }
            set
            {
                Arc.StartAngle.Radian = value.Radian;
            }
        }

        /// <summary>
        /// Ángulo de fin del arco
        /// </summary>
        public CPAngle EndAngle
        {
            get
            {
                return new CPAngle(Arc.EndAngle.Radian);
            }
            set
            {
                Arc.EndAngle.Radian = value.Radian;
            }
        }

        /// <summary>
        /// Ángulo central del arco
        /// </summary>
        public CPAngle CentralAngle
        {
            get
            {
                return new CPAngle(Arc.CentralAngle.Radian);
            }
            set
            {
                Arc.CentralAngle.Radian = value.Radian;
            }
        }        

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor del arco gráfico
        /// </summary>
        /// <param name="layer">Capa donde se inserta el objeto gráfico</param>
        /// <param name="style">Estilo del objeto gráfico</param>
        /// <param name="arc">Arco</param>
        /// <param name="addToLayer">Si ubicar el objeto en la capa</param>
        public CPGraphArc(CPLayer layer = null, CPStyle style = null, CPArc arc = null, bool addToLayer = false)
            : base(layer, style, 
            ((arc != null) && arc.IsCircle) ? GraphType.Circle : GraphType.Arc, addToLayer)
        {
            // A copy of the passed arc is stored, so later edits to this graphic object never
            // reach the caller's CPArc. With no arc, the default is a half circle of radius 1 at
            // the origin, from 0 to pi, turning right.
            if (arc != null)
            {
                Arc = new CPArc(arc);
            }
            else
            {
                // The base type was already chosen above. It is Circle only when a non-null arc
                // reports IsCircle, so this default is always typed as an Arc.
                Arc = new CPArc(new CPPoint3D(0, 0), 0, Math.PI, 1, ArcSense.Clockwise, false);
            }
        }

        /// <summary>
        /// Constructor copia del arco gráfico
        /// </summary>
        /// <param name="graphArc">Arco gráfico</param>
        public CPGraphArc(CPGraphArc graphArc)
            : base(graphArc)
        {
            Arc = new CPArc(graphArc.Arc);
        }

        /// <summary>
        /// Constructor del arco gráfico
        /// </summary>
        /// <param name="layer">Capa</param>
        /// <param name="style">Estilo</param>
        /// <param name="centerPoint">Punto central</param>
        /// <param name="startPoint">Punto de inicio</param>
        /// <param name="endPoint">Punto de fin</param>
        /// <param name="radius">Radio</param>
        /// <param name="arcSense">Sentido</param>
        /// <param name="isCircle">Es un círculo</param>
        public CPGraphArc(CPLayer layer, CPStyle style, CPPoint3D centerPoint, CPPoint3D startPoint, CPPoint3D endPoint, double radius, ArcSense arcSense, bool isCircle = false, bool addToLayer = false)
            : base(layer, style, isCircle ? GraphType.Circle : GraphType.Arc, addToLayer)
        {
            Arc = new CPArc(centerPoint, startPoint, endPoint, radius, arcSense, isCircle);
        }

        /// <summary>
        /// Constructor del arco gráfico
        /// </summary>
        /// <param name="layer">Capa</param>
        /// <param name="style">Estilo</param>
        /// <param name="center">Punto central</param>
        /// <param name="radius">Radio</param>
        /// <param name="startAngle">Ángulo de inicio</param>
        /// <param name="endAngle">Ángulo de fin</param>
        /// <param name="sense">Sentido</param>
        /// <param name="isCircle">Es un círculo</param>
        public CPGraphArc(CPLayer layer, CPStyle style, CPPoint3D center, double radius, double startAngle, double endAngle, ArcSense sense, bool isCircle = false, bool addToLayer = false)
            : base(layer, style, isCircle ? GraphType.Circle : GraphType.Arc, addToLayer)
        {
            Arc = new CPArc(center, startAngle, endAngle, radius, sense, isCircle);
        }        

        #endregion

        #region Methods

        /// <summary>
        /// Method that construct the drawables used for paint the arc
        /// </summary>
        public override CPDrawableCollection PopulateDrawableCollection(CPObjectFilter filter, bool isLink)
        {
            base.PopulateDrawableCollection(filter, isLink);
            
            // A copy is used so that adding the block origin below never moves the stored center.
            CPPoint3D ptOrigin = new CPPoint3D(this.PtOrigin);

            //Desplazamos según el origen del bloque si es necesario
            if (Block != null)
            {
                ptOrigin.X += Block.PtOrigin.X;
                ptOrigin.Y += Block.PtOrigin.Y;
                ptOrigin.Z += Block.PtOrigin.Z;
            }

            CPAttributeLine attributeLine = GetLineAttribute(0);

            CPPoint3DCollection pointCollection = new CPPoint3DCollection();

            Color lineColor = attributeLine.Color;
            GetFollowColor(ref lineColor);

            DrawableCollection.AddDrawableFormat(DrawableType.Begin, this);
            DrawableCollection.AddDrawableFormat(DrawableType.SetColor, lineColor);
            DrawableCollection.AddDrawableFormat(DrawableType.SetThickness, attributeLine.Thickness);

            // The curve is sampled every 1 degree. For example, an arc of 90 degrees gives the
            // start point, 89 inner points and the end point, 91 points in all.
            double radianInc = 1 * CPConstants.RADTODEGREE;
            double centerX = Arc.Center.X;
            double centerY = Arc.Center.Y;

            double startAngle = Arc.StartAngle.Radian;
            double endAngle = Arc.EndAngle.Radian;

            // A circle is always drawn from 0 to 2*pi turning right. This also rewrites Arc.Sense
            // on the stored arc, so building the drawables changes the object.
            if (Arc.IsCircle)
            {
                startAngle = 0;
                endAngle = 2 * CPConstants.PI;
                Arc.Sense = ArcSense.Clockwise;
            }
            else
            {
                // The angles are unwrapped so that the loop below runs one way only. Turning left
                // needs start >= end, turning right needs end >= start. For example, right from
                // 350 to 10 degrees becomes 350 to 370 degrees.
                if (Arc.Sense == ArcSense.CounterClockwise)
                {
                    while (startAngle < endAngle)
                        startAngle += 2 * CPConstants.PI;
                }
                else
                {
                    while (endAngle < startAngle)
                        endAngle += 2 * CPConstants.PI;
                }
            }

            CPPoint3D point3D = new CPPoint3D(centerX + Arc.Radius * Math.Cos(startAngle), centerY + Arc.Radius * Math.Sin(startAngle), Arc.Center.Z);
            pointCollection.Add(point3D);

            if (Arc.Sense == ArcSense.Clockwise)
            {
                double accumRadian = startAngle + radianInc;

                // Both sides are rounded to 6 decimals, so floating drift in the running sum does
                // not add a sample almost on top of the end point, which is always added after the
                // loop.
                while (CPMath.Fix(accumRadian ,6) < CPMath.Fix(endAngle, 6))
                {
                    point3D = new CPPoint3D(centerX + Arc.Radius * Math.Cos(accumRadian), centerY + Arc.Radius * Math.Sin(accumRadian), Arc.Center.Z);
                    pointCollection.Add(point3D);
                    accumRadian += radianInc;
                }
            }
            else
            {
                double accumRadian = startAngle - radianInc;

                while (CPMath.Fix(accumRadian,6) > CPMath.Fix(endAngle, 6))
                {
                    point3D = new CPPoint3D(centerX + Arc.Radius * Math.Cos(accumRadian), centerY + Arc.Radius * Math.Sin(accumRadian), Arc.Center.Z);
                    pointCollection.Add(point3D);
                    accumRadian -= radianInc;
                }
            }

            point3D = new CPPoint3D(centerX + Arc.Radius * Math.Cos(endAngle), centerY + Arc.Radius * Math.Sin(endAngle), Arc.Center.Z);
            pointCollection.Add(point3D);

            // The points go to the line pattern, which turns the polyline into dashes or other
            // drawables.
            DrawableCollection.AddRange(attributeLine.PatternLine.PopulateDrawableCollection(pointCollection, PolylineType.Polyline));

            //Add these format to the end of the chain because we can modify this with links
            if (isLink)
            {
                // The alpha format has to come after the geometry, so that link drawing can change
                // it without touching the base color.
                DrawableCollection.AddDrawableFormat(DrawableType.AlphaColor, GraphDoc.Settings.DrawingSettings.AlphaColorForLinks);
            }

            DrawableCollection.AddDrawable(DrawableType.End);                   

            //Calculamos los máximos y mínimos
            CalculateMaxMin();

            return DrawableCollection;
        }

        /// <summary>
        /// Default snap points:
        /// Arc: End, midpoint, center, perpendicular.
        /// Circle: Center, perpendicular
        /// </summary>
        /// <param name="type"></param>
        /// <returns>True if this entity accept the snap type</returns>
        public override bool AcceptSnapType(SnapType type)
        {
            if (Arc.IsCircle)
            {
                return type == SnapType.Center || type == SnapType.Perpendicular;
            }

            return type == SnapType.Vertex ||
                type == SnapType.Middle ||
                type == SnapType.Center ||
                type == SnapType.Perpendicular;
        }

        /// <summary>
        /// Get the snap point near the cursor position
        /// </summary>
        /// <param name="snapType">Snap type</param>
        /// <param name="cursorPosition">Cursor position</param>
        /// <param name="origin">Origin for calculate not standard points</param>
        /// <returns>Null if not found</returns>
        public override CPPoint3D GetSnapPoint(SnapType snapType, CPPoint3D cursorPosition, CPPoint3D origin = null)
        {
            switch (snapType)
            {
                case SnapType.Vertex:
                    if (Arc.IsCircle)
                    {
                        return null;
                    }

                    //Buscamos el más cercano
                    if (cursorPosition.GetDistance(Arc.StartPoint) < cursorPosition.GetDistance(Arc.EndPoint))
                    {
                        return new CPPoint3D(Arc.StartPoint);
                    }
                    else
                    {
                        return new CPPoint3D(Arc.EndPoint);
                    }

                case SnapType.Middle:
                    if (Arc.IsCircle)
                    {
                        return null;
                    }

                    double x = 0, y = 0;
                    // The midpoint is found by walking half the arc length along the curve. Z is
                    // taken as the plain mean of the end heights.
                    Arc.CalculateXY(Arc.Length / 2, ref x, ref y);

                    return new CPPoint3D(x, y, (Arc.StartPoint.Z + Arc.EndPoint.Z) / 2);

                case SnapType.Center:
                    return new CPPoint3D(Arc.Center);

                case SnapType.Perpendicular:                    
                    // Perpendicular snapping needs a valid origin point. Without one there is no
                    // snap, never the base result.
                    if ((origin == null) || (!origin.IsValid()))
                    {
                        return null;
                    }

                    CPPoint3D point1, point2;
                    // The perpendicular gives two points on the circle, and the one nearer the
                    // cursor is chosen.
                    Arc.Perpendicular(origin, out point1, out point2);

                    if (cursorPosition.GetDistance(point1) < cursorPosition.GetDistance(point2))
                    {
                        return point1;
                    }

                    return point2;

                default:
                    // The origin is not passed on to the base.
                    return base.GetSnapPoint(snapType, cursorPosition);
            }
        }

        /// <summary>
        /// Calcula los Blips del arco
        /// </summary>
        /// <param name="filter">Filtro aplicado al objeto</param>
        protected override List<CPBlip> CalculateBlips(CPObjectFilter filter)
        {
            List<CPBlip> blips = new List<CPBlip>();

            //Add the center point blip
            blips.Add(new CPBlip(this, Arc.Center.X, Arc.Center.Y, Arc.Center.Z, CPBlipType.Center, -1, Color.Red));

            if (Arc.IsCircle)
            {
                //Add midpoint blips
                blips.Add(new CPBlip(this, Arc.Center.X + Arc.Radius, Arc.Center.Y, Arc.Center.Z, CPBlipType.MiddlePoint, -1));
                blips.Add(new CPBlip(this, Arc.Center.X, Arc.Center.Y + Arc.Radius, Arc.Center.Z, CPBlipType.MiddlePoint, -1));
                blips.Add(new CPBlip(this, Arc.Center.X - Arc.Radius, Arc.Center.Y, Arc.Center.Z, CPBlipType.MiddlePoint, -1));
                blips.Add(new CPBlip(this, Arc.Center.X, Arc.Center.Y - Arc.Radius, Arc.Center.Z, CPBlipType.MiddlePoint, -1));
            }
            else
            {
                //Add start and end point blip
                blips.Add(new CPBlip(this, Arc.StartPoint.X, Arc.StartPoint.Y, Arc.StartPoint.Z, CPBlipType.StartPoint, -1));
                blips.Add(new CPBlip(this, Arc.EndPoint.X, Arc.EndPoint.Y, Arc.EndPoint.Z, CPBlipType.EndPoint, -1));
            }

            return blips;
        }

        /// <summary>
        /// Indica si el objeto tiene superficie
        /// </summary>
        public override bool IsClosed()
        {
            return Arc.IsCircle;
        }

        /// <summary>
        /// Retorna los puntos necesarios para unir el objeto geométrico
        /// </summary>
        public override Collection<CPPoint3D> GetPoints()
        {
            // This copies the sampling in PopulateDrawableCollection, without the block offset.
            // Both must change together or joins will not match the drawn curve. It also forces
            // Sense to right for circles.
            Collection<CPPoint3D> points = new Collection<CPPoint3D>();
            
            double radianInc = 1 * CPConstants.RADTODEGREE;
            double centerX = Arc.Center.X;
            double centerY = Arc.Center.Y;

            double startAngle = Arc.StartAngle.Radian;
            double endAngle = Arc.EndAngle.Radian;

            if (Arc.IsCircle)
            {
                startAngle = 0;
                endAngle = 2 * CPConstants.PI;
                Arc.Sense = ArcSense.Clockwise;
            }
            else
            {
                if (Arc.Sense == ArcSense.CounterClockwise)
                {
                    while (startAngle < endAngle)
                        startAngle += 2 * CPConstants.PI;
                }
                else
                {
                    while (endAngle < startAngle)
                        endAngle += 2 * CPConstants.PI;
                }
            }

            CPPoint3D point3D = new CPPoint3D(centerX + Arc.Radius * Math.Cos(startAngle), centerY + Arc.Radius * Math.Sin(startAngle), Arc.Center.Z);
            points.Add(point3D);

            if (Arc.Sense == ArcSense.Clockwise)
            {
                double accumRadian = startAngle + radianInc;

                while (CPMath.Fix(accumRadian,6) < CPMath.Fix(endAngle,6))
                {
                    point3D = new CPPoint3D(centerX + Arc.Radius * Math.Cos(accumRadian), centerY + Arc.Radius * Math.Sin(accumRadian), Arc.Center.Z);
                    points.Add(point3D);
                    accumRadian += radianInc;
                }
            }
            else
            {
                double accumRadian = startAngle - radianInc;

                while (CPMath.Fix(accumRadian,6) > CPMath.Fix(endAngle,6))
                {
                    point3D = new CPPoint3D(centerX + Arc.Radius * Math.Cos(accumRadian), centerY + Arc.Radius * Math.Sin(accumRadian), Arc.Center.Z);
                    points.Add(point3D);
                    accumRadian -= radianInc;
                }
            }

            point3D = new CPPoint3D(centerX + Arc.Radius * Math.Cos(endAngle), centerY + Arc.Radius * Math.Sin(endAngle), Arc.Center.Z);
            points.Add(point3D);

            return points;
        }

        /// <summary>
        /// Mueve el objeto gráfico
        /// </summary>
        /// <param name="vector">Vector de traslación</param>
        public override void MoveObject(CPPoint3D vector, bool recalculateDrawables = true)
        {
            // Only the center is moved. The angles, radius and end points are taken from it, and
            // the base move is not called.
            Arc.Center.Move(vector);
        }

        /// <summary>
        /// Escala el objeto gráfico
        /// </summary>
        /// <param name="scale">Escala a aplicar</param>
        /// <param name="origin">Origen de escalado</param>
        public override void ScaleObject(double scale, CPPoint3D origin)
        {
            // The radius is scaled here, and the base is left to place the origin.
            Radius *= scale;

            base.ScaleObject(scale, origin);
        }

        /// <summary>
        /// Rota el objeto gráfico
        /// </summary>
        /// <param name="rotRadian">Radianes a rotar</param>
        /// <param name="rotOrigin">Origen de rotación</param>
        public override void RotateObject(double rotRadian, CPPoint3D rotOrigin)
        {
            Arc.Center = Arc.Center.Rotate(rotRadian, rotOrigin, AxisId.zAxis);

            // The start and end angles turn only when the rotation origin is the center itself,
            // within 0.00015. A rotation about any other point moves only the center here.
            // Left-turning arcs turn the angles the opposite way.
            if (rotOrigin.GetDistance(Arc.Center) < 0.00015)
            {
                if (this.ArcSense == ArcSense.Clockwise)
                {
                    StartAngle += rotRadian;
                    EndAngle += rotRadian;
                }
                else
                {
                    StartAngle -= rotRadian;
                    EndAngle -= rotRadian;
                }
            }

            base.RotateObject(rotRadian, rotOrigin);
        }

        /// <summary>
        /// Retorna la longitud del objeto gráfico
        /// </summary>
        /// <returns></returns>
        public override double GetLength()
        {
            return Length;
        }
        
        /// <summary>
        /// Extiende un objeto gráfico hasta al punto indicado
        /// </summary>
        /// <param name="targetObject">Objeto gráfico a partir del cual extender</param>
        /// <param name="ptExtensible">Punto sobre el que se extiende el objeto</param>
        public override bool ExtentObject(CPGraphObject targetObject, CPPoint3D ptExtensible)
        {
            CPArc arc = this.Arc;
            
            // The angle from the center to the picked point decides which end to extend, the end
            // whose angular gap to the point is smaller.
            CPAngle extAngle = new CPAngle(arc.Center, ptExtensible);

            bool extFromStart;

            if (this.Arc.Sense == ArcSense.Clockwise)
            {   
                // Both gaps are normalized to [0, 2*pi) so that crossing zero does not flip the
                // choice.
                CPAngle endAngle = new CPAngle((arc.EndAngle - extAngle));
                endAngle.Normalize();
                
                CPAngle startAngle = new CPAngle((extAngle - arc.StartAngle));
                startAngle.Normalize();
                
                extFromStart = endAngle.Radian < startAngle.Radian;
            }
            else
            {                
                // For left-turning arcs the same two differences are used with their roles
                // swapped.
                CPAngle startAngle = new CPAngle((arc.EndAngle - extAngle));
                startAngle.Normalize();
                
                CPAngle endAngle = new CPAngle((extAngle - arc.StartAngle));
                endAngle.Normalize();
                                
                extFromStart = startAngle.Radian < endAngle.Radian;
            }

            bool enabledExt = false;

            // Only lines, polylines, arcs, clothoids and parabolas are extension targets. Any
            // other type returns false with no change. A Line target is cast to CPGraphPolyline.
            if (targetObject.GraphType == GraphType.Line)
            {
                enabledExt = arc.Extent(((CPGraphPolyline)targetObject).Line, extFromStart);
            }
            else if (targetObject.GraphType == GraphType.Polyline)
            {
                enabledExt = arc.Extent(((CPGraphPolyline)targetObject).Polyline, extFromStart);
            }
            else if (targetObject.GraphType == GraphType.Arc)
            {
                enabledExt = arc.Extent(((CPGraphArc)targetObject).Arc, extFromStart);
            }
            else if (targetObject.GraphType == GraphType.Clothoid)
            {
                enabledExt = arc.Extent(((CPGraphClothoid)targetObject).Clothoid, extFromStart);
            }
            else if (targetObject.GraphType == GraphType.Parabola)
            {
                enabledExt = arc.Extent(((CPGraphParabola)targetObject).Parabola, extFromStart);
            }

            return enabledExt;
        }

        /// <summary>
        /// Redefinición de ToString
        /// </summary>
        /// <returns>Cadena de información sobre un objeto</returns>
        public override string ToString()
        {
            return base.ToString() + "\n" + "Arc:" + Arc.ToString();
        }
        
        /// <summary>
        /// Paralelizar un arco
        /// </summary>
        /// <param name="distance">Distancia a la que parelizamos</param>
        /// <returns>Arco paralelo a la distancia indicada</returns>
        public CPGraphArc Parallel(double distance)
        {
            // The copy gets the given distance as its radius. It is not an offset added to the
            // current radius.
            return new CPGraphArc(this.Layer, this.Style, this.Arc)
            {
                Radius = distance
            };
        }

        /// <summary>
        /// Serialize IN the arc
        /// </summary>
        /// <param name="binStream"></param>
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);

            // Arc data is read only for version 1. With any other version the arc keeps its
            // constructor default.
            if (Version == 1)
            {
                Arc.SerializeIn(binStream);
            }
        }

        /// <summary>
        /// Serialize OUT the arc
        /// </summary>
        /// <param name="binStream"></param>
        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);

            // The arc is always written, so what the base writes as Version has to be 1 for these
            // bytes to be read back.
            Arc.SerializeOut(binStream);
        }

        #endregion
    }
}
