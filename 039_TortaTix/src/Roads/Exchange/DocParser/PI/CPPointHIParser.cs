/*
 * Turns parsed horizontal PI lines into a collection of PHI objects, one per line, in line order.
 * BuildObjects walks ParsedLines from the base parser and passes each entry with its position to
 * CreatePhi. CreatePhi maps the line's numeric type code through the phiTypes table, checks the
 * auxiliary values that kind needs, and builds the matching CPPhi subclass at the line's X, Y
 * point. A PositiveInfinity in an auxiliary slot counts as a value that was not given. Any invalid
 * line throws, so one bad line ends the whole build.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SysaNix;
using TortaTix.Roads.HorizontalAlignment;

namespace TortaTix.Roads.Exchange.DocParser.PI
{
    public class CPPointHIParser : CPPointIParser
    {
        /// <summary>
        /// Kinds of horizontal PI a line can describe. These numeric values are not the codes read
        /// from the file, because codes are looked up by position in phiTypes. Undefined is never
        /// added to that table.
        /// </summary>
        private enum Tg98PihType
        {
            Undefined = -1,
            Point = 0,
            CircularRadius = 1,
            CircularTangent = 2,
            CompoundCircular = 3,
            ECE = 4,
            ECEBacking = 5,            
            ECEParameter = 6,
            EE = 7,
            CircularParameter = 8,
            ECCE = 9,
            CompoundRounded = 10,
            EIn = 11,
            EOut = 12
        }

        /// <summary>
        /// Maps a file type code to a kind by list index. It is filled once in the constructor, so
        /// the order of the Add calls there defines what each code means.
        /// </summary>
        private List<Tg98PihType> phiTypes = new List<Tg98PihType>();

        public CPPointHIParser(string commentMarker = "#")
            : base(commentMarker)
        {
            phiTypes.Add(Tg98PihType.Point);
            phiTypes.Add(Tg98PihType.CircularRadius);
            phiTypes.Add(Tg98PihType.CircularTangent);
            phiTypes.Add(Tg98PihType.CompoundCircular);
            // Code 4 maps to ECEBacking and code 5 to ECE, the reverse of their enum values. From
            // here on, the list position decides the kind, not the enum value. For example, a line
            // with type 9 gives ECEParameter, whose enum value is 6.
            phiTypes.Add(Tg98PihType.ECEBacking);
            phiTypes.Add(Tg98PihType.ECE);
            phiTypes.Add(Tg98PihType.ECCE);
            phiTypes.Add(Tg98PihType.EE);
            phiTypes.Add(Tg98PihType.CircularParameter);
            phiTypes.Add(Tg98PihType.ECEParameter);
            phiTypes.Add(Tg98PihType.CompoundRounded);
            phiTypes.Add(Tg98PihType.EIn);
            phiTypes.Add(Tg98PihType.EOut);
        }

        protected override ICollection BuildObjects()
        {
            // The collection is created with a null alignment.
            CPHAlignment hAlignment = null;
            CPPhiCollection phiCol = new CPPhiCollection(hAlignment);
            // An empty input returns an empty collection, which is what the loop would also
            // produce.
            if (ParsedLines.Count == 0)
                return phiCol;
            for (Int32 i = 0; i < ParsedLines.Count; i++)
            {
                CPPointILineInfo lineInfo = ParsedLines[i];
                // i counts parsed entries rather than file lines, so PI names run 0, 1, 2… while
                // error messages report the file's LineNumber.
                CPPhi phi = CreatePhi(lineInfo, i);
                // An exception from CreatePhi propagates out of the loop, so no partial collection
                // is returned.
                phiCol.Add(phi);
            }
            return phiCol;
        }

        protected override bool ColumnCountOK(int count)
        {
            // Accepts 3 to 12 columns inclusive. 12 is 3 plus the 9 auxiliary values that
            // CompoundRounded reads, the most any kind reads.
            return count >= 3 && count <= 12;
        }

        private CPPhi CreatePhi(CPPointILineInfo lineInfo, int phiIndex)
        {
            // Codes outside 0..12 are rejected here with the type and line number, before the list
            // lookup could throw its own index error.
            if (lineInfo.PIType < 0 || lineInfo.PIType >= phiTypes.Count)
                throw new Exception(String.Format("Invalid type {0} at line {1}.", lineInfo.PIType, lineInfo.LineNumber));
            Tg98PihType pihType = phiTypes[lineInfo.PIType];
            // Example: the fourth parsed entry gets the name PI-3.
            String name = String.Format("PI-{0}", phiIndex);
            // The point is built from X and Y only.
            TortaTix.Point.CPPoint3D p = new TortaTix.Point.CPPoint3D(lineInfo.X, lineInfo.Y);
            switch (pihType)
            {
                case Tg98PihType.Point:
                    CPPhiPoint pp = new CPPhiPoint(p, null, name);
                    return pp;
                case Tg98PihType.CircularRadius:
                {
                    // Only the first auxiliary value is read, and any further values are ignored.
                    if (lineInfo.AuxiliarPoints.Count == 0)
                        throw new Exception(String.Format("Line {0}: PHI type {1} requires 1 parameter per line: Radius", lineInfo.LineNumber, lineInfo.PIType));
                    // A slot holding PositiveInfinity counts as not given, so it fails here just
                    // as a missing slot fails above.
                    if (lineInfo.AuxiliarPoints[0] == Double.PositiveInfinity)
                        throw new Exception(String.Format("Line {0}: PHI type {1} requires radius value", lineInfo.LineNumber, lineInfo.PIType));
                    CPPhiCircular pc = new CPPhiCircular(CircularPhiParameterType.Radius, lineInfo.AuxiliarPoints[0], p, null, name);
                    return pc;
                }
                case Tg98PihType.CircularTangent:
                {
                    if (lineInfo.AuxiliarPoints.Count < 1)
                        throw new Exception(String.Format("Line {0}: PHI type {1} requires 1 parameter per line: Tangent", lineInfo.LineNumber, lineInfo.PIType));
                    if (lineInfo.AuxiliarPoints[0] == Double.PositiveInfinity)
                        throw new Exception(String.Format("Line {0}: PHI type {1} requires tangent values", lineInfo.LineNumber, lineInfo.PIType));
                    CPPhiCircular pt = new CPPhiCircular(CircularPhiParameterType.Tangent, lineInfo.AuxiliarPoints[0], p, null, name);
                    return pt;
                }
                case Tg98PihType.CircularParameter:
                {
                    if (lineInfo.AuxiliarPoints.Count < 3)
                        throw new Exception(String.Format("Line{0}: PHI type {1} requires 3 parameters per line: Length, External Distance and Chord", lineInfo.LineNumber, lineInfo.PIType));
                    // Fails only when all three values are absent; one present value is enough.
                    if (lineInfo.AuxiliarPoints[0] == Double.PositiveInfinity && lineInfo.AuxiliarPoints[1] == Double.PositiveInfinity && lineInfo.AuxiliarPoints[2] == Double.PositiveInfinity)
                        throw new Exception(String.Format("Line {0}: PHI type {1} requires one of the parameters", lineInfo.LineNumber, lineInfo.PIType));
                    CPPhiCircular pl = null;
                    // The first present value wins, in the order Length, External Distance, Chord.
                    // For example, values [inf, 12.5, 40] give an ExternalDistance curve of 12.5,
                    // and the chord of 40 is ignored.
                    if (lineInfo.AuxiliarPoints[0] != Double.PositiveInfinity)
                        pl = new CPPhiCircular(CircularPhiParameterType.Length, lineInfo.AuxiliarPoints[0], p, null, name);
                    else if (lineInfo.AuxiliarPoints[1] != Double.PositiveInfinity)
                        pl = new CPPhiCircular(CircularPhiParameterType.ExternalDistance, lineInfo.AuxiliarPoints[1], p, null, name);
                    else if (lineInfo.AuxiliarPoints[2] != Double.PositiveInfinity)
                        pl = new CPPhiCircular(CircularPhiParameterType.Chord, lineInfo.AuxiliarPoints[2], p, null, name);
                    return pl;
                }
                case Tg98PihType.CompoundCircular:
                {
                    if (lineInfo.AuxiliarPoints.Count < 6)
                        throw new Exception(String.Format("Line{0}: PHI type {1} requires 6 parameters per line: Radius1, Tangent1, CentralAngle1, Radius2, Tangent2, CentralAngle2", lineInfo.LineNumber, lineInfo.PIType));
                    Double radius = lineInfo.AuxiliarPoints[0];
                    Double tangent = lineInfo.AuxiliarPoints[1];
                    Double centralRadianAngle = lineInfo.AuxiliarPoints[2];
                    Double radius2 = lineInfo.AuxiliarPoints[3];
                    Double tangent2 = lineInfo.AuxiliarPoints[4];
                    Double centralRadianAngle2 = lineInfo.AuxiliarPoints[5];
                    // Counts the values that are present. Any 3 of the 6 are accepted, for example
                    // Radius1, Tangent1 and Radius2, with the rest left as PositiveInfinity.
                    var validParams = 0;
                    validParams += (radius == Double.PositiveInfinity) ? (0) : (1);
                    validParams += (tangent == Double.PositiveInfinity) ? (0) : (1);
                    validParams += (centralRadianAngle == Double.PositiveInfinity) ? (0) : (1);
                    validParams += (radius2 == Double.PositiveInfinity) ? (0) : (1);
                    validParams += (tangent2 == Double.PositiveInfinity) ? (0) : (1);
                    validParams += (centralRadianAngle2 == Double.PositiveInfinity) ? (0) : (1);
                    if (validParams < 3)
                        throw new Exception(String.Format("Line{0}: PHI type {1} requires that at least 3 parameters ", lineInfo.LineNumber, lineInfo.PIType));
                    // Absent values are assigned unchanged as PositiveInfinity. Angles are read in
                    // grades and stored as radians. CentralAngle = { Radian = ... } is a nested
                    // initializer: it sets Radian on the existing angle object rather than
                    // replacing that object.
                    return new CPPhiCompoundCircular(p, null, name)
                    {
                        Radius = radius,
                        Tangent = tangent,
                        CentralAngle = { Radian = TortaTix.General.CPAngle.GradeToRadian(centralRadianAngle) },
                        Radius2 = radius2,
                        Tangent2 = tangent2,
                        CentralAngle2 = { Radian = TortaTix.General.CPAngle.GradeToRadian(centralRadianAngle2) }
                    };
                }
                case Tg98PihType.ECEBacking:
                {
                    if (lineInfo.AuxiliarPoints.Count < 5)
                        throw new Exception(String.Format("Line {0}: PHI type {1} requires 5 parameters per line: Radius, Length1, Backing1, Length2, Backing2", lineInfo.LineNumber, lineInfo.PIType));
                    Double R = lineInfo.AuxiliarPoints[0];
                    Double L1 = lineInfo.AuxiliarPoints[1];
                    Double deltaR1 = lineInfo.AuxiliarPoints[2];
                    Double L2 = lineInfo.AuxiliarPoints[3];
                    Double deltaR2 = lineInfo.AuxiliarPoints[4];
                    // Same rule as the compound circular case: at least 3 of the 5 values must be
                    // present, in any combination.
                    var validParams = 0;
                    validParams += (R == Double.PositiveInfinity) ? (0) : (1);
                    validParams += (L1 == Double.PositiveInfinity) ? (0) : (1);
                    validParams += (deltaR1 == Double.PositiveInfinity) ? (0) : (1);
                    validParams += (L2 == Double.PositiveInfinity) ? (0) : (1);
                    validParams += (deltaR2 == Double.PositiveInfinity) ? (0) : (1);
                    if (validParams < 3)
                        throw new Exception(String.Format("Line{0}: PHI type {1} requires that at least 3 parameters ", lineInfo.LineNumber, lineInfo.PIType));
                    // ECEBacking, ECE and ECEParameter all build CPPhiTransition, and only the
                    // PihType passed to the constructor tells them apart.
                    return new CPPhiTransition(PihType.ECEBacking, p, null, name)
                    {
                        R = R,
                        L = L1,
                        DeltaR = deltaR1,
                        L2 = L2,
                        DeltaR2 = deltaR2
                    };
                }
                case Tg98PihType.ECE:
                {
                    if (lineInfo.AuxiliarPoints.Count < 3)
                        throw new Exception(String.Format("Line {0}: PHI type {1} requires 3 parameters per line: Radius, Length1, Length2", lineInfo.LineNumber, lineInfo.PIType));
                    Double R = lineInfo.AuxiliarPoints[0];
                    Double L1 = lineInfo.AuxiliarPoints[1];
                    Double L2 = lineInfo.AuxiliarPoints[2];
                    // The radius is mandatory. One of the two spiral lengths may be absent, and it
                    // is passed on as PositiveInfinity.
                    if (R == Double.PositiveInfinity)
                        throw new Exception(String.Format("Line {0}: PHI type {1} requires radius values", lineInfo.LineNumber, lineInfo.PIType));
                    if (L1 == Double.PositiveInfinity && L2 == Double.PositiveInfinity)
                        throw new Exception(String.Format("Line {0}: PHI type {1} requires at least one of the spiral length", lineInfo.LineNumber, lineInfo.PIType));
                    return new CPPhiTransition(PihType.ECE, p, null, name)
                    {
                        R = R,
                        L = L1,
                        L2 = L2
                    };
                }
                case Tg98PihType.ECEParameter:
                {
                    if (lineInfo.AuxiliarPoints.Count < 3)
                        throw new Exception(String.Format("Line {0}: PHI type {1} requires 3 parameters per line: Radius, A1, A2", lineInfo.LineNumber, lineInfo.PIType));
                    Double R = lineInfo.AuxiliarPoints[0];
                    Double A1 = lineInfo.AuxiliarPoints[1];
                    Double A2 = lineInfo.AuxiliarPoints[2];
                    if (R == Double.PositiveInfinity)
                        throw new Exception(String.Format("Line {0}: PHI type {1} requires radius values", lineInfo.LineNumber, lineInfo.PIType));
                    // Same shape as ECE, with spiral parameters A in place of lengths. One A may
                    // be absent.
                    if (A1 == Double.PositiveInfinity && A2 == Double.PositiveInfinity)
                        throw new Exception(String.Format("Line {0}: PHI type {1} requires at least one of the spiral parameter (A)", lineInfo.LineNumber, lineInfo.PIType));
                    return new CPPhiTransition(PihType.ECEParameter, p, null, name)
                    {
                        R = R,
                        A = A1,
                        A2 = A2
                    };
                }
                case Tg98PihType.ECCE:
                {
                    if (lineInfo.AuxiliarPoints.Count < 8)
                        throw new Exception(String.Format("Line {0}: PHI type {1} requires 8 parameters per line: Radius1, Tangent1, CentralAngle1, Length1, Radius2, Tangent2, CentralAngle2, Length2", lineInfo.LineNumber, lineInfo.PIType));
                    Double radius = lineInfo.AuxiliarPoints[0];
                    Double tangent = lineInfo.AuxiliarPoints[1];
                    Double centralRadianAngle = lineInfo.AuxiliarPoints[2];
                    Double L1 = lineInfo.AuxiliarPoints[3];
                    Double radius2 = lineInfo.AuxiliarPoints[4];
                    Double tangent2 = lineInfo.AuxiliarPoints[5];
                    Double centralRadianAngle2 = lineInfo.AuxiliarPoints[6];
                    Double L2 = lineInfo.AuxiliarPoints[7];
                    // Both radii and both spiral lengths must be present. Tangents and central
                    // angles are not checked and may remain PositiveInfinity.
                    if (radius == Double.PositiveInfinity || radius2 == Double.PositiveInfinity)
                        throw new Exception(String.Format("Line {0}: PHI type {1} requires both radii", lineInfo.LineNumber, lineInfo.PIType));
                    if (L1 == Double.PositiveInfinity || L2 == Double.PositiveInfinity)
                        throw new Exception(String.Format("Line {0}: PHI type {1} requires both spiral length", lineInfo.LineNumber, lineInfo.PIType));
                    // Built as CPPhiRoundedSpiral, the same class CompoundRounded uses; the
                    // PihType tells them apart.
                    return new CPPhiRoundedSpiral(PihType.ECCE, p, null, name)
                    {
                        Radius = radius,
                        Tangent = tangent,
                        CentralAngle = { Radian = TortaTix.General.CPAngle.GradeToRadian(centralRadianAngle) },
                        Length = L1,
                        Radius2 = radius2,
                        Tangent2 = tangent2,
                        CentralAngle2 = { Radian = TortaTix.General.CPAngle.GradeToRadian(centralRadianAngle2) },
                        Length2 = L2
                    };
                }
                case Tg98PihType.EE:
                {
                    if (lineInfo.AuxiliarPoints.Count < 3)
                        throw new Exception(String.Format("Line {0}: PHI type {1} requires 3 parameters per line: Radius, Length1, Length2", lineInfo.LineNumber, lineInfo.PIType));
                    Double radius = lineInfo.AuxiliarPoints[0];
                    Double lengthIn = lineInfo.AuxiliarPoints[1];
                    Double lengthOut = lineInfo.AuxiliarPoints[2];
                    // Only the radius is checked, so either length may be absent and is passed on
                    // as PositiveInfinity.
                    if (radius == Double.PositiveInfinity)
                        throw new Exception(String.Format("Line {0}: PHI type {1} requires radius value", lineInfo.LineNumber, lineInfo.PIType));
                    // The radius read from the line is stored as MinimumR.
                    return new CPPhiVertexSpiral(p, null, name)
                    {
                        MinimumR = radius,
                        L = lengthIn,
                        L2 = lengthOut
                    };
                }
                case Tg98PihType.EIn:
                {
                    if (lineInfo.AuxiliarPoints.Count < 3)
                        throw new Exception(String.Format("Line {0}: PHI type {1} requires 3 parameters per line: Radius, A, Length", lineInfo.LineNumber, lineInfo.PIType));
                    Double radius = lineInfo.AuxiliarPoints[0];
                    Double A = lineInfo.AuxiliarPoints[1];
                    Double L = lineInfo.AuxiliarPoints[2];
                    // Rejected only when all three values are absent; any one of radius, A or
                    // length is enough.
                    if (radius == Double.PositiveInfinity && L == Double.PositiveInfinity && A == Double.PositiveInfinity)
                        throw new Exception(String.Format("Line {0}: PHI type {1} requires at least one of this values: Radius, Length or A", lineInfo.LineNumber, lineInfo.PIType));
                    return new CPPhiSpiral(PihType.IncomingSpiral, p, null, name)
                    {
                        R = radius,
                        A = A,
                        L = L
                    };
                }
                case Tg98PihType.EOut:
                {
                    if (lineInfo.AuxiliarPoints.Count < 3)
                        throw new Exception(String.Format("Line {0}: PHI type {1} requires 3 parameters per line: Radius, A, Length", lineInfo.LineNumber, lineInfo.PIType));
                    Double radius = lineInfo.AuxiliarPoints[0];
                    Double A = lineInfo.AuxiliarPoints[1];
                    Double L = lineInfo.AuxiliarPoints[2];
                    if (radius == Double.PositiveInfinity && L == Double.PositiveInfinity && A == Double.PositiveInfinity)
                        throw new Exception(String.Format("Line {0}: PHI type {1} requires at least one of this values: Radius, Length or A", lineInfo.LineNumber, lineInfo.PIType));
                    // Same checks as EIn; only the spiral direction passed to the constructor
                    // differs.
                    return new CPPhiSpiral(PihType.OutgoingSpiral, p, null, name)
                    {
                        R = radius,
                        A = A,
                        L = L
                    };
                }
                case Tg98PihType.CompoundRounded:
                {
                    // All 9 slots must exist, but no value is checked for PositiveInfinity, so
                    // absent values pass straight into the object.
                    if (lineInfo.AuxiliarPoints.Count < 9)
                        throw new Exception(String.Format("Line {0}: PHI type {1} requires 9 parameters per line: Radius1, A1, Length1, CentralAngle1(Grades), Ai, Radius2, A2, Length2, CentralAngle2(Grades)", lineInfo.LineNumber, lineInfo.PIType));
                    Double R1 = lineInfo.AuxiliarPoints[0];
                    Double A1 = lineInfo.AuxiliarPoints[1];
                    Double L1 = lineInfo.AuxiliarPoints[2];
                    // The slot order differs from ECCE: each central angle follows its length, and
                    // Ai sits between the two halves at index 4.
                    Double ang1 = lineInfo.AuxiliarPoints[3];
                    Double Ai = lineInfo.AuxiliarPoints[4];
                    Double R2 = lineInfo.AuxiliarPoints[5];
                    Double A2 = lineInfo.AuxiliarPoints[6];
                    Double L2 = lineInfo.AuxiliarPoints[7];
                    Double ang2 = lineInfo.AuxiliarPoints[8];
                    return new CPPhiRoundedSpiral(PihType.CompoundRounded, p, null, name)
                    {
                        Radius = R1,
                        A = A1,
                        Length = L1,
                        CentralAngle = { Radian = TortaTix.General.CPAngle.GradeToRadian(ang1) },
                        Ai = Ai,
                        Radius2 = R2,
                        A2 = A2,
                        Length2 = L2,
                        CentralAngle2 = { Radian = TortaTix.General.CPAngle.GradeToRadian(ang2) }
                    };
                }
                default:
                    throw new Exception(String.Format("Line {0}: Invalid type {1}", lineInfo.LineNumber, lineInfo.PIType));
            }
        }
    }
}
