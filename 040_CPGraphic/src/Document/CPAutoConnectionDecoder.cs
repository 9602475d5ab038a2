/*
 * Turns survey points whose descriptions carry connection codes into drawing elements, and sets
 * each point's style, symbol and layer. ProcessPoints walks the points in list order. ParseCodes
 * strips the leading comma-separated codes and any bracketed alignment tag from each description.
 * When automatic connection is on, ProcessCodes decodes each code with DecodeString and drives a
 * state machine kept in private fields, so a line, polyline, spline or arc begun on one point is
 * finished on a later one. Alignment tags are gathered by ID during the pass and drawn by
 * CreateAlignments only after every point has been seen, so point order matters throughout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SysaNix;
using TortaTix.BasicObjects;
using TortaTix.Point;
using CPGraphic.GraphObject;
using CPGraphic.Layer;
using CPGraphic.Pattern;
using CPGraphic.Style;
using CPGraphic.Symbol;
using TortaTix;

namespace CPGraphic.Document
{
    /// <summary>
    /// The drawing state (pending vertices, symbol, patterns, colour) lives in instance fields and
    /// carries over from one ProcessPoints call to the next; only the two alignment dictionaries
    /// are cleared at the end of a call.
    /// </summary>
    public class CPAutoConnectionDecoder
    {
        /// <summary>
        /// The integer values here are internal only and are not the numeric aliases; DecodeString
        /// maps both the letter codes and the numeric aliases onto these members.
        /// </summary>
        private enum ConnectionCode
        {
            Invalid = 0,
            IL = 1,                 //--> IL or 10: Initialize line
            FL = 2,                 //--> FL or 11: finalize line
            IP = 3,                 //--> IP or 12: Initialize polyline
            FP = 4,                 //--> FP or 13: finaliza Polyline
            IS = 5,                 //--> IS or 14: Initialize Spline
            FS = 6,                 //--> FS or 15: Finalize Spline
            S = 7,                  //--> S or 1 : point symbol
            TS = 8,                 //--> TS or 2 : change point symbol
            F = 9,                  //--> F or 0: FECHA LINHA ou SPLINE
            LO = 10,                //--> LO
            A = 11,                 //--> a or 3 : Arc
            C_Plus = 12,            //--> C+ or 8 : change current or active layer
            CO = 13,                //--> CO or 4 : Change active color according to MicroStation color
            C = 14,                 //--> C or 5 Circle
            PC = 15,                //--> PC or 6 : change curve pattern
            PL = 16,                //--> PL or 7 : change line pattern
            EP_Plus = 17,           //--> EP+ or 90: change active point code style
            EL_Plus = 18,           //--> EL+ or 91: change active line/curve style
            PF = 19
        }

        #region Constructor

        /// <summary>
        /// The list is held by reference, so ProcessPoints rewrites the descriptions of the
        /// caller's own point objects.
        /// </summary>
        public CPAutoConnectionDecoder(List<CPGraphPoint> graphPoints, CPGraphDoc drawingDoc)
        {
            graphicPoints = graphPoints;
            this.drawingDoc = drawingDoc;
            points = new List<CPPoint3D>();
            alignments = new Dictionary<string, List<CPAlignmentElement>>();
            closeAlignment = new Dictionary<string, bool>();
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Each point is handled in list order, because codes on one point start elements that
        /// codes on later points finish.
        /// </summary>
        public void ProcessPoints()
        {
            foreach (var item in graphicPoints)
            {
                var codes = new List<string>();
                string alignmentID = "";
                string alignmentCommand = "";
                // The description is replaced by its cleaned text even when automatic connection
                // is off; only the code handling depends on that setting.
                item.Description = ParseCodes(item.Description, codes, ref alignmentID, ref alignmentCommand);
                if (drawingDoc.Settings.DrawingSettings.AutomaticConnection)
                {
                    if (drawingDoc.Settings.DrawingSettings.CreateLayerByDescription)
                    {
                        // Appended after the parsed codes, so an element finished by this point's
                        // earlier codes still gets the previous layer, while the point itself gets
                        // the layer named by its cleaned description. This name keeps its case,
                        // unlike parsed codes, which are upper-cased.
                        codes.Add("C+" + item.Description);
                    }
                    ProcessCodes(item, codes, alignmentID, alignmentCommand);
                }
            }
            // Alignments are drawn only after the loop because one alignment gathers points from
            // across the whole list, and closing one needs its first point.
            CreateAlignments();
        }

        /// <summary>
        /// Static counterpart of ParseCodes that returns only the readable text, without collecting
        /// codes. For ",IL,S3-WALL" it returns "WALL"; a leading comma with no '-' yields an empty
        /// string. Unlike ParseCodes, it uses the first ']' and removes any bracketed tag, even one
        /// with no '-' inside.
        /// </summary>
        public static string ExtractDescription(string description)
        {
            if (string.IsNullOrEmpty(description))
            {
                return string.Empty;
            }
            if (description[0] == ',')
            {
                int pos = description.IndexOf('-');
                if (pos == -1)
                {
                    return string.Empty;
                }
                description = description.Remove(0, pos + 1);
            }
            int start = description.IndexOf('[');
            int end = description.IndexOf(']');
            if (start == -1 || end == -1 || start > end)
            {
                return description;
            }
            // Only the tag itself is removed, so the text before it is kept as in ParseCodes. For
            // "WALL [A1-P]" this returns "WALL".
            description = description.Remove(start, end - start + 1);
            return description.Trim();
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Looks the parameter up by name in the symbol collection first; only if that fails is it
        /// read as a number, so a symbol named "3" wins over built-in number 3.
        /// </summary>
        private CPSymbol GetSymbol(string parameter)
        {
            var longSymbol = drawingDoc.Settings.DrawingSettings.SymbolCollection.Get(parameter);
            if (longSymbol != null)
            {
                return longSymbol;
            }

            // Stays -1 when the parameter is not an integer, which falls to the default branch and
            // returns null.
            int i = -1;
            try
            {
                i = Convert.ToInt32(parameter);
            }
            catch (Exception)
            {
            }

            // Numbers 1 to 10 select fixed built-in symbols by GUID; any other number gives null.
            switch (i)
            {
                case 1:
                    return drawingDoc.Settings.DrawingSettings.SymbolCollection.Get(new Guid("7a8128b9-2918-102f-b42e-9ec500af6d17"));
                case 2:
                    return drawingDoc.Settings.DrawingSettings.SymbolCollection.Get(new Guid("9005d5f2-d227-41ec-a81a-0204dcef9888"));
                case 3:
                    return drawingDoc.Settings.DrawingSettings.SymbolCollection.Get(new Guid("59685b98-d675-4a58-a375-02936d759841"));
                case 4:
                    return drawingDoc.Settings.DrawingSettings.SymbolCollection.Get(new Guid("1cdaa6b0-8046-4e9a-b042-0bf38deb648d"));
                case 5:
                    return drawingDoc.Settings.DrawingSettings.SymbolCollection.Get(new Guid("38b82476-0fca-4388-97ce-d7cfe7b4f393"));
                case 6:
                    return drawingDoc.Settings.DrawingSettings.SymbolCollection.Get(new Guid("98ce1d3f-8ad4-4090-af8e-51eb16d8bdf9"));
                case 7:
                    return drawingDoc.Settings.DrawingSettings.SymbolCollection.Get(new Guid("847b3757-8275-4595-bdef-165f8d4290e9"));
                case 8:
                    return drawingDoc.Settings.DrawingSettings.SymbolCollection.Get(new Guid("01f1ef5e-8257-4094-9886-6df7ee53dc82"));
                case 9:
                    return drawingDoc.Settings.DrawingSettings.SymbolCollection.Get(new Guid("4b37c008-b8ec-47f9-a65a-d319e2129fd3"));
                case 10:
                    return drawingDoc.Settings.DrawingSettings.SymbolCollection.Get(new Guid("f96d36fe-953b-458e-968f-f20d45213f85"));
                default:
                    return null;
            }
        }

        /// <summary>
        /// Same lookup order as GetSymbol: by name first, then numbers 0 to 6 map to fixed built-in
        /// patterns, and anything else gives null.
        /// </summary>
        private CPPatternLine GetPatterLine(string parameter)
        {
            var patternLine = drawingDoc.Settings.DrawingSettings.PatternCollection.Get(parameter);
            if (patternLine != null)
            {
                return patternLine;
            }
            int i = -1;
            try
            {
                i = Convert.ToInt32(parameter);
            }
            catch (Exception)
            {
            }
            switch (i)
            {
                case 0:
                    return drawingDoc.Settings.DrawingSettings.PatternCollection.Get(new Guid("2933fdf4-2a38-102f-8ea9-9b54d11b1517"));
                case 1:
                    return drawingDoc.Settings.DrawingSettings.PatternCollection.Get(new Guid("58a10937-650b-402e-b1de-b8db2864285b"));
                case 2:
                    return drawingDoc.Settings.DrawingSettings.PatternCollection.Get(new Guid("2cc2cce6-e6d5-4e9f-b4d7-0369c63f0b39"));
                case 3:
                    return drawingDoc.Settings.DrawingSettings.PatternCollection.Get(new Guid("f16d62ca-1196-49a9-a7e7-b6a5b9755268"));
                case 4:
                    return drawingDoc.Settings.DrawingSettings.PatternCollection.Get(new Guid("3e69f895-3470-43b1-b6e8-a4128efef82b"));
                case 5:
                    return drawingDoc.Settings.DrawingSettings.PatternCollection.Get(new Guid("69af99c3-3ab4-4744-a86e-0267d37ce2ba"));
                case 6:
                    return drawingDoc.Settings.DrawingSettings.PatternCollection.Get(new Guid("99008f3f-56eb-4c2d-8a36-bae7f2355744"));
            }
            return null;
        }

        /// <summary>
        /// Sixteen-entry palette for indices 0 to 15; any index outside that range gets White, the
        /// same as 15.
        /// </summary>
        private System.Drawing.Color GetColor(int index)
        {
            switch (index)
            {
                case 0:
                    return System.Drawing.Color.Black;
                case 1:
                    return System.Drawing.Color.DarkRed;
                case 2:
                    return System.Drawing.Color.DarkGreen;
                case 3:
                    return System.Drawing.Color.DarkCyan;
                case 4:
                    return System.Drawing.Color.DarkBlue;
                case 5:
                    return System.Drawing.Color.DarkMagenta;
                case 6:
                    return System.Drawing.Color.DarkKhaki;
                case 7:
                    return System.Drawing.Color.LightGray;
                case 8:
                    return System.Drawing.Color.DarkGray;
                case 9:
                    return System.Drawing.Color.Red;
                case 10:
                    return System.Drawing.Color.Green;
                case 11:
                    return System.Drawing.Color.Blue;
                case 12:
                    return System.Drawing.Color.Magenta;
                case 13:
                    return System.Drawing.Color.Cyan;
                case 14:
                    return System.Drawing.Color.Yellow;
                case 15:
                    return System.Drawing.Color.White;
            }
            return System.Drawing.Color.White;
        }

        /// <summary>
        /// Splits a description into upper-cased codes and readable text. Example ",IL,S3-WALL
        /// [A1-P]": codes "IL" and "S3", text "WALL [A1-P]", then the tag gives alignmentID "A1",
        /// command "P" and description "WALL". Without any '-', the whole string, codes included,
        /// is kept as the description.
        /// </summary>
        private string ParseCodes(string description,
            List<string> connectionCodes,
            ref string alignmentID, ref string alignmentCommand)
        {
            alignmentID = "";
            alignmentCommand = "";
            if (description.Length == 0)
            {
                return description;
            }
            // Codes are recognised only when the description starts with a comma.
            if (description[0] == ',')
            {
                for (int i = 0; i < description.Length; i++)
                {
                    if (description[i] == ',')
                    {
                        // Collects characters up to the next ',' or '-'; empty codes such as those
                        // from ",," are dropped.
                        string code = "";
                        i++;
                        for (; i < description.Length; i++)
                        {
                            if (description[i] == ',' || description[i] == '-')
                            {
                                break;
                            }
                            code = code + description[i];
                        }
                        code = code.Trim();
                        if (code.Length > 0)
                        {
                            // Upper-cased so DecodeString can compare against upper-case literals
                            // only.
                            connectionCodes.Add(code.ToUpper());
                        }
                        // Steps back so the outer loop's increment lands on the delimiter that
                        // ended the code: a ',' starts the next code and a '-' ends code parsing.
                        i--;
                    }
                    else if (description[i] == '-')
                    {
                        // The first '-' after the codes ends parsing; text after it is not scanned
                        // again, so further '-' characters stay in the description.
                        int p = description.Length;
                        description = description.Remove(0, i + 1).Trim();
                        // p is the length before removal, so setting i to it always ends the outer
                        // loop on the shortened string.
                        i = p;
                    }
                }
            }
            //check alignment codes in description
            int start = description.IndexOf('[');
            // The last ']' is used, so a tag may itself contain ']'.
            int end = description.LastIndexOf(']');
            if (start == -1 || end == -1 || end < start)
            {
                return description;
            }
            string strAlignment = description.Substring(start + 1, end - start - 1);
            int pos = strAlignment.IndexOf('-');
            // A tag without '-' is left in the description and yields no alignment.
            if (pos != -1)
            {
                // Anything after the closing ']' is dropped along with the tag.
                description = description.Substring(0, start).Trim();
                alignmentID = strAlignment.Substring(0, pos).Trim();
                alignmentCommand = strAlignment.Substring(pos + 1).Trim();
            }
            return description;
        }

        /// <summary>
        /// Exact codes are tested before prefixes, and prefix order matters: "CO" and "C+" are
        /// tested before "C", so "CO3" is a colour and "C1" a circle. Any code starting with "1"
        /// other than "10" to "15" becomes a symbol code, e.g. "16" gives S with parameter "6".
        /// Numeric codes starting with "9" other than "99", "90…" and "91…" are Invalid.
        /// </summary>
        private ConnectionCode DecodeString(string code, ref string parameter)
        {
            parameter = "";
            //check known codes
            if (code == "IL" || code == "10")
            {
                return ConnectionCode.IL;
            }
            if (code == "FL" || code == "11")
            {
                return ConnectionCode.FL;
            }
            if (code == "IP" || code == "12")
            {
                return ConnectionCode.IP;
            }
            if (code == "FP" || code == "13")
            {
                return ConnectionCode.FP;
            }
            if (code == "IS" || code == "14")
            {
                return ConnectionCode.IS;
            }
            if (code == "FS" || code == "15")
            {
                return ConnectionCode.FS;
            }
            if (code == "F" || code == "0")
            {
                return ConnectionCode.F;
            }
            // LO has no numeric alias.
            if (code == "LO")
            {
                return ConnectionCode.LO;
            }
            if (code == "PF" || code == "99")
            {
                return ConnectionCode.PF;
            }
            //check known codes with parameters between 1 and 3 characters        
            if (code.StartsWith("S") || code.StartsWith("1"))
            {
                // "S2" gives parameter "2"; a bare "S" gives an empty parameter, for which
                // GetSymbol returns null unless a symbol is named "".
                parameter = code.Remove(0, 1).Trim();
                return ConnectionCode.S;
            }
            if (code.StartsWith("TS") || code.StartsWith("2"))
            {
                if (code.StartsWith("TS"))
                {
                    parameter = code.Remove(0, 2).Trim();
                }
                else
                {
                    parameter = code.Remove(0, 1).Trim();
                }
                return ConnectionCode.TS;
            }
            if (code.StartsWith("CO") || code.StartsWith("4"))
            {
                if (code.StartsWith("CO"))
                {
                    parameter = code.Remove(0, 2).Trim();
                }
                else
                {
                    parameter = code.Remove(0, 1).Trim();
                }
                return ConnectionCode.CO;
            }
            if (code.StartsWith("C+") || code.StartsWith("8"))
            {
                if (code.StartsWith("C+"))
                {
                    parameter = code.Remove(0, 2).Trim();
                }
                else
                {
                    parameter = code.Remove(0, 1).Trim();
                }
                return ConnectionCode.C_Plus;
            }
            // "A1", "A2" and "A3" (or "31" to "33") carry the arc step as the parameter.
            if (code.StartsWith("A") || code.StartsWith("3"))
            {
                parameter = code.Remove(0, 1).Trim();
                return ConnectionCode.A;
            }
            // Reached only after "CO" and "C+" were ruled out, so here "C1" to "C3" are circle
            // steps.
            if (code.StartsWith("C") || code.StartsWith("5"))
            {
                parameter = code.Remove(0, 1).Trim();
                return ConnectionCode.C;
            }
            if (code.StartsWith("PC") || code.StartsWith("6"))
            {
                if (code.StartsWith("PC"))
                {
                    parameter = code.Remove(0, 2).Trim();
                }
                else
                {
                    parameter = code.Remove(0, 1).Trim();
                }
                return ConnectionCode.PC;
            }
            if (code.StartsWith("PL") || code.StartsWith("7"))
            {
                if (code.StartsWith("PL"))
                {
                    parameter = code.Remove(0, 2).Trim();
                }
                else
                {
                    parameter = code.Remove(0, 1).Trim();
                }
                return ConnectionCode.PL;
            }
            // Three-character letter forms strip three characters, while the numeric forms "90"
            // and "91" strip two.
            if (code.StartsWith("EP+") || code.StartsWith("90"))
            {
                if (code.StartsWith("EP+"))
                {
                    parameter = code.Remove(0, 3).Trim();
                }
                else
                {
                    parameter = code.Remove(0, 2).Trim();
                }
                return ConnectionCode.EP_Plus;
            }
            if (code.StartsWith("EL+") || code.StartsWith("91"))
            {
                if (code.StartsWith("EL+"))
                {
                    parameter = code.Remove(0, 3).Trim();
                }
                else
                {
                    parameter = code.Remove(0, 2).Trim();
                }
                return ConnectionCode.EL_Plus;
            }
            // Invalid codes are ignored by ProcessCodes.
            return ConnectionCode.Invalid;
        }

        /// <summary>
        /// Applies one point's codes to the state machine held in the fields. Example with points
        /// P1 "IL", P2 with no code and P3 "FL": P1 resets points to [P1], P2 is appended at the
        /// end of its call, and P3 adds itself and draws polylines P1-P2 and P2-P3. The point then
        /// receives the current style, symbol and layer.
        /// </summary>
        private void ProcessCodes(CPGraphPoint point,
            List<string> codes, string alignmentID, string alignmentCommand)
        {
            // Set by codes whose point is already placed, or must not be placed, in points; it
            // stops the generic vertex append at the end.
            bool newPointPolyline = false;
            // Symbol for this point only; TS and EP+ clear it.
            CPSymbol newSymbol = null;
            foreach (var item in codes)
            {
                string parameter = "";
                var code = DecodeString(item, ref parameter);
                switch (code)
                {
                    case ConnectionCode.IL:
                        // Starting an element discards any unfinished one without drawing it.
                        points.Clear();
                        connectionStarted = true;
                        points.Add(new CPPoint3D(point.PtOrigin));
                        newPointPolyline = true;
                        elementType = GraphType.Line;
                        break;
                    case ConnectionCode.FL:
                        // Ignored unless a line is in progress. When ignored, the point falls
                        // through to the vertex append below if some other element is open.
                        if (connectionStarted && elementType == GraphType.Line)
                        {
                            points.Add(new CPPoint3D(point.PtOrigin));
                            // Closing copies the first vertex to the end, and only with at least
                            // three vertices, since closing two would retrace the same segment.
                            if (closeElement && points.Count > 2)
                            {
                                points.Add(new CPPoint3D(points[0]));
                            }
                            // Each segment becomes its own two-point polyline: three vertices give
                            // two polylines, or three when closed.
                            for (int i = 0; i < points.Count - 1; i++)
                            {
                                CreatePolyline(i, i + 1);
                            }
                            connectionStarted = false;
                            closeElement = false;
                            mandatoryLine = false;
                            points.Clear();
                            // Block marks "no element in progress" for the type checks.
                            elementType = GraphType.Block;
                        }
                        break;
                    case ConnectionCode.IP:
                        points.Clear();
                        connectionStarted = true;
                        points.Add(new CPPoint3D(point.PtOrigin));
                        newPointPolyline = true;
                        elementType = GraphType.Polyline;
                        break;
                    case ConnectionCode.FP:
                        if (connectionStarted && elementType == GraphType.Polyline)
                        {
                            points.Add(new CPPoint3D(point.PtOrigin));
                            if (closeElement && points.Count > 2)
                            {
                                points.Add(new CPPoint3D(points[0]));
                            }
                            // Unlike FL, all vertices go into a single polyline.
                            CreatePolyline(0, points.Count - 1);
                            connectionStarted = false;
                            closeElement = false;
                            mandatoryLine = false;
                            points.Clear();
                            elementType = GraphType.Block;
                        }
                        break;
                    case ConnectionCode.IS:
                        points.Clear();
                        connectionStarted = true;
                        points.Add(new CPPoint3D(point.PtOrigin));
                        newPointPolyline = true;
                        elementType = GraphType.Spline;
                        break;
                    case ConnectionCode.FS:
                        if (connectionStarted && elementType == GraphType.Spline)
                        {
                            points.Add(new CPPoint3D(point.PtOrigin));
                            if (closeElement && points.Count > 2)
                            {
                                points.Add(new CPPoint3D(points[0]));
                            }
                            CreateSpline();
                            connectionStarted = false;
                            closeElement = false;
                            mandatoryLine = false;
                            points.Clear();
                            elementType = GraphType.Block;
                        }
                        break;
                    case ConnectionCode.A:
                    case ConnectionCode.C:
                        // Every arc or circle step is kept out of the generic vertex append, so
                        // arc vertices come only from the three steps.
                        newPointPolyline = true;
                        // Step 1 restarts points with this point as the first of three.
                        if (parameter == "1")
                        {
                            points.Clear();
                            connectionStarted = true;
                            points.Add(new CPPoint3D(point.PtOrigin));
                            elementType = GraphType.Arc;
                        }
                        else if (parameter == "2")
                        {
                            // Step 2 is accepted only with exactly one vertex held. A point with
                            // no code between steps 1 and 2 would be appended as a vertex and make
                            // the count 2, so it must come right after step 1.
                            if (elementType == GraphType.Arc && points.Count == 1)
                            {
                                points.Add(new CPPoint3D(point.PtOrigin));
                            }
                        }
                        else if (parameter == "3")
                        {
                            if (elementType == GraphType.Arc && points.Count == 2)
                            {
                                points.Add(new CPPoint3D(point.PtOrigin));
                                // The same three-point path builds an arc for A and a circle for
                                // C.
                                CreateArc(code == ConnectionCode.C);
                            }
                            // The state is reset whether or not the arc was drawn.
                            connectionStarted = false;
                            closeElement = false;
                            mandatoryLine = false;
                            points.Clear();
                            elementType = GraphType.Block;
                        }
                        break;
                    case ConnectionCode.S:
                        newSymbol = GetSymbol(parameter);
                        break;
                    case ConnectionCode.TS:
                        newSymbol = null;
                        // TS changes the symbol kept for later points; an unknown parameter clears
                        // it.
                        currentSymbol = GetSymbol(parameter);
                        break;
                    case ConnectionCode.F:
                        // F only sets a flag that a later finishing code reads. After FL in the
                        // same list, it applies to the next element instead.
                        closeElement = true;
                        break;
                    case ConnectionCode.LO:
                        mandatoryLine = true;
                        break;
                    case ConnectionCode.C_Plus:
                        // The layer returned for the parameter name becomes current and stays
                        // current for later points until another C+.
                        var newDrawingLayer = drawingDoc.GetLayerNew(drawingDoc.Guid,
                            parameter, "", System.Drawing.Color.White, 0.0);
                        drawingDoc.LayerCollection.CurrentLayer = newDrawingLayer;
                        break;
                    case ConnectionCode.CO:
                        // An unparseable parameter falls back to 15, White.
                        int index = 15;
                        try
                        {
                            index = int.Parse(parameter);
                        }
                        catch (Exception)
                        {
                            index = 15;
                        }
                        // A non-empty currentColor overrides the style colour of later lines,
                        // splines and arcs.
                        currentColor = GetColor(index);
                        break;
                    case ConnectionCode.PC:
                        currentCurvePattern = GetPatterLine(parameter);
                        break;
                    case ConnectionCode.PL:
                        currentLinePattern = GetPatterLine(parameter);
                        break;
                    case ConnectionCode.EP_Plus:
                        // EP+ drops both code symbols, so the point keeps its symbol unless an S
                        // follows in the same list.
                        currentSymbol = null;
                        newSymbol = null;
                        var style = drawingDoc.StyleCollection.GetStyle(StyleType.Point, parameter);
                        if (style != null)
                        {
                            drawingDoc.StyleCollection.SetCurrentStyle(StyleType.Point, style);
                        }
                        break;
                    case ConnectionCode.EL_Plus:
                        // EL+ clears the colour and pattern overrides, so later elements use the
                        // new line style as is.
                        currentLinePattern = null;
                        currentCurvePattern = null;
                        currentColor = System.Drawing.Color.Empty;
                        var lineStyle = drawingDoc.StyleCollection.GetStyle(StyleType.Line, parameter);
                        if (lineStyle != null)
                        {
                            drawingDoc.StyleCollection.SetCurrentStyle(StyleType.Line, lineStyle);
                        }
                        break;
                    case ConnectionCode.PF:
                        // PF keeps this point out of the element being built without ending it.
                        newPointPolyline = true;
                        break;
                    case ConnectionCode.Invalid:
                        break;
                }
            }
            if (connectionStarted && !newPointPolyline)
            {
                // A point with no element code becomes the next vertex of the open element.
                points.Add(new CPPoint3D(point.PtOrigin));
            }
            // The point style is set on every point, so an EP+ affects this point and all later
            // ones.
            point.Style = drawingDoc.StyleCollection.GetCurrentStyle(StyleType.Point);
            // A one-off S symbol beats the TS symbol; with neither, the point keeps the symbol it
            // already had.
            if (newSymbol != null)
            {
                point.Symbol = newSymbol;
            }
            else if (currentSymbol != null)
            {
                point.Symbol = currentSymbol;
            }
            // Includes any layer change made by this point's own C+ code.
            point.Layer = drawingDoc.LayerCollection.CurrentLayer;
            if (alignmentID != "")
            {
                // Passes the cleaned description, which ProcessPoints has already stored on the
                // point.
                ProcessAlignmentCode(point.PtOrigin, alignmentID, alignmentCommand, point.Description);
            }
        }

        /// <summary>
        /// Builds one polyline from points[start] to points[end], both inclusive, on the current
        /// layer with the current line style, then applies the colour, line pattern and mandatory
        /// flag in force.
        /// </summary>
        private void CreatePolyline(int start, int end)
        {
            CPGraphPolyline graphPoly = new CPGraphPolyline(drawingDoc.LayerCollection.CurrentLayer,
                drawingDoc.StyleCollection.GetCurrentStyle(StyleType.Line), null, PolylineType.Polyline, true);
            for (int i = start; i <= end; i++)
            {
                graphPoly.Polyline.Points.Add(new CPPoint3D(points[i]));
            }
            if (currentColor != System.Drawing.Color.Empty)
            {
                graphPoly.LineColor = currentColor;
            }
            if (currentLinePattern != null)
            {
                graphPoly.LinePattern = currentLinePattern;
            }
            if (mandatoryLine)
            {
                graphPoly.IsMandatoryLine = true;
            }
        }

        /// <summary>
        /// Draws all held vertices as a B-spline with the current spline style; it uses the curve
        /// pattern rather than the line pattern, and the LO flag is not applied.
        /// </summary>
        private void CreateSpline()
        {
            CPGraphSpline graphSpline = new CPGraphSpline(drawingDoc.LayerCollection.CurrentLayer,
                drawingDoc.StyleCollection.GetCurrentStyle(StyleType.Spline), null, SplineType.BspLine, true);
            foreach (var item in points)
            {
                graphSpline.Spline.Points.Add(new CPPoint3D(item));
            }
            if (currentColor != System.Drawing.Color.Empty)
            {
                graphSpline.LineColor = currentColor;
            }
            if (currentCurvePattern != null)
            {
                graphSpline.LinePattern = currentCurvePattern;
            }
        }

        /// <summary>
        /// Expects exactly three held vertices, which the step-3 check ensures. If
        /// CreateFrom3Points returns null, nothing is drawn.
        /// </summary>
        private void CreateArc(bool isCircle)
        {
            var p1 = points[0];
            var p2 = points[1];
            var p3 = points[2];
            var arc = CPArc.CreateFrom3Points(p1, p2, p3, isCircle);
            if (arc == null)
            {
                return;
            }
            CPGraphArc graphArc = new CPGraphArc(drawingDoc.LayerCollection.CurrentLayer,
                drawingDoc.StyleCollection.GetCurrentStyle(StyleType.Line), arc, true);
            if (currentColor != System.Drawing.Color.Empty)
            {
                graphArc.LineColor = currentColor;
            }
            if (currentCurvePattern != null)
            {
                graphArc.LinePattern = currentCurvePattern;
            }
        }

        /// <summary>
        /// One segment of a bracket alignment. ElementType holds the tag command letter: "A" arc,
        /// "S" spline, "P" polyline; an empty command means polyline.
        /// </summary>
        private class CPAlignmentElement
        {
            public CPAlignmentElement(string type)
            {
                if (type == "")
                {
                    type = "P";
                }
                ElementType = type;
                Points = new List<CPPoint3D>();
                Style = null;
            }

            public string ElementType { get; set; }

            public List<CPPoint3D> Points { get; private set; }

            public CPStyle Style { get; set; }
        }

        /// <summary>
        /// Adds one point to the alignment named by alignmentID. Example for ID "R1" with commands
        /// "P", none, "A", none, none on points p1 to p5: P gets [p1,p2,p3], A gets [p3,p4,p5] and
        /// a new P starts at [p5].
        /// </summary>
        private void ProcessAlignmentCode(CPPoint3D point,
            string alignmentID, string alignmentCommand, string pointDescription)
        {
            //check alignment id
            List<CPAlignmentElement> alignmentElemList;
            // The first point of an ID registers it in both dictionaries, with closing off.
            if (!alignments.ContainsKey(alignmentID))
            {
                alignmentElemList = new List<CPAlignmentElement>();
                alignments.Add(alignmentID, alignmentElemList);
                closeAlignment.Add(alignmentID, false);
            }
            else
            {
                alignmentElemList = alignments[alignmentID];
            }
            //check if we must close alignment
            if (alignmentCommand == "F")
            {
                // Cleared so that "F" only marks closing and does not start a new element.
                closeAlignment[alignmentID] = true;
                alignmentCommand = "";
            }
            // The first point of an alignment always creates its first element.
            if (alignmentElemList.Count == 0)
            {
                alignmentElemList.Add(CreateAligmentElement(alignmentID,
                    alignmentCommand, pointDescription, point));
                return;
            }
            var lastElement = alignmentElemList.Last();
            // Every later point extends the last element before a new one may start.
            lastElement.Points.Add(new CPPoint3D(point));
            //se o último elemento for um arc estiver com três pontos ou
            //o comando de alinhamento for diferente de nulo criar um 
            //novo elemento de alinhamento
            if ((lastElement.ElementType == "A" && lastElement.Points.Count == 3) ||
                alignmentCommand != "")
            {
                // The new element begins at the same point, so consecutive elements share their
                // end and start points and draw as a joined path.
                alignmentElemList.Add(CreateAligmentElement(alignmentID,
                    alignmentCommand, pointDescription, point));
            }
        }

        /// <summary>
        /// Creates an element holding just this point. Its style is looked up by the command name,
        /// then by the point description, then the current style, using spline styles for "S" and
        /// line styles otherwise.
        /// </summary>
        private CPAlignmentElement CreateAligmentElement(string alignmentID,
            string alignmentCommand, string pointDescription, CPPoint3D point)
        {
            var element = new CPAlignmentElement(alignmentCommand);
            //consultar elemento de alinhamento correspondente ao comando
            StyleType styleType = (alignmentCommand == "S") ? StyleType.Spline : StyleType.Line;
            var style = drawingDoc.StyleCollection.GetStyle(styleType, alignmentCommand);
            if (style == null)
            {
                style = drawingDoc.StyleCollection.GetStyle(styleType, pointDescription);
                if (style == null)
                {
                    style = drawingDoc.StyleCollection.GetCurrentStyle(styleType);
                }
            }
            element.Style = style;
            element.Points.Add(new CPPoint3D(point));
            return element;
        }

        /// <summary>
        /// Draws every gathered alignment on the current layer, then empties both dictionaries, so
        /// a later ProcessPoints call starts with no alignments.
        /// </summary>
        private void CreateAlignments()
        {
            // Closing runs first so that the closing point is part of the last element before
            // drawing.
            CloseAlignments();
            foreach (var keyValue in alignments)
            {
                foreach (var element in keyValue.Value)
                {
                    //o elemento deve ter pelo menos dois pontos
                    if (element.Points.Count < 2)
                    {
                        // One-point elements are skipped; these include the element started at the
                        // final point right after an arc is completed.
                        continue;
                    }
                    if (element.ElementType == "A")
                    {
                        // A two-point arc falls back to a polyline. An arc element never holds
                        // more than three points, because ProcessAlignmentCode starts a new
                        // element at three.
                        if (element.Points.Count < 3)
                        {
                            element.ElementType = "P";
                        }
                        else
                        {
                            //criar um arc
                            var arc = CPArc.CreateFrom3Points(element.Points[0],
                                element.Points[1], element.Points[2], false);
                            if (arc == null)
                            {
                                // If no arc fits the three points, they are drawn as a polyline
                                // instead.
                                element.ElementType = "P";
                            }
                            else
                            {
                                CPGraphArc graphArc = new CPGraphArc(
                                    drawingDoc.LayerCollection.CurrentLayer, element.Style, arc, true);
                                continue;
                            }
                        }
                    }
                    // Types other than "A", "S" and "P", such as an unknown command letter, are
                    // not drawn.
                    if (element.ElementType == "S")
                    {
                        CPGraphSpline spline = new CPGraphSpline(drawingDoc.LayerCollection.CurrentLayer,
                            element.Style, null, SplineType.BspLine, true);
                        spline.Spline.Points.AddRange(element.Points);
                    }
                    else if (element.ElementType == "P")
                    {
                        CPGraphPolyline polyline = new CPGraphPolyline(drawingDoc.LayerCollection.CurrentLayer,
                            element.Style, null, PolylineType.Polyline, true);
                        polyline.Polyline.Points.AddRange(element.Points);
                    }
                }
            }
            alignments.Clear();
            closeAlignment.Clear();
        }

        /// <summary>
        /// For each alignment marked with "F", appends its first point to the end.
        /// </summary>
        private void CloseAlignments()
        {
            foreach (var keyValue in alignments)
            {
                if (!closeAlignment[keyValue.Key])
                {
                    continue;
                }
                var point = keyValue.Value[0].Points[0];
                // The last element's style name goes in as the description, so if the closing
                // point starts a new element, the style lookup by description finds that same
                // style.
                var description = keyValue.Value.Last().Style.Name;
                // The ID already exists, so this call changes only the element list and never adds
                // to the dictionaries being enumerated.
                ProcessAlignmentCode(point, keyValue.Key, "", description);
            }
        }

        #endregion

        #region Private fields with get/set accessors

        /// <summary>
        /// The caller's points, in the order they are processed.
        /// </summary>
        private List<CPGraphPoint> graphicPoints { get; set; }

        private CPGraphDoc drawingDoc { get; set; }

        /// <summary>
        /// Vertices of the element in progress, reset by every start or finish code.
        /// </summary>
        private List<CPPoint3D> points { get; set; }

        /// <summary>
        /// True between a start code and its matching finish or arc step 3.
        /// </summary>
        private bool connectionStarted { get; set; }

        /// <summary>
        /// Type of the element in progress; Block when none is open.
        /// </summary>
        private GraphType elementType { get; set; }

        /// <summary>
        /// Set by F and read and cleared by the next finishing code.
        /// </summary>
        private bool closeElement { get; set; }

        /// <summary>
        /// Set by LO and applied only to polylines built by FL or FP.
        /// </summary>
        private bool mandatoryLine { get; set; }

        /// <summary>
        /// Symbol applied to every later point until TS or EP+ changes it.
        /// </summary>
        private CPSymbol currentSymbol { get; set; }

        private CPPatternLine currentLinePattern { get; set; }

        private CPPatternLine currentCurvePattern { get; set; }

        /// <summary>
        /// Empty means no colour override; styles supply the colour.
        /// </summary>
        private System.Drawing.Color currentColor { get; set; } = System.Drawing.Color.Empty;

        /// <summary>
        /// Alignment elements in creation order, keyed by the ID in the bracket tag.
        /// </summary>
        private Dictionary<string, List<CPAlignmentElement>> alignments { get; set; }

        /// <summary>
        /// Per alignment ID, whether an "F" command asked for it to be closed.
        /// </summary>
        private Dictionary<string, bool> closeAlignment { get; set; }
        #endregion
    }
}
