#region namespaces

using SysaNix;
using CPEngineControl;
using CPEngineControl.Drawable;
using TortaTix;
using TortaTix.BasicObjects;
using TortaTix.General;
using TortaTix.Point;
using CPGraphic.Attribute;
using CPGraphic.Layer;
using CPGraphic.Pattern;
using CPGraphic.Style;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;

#endregion

namespace CPGraphic.GraphObject
{
    /// <summary>
    /// Classe definente un linea base (line/polyline).
    /// </summary>
    public class CPGraphPolyline : CPExtendedGraphObject
    {
        #region properties

        /// <summary>
        /// Colore della linea.
        /// </summary>
        public System.Drawing.Color LineColor 
        { 
            get { return GetLineColor(0); } 
            set { SetLineColor(0, value); } 
        }

        /// <summary>
        /// Pattern della linea.
        /// </summary>
        public CPPatternLine LinePattern 
        { 
            get { return GetLinePattern(0); } 
            set { SetLinePattern(0, value); } 
        }

        /// <summary>
        /// Spessore linea.
        /// </summary>
        public double LineThickness 
        { 
            get { return GetLineThickness(0); } 
            set { SetLineThickness(0, value); } 
        }

        /// <summary>
        /// Origine dell'oggetto geometrico.
        /// </summary>
        public override CPPoint3D PtOrigin
        {
            get
            {
                if (GraphType == GraphType.Line && Line != null)
                {
                    return LineStartPoint;
                }
                if (GraphType == GraphType.Polyline && Polyline != null)
                {
                    // Throws if the polyline has no points.
                    return Polyline.Points[0];
                }
                return null;
            }
            set
            {
                if (Line != null && GraphType == GraphType.Line)
                {
                    // The end point is shifted by the start point's XY displacement with zero Z,
                    // which keeps the line's length and direction.
                    CPPoint3D distance = new CPPoint3D(value.X - LineStartPoint.X, value.Y - LineStartPoint.Y, 0);
                    LineStartPoint = value;
                    LineEndPoint.Move(distance);
                }
                else if (Polyline != null && GraphType == GraphType.Polyline && Polyline.Points.Count > 1)
                {
                    // The move is computed before any point changes, and every point, including
                    // the first, is shifted by the same vector.
                    CPPoint3D distance = new CPPoint3D(value.X - Polyline.Points[0].X, value.Y - Polyline.Points[0].Y, 0);
                    for (int i = 0; i < Polyline.Points.Count; i++)
                    {
                        Polyline.Points[i].Move(distance);
                    }
                }
            }
        }

        /// <summary>
        /// Definisce il contenuto della linea in termini di punti ( 2 nel caso di line, n nel caso di polyline).
        /// </summary>
        public CPPolyline Polyline { get; private set; }

        /// <summary>
        /// Definisce il contenuto della linea in termini di punti (2: punto iniziale e punto finale).
        /// </summary>
        public CPLine Line { get; private set; }

        /// <summary>
        /// Indica se la polyline è definita come "IsBreakLine".
        /// </summary>
        public bool IsBreakLine
        {
            get
            {
                if ((Polyline == null))
                {
                    return false;
                }
                return Polyline.IsBreakLine;
            }
            set
            {
                if ((Polyline != null))
                {
                    Polyline.IsBreakLine = value;
                }
            }
        }


        /// <summary>
        /// Indica se la polyline è definita come "IsBoundLine".
        /// </summary>
        public bool IsBoundaryLine
        {
            get
            {
                if ((Polyline == null))
                {
                    return false;
                }
                return Polyline.IsBoundaryLine;
            }
            set
            {
                if ((Polyline != null))
                {
                    Polyline.IsBoundaryLine = value;
                }
            }
        }


        /// <summary>
        /// Indica se la polyline è definita come "IsMandatoryLine".
        /// </summary>
        public bool IsMandatoryLine
        {
            get
            {
                if ((Polyline == null))
                {
                    return false;
                }
                return Polyline.IsMandatoryLine;
            }
            set
            {
                if ((Polyline != null))
                {
                    Polyline.IsMandatoryLine = value;
                }
            }
        }

        /// <summary>
        /// Tipo della linea (line/polyline).
        /// </summary>
        public PolylineType PolylineType
        {
            get
            {
                if (GraphType == GraphType.Line)
                {
                    return PolylineType.Line;
                }
                return Polyline.PolylineType;
            }
            set
            {
                if (GraphType != GraphType.Line)
                    Polyline.PolylineType = value;
            }
        }

        /// <summary>
        /// Numero dei punti della linea/polyline.
        /// </summary>
        public int NumPoints
        {
            get
            {
                if (GraphType != GraphType.Line)
                {
                    return Polyline.Points.Count;
                }
                return 2;
            }
            // The setter ignores writes, and ShouldSerializeNumPoints keeps the value out of
            // designer serialisation.
            set {; }
        }
        private bool ShouldSerializeNumPoints()
        {
            return false;
        }

        /// <summary>
        /// Perimetro della linea/polyline.
        /// </summary>
        [TypeConverter(typeof(CPDimensionConverter))]
        public double Perimeter
        {
            get
            {
                if (GraphType == GraphType.Line)
                {
                    return Line.GetCalcLength3D();
                }
                if (Polyline.PolylineType == PolylineType.Polyline)
                {
                    return Polyline.Perimeter;
                }
                // A polyline whose type is not Polyline reports a perimeter of 0.
                return 0;
            }
        }

        /// <summary>
        /// Area della polyline..
        /// </summary>
        public double Area
        {
            get
            {
                if (GraphType == GraphType.Line)
                {
                    // A line has no area, so +∞ is reported instead of 0.
                    return double.PositiveInfinity;
                }
                return Polyline.Area;
            }
        }

        /// <summary>
        /// Azimuth della linea.
        /// </summary>
        public CPAzimuth Azimuth
        {
            get
            {
                if (GraphType == GraphType.Line)
                {
                    return Line.Azimuth;
                }
                // A polyline gets a default azimuth.
                return new CPAzimuth();
            }
        }


        /// <summary>
        /// Punto iniziale della linea/polyline.
        /// </summary>
        public CPPoint3D LineStartPoint
        {
            get
            {
                if (GraphType == GraphType.Line)
                {
                    return Line.StartPoint;
                }
                return Polyline.Points[0];
            }
            set
            {
                if (GraphType == GraphType.Line)
                {
                    Line.StartPoint = value;
                }
                else
                {
                    Polyline.Points[0] = value;
                }
            }
        }

        /// <summary>
        /// Punto finale della linea/polyline.
        /// </summary>
        public CPPoint3D LineEndPoint
        {
            get
            {
                if (GraphType == GraphType.Line)
                {
                    return Line.EndPoint;
                }
                return Polyline.Points[Polyline.Points.Count - 1];
            }
            set
            {
                if (GraphType == GraphType.Line)
                {
                    Line.EndPoint = value;
                }
                else
                {
                    Polyline.Points[Polyline.Points.Count - 1] = value;
                }
            }
        }
        #endregion

        #region constructors

        /// <summary>
        /// Costruttore di una linea
        /// </summary>
        /// <param name="layer">Layer a cui appartiene la polyline.</param>
        /// <param name="dStartX">Coordinata x del punto iniziale della linea.</param>
        /// <param name="dStartY">Coordinata y del punto iniziale della linea.</param>
        /// <param name="dEndX">Coordinata x del punto finale della linea.</param>
        /// <param name="dEndY">Coordinata y del punto finale della linea.</param>
        /// <param name="addToLayer">Indica se il grafico debba essere appeso al layer.</param>
        public CPGraphPolyline(CPLayer layer, CPStyle style, double dStartX, double dStartY, double dEndX, double dEndY, bool addToLayer = true) :
            base(layer, style, GraphType.Line, addToLayer)
        {
            Line = new CPLine(dStartX, dStartY, dEndX, dEndY);
        }

        /// <summary>
        /// Costruttore di una polyline di tipo linea.
        /// </summary>
        /// <param name="layer">Layer a cui appartine la polyline.</param>
        /// <param name="startPt">Punto iniziale della linea.</param>
        /// <param name="endPt">Punto finale della linea.</param>
        /// <param name="addToLayer">Indica se il grafico debba essere appeso al layer.</param>
        public CPGraphPolyline(CPLayer layer, CPStyle style, CPPoint3D startPt, CPPoint3D endPt, bool addToLayer = true) :
            base(layer, style, GraphType.Line, addToLayer)
        {
            Line = new CPLine(startPt, endPt);
        }

        /// <summary>
        /// Costruttore di una polyline di tipo linea.
        /// </summary>
        /// <param name="layer">Layer a cui appartine la polyline.</param>
        /// <param name="line">Linea da cui copiare i punti.</param>
        /// <param name="addToLayer">Indica se il grafico debba essere appeso al layer.</param>
        public CPGraphPolyline(CPLayer layer, CPStyle style, CPLine line, bool addToLayer = true) :
            base(layer, style, GraphType.Line, addToLayer)
        {
            Line = new CPLine(line);
            OwnGeomObject = false;
            // PtOrigin returns LineStartPoint here, which is the new copy, so this sets the start
            // to the same coordinates it already has.
            PtOrigin.SetPoint(line.StartPoint);
        }

        /// <summary>
        /// Costruttore della polyline a>2 punti.
        /// </summary>
        /// <param name="layer">Layer a cui appartine la polyline.</param>
        /// <param name="polyline">Polyline con una serie di punti.</param>
        /// <param name="polylineType">Specifica se la polyline è aperta o chiusa.</param>
        /// <param name="addToLayer">Indica se il grafico debba essere appeso al layer.</param>
        public CPGraphPolyline(CPLayer layer = null, CPStyle style = null, CPPolyline polyline = null, PolylineType polylineType = TortaTix.PolylineType.Polyline, bool addToLayer = true) :
            base(layer, style, GraphType.Polyline, addToLayer)
        {
            // The given polyline is copied, so later edits to the argument do not affect this
            // object. polylineType is used only when no polyline is given.
            if (polyline != null)
                Polyline = new CPPolyline(polyline);
            else
                Polyline = new CPPolyline(polylineType);
        }
        #endregion

        #region copy constructors

        /// <summary>
        /// Copy constructor per la graphpolyline.
        /// </summary>
        /// <param name="graphPolyline">La linea che viene duplicata.</param>
        public CPGraphPolyline(CPGraphPolyline graphPolyline)
            : base(graphPolyline)
        {
            // Polyline is checked first: only the member that is present in the source is copied.
            if (graphPolyline.Polyline != null)
            {
                Polyline = new CPPolyline(graphPolyline.Polyline);
            }
            else if (graphPolyline.Line != null)
            {
                Line = new CPLine(graphPolyline.Line);
            }
        }
        #endregion

        #region methods

        /// <summary>
        /// Metodo per il calcolo di una linea parallela ad una di dato.
        /// </summary>
        /// <param name="outgraphLine">Linea di output.</param>
        /// <param name="distance">Distanza fra la linea di input e quella di output.</param>
        /// <returns>Linea parallela, null se il grafico non è una linea.</returns>
        public CPGraphPolyline Parallel(CPGraphPolyline outgraphLine, double distance)
        {
            if (GraphType == GraphType.Line)
            {
                CPLine parallelLine = Line.Parallel(distance);
                // Both arguments of this overload are ignored except distance. The result is added
                // to the layer, unlike Parallel(double), which passes false.
                return new CPGraphPolyline(Layer, Style, parallelLine);
            }
            return null;
        }

        /// <summary>
        /// Imposta il punto finale dando la lunghezza (orientamento invariato).
        /// </summary>
        /// <param name="length">Lunghezza della nuova linea.</param>
        /// <returns>Esito dell'operazione.</returns>
        public CPStatus SetEndPointForLength(double length)
        {
            if (GraphType == GraphType.Line)
            {
                // The end point moves along the current direction, so the line gets the given length.
                return Line.SetEndPointForLength(length);
            }
            return CPStatus.Invalid_parameter;
        }

        /// <summary>
        /// Metodo per l'aggiunta di un punto alla polyline(non utilizzabile con la tipologia line).
        /// </summary>
        /// <param name="x">Ascissa del punto da inserire.</param>
        /// <param name="y">Ordinata del punto da inserire.</param>
        public void Add3DPoint(double x = 0, double y = 0)
        {
            if (GraphType != GraphType.Line)
            {
                // Z is set to +∞, which the drawing code treats as "no elevation" and replaces
                // with 0.
                Add3DPoint(x, y, Double.PositiveInfinity);
            }
            else
            {
                throw new Exception(CPStatus.Invalid_parameter.ToString());
            }
        }

        /// <summary>
        /// Metodo per l'aggiunta di un punto alla polyline(non utilizzabile con la tipologia line).
        /// </summary>
        /// <param name="dX">Ascissa del punto da inserire.</param>
        /// <param name="dY">Ordinata del punto da inserire.</param>
        /// <param name="dZ">Z del punto da inserire.</param>
        public void Add3DPoint(double dX = 0, double dY = 0, double dZ = 0)
        {
            if (GraphType != GraphType.Line)
            {
                CPPoint3D newPoint = new CPPoint3D(dX, dY, dZ);
                if (Polyline.Points.Count == 0)
                {
                    // The first point sets the origin before it is added. The PtOrigin setter has
                    // no effect with fewer than two points.
                    PtOrigin = newPoint;
                }
                Polyline.Points.Add(newPoint);
            }
            else
            {
                throw new Exception(CPStatus.Invalid_parameter.ToString());
            }
        }

        /// <summary>
        /// Metodo per l'aggiunta di un punto alla polyline(non utilizzabile con la tipologia line).
        /// </summary>
        /// <param name="newPoint">Punto da inserire.</param>
        public void Add3DPoint(CPPoint3D newPoint)
        {
            if (GraphType != GraphType.Line)
            {
                Polyline.Points.Add(newPoint);
            }
            else
            {
                throw new Exception(CPStatus.Invalid_parameter.ToString());
            }
        }

        /// <summary>
        /// Metodo per l'inserimento di un punto alla polyline ad una certa posizione (non utilizzabile con la tipologia line).
        /// </summary>
        /// <param name="elemPos">Posizione per l'inserimento.</param>
        /// <param name="newPoint">Punto da inserire nella lista.</param>
        public void InsertPoint3DAt(int elemPos, CPPoint3D newPoint)
        {
            if (GraphType != GraphType.Line)
            {
                if (Polyline.Points.Count == 0)
                {
                    PtOrigin = newPoint;
                }
                Polyline.Points.Insert(elemPos, newPoint);
            }
            else
            {
                throw new Exception(CPStatus.Invalid_parameter.ToString());
            }
        }

        /// <summary>
        /// Metodo per l'eliminazione di un punto dalla polyline (non utilizzabile con la tipologia line).
        /// </summary>
        /// <param name="newPoint">Punto da eliminare dalla Polyline.</param>
        /// <returns>Esito dell'operazione.</returns>
        public CPStatus DeletePoint3D(CPPoint3D newPoint)
        {
            if (GraphType != GraphType.Line)
            {
                // Points are removed by reference and the result is OK even if the point was not
                // found. The origin is not realigned here, unlike DeletePoint3DAt.
                Polyline.Points.Remove(newPoint);
                return CPStatus.OK;
            }
            return CPStatus.Invalid_parameter;
        }

        /// <summary>
        /// Metodo per l'eliminazione di un punto dalla polyline (non utilizzabile con la tipologia line).
        /// </summary>
        /// <param name="pointIdx">Indice del punto da eliminare dalla Polyline.</param>
        /// <returns>Esito dell'operazione.</returns>
        public CPStatus DeletePoint3DAt(int pointIdx)
        {
            if (GraphType != GraphType.Line)
            {
                Polyline.Points.RemoveAt(pointIdx);
                // The origin is only realigned when the first point is removed and some points
                // remain.
                if (pointIdx == 0 && Polyline.Points.Count > 0)
                    PtOrigin = Polyline.Points[0];
                return CPStatus.OK;
            }
            return CPStatus.Invalid_parameter;
        }

        /// <summary>
        /// Metodo per il recupero dello stile della polyline.
        /// </summary>
        /// <returns>Stile associato.</returns>
        public CPStyle GetStyle()
        {
            return Style;
        }

        /// <summary>
        /// Metodo per populare la collezione di drawable associata al grafico corrente.
        /// </summary>
        /// <param name="filter">Filtro associato al grafico correntemente(può essere null).</param>
        /// <param name="isLink">Indica se il grafico è una link oppure no(utilizzato per il colore dello sfondo da applicare).</param>
        /// <returns>Collezione di drawable.</returns>
        public override CPDrawableCollection PopulateDrawableCollection(CPObjectFilter filter, bool isLink)
        {
            // The collection is rebuilt on every call. The order Type, LineColor, LineThickness,
            // pattern, Geometry is kept, and a failure at any format step stops the rest.
            DrawableCollection.Clear();
            var attibuteLine = GetLineAttribute(0);
            CPPoint3DCollection copiedPoints = new CPPoint3DCollection();
            Color lineColor = attibuteLine.Color;
            GetFollowColor(ref lineColor);
            // Se il settings specifica di considerare le breakline come tali, 
            // viene assegnato il colore specificato nel settings per la loro rappresentazione
            if (IsBreakLine || IsBoundaryLine || IsMandatoryLine)
            {
                // Se il settings dice di mostrare la linee di tipo breakline, boundline, mandatoryline
                if (GraphDoc.Settings.ContourSettings.ShowBreakLines )
                {
                    lineColor = GraphDoc.Settings.ContourSettings.BreakLineColor;
                }
            }
            if (DrawableCollection.AddDrawableFormat(DrawableType.Begin, this) == CPStatus.OK)
            {
                if (DrawableCollection.AddDrawableFormat(DrawableType.SetColor, lineColor) == CPStatus.OK)
                {
                    if (DrawableCollection.AddDrawableFormat(DrawableType.SetThickness, attibuteLine.Thickness) == CPStatus.OK)
                    {
                        // In caso di pattern, quindi linea composita, lo si calcola e lo si aggiunge alla collezioni dei drawables
                        if (GraphType != GraphType.Line)
                        {
                            for (int i = 0; i < Polyline.Points.Count; i++)
                            {
                                CPPoint3D point = Polyline.Points[i];
                                // +∞ Z is drawn at 0 so the pattern gets finite coordinates.
                                CPPoint3D copiedPoint = new CPPoint3D(point.X, point.Y, point.Z != double.PositiveInfinity ? point.Z : 0);
                                copiedPoints.Add(copiedPoint);
                            }
                            DrawableCollection.AddRange(attibuteLine.PatternLine.PopulateDrawableCollection(copiedPoints, PolylineType));
                        }
                        else
                        {
                            CPPoint3D xyzPoint = Line.StartPoint;
                            CPPoint3D copiedPoint = null;
                            if (xyzPoint.IsValid3D())
                            {
                                copiedPoint = new CPPoint3D(xyzPoint.X, xyzPoint.Y, xyzPoint.Z);
                                copiedPoints.Add(copiedPoint);
                            }
                            else
                            {
                                copiedPoint = new CPPoint3D(xyzPoint.X, xyzPoint.Y, 0);
                                copiedPoints.Add(copiedPoint);
                            }

                            xyzPoint = Line.EndPoint;
                            if (xyzPoint.IsValid3D())
                            {
                                copiedPoint = new CPPoint3D(xyzPoint.X, xyzPoint.Y, xyzPoint.Z);
                                copiedPoints.Add(copiedPoint);
                            }
                            else
                            {
                                copiedPoint = new CPPoint3D(xyzPoint.X, xyzPoint.Y, 0);
                                copiedPoints.Add(copiedPoint);
                            }
                            DrawableCollection.AddRange(attibuteLine.PatternLine.PopulateDrawableCollection(copiedPoints, PolylineType.Polyline));
                        }
                        // Nel caso della link, viene settato il colore per la rappresentazione casellata del grafico
                        if (isLink)
                        {
                            DrawableCollection.AddDrawableFormat(DrawableType.AlphaColor, GraphDoc.Settings.DrawingSettings.AlphaColorForLinks);
                        }

                        if (DrawableCollection.AddDrawable(DrawableType.End) == CPStatus.OK)
                        {
                            // Bounds are recalculated only when the geometry drawable was added.
                            CalculateMaxMin();
                        }
                    }
                }
            }
            return DrawableCollection;
        }

        /// <summary>
        /// Indica se il grafico accetta, a livello di snap degli elementi geometrici, la tipologia di snap in ingresso.
        /// </summary>
        /// <param name="type">Tipo di snap.</param>
        /// <returns>True, se il grafico accetta il tipo di snap specificato.</returns>
        public override bool AcceptSnapType(SnapType type)
        {
            switch (type)
            {
                case SnapType.Point:
                case SnapType.Middle:
                case SnapType.Perpendicular:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Effettua il calcolo del punto di snap in funzione del cursore rispetto ad un particolare punto.
        /// </summary>
        /// <param name="snapType">Tipo di snap richiesto.</param>
        /// <param name="cursorPosition">Posizione del cursore.</param>
        /// <param name="origin">Origine per il calcolo degli snap sulla linea gemetrica.</param>
        /// <returns>Punto di snap calcolato.</returns>
        public override CPPoint3D GetSnapPoint(SnapType snapType, CPPoint3D cursorPosition, CPPoint3D origin = null)
        {
            switch (snapType)
            {
                case SnapType.Point:
                    if (GraphType == GraphType.Line)
                    {
                        // If the cursor is at the same distance from both ends, the end point is
                        // chosen.
                        if (cursorPosition.GetDistance(Line.StartPoint) < cursorPosition.GetDistance(Line.EndPoint))
                        {
                            return new CPPoint3D(Line.StartPoint);
                        }
                        return new CPPoint3D(Line.EndPoint);
                    }
                    else
                    {
                        double dMinDist = Double.PositiveInfinity;
                        CPPoint3D nearPoint = null;
                        foreach (CPPoint3D point in Polyline.Points)
                        {
                            var dist = cursorPosition.GetDistance(point );
                            if (dist < dMinDist)
                            {
                                dMinDist = dist;
                                nearPoint = point;
                            }
                        }
                        // If the polyline has no points, nearPoint stays null and is passed to the
                        // copy constructor.
                        return new CPPoint3D(nearPoint);
                    }
                case SnapType.Perpendicular:
                case SnapType.Middle:
                    {
                        CPLine nearLine = null;
                        if (GraphType == GraphType.Line)
                        {
                            nearLine = new CPLine(Line.StartPoint, Line.EndPoint);
                        }
                        else
                        {
                            double dMinDist = Double.PositiveInfinity;
                            // When the type is not Polyline the step is 2, so only every other
                            // point pair is tested as a segment.
                            for (int i = 0; i < Polyline.Points.Count - 1; i += PolylineType == PolylineType.Polyline ? 1 : 2) //alla fine si arriva arriva sempre all'elemento minore di quello attuale, quindi basta arrivare fino a <
                            {
                                CPLine partialLine = new CPLine(Polyline.Points[i], Polyline.Points[i + 1]);
                                var distance = partialLine.Distance(cursorPosition);
                                if (distance < dMinDist)
                                {
                                    dMinDist = distance;
                                    nearLine = partialLine;
                                }
                            }
                        }
                        if (snapType == SnapType.Middle)
                        {
                            // A new point is returned, so the caller cannot move the line's own
                            // middle point.
                            return new CPPoint3D(nearLine.MiddlePoint);
                        }
                        // A perpendicular snap needs a valid reference origin to project. Without
                        // one, no snap point is returned.
                        if (origin == null || !origin.IsValid()) return null;
                        return nearLine.PointProjection(origin, false);
                    }
                default:
                    return base.GetSnapPoint(snapType, cursorPosition, origin);
            }
        }

        /// <summary>
        /// Metodo che calcola i blips dell'oggetto.
        /// </summary>
        /// <param name="filter">Filtro.</param>
        /// <returns>Lista dei punti di blip.</returns>
        protected override List<CPBlip> CalculateBlips(CPObjectFilter filter)
        {
            var listBlips = new List<CPBlip>();

            if (GraphType != GraphType.Line)
            {
                // Shared vertices get a node blip from each adjacent segment, so interior vertices
                // are listed twice.
                for (int i = 0; i < Polyline.Points.Count - 1; i++)
                {
                    CPPoint3D point = Polyline.Points[i];
                    CPPoint3D nextPoint = Polyline.Points[i + 1];
                    CPLine line = new CPLine(point, nextPoint);
                    // Punto di estremità 1.
                    listBlips.Add(new CPBlip(this, point.X, point.Y, point.Z, CPBlipType.None));
                    // Purnto di estremità 2.
                    listBlips.Add(new CPBlip(this, nextPoint.X, nextPoint.Y, nextPoint.Z, CPBlipType.None));
                    // Punto di mezzeria.
                    listBlips.Add(new CPBlip(this, line.MiddlePoint.X, line.MiddlePoint.Y, line.MiddlePoint.Z, CPBlipType.MiddlePoint));
                }
            }
            else
            {
                // Punto di estremità 1.
                listBlips.Add(new CPBlip(this, Line.StartPoint.X, Line.StartPoint.Y, Line.StartPoint.Z, CPBlipType.Center));
                // Purnto di estremità 2.
                listBlips.Add(new CPBlip(this, Line.EndPoint.X, Line.EndPoint.Y, Line.EndPoint.Z, CPBlipType.None));
                // Punto di mezzeria.
                listBlips.Add(new CPBlip(this, Line.MiddlePoint.X, Line.MiddlePoint.Y, Line.MiddlePoint.Z, CPBlipType.MiddlePoint));
            }
            return listBlips;
        }

        /// <summary>
        /// Ritorna la collezione di punti associati alla polyline.
        /// </summary>
        /// <returns>Collezione di punti associati alla polyline.</returns>
        public override System.Collections.ObjectModel.Collection<CPPoint3D> GetPoints()
        {
            var list = new System.Collections.ObjectModel.Collection<CPPoint3D>();
            // The offset is all zeros, so polyline points come back as copies at their own
            // coordinates. Line points are returned by reference, not copied.
            CPPoint3D offset = new CPPoint3D(0d, 0d, 0);
            if (GraphType != GraphType.Line)
            {
                for (int i = 0; i < Polyline.Points.Count; i++)
                {
                    var curPoint = Polyline.Points[i];
                    list.Add(new CPPoint3D(offset.X + curPoint.X,
                                            offset.Y + curPoint.Y,
                                            offset.Z + curPoint.Z));
                }
            }
            else
            {
                list.Add(Line.StartPoint);
                list.Add(Line.EndPoint);
            }
            return list;
        }

        /// <summary>
        /// Metodo per capire se la polyline è chiusa.
        /// </summary>
        /// <returns>True se è chiusa, false altrimenti.</returns>
        public override bool IsClosed()
        {
            // Fewer than three points can never form a closed shape.
            if (Polyline == null || Polyline.Points.Count < 3) return false;
            return Polyline.IsClosed();
        }

        /// <summary>
        /// Metodo necessario per ridisegnare l'oggetto a seguito di spostamento.
        /// </summary>
        /// <param name="vector">Vettore lungo cui deve avvenire lo spostamento.</param>
        /// <param name="recalculateDrawables">Serve a ridefinire i drawables associati all'oggetto dopo aver geometricamente spostato.</param>
        public override void MoveObject(CPPoint3D vector, bool recalculateDrawables = true)
        {
            // This branch covers Polyline and Polygon. Any other type is treated as a Line,
            // including other polyline types, which then find Line null.
            if (PolylineType == PolylineType.Polyline || PolylineType == PolylineType.Polygon)
            {
                foreach (CPPoint3D point in Polyline.Points)
                {
                    point.X += vector.X;
                    point.Y += vector.Y;
                    point.Z += vector.Z;
                }
            }
            else
            {
                Line.StartPoint.X += vector.X;
                Line.StartPoint.Y += vector.Y;
                Line.StartPoint.Z += vector.Z;
                Line.EndPoint.X += vector.X;
                Line.EndPoint.Y += vector.Y;
                Line.EndPoint.Z += vector.Z;
            }
        }

        /// <summary>
        /// Metodo necessario per ridisegnare l'oggetto a seguito di scala.
        /// </summary>
        /// <param name="scale">Fattore di scala.</param>
        /// <param name="origin">Punto origine cui l'operazione di scala fa riferimento.</param>
        public override void ScaleObject(double scale, CPPoint3D origin)
        {
            if (PolylineType == PolylineType.Polyline || PolylineType == PolylineType.Polygon)
            {
                foreach (CPPoint3D point in Polyline.Points)
                {
                    CPPoint3D scaled2 = point.Scale(scale, origin);
                    point.X = scaled2.X;
                    point.Y = scaled2.Y;
                    // Scaling flattens every point to Z 0.
                    point.Z = 0;
                }
            }
            else
            {
                Line.StartPoint = Line.StartPoint.Scale(scale, origin);
                Line.StartPoint.Z = 0;
                Line.EndPoint = Line.EndPoint.Scale(scale, origin);
                Line.EndPoint.Z = 0;
            }
            base.ScaleObject(scale, origin);
        }

        /// <summary>
        /// Metodo necessario per ridisegnare l'oggetto a seguito di rotazione.
        /// </summary>
        /// <param name="rotRadian">Angolo espresso in radianti.</param>
        /// <param name="rotOrigin">Punto origine.</param>
        public override void RotateObject(double rotRadian, CPPoint3D rotOrigin)
        {
            if (PolylineType == PolylineType.Polyline || PolylineType == PolylineType.Polygon)
            {
                foreach (CPPoint3D point in Polyline.Points)
                {
                    CPPoint3D rotated = point.Rotate(rotRadian, rotOrigin);
                    point.X = rotated.X;
                    // Rotation only changes X and Y, so Z is preserved.
                    point.Y = rotated.Y;
                }
            }
            else
            {
                Line.StartPoint = Line.StartPoint.Rotate(rotRadian, rotOrigin);
                Line.EndPoint = Line.EndPoint.Rotate(rotRadian, rotOrigin);
            }
            base.RotateObject(rotRadian, rotOrigin);
        }

        /// <summary>
        /// Metodo per il calcolo della lunghezza della linea.
        /// </summary>
        /// <returns>Il valore del perimetro della linea/polyline.</returns>
        public override double GetLength()
        {
            return Perimeter;
        }

        /// <summary>
        /// Metodo per la rappresentazione testuale dell'oggetto
        /// </summary>
        /// <returns>Stringa di rappresentazione.</returns>
        public override string ToString()
        {
            if (GraphType != GraphType.Line)
            {
                return base.ToString() + " " + Polyline.ToString();
            }
            return base.ToString() + " " + Line.ToString();
        }

        /// <summary>
        /// Metodo per l'estensione della linea.
        /// </summary>
        /// <param name="targetObject">Oggetto bersaglio.</param>
        /// <param name="ptExtensible">Punto che indica che lato della linea selezionare nel caso di linea composta.</param>
        /// <returns>True se l'estensione è correttamente avvenuta, false altrimenti.</returns>
        public override bool ExtentObject(CPGraphObject targetObject, CPPoint3D ptExtensible)
        {
            bool last = false;
            // "last" comes back true when the segment to extend was reversed or taken from the
            // tail. It decides which end of this object receives the new point below.
            CPLine extensibleLine = GetExtensibleLineFromPolyline(ptExtensible, ref last);
            bool extended = false;
            if (targetObject.GraphType == GraphType.Line)
            {
                extended = extensibleLine.Extent(((CPGraphPolyline)targetObject).Line);
            }
            else if (targetObject.GraphType == GraphType.Polyline)
            {
                extended = extensibleLine.Extent(((CPGraphPolyline)targetObject).Polyline);
            }
            else if (targetObject.GraphType == GraphType.Arc)
            {
                extended = extensibleLine.Extent(((CPGraphArc)targetObject).Arc);
            }
            else if (targetObject.GraphType == GraphType.Clothoid)
            {
                extended = extensibleLine.Extent(((CPGraphClothoid)targetObject).Clothoid);
            }
            else if (targetObject.GraphType == GraphType.Parabola)
            {
                extended = extensibleLine.Extent(((CPGraphParabola)targetObject).Parabola);
            }
            if (extended)
            {
                if (PolylineType == PolylineType.Line)
                {
                    // In the Line branch, "last" means the start point was nearer and the line was
                    // reversed, so its new end point becomes this line's start.
                    if (last)
                    {
                        this.Line.StartPoint = extensibleLine.EndPoint;
                    }
                    else
                    {
                        this.Line.EndPoint = extensibleLine.EndPoint;
                    }
                }
                else
                {
                    if (last)
                    {
                        this.Polyline.Points[Polyline.Points.Count - 1] = extensibleLine.EndPoint;
                    }
                    else
                    {
                        // In the polyline branch, "last" false means the first segment was
                        // reversed and extended, so the new point replaces the first vertex.
                        this.Polyline.Points[0] = extensibleLine.EndPoint;
                    }
                }
            }
            return extended;
        }

        /// <summary>
        /// Metodo per l'estrazione di un particolare segmento (line) da una polyline.
        /// </summary>
        /// <param name="ptExtensible">Punto che indichi il segmento target.</param>
        /// <param name="last">Se true vuol dire che si sta puntando al segmento finale, falso viceversa.</param>
        /// <returns>Linea n-esima richiesta.</returns>
        private CPLine GetExtensibleLineFromPolyline(CPPoint3D ptExtensible, ref bool last)
        {
            CPLine extensibleLine = null;
            if (PolylineType == PolylineType.Line)
            {
                CPLine tempLine = Line;
                if (tempLine.StartPoint.GetDistance(ptExtensible) < tempLine.EndPoint.GetDistance(ptExtensible))
                {
                    // The segment is reversed so the near end becomes EndPoint, because extension
                    // always acts on EndPoint.
                    extensibleLine = new CPLine(tempLine.EndPoint, tempLine.StartPoint);
                    last = true;
                }
                else
                {
                    extensibleLine = new CPLine(tempLine);
                }
            }
            else
            {
                // The first and last segments are fetched before the count check. With exactly two
                // points they are the same segment.
                CPLine startLine = Polyline.GetLineAt(0);
                CPLine endLine = Polyline.GetLineAt(Polyline.Points.Count - 2);
                if (Polyline.Points.Count == 2)
                {
                    if (startLine.StartPoint.GetDistance(ptExtensible) < startLine.EndPoint.GetDistance(ptExtensible))
                    {
                        extensibleLine = new CPLine(startLine.EndPoint, startLine.StartPoint);
                    }
                    else
                    {
                        extensibleLine = startLine;
                        last = true;
                    }
                }
                else
                {
                    // With three or more points, the nearer of the first and last segments is
                    // extended. The first segment is reversed so its start vertex becomes the
                    // moving end, and "last" stays false.
                    if (startLine.AbsDistance(ptExtensible) < endLine.AbsDistance(ptExtensible))
                    {
                        extensibleLine = new CPLine(startLine.EndPoint, startLine.StartPoint);
                    }
                    else
                    {
                        extensibleLine = endLine;
                        last = true;
                    }
                }
            }
            return extensibleLine;

        }

        /// <summary>
        /// Metodo per il calcolo di una linea parallela alla corrente.
        /// </summary>
        /// <param name="distance">Distanza di parallelismo.</param>
        /// <returns>Linea parallela.</returns>
        public CPGraphPolyline Parallel(double distance)
        {
            CPGraphPolyline gparallelLine = null;
            // The Polyline and Polygon types are handled as a point list here. Every other type
            // takes the Line branch.
            if (PolylineType == PolylineType.Polyline || PolylineType == PolylineType.Polygon)
            {
                CPPolyline polyline = new CPPolyline(Polyline);
                gparallelLine = new CPGraphPolyline(Layer, Style, polyline, PolylineType.Polyline, false);
            }
            else
            {
                CPLine line = new CPLine(Line);
                gparallelLine = new CPGraphPolyline(Layer, Style, line, false);
            }
            // A zero distance returns the unmodified copy. A positive distance goes to the side at
            // azimuth + π/2, and a negative one to the opposite side.
            if (distance != 0)
            {
                if (PolylineType == PolylineType.Polyline || PolylineType == PolylineType.Polygon)
                {
                    // The output is rebuilt from scratch: the copied points were only the starting
                    // content and are discarded before the offset points are added.
                    gparallelLine.Polyline.Points.Clear();
                    int count = Polyline.Points.Count;
                    CPPoint3D parpt = new CPPoint3D();
                    // The first vertex is offset perpendicular to the first segment. This needs at
                    // least two points, otherwise indexing Points[1] throws.
                    CPAzimuth az = new CPAzimuth(Polyline.Points[0], Polyline.Points[1]);
                    parpt.CalcPointCoord(Polyline.Points[0], az.Radian + Math.PI / 2, distance);
                    gparallelLine.Polyline.Points.Add(parpt);

                    for (int i = 1; i < count - 1; i++)
                    {
                        parpt = new CPPoint3D();
                        CPAzimuth newAz = new CPAzimuth(Polyline.Points[i], Polyline.Points[i + 1]);
                        // The turn between the incoming and outgoing azimuths is folded into the
                        // range 0..π, so the half-angle below is always the smaller one.
                        CPAngle bisector = new CPAngle(newAz.Radian - az.Radian);
                        if (bisector.Radian > Math.PI) bisector = 2 * Math.PI - bisector;
                        // The sign of the turn (left or right of the previous segment) decides
                        // which way the offset vertex is rotated off the outgoing direction. Zero
                        // means the three points are collinear.
                        int side = CPMath.SignedSide(Polyline.Points[i - 1].X, Polyline.Points[i - 1].Y, Polyline.Points[i].X,
                            Polyline.Points[i].Y, Polyline.Points[i + 1].X, Polyline.Points[i + 1].Y);

                        if (side != 0)
                        {
                            var newAngle = new CPAngle((bisector.Radian * side) / 2);
                            newAngle += Math.PI / 2;
                            // The offset distance is divided by cos(half the turn) so both
                            // adjacent offset segments stay exactly "distance" away from the
                            // original ones. For example, with a 90° turn and distance 1, the
                            // vertex moves 1/cos(45°) ≈ 1.414 along the bisector.
                            parpt = new CPPoint3D(Polyline.Points[i], (double)(newAz + newAngle.Radian), distance / Math.Cos(bisector.Radian / 2));
                        }
                        else
                        {
                            // For collinear points there is no turn, so a plain perpendicular
                            // offset from the outgoing direction is used.
                            parpt = new CPPoint3D(Polyline.Points[i], (double)(newAz + Math.PI / 2), distance);
                        }
                        gparallelLine.Polyline.Points.Add(parpt);
                        // The outgoing azimuth becomes the incoming one for the next vertex.
                        az = newAz;
                    }
                    CPPoint3D lastpt = new CPPoint3D();
                    // The last vertex is offset perpendicular to the last segment only, mirroring
                    // the first vertex.
                    CPAzimuth lastAz = new CPAzimuth(Polyline.Points[count - 2], Polyline.Points[count - 1]);
                    lastpt.CalcPointCoord(Polyline.Points[count - 1], lastAz.Radian + Math.PI / 2, distance);
                    gparallelLine.Polyline.Points.Add(lastpt);
                }
                else
                {
                    var bariEquation = new CPAzimuth(Line.StartPoint, Line.EndPoint);
                    gparallelLine.Line.StartPoint.CalcPointCoord(Line.StartPoint, bariEquation.Radian + Math.PI / 2, distance);
                    gparallelLine.Line.EndPoint.CalcPointCoord(Line.EndPoint, bariEquation.Radian + Math.PI / 2, distance);
                }
            }
            return gparallelLine;
        }

        /// <summary>
        /// Ritorna la distanza nel piano XY tra il link ed un punto assegnato.
        /// </summary>
        /// <param name="pt">Punto da cui calcolara la distanza nel piano XY.</param>
        /// <param name="idxSeg">Se polyline, indica il segmento da considerare (per default è zero).</param>
        /// <returns>Distanza con segno dal segmento.</returns>
        public double XYDistanceToPoint(CPPoint3D pt, int idxSeg = 0)
        {
            CPLine line = null;
            if (PolylineType == PolylineType.Polyline || PolylineType == PolylineType.Polygon)
            {
                // An index past the last segment is clamped to the last segment. A negative index
                // is not checked.
                if (idxSeg > Polyline.Points.Count - 2) idxSeg = Polyline.Points.Count - 2;
                line = new CPLine(Polyline.Points[idxSeg], Polyline.Points[idxSeg + 1]);
            }
            else
            {
                line = Line;
            }
            var side = CPMath.Side(line.StartPoint.X, line.StartPoint.Y, line.EndPoint.X, line.EndPoint.Y, pt.X, pt.Y);

            CPPoint3D projection = line.PointProjection(pt, false);
            double dist = pt.GetDistance(projection);
            // The sign is flipped when the point lies on side 1 of the segment, so the result is a
            // signed offset and not a plain distance.
            dist = (int)side == 1 ? -dist : dist;
            return dist;
        }

        /// <summary>
        /// Ritorna il segmento della polyline più vicino al cursore.
        /// </summary>
        /// <param name="ptCursor">Posizione del cursore.</param>
        /// <returns>Segmento più vicino al cursore.</returns>
        public CPLine GetLineAtCursor(CPPoint3D ptCursor)
        {
            // GetIndexAtCursor can return -1, which is passed straight to GetLineAt.
            return Polyline.GetLineAt(GetIndexAtCursor(ptCursor));
        }

        /// <summary>
        /// Metodo per il calcolo della distanza di una linea al cursore del mouse.
        /// </summary>
        /// <param name="ptCursor">Posizione del cursore in termini di coordinate UOR.</param>
        /// <returns>Indice della mindist trovata.</returns>
        public int GetIndexAtCursor(CPPoint3D ptCursor)
        {
            // The result stays -1 when no segment accepts a projection of the cursor (the true
            // flag on PointProjection), or when there are fewer than two points.
            int imindist = -1;
            double minDist = Double.PositiveInfinity;
            for (int i = 0; i < Polyline.Points.Count - 1; i++)
            {
                CPLine line = Polyline.GetLineAt(i);
                CPPoint3D tmp = line.PointProjection(ptCursor, true);
                if (tmp != null)
                {
                    double dist = tmp.GetDistance(ptCursor);
                    if (dist < minDist)
                    {
                        minDist = dist;
                        imindist = i;
                    }
                }
            }
            return imindist;
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Deserializzazione di CPGraphPolyline.
        /// </summary>
        /// <param name="binStream">Flusso in lettura.</param>
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            // The geometry is read only when the base header reports version 1. For any other
            // version Line and Polyline keep their current values.
            if (Version == 1)
            {
                // Both members are cleared first, so after loading exactly one of them matches
                // GraphType.
                Line = null;
                Polyline = null;
                if (GraphType == GraphType.Line)
                {
                    Line = new CPLine();
                    Line.SerializeIn(binStream);
                }
                else
                {
                    Polyline = new CPPolyline();
                    Polyline.SerializeIn(binStream);
                }
            }
        }

        /// <summary>
        /// Serializzazione di CPGraphPolyline.
        /// </summary>
        /// <param name="binStream">Flusso in scrittura.</param>
        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            // Line or Polyline is written according to GraphType, which must match what
            // SerializeIn expects to read back.
            if (GraphType == GraphType.Line)
            {
                Line.SerializeOut(binStream);
            }
            else
            {
                Polyline.SerializeOut(binStream);
            }
        }

        #endregion
    }
}
