/*
 * Builds a road cross-section from a template by computing up to two platforms at their grade
 * elevations and chaining the other template objects outward from each platform edge. Each
 * platform's start side is walked backward through the preceding objects with signal -1, and its
 * end side is walked forward through the following objects with signal +1. Each placed object
 * moves a shared start or end point that the next object continues from, and copies of the objects
 * are gathered into ConnectedObjects. After the start side is walked, that group is reversed, both
 * in list order and in point order, so the list runs from the outermost start-side object through
 * the platform to the end side. A median, or a straight two-point link, is then inserted between
 * the two platforms, and every point is flattened into Points. Serialization stores only each
 * object's type and Guid, and CPTemplateElement places its points by adding delta pairs to a start
 * point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

using TortaTix.Point;
using SysaNix;
using TortaTix.General;
using TortaTix.Roads.Super;
using System.IO;

namespace TortaTix.Roads.Sections.Template
{
    //------------------------------------------------------------------------
    public class CPTemplate : CPTemplateObject
    {
        //--------------------------------------------------------------------
        public List<CPTemplateObject> Objects { get; set; }
        /// <summary>
        /// Passed to every platform's CalculatePoints. The default constructor gives an empty
        /// instance, while the copying constructor stores the caller's instance instead of the
        /// source template's.
        /// </summary>
        private CPShoulderData ShoulderData { get; set; }
        //--------------------------------------------------------------------
        public CPTemplate()
            : base(TemplateObject.Template)
        {
            Objects = new List<CPTemplateObject>();
            ShoulderData = new CPShoulderData();
        }
        //--------------------------------------------------------------------
        public CPTemplate(CPTemplate template, CPShoulderData shoulderData)
            : base(TemplateObject.Template)
        {
            // The list is new but holds the same object instances as the source template.
            // Calculate copies platforms, embankments, elements and points before computing them,
            // so it does not write its results into these shared instances.
            Objects = new List<CPTemplateObject>();
            foreach (var obj in template.Objects)
                Objects.Add(obj);
            // The shoulder data comes from the argument, not from the source template.
            ShoulderData = shoulderData;
            Name = template.Name;
            // Only Name is carried over; Description always starts empty in the copy.
            Description = "";
        }
        //--------------------------------------------------------------------
        public CodeError Calculate(
            List<double?> gradeElevations, CPSuperElevation superElevation, CPWidening widening, 
            CPSectionProfileCollection profiles, CurveHSense curveSense, ref List<CPTemplateObject> ConnectedObjects)
        {
            // previousObject always holds the last object placed on the side being walked, and it
            // is handed to each embankment so that embankment can connect to it. Calculate
            // replaces both ConnectedObjects and Points and returns the first non-success code it
            // meets.
            CPTemplateObject previousObject = null;
            CPSectionProfile naturalProfile = null;
            if (profiles != null)
            {
                // A terrain profile is needed only when profiles are given, and it must keep at
                // least two points after sorting and duplicate removal. With profiles null,
                // naturalProfile stays null and every cut or fill check below falls back to its
                // default.
                naturalProfile = profiles.GetProfile(ProfileType.NaturalTerrain); // perfil do terreno
                if (naturalProfile == null || (naturalProfile.Points.Count < 2))
                    return CodeError.NoTerrainProfile;
                // tem que garantir que está ordenado
                naturalProfile.SortPoints();
                // tem que garantir que não tem pontos repetidos
                if (naturalProfile.RemoveDuplicated() < 2)
                    return CodeError.NoTerrainProfile;
            }
            // --------------------------------------------------------------
            ConnectedObjects = new List<CPTemplateObject>();
            // For each platform that GetPlatforms returns, idxPlatform holds its index in Objects.
            // That index is where both the backward and the forward walks start.
            List<int> idxPlatform = new List<int>();
            List<CPPlatform> platform = GetPlatforms(ref idxPlatform);
            if (platform.Count < 1)
                return CodeError.NoPlatform;
            if (platform.Count > 2)
                return CodeError.MoreThanTwoPlatforms;
            // --------------------------------------------------------------
            // confere as cotas de greide das plataformas
            if (profiles != null)
            {
                // gradeElevations is indexed per platform, so it needs at least two entries. A
                // single platform with two grades is reported as a mismatch.
                if (platform.Count == 1 && gradeElevations[0] != null && gradeElevations[1] != null)
                    return CodeError.DoublePlatformMismatch;
                // Every platform found must have a grade here. Without profiles these checks are
                // skipped, and a platform with a null grade is then simply left out of the loop
                // below.
                if ((platform.Count == 1 && gradeElevations[0] == null) ||
                    (platform.Count == 2 && (gradeElevations[0] == null || gradeElevations[1] == null)))
                    return CodeError.NoGradeFound;
            }
            // --------------------------------------------------------------
            // superelevação em pontos percentuais
            List<double?> e;
            // The superelevation values are percentages turned into slopes, so 2.5 becomes 0.025.
            // Entry 0 is the left edge and entry 1 the right edge, taken from the left
            // carriageway.
            if (superElevation != null)
                e = new List<double?> { superElevation.LeftCW.Left / 100.0, 
                    superElevation.LeftCW.Right / 100.0 };
            else
                e = new List<double?> { null, null };
            // superEl and widen are indexed by platform, so index 0 holds the left carriageway
            // values and index 1, added below, holds the right carriageway values.
            List<List<double?>> superEl = new List<List<double?>>();
            // seções de inserção
            superEl.Add(e);
            // --------------------------------------------------------------
            // valores de alargamento
            List<double?> w;
            // Widening values are used as given, without the percent scaling applied to
            // superelevation.
            if (widening != null)
                w = new List<double?> { widening.LeftCW.Left, widening.LeftCW.Right };
            else
                w = new List<double?> { null, null };
            List<List<double?>> widen = new List<List<double?>>();
            // seções de inserção
            widen.Add(w);
            // --------------------------------------------------------------
            if (platform.Count > 1)
            {
                // pista da direita
                List<double?> e1;
                // The second platform takes its values from the right carriageway.
                if (superElevation != null)
                    e1 = new List<double?> { superElevation.RightCW.Left / 100.0, 
                        superElevation.RightCW.Right / 100.0 };
                else
                    e1 = new List<double?> { null, null };
                superEl.Add(e1);
                // valores de alargamento para a direita
                List<double?> w1;
                if (widening != null)
                    w1 = new List<double?> { widening.RightCW.Left, widening.RightCW.Right };
                else
                    w1 = new List<double?> { null, null };
                widen.Add(w1);
            }
            // --------------------------------------------------------------
            CPPoint2D[] startPoint = new CPPoint2D[2];
            startPoint[0] = null;
            startPoint[1] = null;
            CPPoint2D[] endPoint = new CPPoint2D[2];
            endPoint[0] = null;
            endPoint[1] = null;
            // saving each platform project points, used by the elements that follow the pavement
            CPPoint2D[] p0 = new CPPoint2D[2];
            p0[0] = null;
            p0[1] = null;
            CPPoint2D[] p1 = new CPPoint2D[2];
            p1[0] = null;
            p1[1] = null;
            // --------------------------------------------------------------
            CPMedian median = null;
            CPPoint2D medianStart = null;
            CPPoint2D medianEnd = null;
            int medianIndex = -1;
            for (int i = 0; i < platform.Count; i++)
            {
                double? grade = gradeElevations[i];
                if (grade != null)
                {
                    // Marks where this platform's objects begin in ConnectedObjects, so that only
                    // this platform's start-side group is reversed.
                    int objsCreated = ConnectedObjects.Count;
                    // Without terrain the start side defaults to cut and the end side to fill.
                    // platformStartUse and platformEndUse keep the use at the platform edge to
                    // filter elements, while startUse and endUse are recomputed as the points
                    // move.
                    ObjectUse startUse = ObjectUse.Cut;
                    ObjectUse endUse = ObjectUse.Fill;
                    ObjectUse platformStartUse = ObjectUse.Cut;
                    ObjectUse platformEndUse = ObjectUse.Fill;
                    // ------------
                    medianStart = null;
                    medianEnd = null;
                    // Fills startPoint[i] and endPoint[i] by ref with the platform's outer edge
                    // points.
                    platform[i].CalculatePoints(gradeElevations[i], ref startPoint[i], ref endPoint[i],
                        superEl[i][0], superEl[i][1], widen[i][0], widen[i][1], naturalProfile, ShoulderData, curveSense, i);
                    if (naturalProfile != null)
                    {
                        // Classifies each edge point against the terrain profile, and this result
                        // picks the embankment behaviour and which elements apply.
                        startUse = CheckUse(startPoint[i].X, startPoint[i].Y, naturalProfile);
                        endUse = CheckUse(endPoint[i].X, endPoint[i].Y, naturalProfile);
                        platformStartUse = startUse;
                        platformEndUse = endUse;
                    }
                    // Takes fresh copies so that the elements following the pavement do not move
                    // the platform's own start and end points.
                    p0[0] = new CPPoint2D(startPoint[0], GeometricType.Point2D);
                    p0[1] = new CPPoint2D(startPoint[1], GeometricType.Point2D);
                    p1[0] = new CPPoint2D(endPoint[0], GeometricType.Point2D);
                    p1[1] = new CPPoint2D(endPoint[1], GeometricType.Point2D);
                    // if it's a platform with pavement
                    if (platform[i].Pavement != null)
                    {
                        CodeError rslt = platform[i].Pavement.CalculatePoints(platform[i], startUse, endUse);
                        if (rslt != CodeError.Success)
                            return rslt;
                        // The first and last pavement project points become the new edges, so the
                        // objects beyond the pavement attach to its outer limits.
                        startPoint[i] = new CPPoint2D(platform[i].Pavement.ProjectPoints[0], GeometricType.Point2D);
                        endPoint[i] = new CPPoint2D(
                            platform[i].Pavement.ProjectPoints[platform[i].Pavement.ProjectPoints.Count - 1], 
                            GeometricType.Point2D);
                        //
                        if (naturalProfile != null)
                        {
                            startUse = CheckUse(startPoint[i].X, startPoint[i].Y, naturalProfile);
                            endUse = CheckUse(endPoint[i].X, endPoint[i].Y, naturalProfile);
                        }
                    }
                    //
                    ConnectedObjects.Add(platform[i]);
                    // retorna ao material de corte construídos
                    for (int j = idxPlatform[i] - 1; j >= 0; j--)
                    {
                        // objeto genérico
                        CPTemplateObject obj = Objects[j];
                        // CUT
                        //
                        if (naturalProfile != null)
                            startUse = CheckUse(startPoint[i].X, startPoint[i].Y, naturalProfile);
                        // The backward walk runs from the object just before the platform toward
                        // index 0, with startUse recomputed on every step because startPoint
                        // moves. It stops at another platform or a median, or after a terrain or
                        // average embankment, since that embankment reaches the ground.
                        if ((obj.TemplateObjectType == TemplateObject.Platform)||
                            (obj.TemplateObjectType == TemplateObject.Median))
                            break;
                        else if (obj.TemplateObjectType == TemplateObject.Embankment)
                        {
                            // Computing on a copy leaves the template's embankment unchanged, and
                            // gives each calculation its own stored instance.
                            CPEmbankment embankObj = new CPEmbankment(obj as CPEmbankment);
                            // CUT
                            if (embankObj.IntersectionType == IntersectionType.Terrain)
                            {
                                // Signal -1 builds toward the start side. The terrain catch ends
                                // this side, so the walk breaks afterwards.
                                CodeError rslt = embankObj.CalculatePoints(naturalProfile, startUse,
                                    -1.0, ref startPoint[i], previousObject, platform[i]);
                                if (rslt != CodeError.Success)
                                    return rslt;
                                ConnectedObjects.Add(embankObj);
                                previousObject = embankObj;
                                break;
                            }
                            // CUT
                            else if (embankObj.IntersectionType == IntersectionType.Geological)
                            {
                                // A geological layer is used only when profiles exist, its
                                // category has a profile, and the current point is in cut against
                                // that layer. Otherwise the walk moves on, and several layers can
                                // stack one after another because the walk does not break here.
                                if (profiles != null)
                                {
                                    CPSectionProfile geologicalProfile =
                                        profiles.GetGeologicalProfile(embankObj.Geological);
                                    // se não encoleher o perfil vai para o próximo
                                    // se for o da forma
                                    if (geologicalProfile == null)
                                        continue;
                                    // confere se é corte
                                    ObjectUse usage = CheckUse(startPoint[i].X,
                                        startPoint[i].Y, geologicalProfile);
                                    if (usage != ObjectUse.Cut)
                                        continue;
                                    // ------------
                                    // backup inicial do ponto
                                    if (medianStart == null)
                                        medianStart = new CPPoint2D(startPoint[i], GeometricType.Point2D);
                                    //
                                    CodeError rslt = embankObj.CalculatePoints(geologicalProfile, usage,
                                        -1.0, ref startPoint[i], previousObject, platform[i]);
                                    if (rslt != CodeError.Success)
                                        return rslt;
                                    previousObject = embankObj;
                                    ConnectedObjects.Add(embankObj);
                                }
                                else
                                    continue;
                            }
                            // CUT
                            else if (embankObj.IntersectionType == IntersectionType.Average)
                            {
                                // ------------
                                // backup para o perfil da média
                                CPPoint2D auxOffset = null;
                                // ------------
                                CodeError rslt = CodeError.Success;
                                // medianStart can only be set here by a geological layer, which
                                // needs profiles, so profiles is non-null. The embankment is first
                                // computed from the saved point against the Third geological
                                // profile, only to read its OffsetPoint.
                                if (medianStart != null)
                                {
                                    CPSectionProfile otherGeoProfile = 
                                        profiles.GetGeologicalProfile(GeologicalCategory.Third);
                                    if (otherGeoProfile != null)
                                    {
                                        // faz o cálculo em função do outro
                                        CPPoint2D offsetAux = new CPPoint2D(medianStart, GeometricType.Point2D);
                                        rslt = embankObj.CalculatePoints(otherGeoProfile, ObjectUse.Cut,
                                            -1.0, ref offsetAux, previousObject, platform[i]);
                                        if (rslt != CodeError.Success)
                                            return rslt;
                                        if (embankObj.OffsetPoint != null)
                                            auxOffset = new CPPoint2D(embankObj.OffsetPoint, 
                                                GeometricType.Point2D);
                                    }
                                }
                                else
                                    medianStart = new CPPoint2D(startPoint[i], GeometricType.Point2D);
                                // ------------
                                // faz os cálculos usando o backup
                                rslt = embankObj.CalculatePoints(naturalProfile, startUse,
                                    -1.0, ref medianStart, previousObject, platform[i]);
                                if (rslt != CodeError.Success)
                                    return rslt;
                                // ------------
                                // caso tenha backup de offset para o outro
                                if (auxOffset != null)
                                {
                                    // The result keeps the offset point, labelled "*", followed by
                                    // the terrain points lying further toward the start side. For
                                    // example, with the offset at X = -12 and points at -10, -14
                                    // and -18, the points become -12, -14 and -18.
                                    List<CPSectionProfilePoint> points =
                                        new List<CPSectionProfilePoint>();
                                    points.Add(new CPSectionProfilePoint(
                                        auxOffset.X, auxOffset.Y, TemplateCode.None, 0.0, "*", ""));
                                    foreach (CPSectionProfilePoint point in embankObj.Points)
                                    {
                                        if (point.Distance < auxOffset.X)
                                            points.Add(new CPSectionProfilePoint(point));
                                    }
                                    embankObj.Points = new BindingList<CPSectionProfilePoint>(points);
                                }
                                // ------------
                                ConnectedObjects.Add(embankObj);
                                previousObject = embankObj;
                                break;
                            }
                        }
                        else if (obj.TemplateObjectType == TemplateObject.Element)
                        {
                            // An element is added only if it follows the platform, or follows a
                            // pavement that this platform has. Its use must also be CutAndFill or
                            // match the use at the platform's start edge.
                            CPTemplateElement element = new CPTemplateElement(obj as CPTemplateElement);
                            // tem que calcular se é pra ser acrescido ou não
                            if (((element.Follow == ElementFollow.Platform) ||
                                ((element.Follow == ElementFollow.Pavement) && 
                                (platform[i].Pavement != null))) &&
                                ((element.Use == ObjectUse.CutAndFill) || (element.Use == platformStartUse)))
                            {
                                if (element.Follow == ElementFollow.Pavement)
                                {
                                    // This element chains from the platform edge copy p0[i]. It is
                                    // kept only when its last point has the same use as startUse,
                                    // so it is never added when there is no terrain profile.
                                    element.CalculatePoints(-1.0, ref p0[i]);
                                    if (naturalProfile != null)
                                    {
                                        if (element.Points.Count > 0)
                                        {
                                            if (startUse == CheckUse(element.Points[element.Points.Count - 1].Distance.Value,
                                            element.Points[element.Points.Count - 1].Elevation.Value, naturalProfile))
                                            {
                                                previousObject = element;
                                                ConnectedObjects.Add(element);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // An element that follows the platform moves startPoint[i], so
                                    // the next object continues from the element's last point.
                                    element.CalculatePoints(-1.0, ref startPoint[i]);
                                    previousObject = element;
                                    ConnectedObjects.Add(element);
                                }
                            }
                        }
                        else if (obj.TemplateObjectType == TemplateObject.Point)
                        {
                            // A template point moves startPoint[i] in the same way an element
                            // does.
                            CPTemplatePoint point = new CPTemplatePoint(obj as CPTemplatePoint);
                            point.CalculatePoints(-1.0, ref startPoint[i]);
                            previousObject = point;
                            ConnectedObjects.Add(point);
                        }
                    }
                    //
                    // inverte a ordem dos objetos criados
                    int idxInf = ConnectedObjects.Count - 1;
                    // Reverses only the objects added for this platform. For example, with
                    // objsCreated = 0 and [platform, A, B, C] added, the list becomes [C, B, A,
                    // platform].
                    for (int start = objsCreated, end = idxInf; start < end; start++, end--)
                    {
                        CPTemplateObject aux = ConnectedObjects[start];
                        ConnectedObjects[start] = ConnectedObjects[end];
                        ConnectedObjects[end] = aux;
                    }
                    // Cleared so the first end-side object is not given a start-side object as its
                    // predecessor.
                    previousObject = null;
                    //
                    for (int idx = objsCreated; idx <= idxInf; idx++)
                    {
                        CPTemplateObject obj = ConnectedObjects[idx];
                        // Start-side objects were computed outward from the platform, so their
                        // point lists are reversed to match the new list order. Platform points
                        // are left as they are.
                        if (obj.TemplateObjectType != TemplateObject.Platform)
                        {
                            BindingList<CPSectionProfilePoint> points = new BindingList<CPSectionProfilePoint>(
                                obj.Points);
                            for (int start = 0, end = points.Count - 1; start < end; start++, end--)
                            {
                                CPSectionProfilePoint aux = new CPSectionProfilePoint(points[end]);
                                points[end] = points[start];
                                points[start] = aux;
                            }
                            obj.Points = points;
                        }
                    }
                    // ------------------------------------
                    // vai avançando ao longo da plataforma
                    for (int j = idxPlatform[i] + 1; j < Objects.Count; j++)
                    {
                        // tem que recalcular o uso para cada plataforma
                        if (naturalProfile != null)
                            endUse = CheckUse(endPoint[i].X, endPoint[i].Y, naturalProfile);
                        // objeto genérico
                        CPTemplateObject obj = Objects[j];
                        // The forward walk mirrors the backward one with signal +1 and
                        // endPoint[i]. Reaching another platform records where the next platform's
                        // objects will begin.
                        if (obj.TemplateObjectType == TemplateObject.Platform)
                        {
                            // reseta o marcador
                            medianIndex = ConnectedObjects.Count;
                            // sai do laço ao encontrar outra plataforma
                            break;
                        }
                        else if (obj.TemplateObjectType == TemplateObject.Median)
                        {
                            // marca a posição na pista para inserir a mediana depois
                            medianIndex = ConnectedObjects.Count;
                            // pega o objeto mediana
                            median = new CPMedian(obj as CPMedian);
                            break;
                        }
                        else if (obj.TemplateObjectType == TemplateObject.Embankment)
                        {
                            CPEmbankment embankObj = new CPEmbankment(obj as CPEmbankment);
                            // Fill
                            if (embankObj.IntersectionType == IntersectionType.Terrain)
                            {
                                // Signal +1 builds toward the end side, and the terrain catch ends
                                // this side.
                                CodeError rslt = embankObj.CalculatePoints(naturalProfile, endUse,
                                    1.0, ref endPoint[i], previousObject, platform[i]);
                                if (rslt != CodeError.Success)
                                    return rslt;
                                previousObject = embankObj;
                                ConnectedObjects.Add(embankObj);
                                break;
                            }
                            // Fill
                            else if (embankObj.IntersectionType == IntersectionType.Geological)
                            {
                                if (profiles != null)
                                {
                                    CPSectionProfile geologicalProfile =
                                        profiles.GetGeologicalProfile(embankObj.Geological);
                                    // se não encoleher o perfil vai para o próximo
                                    // se for o da forma
                                    if (geologicalProfile == null)
                                        continue;
                                    // confere se é corte
                                    ObjectUse usage = CheckUse(endPoint[i].X,
                                        endPoint[i].Y, geologicalProfile);
                                    // Even on the end side, a geological layer is used only when
                                    // the point is in cut against that layer.
                                    if (usage != ObjectUse.Cut)
                                        continue;
                                    // ------------
                                    // backup inicial do ponto
                                    if (medianEnd == null)
                                        medianEnd = new CPPoint2D(endPoint[i], GeometricType.Point2D);
                                    //
                                    CodeError rslt = embankObj.CalculatePoints(geologicalProfile, usage, 
                                        1.0, ref endPoint[i], previousObject, platform[i]);
                                    if (rslt != CodeError.Success)
                                        return rslt;
                                    previousObject = embankObj;
                                    ConnectedObjects.Add(embankObj);
                                }
                                else
                                    continue;
                            }
                            // Fill
                            else if (embankObj.IntersectionType == IntersectionType.Average)
                            {
                                // ------------
                                // backup para o perfil da média
                                CPPoint2D auxOffset = null;
                                // ------------
                                CodeError rslt = CodeError.Success;
                                // Mirrors the start-side average case, using medianEnd and signal
                                // +1.
                                if (medianEnd != null)
                                {
                                    CPSectionProfile otherGeoProfile =
                                        profiles.GetGeologicalProfile(GeologicalCategory.Third);
                                    if (otherGeoProfile != null)
                                    {
                                        // faz o cálculo em função do outro
                                        CPPoint2D offsetAux = new CPPoint2D(medianEnd, GeometricType.Point2D);
                                        rslt = embankObj.CalculatePoints(otherGeoProfile, ObjectUse.Cut,
                                            1.0, ref offsetAux, previousObject, platform[i]);
                                        if (rslt != CodeError.Success)
                                            return rslt;
                                        if (embankObj.OffsetPoint != null)
                                            auxOffset = new CPPoint2D(embankObj.OffsetPoint,
                                                GeometricType.Point2D);
                                    }
                                }
                                else
                                    medianEnd = new CPPoint2D(endPoint[i], GeometricType.Point2D);
                                // ------------
                                // faz os cálculos usando o backup
                                rslt = embankObj.CalculatePoints(naturalProfile, endUse,
                                    1.0, ref medianEnd, previousObject, platform[i]);
                                if (rslt != CodeError.Success)
                                    return rslt;
                                // ------------
                                // caso tenha backup de offset para o outro
                                if (auxOffset != null)
                                {
                                    // Keeps the offset point followed by the terrain points beyond
                                    // it on the end side. For example, with the offset at X = 12
                                    // and points at 10, 14 and 18, the points become 12, 14 and
                                    // 18.
                                    List<CPSectionProfilePoint> points =
                                        new List<CPSectionProfilePoint>();
                                    points.Add(new CPSectionProfilePoint(
                                        auxOffset.X, auxOffset.Y, TemplateCode.None, 0.0, "*", ""));
                                    foreach (CPSectionProfilePoint point in embankObj.Points)
                                    {
                                        if (point.Distance > auxOffset.X)
                                            points.Add(new CPSectionProfilePoint(point));
                                    }
                                    embankObj.Points = new BindingList<CPSectionProfilePoint>(points);
                                }
                                // ------------
                                previousObject = embankObj;
                                ConnectedObjects.Add(embankObj);
                                break;
                            }
                        }
                        else if (obj.TemplateObjectType == TemplateObject.Element)
                        {
                            // Same filter as on the start side, but compared against the use at
                            // the platform's end edge.
                            CPTemplateElement element = new CPTemplateElement(obj as CPTemplateElement);
                            // tem que calcular se é pra ser acrescido ou não
                            if (((element.Follow == ElementFollow.Platform) ||
                                ((element.Follow == ElementFollow.Pavement) &&
                                (platform[i].Pavement != null))) &&
                                ((element.Use == ObjectUse.CutAndFill) || (element.Use == platformEndUse)))
                            {
                                if (element.Follow == ElementFollow.Pavement)
                                {
                                    // This element chains from the end edge copy p1[i] and is kept
                                    // only when its last point's use matches endUse.
                                    element.CalculatePoints(1.0, ref p1[i]);
                                    if (naturalProfile != null)
                                    {
                                        if (element.Points.Count > 0)
                                        {
                                            if (endUse == CheckUse(element.Points[element.Points.Count - 1].Distance.Value,
                                            element.Points[element.Points.Count - 1].Elevation.Value, naturalProfile))
                                            {
                                                previousObject = element;
                                                ConnectedObjects.Add(element);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    element.CalculatePoints(1.0, ref endPoint[i]);
                                    previousObject = element;
                                    ConnectedObjects.Add(element);
                                }
                            }
                        }
                        else if (obj.TemplateObjectType == TemplateObject.Point)
                        {
                            CPTemplatePoint point = new CPTemplatePoint(obj as CPTemplatePoint);
                            point.CalculatePoints(1.0, ref endPoint[i]);
                            previousObject = point;
                            ConnectedObjects.Add(point);
                        }
                    }
                }
            }
            // --------------------------------------------------------------------
            // se tiver mediana calcula
            if (platform.Count > 1)
            {
                // Receives both platforms' end and start arrays. Inserting at medianIndex places
                // the median after the first platform's end-side objects and before the second
                // platform's group.
                if (median != null)
                {
                    median.CalculatePoints(endPoint, startPoint);
                    ConnectedObjects.Insert(medianIndex, median);
                }
                else
                {
                    // Without a median object, a plain two-point link joins the first platform's
                    // outermost end point to the second platform's outermost start point.
                    if (medianIndex != -1) // se teve plataforma na direita
                    {
                        CPTemplateObject defaultMedian = new CPTemplateObject();
                        defaultMedian.Points.Add(new CPSectionProfilePoint(
                            endPoint[0].X, endPoint[0].Y, TemplateCode.None, 0.0, "-1", ""));
                        defaultMedian.Points.Add(new CPSectionProfilePoint(
                            startPoint[1].X, startPoint[1].Y, TemplateCode.None, 0.0, "-1", ""));
                        ConnectedObjects.Insert(medianIndex, defaultMedian);
                    }
                }
            }
            // --------------------------------------------------------------------
            // gerar os pontos da forma
            // --------------------------------------------------------------------
            Points = new BindingList<CPSectionProfilePoint>();
            foreach (CPTemplateObject obj in ConnectedObjects)
            {
                // A platform with a pavement contributes the pavement's project points, coded
                // TemplateCode.Point with signal 1.0, in place of its own points.
                if (obj is CPPlatform && (obj as CPPlatform).Pavement != null)
                {
                    CPPavement pav = (obj as CPPlatform).Pavement;
                    for (int i = 0; i < pav.ProjectPoints.Count; i++)
                        Points.Add(new CPSectionProfilePoint(
                            pav.ProjectPoints[i].X, pav.ProjectPoints[i].Y, TemplateCode.Point, 1.0, "-1", ""));
                }
                else if (obj is CPTemplateElement && (obj as CPTemplateElement).Follow == ElementFollow.Pavement)
                    continue;
                else
                    foreach (CPSectionProfilePoint point in obj.Points)
                        Points.Add(new CPSectionProfilePoint(point));
            }
            return CodeError.Success;
        }
        //--------------------------------------------------------------------
        public List<CPPlatform> GetPlatforms(ref List<int> idxPlatform)
        {
            // Returns copies of the first two platforms in template order, and stops scanning
            // after the second. idxPlatform is only appended to, so callers pass an empty list.
            List<CPPlatform> platform = new List<CPPlatform>();
            for (int i = 0; i < Objects.Count; i++)
            {
                CPTemplateObject obj = Objects[i];
                if (obj.TemplateObjectType == TemplateObject.Platform)
                {
                    idxPlatform.Add(i);
                    platform.Add(new CPPlatform(Objects[i] as CPPlatform));
                    // faz somente duas aqui
                    if (platform.Count == 2)
                        break;
                }
            }
            return platform;
        }
        //--------------------------------------------------------------------
        public CPPlatform[] GetPlatforms(CPTemplate template, ref SysaNix.CPStatus status)
        {
            // Reads the template argument, not this instance. It returns null with Not_consistent
            // when there is no platform, and a two-slot array whose second slot is null when there
            // is only one platform.
            CPPlatform[] platform = new CPPlatform[2];
            // --------------------------
            List<int> idxPlatform = new List<int>();
            List<CPPlatform> platformTemplate = template.GetPlatforms(ref idxPlatform);
            status = SysaNix.CPStatus.OK;
            if (platformTemplate.Count < 1)
            {
                status = SysaNix.CPStatus.Not_consistent;
                return null;
            }
            platform[0] = platformTemplate[0];
            platform[1] = platformTemplate.Count > 1 ? platformTemplate[1] : null;
            return platform;
        }
        //--------------------------------------------------------------------
        public CPSectionProfile GetProfile(CPSectionProfileCollection profiles, ProfileType type)
        {
            // Returns null when no collection is given, and otherwise whatever the collection
            // returns for that type.
            CPSectionProfile profile = null;
            if (profiles !=  null)
                profile = profiles.GetProfile(type);
            return profile;
        }
        //--------------------------------------------------------------------
        #region InOut
        public override void SerializeIn(BinaryReader binStream)
        {
            // The version byte is read only when Version, as it stands after the base read, is 100
            // or more. Otherwise version 1 is assumed.
            base.SerializeIn(binStream);
            byte version = 1;
            if (Version >= 100)
                version = binStream.ReadByte();
            if (version >= 1)
            {
                // lê os componentes que fazem parte do dispositivo
                int objectsCount = binStream.ReadInt32();
                // Each entry restores only an empty object of its type with its Guid, and no other
                // object data comes from this stream.
                Objects.Clear();
                for (int idx = 0; idx < objectsCount; idx++)
                {
                    // Reads the type as an int and then the Guid string, the same order
                    // SerializeOut writes them in.
                    TemplateObject type = (TemplateObject)binStream.ReadInt32();
                    switch (type)
                    {
                        case TemplateObject.Element:
                            CPTemplateElement element = new CPTemplateElement();
                            element.Guid = new Guid(binStream.ReadString());
                            Objects.Add(element);
                            break;
                        case TemplateObject.Embankment:
                            CPEmbankment embankment = new CPEmbankment();
                            embankment.Guid = new Guid(binStream.ReadString());
                            Objects.Add(embankment);
                            break;
                        case TemplateObject.Pavement:
                            CPPavement pavement = new CPPavement();
                            pavement.Guid = new Guid(binStream.ReadString());
                            Objects.Add(pavement);
                            break;
                        case TemplateObject.Platform:
                            CPPlatform platform = new CPPlatform();
                            platform.Guid = new Guid(binStream.ReadString());
                            Objects.Add(platform);
                            break;
                        case TemplateObject.Point:
                            CPTemplatePoint point = new CPTemplatePoint();
                            point.Guid = new Guid(binStream.ReadString());
                            Objects.Add(point);
                            break;
                        case TemplateObject.Median:
                            CPMedian median = new CPMedian();
                            median.Guid = new Guid(binStream.ReadString());
                            Objects.Add(median);
                            break;
                    }
                }
            }
        }
        //--------------------------------------------------------------------
        public override void SerializeOut(BinaryWriter binStream)
        {
            // Setting Version to 100 before the base write makes SerializeIn expect the version
            // byte written next. Version 2 passes the reader's check of at least 1.
            Version = 100;
            base.SerializeOut(binStream);
            // version
            binStream.Write((byte)2);
            // grava os componentes que fazem parte do dispositivo
            // antes dos componentes grava a quantidade de elementos
            binStream.Write(Objects.Count);
            for (int i = 0; i < Objects.Count; i++)
            {
                // Each object is stored as its type code followed by its Guid text.
                binStream.Write((int)Objects[i].TemplateObjectType);
                binStream.Write(Objects[i].Guid.ToString());
            }
        }
        #endregion
    }
    //------------------------------------------------------------------------
    public class CPTemplateElement : CPTemplateObject
    {
        //--------------------------------------------------------------------
        public List<double> Deltas;
        /// <summary>
        /// Holds one label per delta pair. Deltas holds flat (dx, dy) pairs, so Numbers needs at
        /// least Deltas.Count / 2 entries.
        /// </summary>
        public List<int> Numbers;
        public ElementFollow Follow { get; set; }
        //--------------------------------------------------------------------
        public CPTemplateElement()
            : base(TemplateObject.Element)
        {
            // A new element applies in both cut and fill and follows the platform.
            Deltas = new List<double>();
            Numbers = new List<int>();
            Use = ObjectUse.CutAndFill;
            Follow = ElementFollow.Platform;
        }
        //--------------------------------------------------------------------
        public CPTemplateElement(CPTemplateElement element)
            : base(element)
        {
            // Copies both lists into new lists, so the copy can be edited without changing the
            // source element's lists.
            Deltas = new List<double>();
            foreach (double d in element.Deltas)
            {
                double delta = d;
                Deltas.Add(delta);
            }
            Numbers = new List<int>();
            foreach (int n in element.Numbers)
            {
                Numbers.Add(n);
            }
            Follow = element.Follow;
        }
        //--------------------------------------------------------------------
        public void CalculatePoints(double signal, ref CPPoint2D startPoint)
        {
            // The first point sits at startPoint with label "-1". Each pair then moves startPoint
            // by dx times signal and by dy. For example, starting at (5, 100) with deltas [2, -1,
            // 3, 0.5] and signal -1, the points reach (3, 99) and then (0, 99.5). The caller's
            // point ends at the last point.
            Points = new BindingList<CPSectionProfilePoint>();
            Points.Add(new CPSectionProfilePoint(
                startPoint.X, startPoint.Y,
                TemplateCode.None, signal, "-1", TortaTixStringTable.ElementEqual + Name));
            int idx = 0;
            for (int i = 0; i < Deltas.Count; i += 2)
            {
                startPoint.X += Deltas[i] * signal;
                startPoint.Y += Deltas[i + 1];
                Points.Add(new CPSectionProfilePoint(
                    startPoint.X, startPoint.Y,
                    TemplateCode.Element, signal, Numbers[idx++].ToString(),
                    TortaTixStringTable.ElementEqual + Name));
            }
        }
        #region InOut
        public override void SerializeIn(BinaryReader binStream)
        {
            // Replaces both lists. The read order is the delta count and values, then the number
            // count and values, then Follow.
            base.SerializeIn(binStream);
            byte version = 1;
            if (Version >= 100)
                version = binStream.ReadByte();
            if (version >= 1)
            {
                Deltas = new List<double>();
                Numbers = new List<int>();
                // delta
                int elemCount = binStream.ReadInt32();
                for (int idx = 0; idx < elemCount; idx++)
                    Deltas.Add(binStream.ReadDouble());
                // numbers
                elemCount = binStream.ReadInt32();
                for (int idx = 0; idx < elemCount; idx++)
                    Numbers.Add(binStream.ReadInt32());
                // follow
                Follow = (ElementFollow)binStream.ReadInt32();
            }
        }
        //--------------------------------------------------------------------
        public override void SerializeOut(BinaryWriter binStream)
        {
            // Writes in the same order SerializeIn reads, after the base data and version byte 2.
            Version = 100;
            base.SerializeOut(binStream);
            // version
            binStream.Write((byte)2);
            // deltas
            binStream.Write(Deltas.Count);
            for (int i = 0; i < Deltas.Count; i++)
                binStream.Write(Deltas[i]);
            // numbers
            binStream.Write(Numbers.Count);
            for (int i = 0; i < Numbers.Count; i++)
                binStream.Write(Numbers[i]);
            // follow
            binStream.Write((int)Follow);
        }
        #endregion
    }
}
