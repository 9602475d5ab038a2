using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;
using SysaNix;
using CPEngineControl;
using CPEngineControl.Drawable;
using CPEngineControl.Interfaces;
using TortaTix.BasicObjects;
using TortaTix.General;
using TortaTix.Point;
using CPGraphic.Attribute;
using CPGraphic.Layer;
using CPGraphic.Pattern;
using CPGraphic.Style;

namespace CPGraphic.GraphObject
{
    public class CPGraphRamp : CPExtendedGraphObject
    {
        public CPGraphRamp(CPLayer layer = null, CPStyle style = null, Collection<CPGraphObject> headGraphObjectCollection = null, Collection<CPGraphObject> footGraphObjectCollection = null, Collection<CPGraphObject> SelectedHeadGraphObjectCollection = null, Collection<CPGraphObject> SelectedFootGraphObjectCollection = null, bool bAddToLayer = false) : base(layer, style, GraphType.Ramp, bAddToLayer)
        {
            // If either edge is missing, its segment manager stays null, and DrawRamp will fail on
            // the first segment lookup.
            this.ObjCollection = new CPGraphObjCollection(null, 1);
            
            //Gets all Head Graph Objects and joins them in a collection and a segment line manager
            if (headGraphObjectCollection != null && headGraphObjectCollection.Count > 0)
            {
                // The selected head collection is walked only when the head collection itself is
                // non-empty; it is assumed to be non-null in that case.
                foreach (CPGraphObject graphObject in SelectedHeadGraphObjectCollection)
                {
                    this.ObjCollection.Add(graphObject);
                }

                // The foot entries are appended after the head entries, so this count marks where
                // the foot begins. If no head is given, it stays 0.
                this.idxStartFoot = this.ObjCollection.Count;
                // The segment managers are built from the full head and foot collections, while
                // ObjCollection keeps only the selected objects for saving.
                this.HeadSegmentManager = new SegmentLineManager(headGraphObjectCollection);
            }
            //Gets all Foot Graph Objects and joins them in a collection and a segment line manager
            if (footGraphObjectCollection != null && footGraphObjectCollection.Count > 0)
            {   
                foreach (CPGraphObject graphObject in SelectedFootGraphObjectCollection)
                {
                    this.ObjCollection.Add(graphObject);
                }

                this.FootSegmentManager = new SegmentLineManager(footGraphObjectCollection);
            }
        }
        
        public CPGraphRamp(CPGraphRamp graphRamp) : base(graphRamp) { }
        
        //Ramp type
        public RampType RampType
        {
            get
            {
                return this.GetRampType(2);
            }
            set
            {
                SetRampType(2, value);
            }
        }
        
        //Major percentage
        public double MajorTracePercent
        {
            get
            {
                return this.GetRampMajorTracePercent(2);
            }
            set
            {
                SetRampMajorTracePercent(2, value);
            }
        }
        
        //Minor percentage
        public double MinorTracePercent
        {
            get
            {
                return this.GetRampMinorTracePercent(2);
            }
            set
            {
                SetRampMinorTracePercent(2, value);
            }
        }
        
        //Distance between each major line intercepions
        [TypeConverter(typeof(CPDimensionConverter))]
        public double Distance
        {
            get
            {
                return this.GetRampDistance(2);
            }
            set
            {
                SetRampDistance(2, value);
            }
        }
        
        //Fix Crossing Lines
        public bool FixCrossLines
        {
            get
            {
                return this.GetRampFixCrossLines(2);
            }
            set
            {
                SetRampFixCrossLines(2, value);
            }
        }
        
        //Fix Big Spaces
        public bool FixBigSpaces
        {
            get
            {
                return this.GetRampFixBigSpaces(2);
            }
            set
            {
                SetRampFixBigSpaces(2, value);
            }
        }
        
        //Invert Footer Selection
        public bool InvertFooter
        {
            get
            {
                return this.GetRampInvertFooter(2);
            }
            set
            {
                SetRampInvertFooter(2, value);
            }
        }
        
        #region Pattern and Style
        
        //Major line attributes
        public Color MajorLineColor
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
        
        public CPPatternLine MajorPattern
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
        
        public double MajorThickness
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
        
        //Minor line attributes
        public Color MinorLineColor
        {
            get
            {
                return GetLineColor(1);
            }
            set
            {
                SetLineColor(1, value);
            }
        }
        
        public CPPatternLine MinorPattern
        {
            get
            {
                return GetLinePattern(1);
            }
            set
            {
                SetLinePattern(1, value);
            }
        }
        
        public double MinorThickness
        {
            get
            {
                return GetLineThickness(1);
            }
            set
            {
                SetLineThickness(1, value);
            }
        }
        #endregion
        
        //Manager for lines in the footer, connects all footer lines in one
        public SegmentLineManager FootSegmentManager;
        //Manager for lines in the header
        public SegmentLineManager HeadSegmentManager;
        //Variable used only to determine where the footer starts, in the object collection
        public int idxStartFoot;
        //Variable images to calculate if pick points lies outside the gantt graph
        CPLine ghostLine1;
        CPLine ghostLine2;
        //Collection of Final gantt lines
        private Collection<TortaTix.BasicObjects.CPLine> FinalLines = new Collection<TortaTix.BasicObjects.CPLine>();
        //Temporary distance list to order lines in the collection
        Dictionary<double, TortaTix.BasicObjects.CPLine> FootPointDistance = new Dictionary<double, CPLine>();
        Dictionary<double, TortaTix.BasicObjects.CPLine> HeadPointDistance = new Dictionary<double, CPLine>();
        //Temporary collection of gantt lines
        Collection<TortaTix.BasicObjects.CPLine> LinesTraced = new Collection<TortaTix.BasicObjects.CPLine>();
        //Temporary collection of gantt lines that intercept the foot in the first draw - used to fix crossing lines
        Collection<TortaTix.BasicObjects.CPLine> LinesIntercepted = new Collection<TortaTix.BasicObjects.CPLine>();
        //Collection of points in the Gantt graph
        Collection<CPPoint3D> LinePoints = new Collection<CPPoint3D>();

        //Create the gantt graph
        public override CPDrawableCollection PopulateDrawableCollection(CPObjectFilter filter, bool isLink)
        {
            //Creates block color if the parent is a block - otherwise is the same as MajorLineColor
            base.PopulateDrawableCollection(filter, isLink);

            // The base call fills the collection first; it is cleared here so the ramp rebuilds
            // its own drawables from scratch on every call.
            this.DrawableCollection.Clear();

            CPPoint3D aux = new CPPoint3D(this.PtOrigin);
            if (this.Block != null)
            {
                aux.X += this.Block.PtOrigin.X;
                aux.Y += Block.PtOrigin.Y;
                aux.Z += this.Block.PtOrigin.Z;
            }
            
            Color result1 = MajorLineColor;
            GetFollowColor(ref result1);
            
            DrawableCollection.AddDrawableFormat(DrawableType.GroupStart, this); //set movable
            if (DrawableCollection.AddDrawableFormat(DrawableType.Begin, this) == CPStatus.OK       //set visible
                && DrawableCollection.AddDrawableFormat(DrawableType.SetColor, result1) == CPStatus.OK   //define color
                && DrawableCollection.AddDrawableFormat(DrawableType.SetThickness, MajorThickness) == CPStatus.OK //define Thickness
                && DrawableCollection.AddDrawable(DrawableType.End) == CPStatus.OK           //start matrix with new origin
                )
            {
                #region Ramp drawing
                
                CPPoint3D calcOrix = new CPPoint3D(0.0,0.0,0.0);
                CPPoint3D calcPt = new CPPoint3D(calcOrix.X + PtOrigin.X, calcOrix.Y + PtOrigin.Y, calcOrix.Z + PtOrigin.Z);

                DrawableCollection.AddDrawable(DrawableType.Separator);

                DrawRamp(isLink);

                //check link alpha
                if (isLink)
                {
                    DrawableCollection.AddDrawableFormat(DrawableType.AlphaColor, GraphDoc.Settings.DrawingSettings.AlphaColorForLinks);
                }

                if (DrawableCollection.AddDrawable(DrawableType.Separator) == CPStatus.OK)
                {
                    DrawableCollection.AddDrawable(DrawableType.GroupEnd);
                    this.CalculateMaxMin();
                }

                #endregion
            }
            return DrawableCollection;
        }
        
        #region DrawRamp
        
        //Create the Ramp
        void DrawRamp(bool isLink)
        {
            // The working collections are instance fields shared across draws, so they must be
            // emptied first or lines and blip points from the previous draw would pile up.
            FootPointDistance.Clear();
            HeadPointDistance.Clear();
            LinesTraced.Clear();
            LinesIntercepted.Clear();
            FinalLines.Clear();
            LinePoints.Clear();
            
            //Initialize the ghost variable to verify if the point is bigger than the Footer Size
            InitializeGhostLine();
            
            //Draws all perpendiculars that start in the head and intercepts the foot lines
            InsertPerpendicularLines();

            //optional functions
            if (FixCrossLines)
            {
                this.RunFixCrossLines();
            }
            else
            {
                // Without crossing repair, every traced line is kept as drawn.
                FinalLines = CopyCollection(LinesTraced);
            }
            
            // This runs after FinalLines is set, because RunFixBigSpaces starts from a copy of
            // FinalLines.
            if (FixBigSpaces)
            {
                this.RunFixBigSpaces();
            }
            
            this.DrawLines(isLink);
        }
       
		//Initialize Ghost verification line that checks if point is outside the Footer Size
        private void InitializeGhostLine()
        {
            CPPoint3D intersectionTest = new CPPoint3D();
            
            //creates the ghost lines depending if the selection starts outside the foot segment
            if(InvertFooter == true){
                //check if intersects the ghost line, if it does, intersection variable will have null values
                ghostLine1 = new CPLine(FootSegmentManager.GetLastSegment().EndPoint,HeadSegmentManager.GetFirstSegment().StartPoint);
                ghostLine2 = new CPLine(FootSegmentManager.GetFirstSegment().StartPoint,HeadSegmentManager.GetLastSegment().EndPoint);
            }else{
                ghostLine1 = new CPLine(FootSegmentManager.GetFirstSegment().StartPoint,HeadSegmentManager.GetFirstSegment().StartPoint);
                ghostLine2 = new CPLine(FootSegmentManager.GetLastSegment().EndPoint,HeadSegmentManager.GetLastSegment().EndPoint);
            }
            
            // If the two side lines cross each other, the ends are paired the wrong way round for
            // this footer direction. The side check is then turned off by nulling both lines.
            if (CPGeomUtil.Intersec2D(ghostLine1.StartPoint, ghostLine1.EndPoint, ghostLine2.StartPoint, ghostLine2.EndPoint, ref intersectionTest,1e-9,true) == true)
            {
                //erase ghost lines
                ghostLine1 = null;
                ghostLine2 = null;
            }
        }
        
		//Verify if line intercepts the foot segment collection
        private bool VerifyFootIntercept(CPPoint3D StartPoint, CPLine line, ref CPPoint3D interceptionPoint)
        {
            //Creates segment temporary variables
            TortaTix.BasicObjects.CPLine newSegment = null;
            CPPoint3D intersectionTest = new CPPoint3D();
            CPPoint3D firstIntersectionTest = new CPPoint3D();
            TortaTix.BasicObjects.CPLine currentLine;

            double firstLength = double.MaxValue;
            bool IsFirstIntercepted = false;

            //searches for any intersection between the incoming line and all the footer lines
            currentLine = FootSegmentManager.GetFirstSegment();
            while (currentLine != null)
            {
                // Every foot segment is tested. The hit closest to the start point wins, so a
                // stroke ends at the nearest part of the foot, not a farther one.
                if (CPIntersections.LineSegmentsIntersectionWithElevation(line, currentLine, ref intersectionTest))
                {
                    IsFirstIntercepted = true;
                    newSegment = new CPLine(StartPoint, intersectionTest);

                    //check if it is the shortest line to avoid creating the perpendicular from foot to header
                    if (newSegment.Length2D <= firstLength)
                    {
                        firstIntersectionTest = new CPPoint3D(intersectionTest);
                        firstLength = newSegment.Length2D;
                    }
                }
                currentLine = FootSegmentManager.GetNextSegment();
            }

            //if new line was recorded, return true
            if (IsFirstIntercepted == true)
            {
                //check if one or both point are outside the ghoust line - to not create a line  we will just ignore it
                if (ghostLine1 != null && ghostLine2 != null)
                {
                    // This tests the stroke to the kept closest intersection. A stroke that crosses
                    // either side line falls outside the ramp and is dropped.
                    newSegment = new CPLine(StartPoint, firstIntersectionTest);
                    if (CPGeomUtil.Intersec2D(newSegment.StartPoint, newSegment.EndPoint, ghostLine1.StartPoint, ghostLine1.EndPoint, ref intersectionTest,1e-9,true) == true || CPGeomUtil.Intersec2D(newSegment.StartPoint, newSegment.EndPoint, ghostLine2.StartPoint, ghostLine2.EndPoint, ref intersectionTest,1e-9,true) == true)
                    {
                        return false;
                    }
                }

                interceptionPoint = new CPPoint3D(firstIntersectionTest);
                return true;
            }
            else
            {
                //if no intersection exists return false
                return false;
            }
        }
        
		//Save the line and record the lines it crosses in the ramp
        private void SaveLinesIntercept(TortaTix.BasicObjects.CPLine lineToBeChecked)
        {
            CPPoint3D intersectionTest = new CPPoint3D();

            //add line to trace collection
            LinesTraced.Add(lineToBeChecked);

            // Each new line is compared with every line traced before it. This is O(n²) over the
            // strokes, and both partners of any crossing are recorded once in LinesIntercepted.
            foreach (TortaTix.BasicObjects.CPLine line in LinesTraced)
            {
                //verify if exists an intersection
                if (line != lineToBeChecked)
                    if (CPIntersections.LineSegmentsIntersectionWithElevation(line, lineToBeChecked, ref intersectionTest))
                    {
                        //if the current line was not on the collection, we add it to the collection
                        if (!LinesIntercepted.Contains(lineToBeChecked))
                        {
                            LinesIntercepted.Add(lineToBeChecked);
                        }

                        //if the line that intercepts this last line is not on the collection, add it also,  - they should be removed
                        if (!LinesIntercepted.Contains(line))
                        {
                            LinesIntercepted.Add(line);
                        }
                    }
            }
        }
        
		//Draw all lines calculated previously in the ramp
        private void DrawLines(bool isLink)
        {
            bool bDraw = false;
            CPLine newLine;
            CPGraphPolyline graphLine;
            
            // The lines alternate major, minor, major and so on in list order, so the order of
            // FinalLines decides which strokes are long.
            foreach (CPLine currentLine in FinalLines)
            {	
                //if draw is true, we just make a minor trace
                if (bDraw == true)
                {
                    //minor line
                    newLine = new CPLine(currentLine.StartPoint, currentLine.Locate3DFromStart(currentLine.Length2D * (MinorTracePercent / 100d)));
                }
                else
                {
                    //major line
                    if (MajorTracePercent < 100)
                    {
                        newLine = new CPLine(currentLine.StartPoint, currentLine.Locate3DFromStart((currentLine.Length2D * (MajorTracePercent / 100))));
                    }
                    else
                    {
                        newLine = new CPLine(currentLine);
                    }
                }
                 // Save points for blips
                if (!bDraw)
                {
                    this.LinePoints.Add(currentLine.StartPoint);
                    this.LinePoints.Add(currentLine.EndPoint);
                }
                
                //create graph from lines calculated
                graphLine = new CPGraphPolyline(this.GraphDoc.LayerCollection.CurrentLayer, this.GraphDoc.CurrentStyleCollection[CPGraphic.Style.StyleType.Line], newLine, false);
                
                 //specify attributes
                if (bDraw == true)
                {
                    //minor line
                    graphLine.LineColor = MinorLineColor;
                    graphLine.LineThickness = MinorThickness;
                    graphLine.LinePattern = MinorPattern;
                }
                else
                {
                    //major line
                    graphLine.LineColor = MajorLineColor;
                    graphLine.LineThickness = MajorThickness;
                    graphLine.LinePattern = MajorPattern;
                }

                // The child polyline's drawables are merged into this object's collection, so the
                // child is never added to a layer itself.
                graphLine.Owner = this; //Gets the DrawableCollection from the child, and save it in the parent
                this.DrawableCollection.AddRange(graphLine.PopulateDrawableCollection(null,isLink));//Save child DrawableCollection in the parent

                bDraw = !bDraw;
            }
        }

		//Check if line intercepts foot segment collection
        private void InsertLineIfInterceptFooter(CPPoint3D StartPoint, CPLine line)
        {
            CPPoint3D interceptionPoint = new CPPoint3D();
            TortaTix.BasicObjects.CPLine newSegment;

            //check if its inside the footer box
            bool bVerify = this.VerifyFootIntercept(StartPoint, line, ref interceptionPoint);
            
            //if there is any segment that intercepts the head segment, we save this line
            if (bVerify == true)
            {
                newSegment = new CPLine(StartPoint, interceptionPoint);

                //we use this function to draw all lines and fix the crossing lines
                SaveLinesIntercept(newSegment);
            }
        }
        
        private CPLine GetPerpendicular(CPLine line, CPPoint3D point)
        {
			//Gets the azimuth of the line
            CPAzimuth lineAzimuth = new CPAzimuth(line.StartPoint, line.EndPoint);
            
            //Create the line perpendicular to the foot segment, and check if intersects with header
            return new CPLine(new CPPoint3D(point, lineAzimuth - (Math.PI / 2), 2147483647), new CPPoint3D(point, lineAzimuth + (Math.PI / 2), 2147483647));
        }

		//Inserts new ramp lines -> perpendicular to the head and verify the foot
        private void InsertPerpendicularLines()
        {
            //Gets the size of the ramp
            double size = (this.Distance / 1000.0d) * this.CurrentScale ;
            double lengthPointFromLastSegment = 0d;
            double auxSize = 0d;
            CPLine newLine = null;
            CPLine currentLine;
            
            //Get the segment of the graph
            currentLine = HeadSegmentManager.GetFirstSegment();

            //If there is no segment, dont draw
            if (currentLine == null)
            {
                return;
            }
            
            //create lines in the first segment of head - all others are created in the next while
            InsertLineIfInterceptFooter(currentLine.StartPoint, GetPerpendicular(currentLine, currentLine.StartPoint));

            //Specify the type of ramp and do a find point from the ramp distance
            while (currentLine != null)
            {
                // A zero leftover means the next point is a full step into the segment; otherwise
                // the step carries over from the previous segment. Leftover at exactly 0 is
                // treated the same as a fresh start.
                if (lengthPointFromLastSegment == 0)
                {
                    auxSize = size;
                }
                else
                {
                    auxSize = lengthPointFromLastSegment;
                    lengthPointFromLastSegment = 0d;
                }

                // The test is strict, so a point landing exactly on a segment end is not placed
                // there; it carries over as a leftover of 0 and is placed a full step into the
                // next segment.
                while (currentLine.Length2D > auxSize)
                {
                    newLine = new CPLine(currentLine.StartPoint, currentLine.Locate3DFromStart(auxSize));
                    InsertLineIfInterceptFooter(newLine.EndPoint, GetPerpendicular(currentLine, newLine.EndPoint));
                    auxSize += size;
                }
                
                // The part of the step not used on this segment carries into the next one. For
                // example, a step of 3 on a 10-unit segment places points at 3, 6 and 9, then 2 is
                // left over and the next point falls 2 units into the next segment.
                lengthPointFromLastSegment = (auxSize - currentLine.Length2D);
                currentLine = HeadSegmentManager.GetNextSegment();
            }
        }
        
		//Finds a command point that is inside the footer if the number of point is bigger than the big space
        CPPoint3D FindNextPointFooter(CPLine PointLine, double distance)
        {
            double length = 0;
            CPPoint3D interceptTest = new CPPoint3D();
            CPLine isConectedlastLine;
            
            //get first segment
            TortaTix.BasicObjects.CPLine existingLine = FootSegmentManager.GetFirstSegment();

            // The do-while calls methods on existingLine before any null check, so the foot must
            // have at least one segment. It finds the first foot segment the given line touches.
            do
            {
                /*
                 * Checks if the point projected intercepts a line in the foot
                 */
                if (CPGeomUtil.Intersec2D(existingLine.StartPoint, existingLine.EndPoint, PointLine.StartPoint, PointLine.EndPoint, ref interceptTest,1e-9,true))
                {
                    break;
                }
                
                existingLine = FootSegmentManager.GetNextSegment();

            } while (existingLine != null);

            //traces until end of foot
            if (existingLine != null)
            {
                do
                {
                    // The walk starts at the hit point on the first segment and then uses whole
                    // segments, adding up length until the requested distance falls inside one.
                    isConectedlastLine = new CPLine(interceptTest, existingLine.EndPoint);

                    //check if the total length is smaller than the distance requested - if it is not, we find the exact point
                    //if it is smaller, we add the value and searches for the next line
                    if (isConectedlastLine.Length2D + length > distance)
                    {
                        // The returned point sits distance along the foot from where PointLine
                        // meets it. For example, with segments of 4 and 6 after the hit and a
                        // distance of 7, the point lies 3 units into the second segment.
                        return isConectedlastLine.LocateFromStart(distance - length);
                    }
                    else
                    {
                        length += isConectedlastLine.Length2D;
                    }

                    existingLine = FootSegmentManager.GetNextSegment();
                    
                    //initialize new interception point
                    if (existingLine != null)
                    {
                        interceptTest = new CPPoint3D(existingLine.StartPoint);
                    }

                } while (existingLine != null);
            }

            //if hits reach out the footer, we return null
            return null;
        }

		//Calculate the linear distance between two points of the ramp
        private double CalculateLinearDistance(SegmentLineManager segmentManager, Collection<CPLine> lineCollection, CPPoint3D firstPoint, CPPoint3D secondPoint)
        {
            double lengthBetweenPoints = 0;
            CPPoint3D interceptTest = new CPPoint3D();
            bool semafaro = false;
            
            CPLine existingLine = segmentManager.GetFirstSegment();
            // The perpendicular is taken from the first segment's direction only, whichever
            // segment ends up being hit.
            CPLine aux = GetPerpendicular(existingLine, firstPoint);
            CPAzimuth firstAzimuth, secondAzimuth;
            CPLine endLine = null;

            //check if intersects a line in the segment
            do
            {
                if (CPGeomUtil.Intersec2D(existingLine.StartPoint, existingLine.EndPoint, aux.StartPoint, aux.EndPoint, ref interceptTest,1e-9,true))
                {
                    break;
                }
                
                existingLine = segmentManager.GetNextSegment();

            } while (existingLine != null);

            //start tracing to second point
            if (existingLine != null)
            {
                do
                {
                    //we change the start point to get the exact size
                    existingLine = new CPLine(interceptTest, existingLine.EndPoint);

                    firstAzimuth = new CPAzimuth(existingLine.StartPoint, existingLine.EndPoint);
                    secondAzimuth = new CPAzimuth(existingLine.StartPoint, secondPoint);

                    //checks if the azimuth from start point to end point same azimuth of line segment, if it is true, it means that the point is in the same segment
                    if(CPMath.Fix(firstAzimuth.Degree,3) == CPMath.Fix(secondAzimuth.Degree,3))
                    {
                        endLine = new CPLine(existingLine.StartPoint, secondPoint);
                        lengthBetweenPoints += endLine.Length2D;
                        semafaro = true;
                        break;
                    }
                    
                    //add line distance if it is not equal to zero
                    lengthBetweenPoints += existingLine.Length2D;

                    existingLine = segmentManager.GetNextSegment();

                    //initialize new interception point
                    if (existingLine != null)
                    {
                        interceptTest = new CPPoint3D(existingLine.StartPoint);
                    }

                } while (existingLine != null);
            }

            //return result
            if(semafaro == true)
            {
                return lengthBetweenPoints;
            }
            
            //if nothing happened, return the length between the points, without interceptions
            CPLine aux2 = new CPLine(firstPoint,secondPoint);
            return aux2.Length2D;
        }
        
        //Create a dictionary of lines with their respective distances
        private void PopulateLinesCollectionDistance(SegmentLineManager segmentManager, Collection<CPLine> lineCollection, bool isFoot, ref Dictionary<double, CPLine> PointsDistance)
        {
            double currentLength = 0;
            CPAzimuth firstAzimuth, secondAzimuth;
            CPLine currentSegment, endLine;

            foreach (CPLine InterceptLine in lineCollection)
            {
                //get first segment
                currentSegment = segmentManager.GetFirstSegment();
                endLine = null;
                currentLength = 0;

                // A do-while is used, so the manager must yield at least one segment. Each line's
                // position is found as its length along the chain of segments.
                do
                {
                    firstAzimuth = new CPAzimuth(currentSegment.StartPoint, currentSegment.EndPoint);

                    //pick first or last point of the line, depends if is head or foot
                    if (isFoot)
                    {
                        secondAzimuth = new CPAzimuth(currentSegment.StartPoint, InterceptLine.EndPoint);
                    }
                    else
                    {
                        //if the line is one point, then distance is zero, and it is the first point
                        if(currentSegment.StartPoint.GetIsEqual(InterceptLine.StartPoint))
                        {
                            // A head point equal to the first segment's start has distance 0. Only
                            // one such line can be added, because a second Add with key 0 would
                            // throw.
                            PointsDistance.Add(0.0d, InterceptLine);
                            break;
                        }

                        secondAzimuth = new CPAzimuth(currentSegment.StartPoint, InterceptLine.StartPoint);
                    }

                    //checks if the azimuth from start point to end point same azimuth of line segment, if it is true, it means that the point is in the same segment
                    if (CPMath.Fix(firstAzimuth.Degree, 3) == CPMath.Fix(secondAzimuth.Degree, 3))
                    {
                        //checks if the point is the first or last point of the segment
                        if (isFoot == true)
                        {
                            endLine = new CPLine(currentSegment.StartPoint, InterceptLine.EndPoint);
                        }
                        else
                        {
                            endLine = new CPLine(currentSegment.StartPoint, InterceptLine.StartPoint);
                        }
                        
                        currentLength += endLine.Length2D;

                        //if there is a line in the same distance, it will not save to the collection
                        if (PointsDistance.ContainsKey(currentLength) == true)
                        {
                            break;
                        }

                        //add the distance and line to the dictionary
                        PointsDistance.Add(currentLength, InterceptLine);

                        break;
                    }

                    currentLength += currentSegment.Length2D;
                    currentSegment = segmentManager.GetNextSegment();

                } while (currentSegment != null);
            }
        }
        
        //Copy collection method, because Collection type variables use referencia to copy
        private Collection<CPLine> CopyCollection(Collection<CPLine> origin)
        {
            Collection<CPLine> newCollection = new Collection<CPLine>();

            foreach (CPLine line in origin)
            {
                newCollection.Add(line);
            }

            return newCollection;
        }
        
        //Run function to fix crossing lines
        private void RunFixCrossLines()
        {
            // Lines that cross nothing are kept as they are. Only the crossing ones are rebuilt
            // below.
            foreach (CPLine newLine in LinesTraced)
            {
                if (LinesIntercepted.Contains(newLine) == false)
                {
                    FinalLines.Add(newLine);
                }
            }

            //fix distance between points
            this.PopulateLinesCollectionDistance(this.FootSegmentManager, LinesIntercepted, true, ref FootPointDistance);
            this.PopulateLinesCollectionDistance(this.HeadSegmentManager, LinesIntercepted, false, ref HeadPointDistance);

            List<double> headList = new List<double>(HeadPointDistance.Keys);
            headList.Sort();

            List<double> footList = new List<double>(FootPointDistance.Keys);
            footList.Sort();

            // The head and foot points of the crossing lines are sorted along their edges, and the
            // n-th head point is paired with the n-th foot point. This removes the crossings, and
            // extra points on the longer side are dropped.
            int finalCount = 0;
            if (footList.Count < headList.Count)
            {
                finalCount = footList.Count;
            }
            else
            {
                finalCount = headList.Count;
            }

            //use the distance between core footer and foot distance to line up lines - if inverted use different value
            for (int i = 0; i < finalCount; i++)
            {
                if (InvertFooter==true)
                {
                    // With an inverted footer the foot runs the other way, so the foot order is
                    // reversed when pairing.
                    FinalLines.Add(new CPLine(this.HeadPointDistance[headList[i]].StartPoint, this.FootPointDistance[footList[finalCount - 1 - i]].EndPoint));
                }
                else
                {
                    FinalLines.Add(new CPLine(this.HeadPointDistance[headList[i]].StartPoint, this.FootPointDistance[footList[i]].EndPoint));
                }
            }

            // All kept lines are re-sorted by where they meet the foot, so the major/minor
            // alternation in DrawLines follows the foot order. Lines that share a foot distance
            // are reduced to one.
            this.FootPointDistance.Clear();
            this.PopulateLinesCollectionDistance(this.FootSegmentManager, FinalLines, true, ref FootPointDistance);

            footList = new List<double>(FootPointDistance.Keys);
            footList.Sort();

            FinalLines.Clear();

            for (int i = 0; i < footList.Count; i++)
            {
                FinalLines.Add(FootPointDistance[footList[i]]);
            }
        }

		//Calculate average distance between points
        private double CalculateAverage(SegmentLineManager segmentManager, bool isFoot, Collection<CPLine> lineCollection)
        {
            double averate = 0;

            if (isFoot == true)
            {
                for (int i = 0; i < lineCollection.Count - 1; i++)
                {
                    averate += CalculateLinearDistance(segmentManager, lineCollection, lineCollection[i].EndPoint, lineCollection[i + 1].EndPoint);
                }
            }
            else
            {
                for (int i = 0; i < lineCollection.Count - 1; i++)
                {
                    averate += CalculateLinearDistance(segmentManager, lineCollection, lineCollection[i].StartPoint, lineCollection[i + 1].StartPoint);
                }
            }

            // This is the mean gap between neighbours along the chosen edge. With fewer than two
            // lines the divisor is 0 or negative, so the result is not a usable number.
            return averate / (lineCollection.Count - 1);
        }
        
		//Run fix big spaces between points
        private void RunFixBigSpaces()
        {
            LinesTraced = CopyCollection(FinalLines);

            // The average is taken once, before any line is moved, so later moves do not shift the
            // threshold.
            double mAverage = this.CalculateAverage(this.FootSegmentManager, true, LinesTraced);
            double distance = 0;
            double middleDistance = 0;

            for (int i = 0; i < LinesTraced.Count - 1; i++)
            {
                // When the footer is inverted, the index is mirrored from the end of the list on
                // every pass, so the walk and the neighbour offsets run the other way.
                if (InvertFooter == true)
                {
                    i = LinesTraced.Count - 1 - i;
                }

                if (InvertFooter == true)
                {
                    distance = this.CalculateLinearDistance(this.FootSegmentManager, LinesTraced, LinesTraced[i].EndPoint, LinesTraced[i - 1].EndPoint);
                }
                else
                {
                    distance = this.CalculateLinearDistance(this.FootSegmentManager, LinesTraced, LinesTraced[i].EndPoint, LinesTraced[i + 1].EndPoint);
                }

                // A gap more than 1.2 times the average counts as big. For example, with an
                // average of 10, a gap of 12.5 triggers the fix.
                if (distance > 1.2 * mAverage)
                {
                    // Two lines on one side and three on the other must exist, so gaps near either
                    // end of the list are never evened out.
                    if ((i - 2 > 0) && (i + 3 < LinesTraced.Count))
                    {
                        if (InvertFooter == true)
                        {
                            // The span over five gaps around the big gap is split evenly. For
                            // example, a span of 50 gives four moved foot points at 10, 20, 30 and
                            // 40 from the anchor line.
                            middleDistance = this.CalculateLinearDistance(this.FootSegmentManager, LinesTraced, LinesTraced[i + 2].EndPoint, LinesTraced[i - 3].EndPoint) / 5.0d;
                        }
                        else
                        {
                            middleDistance = this.CalculateLinearDistance(this.FootSegmentManager, LinesTraced, LinesTraced[i - 2].EndPoint, LinesTraced[i + 3].EndPoint) / 5.0d;
                        }

                        if (InvertFooter == true)
                        {
                            CPPoint3D GetPoint = this.FindNextPointFooter(LinesTraced[i + 2], middleDistance);
                            if (GetPoint != null)
                            {
                                this.LinesTraced[i + 1].EndPoint = new CPPoint3D(GetPoint);
                            }

                            GetPoint = this.FindNextPointFooter(LinesTraced[i + 2], 2 * middleDistance);
                            if (GetPoint != null)
                            {
                                this.LinesTraced[i].EndPoint = new CPPoint3D(GetPoint);
                            }

                            GetPoint = this.FindNextPointFooter(LinesTraced[i + 2], 3 * middleDistance);
                            if (GetPoint != null)
                            {
                                this.LinesTraced[i - 1].EndPoint = new CPPoint3D(GetPoint);
                            }

                            GetPoint = this.FindNextPointFooter(LinesTraced[i + 2], 4 * middleDistance);
                            if (GetPoint != null)
                            {
                                this.LinesTraced[i - 2].EndPoint = new CPPoint3D(GetPoint);
                            }

                            // Two lines are skipped after a fix, so the lines just moved are not
                            // tested again.
                            i -= 2;
                        }
                        else
                        {
                            CPPoint3D GetPoint = this.FindNextPointFooter(LinesTraced[i - 2], middleDistance);
                            if (GetPoint != null)
                            {
                                this.LinesTraced[i - 1].EndPoint = new CPPoint3D(GetPoint);
                            }

                            GetPoint = this.FindNextPointFooter(LinesTraced[i - 2], 2 * middleDistance);
                            if (GetPoint != null)
                            {
                                this.LinesTraced[i].EndPoint = new CPPoint3D(GetPoint);
                            }

                            GetPoint = this.FindNextPointFooter(LinesTraced[i - 2], 3 * middleDistance);
                            if (GetPoint != null)
                            {
                                this.LinesTraced[i + 1].EndPoint = new CPPoint3D(GetPoint);
                            }

                            GetPoint = this.FindNextPointFooter(LinesTraced[i - 2], 4 * middleDistance);
                            if (GetPoint != null)
                            {
                                this.LinesTraced[i + 2].EndPoint = new CPPoint3D(GetPoint);
                            }

                            // Together with the loop increment, this moves the check 3 lines
                            // ahead, past the block just moved.
                            i += 2;
                        }
                    }
                }

                // The mirrored index is turned back so the loop counter keeps its own order.
                if (InvertFooter == true)
                {
                    i = LinesTraced.Count - 1 - i;
                }
            }

            FinalLines.Clear();
            FinalLines = CopyCollection(LinesTraced);
        }
        #endregion
        
		//Get the points in the graph to create blips
        public override Collection<CPPoint3D> GetPoints()
        {
            return this.LinePoints;
        }

        /// <summary>
        /// Scale and rotate are ignored on purpose, so ramp geometry changes only when the head and
        /// foot lines change.
        /// </summary>
        public override void ScaleObject(double scale, CPPoint3D origin)
        {
            return;
        }

        public override void RotateObject(double rotRadian, CPPoint3D rotOrigin)
        {
            return;
        }

        #region Blips

        //Used to calculate major lines blips
        protected override List<CPEngineControl.CPBlip> CalculateBlips(CPObjectFilter filter)
        {
            List<CPEngineControl.CPBlip> lResult = new List<CPEngineControl.CPBlip>(); //list to return doesn't contain repeated blips
            //take all points from object an create blips for them
            Collection<CPPoint3D> points = this.GetPoints();
            foreach (CPPoint3D point in points)
            {
                lResult.Add(new CPEngineControl.CPBlip(this, point.X, point.Y, point.Z, CPEngineControl.CPBlipType.EndPoint));
            }
            return lResult;
        }
        #endregion

        #region Insertion Gantt Ramp
        /// <summary>
        /// Call the gantt verification, collection insertion and calculate function to prepare basic variables before creating the Gantt
        /// </summary>
        /// <param name="objectSelected">The selected Graph Object</param>
        /// <param name="graphObjectCollection">The collection used to insert new selections</param>
        /// <param name="lastSelectedObject">The variable to save the last selected Graph Object</param>
        /// <param name="errorCode">Variable to return error messages</param>
        /// <returns></returns>
        public bool CalculateLines(CPGraphObject objectSelected, Collection<CPGraphObject> graphObjectCollection, ref CPGraphObject lastSelectedObject, ref int errorCode)
        {
            bool bResult = false;
            errorCode = 0;

            switch (objectSelected.GraphType)
            {
                case GraphType.Rectangle:
                case GraphType.Circle:
                case GraphType.Ellipse:
                    // Closed shapes are rejected with code 1, and ramps or unlisted types with
                    // code 2.
                    errorCode = 1;
                    break;
                case GraphType.Line:
                case GraphType.Polyline:
                case GraphType.Arc:
                case GraphType.Clothoid:
                case GraphType.Spline:
                    // Each pair of neighbouring points becomes its own two-point polyline, so arcs
                    // and splines join as straight chords between their points.
                    Collection<CPPoint3D> point = objectSelected.GetPoints();
                    
                    for (int i = 0; i < point.Count - 1; i++)
                    {
                        CPGraphPolyline line = new CPGraphPolyline(this.GraphDoc.LayerCollection.CurrentLayer, this.GraphDoc.CurrentStyleCollection[CPGraphic.Style.StyleType.Line], point[i], point[i + 1], false);

                        bResult = this.InsertElementInCollection(graphObjectCollection, line, ref lastSelectedObject, ref errorCode);

                        if (bResult == true)
                        {
                            // After a successful insert, the original picked object is made the
                            // last selected one, so the next pick is tested against all of its
                            // points.
                            lastSelectedObject = objectSelected;
                        }
                        else
                        {
                            bResult = false;
                            break;
                        }
                    }
                    break;
                case GraphType.Ramp:
                default:
                    errorCode = 2;
                    break;
            }
            return bResult;
        }

        /// <summary>
        /// Insert Selected Graph Object in the collection checking if both points exists
        /// </summary>
        /// <param name="collection">The collection used to insert new selections</param>
        /// <param name="objectSelected">The selected Graph Object</param>
        /// <param name="lastSelectedObject">The variable to save the last selected Graph Object</param>
        /// <param name="errorCode">Variable to return error messages</param>
        /// <returns></returns>
        public bool InsertElementInCollection(Collection<CPGraphObject> collection, CPGraphObject objectSelected, ref CPGraphObject lastSelectedObject, ref int errorCode)
        {
            //check if the selected object is not on the collection
            if (collection.Contains(objectSelected) == false)
            {
                //if there is no collection, we add it without verifing
                if (collection.Count == 0)
                {
                    collection.Add(objectSelected);
                    lastSelectedObject = objectSelected;
                    return true;
                }

                //if there is any object previously selected, we verify the interception of the lines
                if (lastSelectedObject != null)
                {
                    bool bInsert = false;
                    
                    //Gets the points of the last element
                    Collection<CPPoint3D> collectionPoints = lastSelectedObject.GetPoints();
                    
                    foreach (CPPoint3D point in collectionPoints)
                    {
                        //Get object selected
                        CPGraphPolyline selectedObject = (CPGraphPolyline)objectSelected;

                        //checks if one of the points intercepts with the last point in the collection
                        if (InCollection(selectedObject.Line.StartPoint, collectionPoints) == true)
                        {
                            //if it does, add it to the end of the collection
                            collection.Add(selectedObject);
                            lastSelectedObject = objectSelected;
                            bInsert = true;
                        }
                        else if(InCollection(selectedObject.Line.EndPoint, collectionPoints) == true)
                        {
                            //if it does, add it to the start of the collection
                            collection.Insert(0, objectSelected);
                            lastSelectedObject = objectSelected;
                            bInsert = true;
                        }

                        if (bInsert == true)
                        {
                            break;
                        }
                    }

                    if(bInsert == false)
                    {
                        // Code 3 means the pick does not connect to the previously selected
                        // object.
                        errorCode = 3;
                    }

                    return bInsert;
                }
            }
            
            // Duplicate picks, or a non-empty collection with no last object, return false without
            // setting an error code.
            return false;
        }

        /// <summary>
        /// Checks if points exists in a collection
        /// </summary>
        /// <param name="point">The point to be verified</param>
        /// <param name="points">The collection used to verify</param>
        /// <returns></returns>
        public bool InCollection(CPPoint3D point, Collection<CPPoint3D> points)
        {
            foreach (CPPoint3D mPoint in points)
            {
                bool zValue = true;

                // An infinite Z on either point means no elevation, so only X and Y are compared.
                if (mPoint.Z != double.PositiveInfinity && point.Z != double.PositiveInfinity)
                {
                    if (Math.Abs(mPoint.Z - point.Z) <= 1e-3)
                    {
                        zValue = true;
                    }
                    else
                    {
                        zValue = false;
                    }
                }

                //checks if they intercept
                if (Math.Abs(mPoint.X - point.X) <= 1e-3 && Math.Abs(mPoint.Y - point.Y) < 1e-3 && zValue == true)
                {
                    return true;
                }
            }

            return false;
        }
        #endregion

        #region Save and Load
		//Serialize in variables loaded from file
        public override void SerializeIn(BinaryReader binStream)
        {
            //  Call the base serialisation method first
            base.SerializeIn(binStream);
            
            //  From here use the Read + type methods to read in the contents of the BinaryReader
            if (base.Version == 1)
            {
                // The stream layout is: GUID count, that many GUID strings, the origin point, then
                // idxStartFoot. Only version 1 data is read; any other version leaves these fields
                // untouched.
                int iCount = binStream.ReadInt32();

                for (int n = 0; n < iCount; n++)
                {
                    // Each stored GUID is loaded into a placeholder object; only the GUID is
                    // restored here, so the entries are not the original head and foot lines until
                    // something resolves them.
                    CPExtendedGraphObject linha = new CPExtendedGraphObject(null, null, GraphType.Ramp, false);
                    linha.Guid = new Guid(binStream.ReadString());
                    this.ObjCollection.Add(linha);
                }

                PtOrigin = new CPPoint3D();
                PtOrigin.SerializeIn(binStream);

                // Entries before this index belong to the head and the rest to the foot; it must
                // be read after the GUID list and the origin, the same order SerializeOut writes
                // them.
                this.idxStartFoot = binStream.ReadInt32();
            }
        }

		//Serialize out variables to save in file
        public override void SerializeOut(BinaryWriter binStream)
        {
            //  Call the base serialisation method first
            base.SerializeOut(binStream);

            //  From here use the Write methods to write out the contents of the BinaryWriter
            int iCount = this.ObjCollection.Count;

            // Written in exactly the order SerializeIn reads it: count, GUIDs, origin, foot start
            // index. Changing the order breaks loading of saved drawings.
            binStream.Write(iCount);

            foreach (CPGraphObject graphObject in this.ObjCollection)
            {
                binStream.Write(graphObject.Guid.ToString());
            }

            PtOrigin.SerializeOut(binStream);
            binStream.Write(this.idxStartFoot);
        }
        #endregion
    }
}
