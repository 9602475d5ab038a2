/*
 * Walks the road's alignment hierarchy for three jobs: building the XML tree nodes, finding a
 * vertical alignment or sections by GUID, and replacing GUIDs. The hierarchy runs from the
 * horizontal alignment to its stakeouts, each stakeout's vertical alignments, and each alignment's
 * optional sections with their volume sets. It also prepares profile pivs for drawing on sheets.
 * GetPivsToDraw clips the piv polyline to one sheet's station range, adding unnamed, interpolated
 * cut points at the sheet edges and at the end progressive. AddPivToList drops points whose
 * station repeats within 0.001. DividePivs runs the clipping for every entry of listSheetInfo and
 * then creates linked graph objects sheet by sheet.
 */
using System;
using System.Linq;
using System.Xml;
using System.Collections.Generic;
using System.ComponentModel;

using CPGraphic.Attribute;
using CPGraphic.Layer;
using CPGraphic.Style;
using CPGraphic.GraphObject;
using CPGraphic.GraphObject.CurveV;
using CPGraphic.GraphObject.Sections;

using SysaNix;

using TortaTix;
using TortaTix.Roads.Sections;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Roads.Sections.Volumes;
using TortaTix.Roads.VerticalAlignment;
using TortaTix.Surveying.Coordinates;
using TortaTix.Surveying.Configurations;

using CPGraphic.Document.Settings;


namespace CPGraphic.Document
{
    /// <summary>       
    /// This class represents a vial graphic document.
    /// </summary>
    public partial class CPGraphDocRoad : CPGraphDoc
    {
        /// <summary>
        /// Construye el árbol
        /// </summary>
        protected override void CompleteTreeStructure(XmlElement rootNode)
        {
            XmlDocument xmlDoc = rootNode.OwnerDocument;

            // Nodes nest as Stakeout, then Vertical, then Section, then Volumes, in collection
            // order; a vertical alignment with null Sections gets a Vertical node with no
            // children.
            foreach (CPStakeout stakeout in HAlignment.Stakeouts)
            {
                XmlElement nodoStakeout = XmlCreateNode(xmlDoc, "Stakeout", DocInfoType.Stakeout, stakeout.Guid, stakeout.Name, stakeout.Description,
                                                        stakeout.Author, stakeout.Date, "unknown");
                rootNode.AppendChild(nodoStakeout);
                foreach (CPVAlignment vAlignment in stakeout.VerticalAlignCollection)
                {
                    XmlElement nodoVertical = XmlCreateNode(xmlDoc, "Vertical", DocInfoType.Vertical, vAlignment.Guid, vAlignment.Name, 
                                                            vAlignment.Description, vAlignment.Author, vAlignment.Date, "unknown");
                    nodoStakeout.AppendChild(nodoVertical);

                    if (vAlignment.Sections != null)
                    {
                        XmlElement nodoSection = XmlCreateNode(xmlDoc, "Section", DocInfoType.Sections, vAlignment.Sections.Guid, vAlignment.Sections.Name, 
                                                               vAlignment.Sections.Description, vAlignment.Sections.Author, vAlignment.Sections.Date, "unknown");
                        nodoVertical.AppendChild(nodoSection);

                        foreach (CPVolumes volumes in vAlignment.Sections.Volumes)
                        {
                            XmlElement nodoVolumen = XmlCreateNode(xmlDoc, "Volumes", DocInfoType.Volumes, volumes.Guid, volumes.Name,
                                                                   volumes.Description, volumes.Author, volumes.Date, "unknown");
                            nodoSection.AppendChild(nodoVolumen);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Devuelve el objeto seccion a partir del guid
        /// </summary>
        /// <param name="guid">guid de la sección</param>
        /// <returns></returns>
        public CPSections GetSections(Guid guid)
        {
            // Linear search over every stakeout's vertical alignments; the first alignment whose
            // non-null Sections carries the GUID wins, and null means no match.
            foreach (CPStakeout stakeout in HAlignment.Stakeouts)
            {
                foreach (CPVAlignment vAlignment in stakeout.VerticalAlignCollection)
                {
                    if (vAlignment.Sections != null && vAlignment.Sections.Guid == guid)
                        return vAlignment.Sections;
                }
            }
            return null;
        }
        /// <summary>
        /// Devuelve la alineación vertical a partir del guid
        /// </summary>
        /// <param name="guid">guid de la alineación vertical</param>
        /// <returns></returns>
        public CPVAlignment GetVAlignment(Guid guid)
        {
            // Same walk as GetSections, but it compares the alignment's own GUID; the first match
            // is returned, or null when nothing matches.
            foreach (CPStakeout stakeout in HAlignment.Stakeouts)
            {
                foreach (CPVAlignment vAlignment in stakeout.VerticalAlignCollection)
                {
                    if (vAlignment.Guid == guid)
                        return vAlignment;
                }
            }
            return null;
        }
        /// <summary>
        /// Cambia los guid de el documento entero, los que ya estaban repetidos coge los nuevos. guarda los cambios en el filtro argumento
        /// </summary>
        public override Dictionary<Guid, Guid> ReplaceGuids()
        {
            // The base replacements run first, and the same dictionary is then passed to every
            // ReplaceGuid call below and returned, so the caller gets one dictionary covering both
            // the base objects and the alignment hierarchy.
            Dictionary<Guid, Guid> dic = base.ReplaceGuids();

            // The visiting order matches the tree: the horizontal alignment, each stakeout, its
            // vertical alignments, then their sections and volume sets; null Sections are skipped.
            ReplaceGuid(HAlignment, dic);
            foreach (CPStakeout stakeout in HAlignment.Stakeouts)
            {
                ReplaceGuid(stakeout, dic);
                foreach (CPVAlignment vAlignment in stakeout.VerticalAlignCollection)
                {
                    ReplaceGuid(vAlignment, dic);
                    if (vAlignment.Sections != null)
                    {
                        ReplaceGuid(vAlignment.Sections, dic);
                        foreach (CPVolumes volumes in vAlignment.Sections.Volumes)
                        {
                            ReplaceGuid(volumes, dic);
                        }
                    }
                }
            }
            return dic;
        }
        private int FindFirstPositiveDistance(BindingList<CPSectionProfilePoint> points)
        {
            // A distance of exactly 0 counts as the first positive point; the result is that
            // point's index in list order, or -1 when every distance is negative or the list is
            // empty.
            CPSectionProfilePoint firstPositivePoint = points.FirstOrDefault(p => p.Distance >= 0);
            if (firstPositivePoint != null)
            {
                return points.IndexOf(firstPositivePoint);
            }

            return -1;
        }
        private void DividePivs(CPObjectFilter filter, CPVAlignment vAlignment, CPPivCollection pivs, CPLayer pivLayer, CPStyleLine lineStyle, 
                                 CPStyleLabel labelStyle, double _startProgressive, double _endProgressive)
        {
            // Step 1: Calculate pivs to draw for each sheet
            var pivsForSheets = new List<CPPivCollection>();

            // Step 1 clips the whole piv list once per sheet; only the last sheet is told to add a
            // cut point at the end progressive.
            for (int i = 0; i < listSheetInfo.Count; i++)
            {
                var sheet = listSheetInfo[i];
                var pivsToDraw = new CPPivCollection(null);

                // Get pivs to draw for the current sheet
                GetPivsToDraw(ref pivsToDraw, sheet, pivs, _endProgressive, i == listSheetInfo.Count - 1);
                pivsForSheets.Add(pivsToDraw);
            }

            // Step 2: Iterate through pivsForSheets
            for (int sheetIndex = 0; sheetIndex < pivsForSheets.Count; sheetIndex++)
            {
                CPPivCollection pivCollection = pivsForSheets[sheetIndex];
                // prevPiv restarts at null for each sheet, so the first piv of a sheet has no
                // previous piv and the linking never crosses a sheet border.
                CPPiv prevPiv = null;
                CPPiv nextPiv = null;

                for (int i = 0; i < pivCollection.Count; i++)
                {
                    // prevPiv and nextPiv hold the clipped CPPiv data, not graph objects.
                    CPPiv auxPiv = pivCollection[i];
                    // Create the graph object for the current PIV
                    CPGraphPiv graphPiv = new CPGraphPiv(pivLayer, lineStyle, auxPiv, 0, 1, true)
                    {
                        IsSelectable = true
                    };

                    // Cut points made by GetPivsToDraw have empty names, so they get no info
                    // drawing and no Reference; only named pivs do.
                    if (auxPiv.Name.Length > 0)
                    {
                        DrawPivInfo(filter, prevPiv, graphPiv, pivLayer, lineStyle, labelStyle, vAlignment);
                        graphPiv.Reference = auxPiv;
                    }

                    // Determine the next piv
                    if (i < pivCollection.Count - 1)
                    {
                        nextPiv = pivCollection[i + 1];
                    }
                    else
                    {
                        nextPiv = null;
                    }

                    // AddLinesPivSheet runs before PreviousPiv and NextPiv are set on graphPiv, so
                    // it receives the neighbours only through its arguments.
                    AddLinesPivSheet(graphPiv, prevPiv, nextPiv, pivLayer, lineStyle, labelStyle, vAlignment, sheetIndex);

                    // Configure the PREVIOUS and NEXT properties
                    graphPiv.PreviousPiv = prevPiv;
                    graphPiv.NextPiv = nextPiv;

                    prevPiv = auxPiv;
                }
            }
        }
        private void GetPivsToDraw(ref CPPivCollection pivsToDraw, CPSheetInfo sheet, CPPivCollection pivs, double _endProgressive, bool bLastSheeet)
        {
            // Each pass looks at the segment from pivs[i-1] to pivs[i]; with fewer than two pivs
            // nothing is added.
            for (int i = 1; i < pivs.Count; i++)
            {
                CPPiv pivI = pivs[i - 1];
                // A copy of the first piv serves as the template for every cut point, which then
                // gets an empty name and its own station and elevation.
                CPPiv pivOriginal = CPPiv.Copy(pivs[0]);
                CPPiv pivAux = pivs[i];                

                CPPiv pivAux2 = null;

                // Segments ending at or before the sheet start are skipped, while the returns
                // below end the whole scan once a segment starts at or past the sheet end or the
                // end progressive.
                if (pivAux.Station > sheet.InitialProgressive)
                {
                    if (pivI.Station >= sheet.FinalProgressive)
                        return;
                    if (pivI.Station >= _endProgressive)
                        return;
                    // The segment begins before the sheet, so a cut point is interpolated at the
                    // sheet start. For pivI at station 100, elevation 50, pivAux at 200, elevation
                    // 60, and a sheet start of 150: (60-50)/(200-100)*(150-100)+50 = 55. pivAux
                    // itself is not added here; when there is a next pass, it arrives there as
                    // pivI.
                    if (pivI.Station < sheet.InitialProgressive)
                    {
                        double elevation = (pivAux.Elevation - pivI.Elevation) / (pivAux.Station - pivI.Station) * (sheet.InitialProgressive - pivI.Station) +
                                            pivI.Elevation;
                        pivAux2 = CPPiv.Copy(pivOriginal);
                        pivAux2.Name = "";
                        pivAux2.Station = sheet.InitialProgressive;
                        pivAux2.Elevation = elevation;

                        AddPivToList(ref pivsToDraw, pivAux2);

                        // A segment spanning the whole sheet also gets a cut point at the sheet
                        // end, so the sheet shows one straight piece between its two edges.
                        if (pivAux.Station > sheet.FinalProgressive)
                        {
                            elevation = (pivAux.Elevation - pivI.Elevation) / (pivAux.Station - pivI.Station) * (sheet.FinalProgressive - pivI.Station) +
                            pivI.Elevation;
                            pivAux2 = CPPiv.Copy(pivOriginal);
                            pivAux2.Name = "";
                            pivAux2.Station = sheet.FinalProgressive;
                            pivAux2.Elevation = elevation;

                            AddPivToList(ref pivsToDraw, pivAux2);
                        }
                    }
                    else
                    {
                        // pivI lies inside the sheet and is copied with its name; when the
                        // previous pass already added it as pivAux, AddPivToList drops this copy.
                        pivAux2 = CPPiv.Copy(pivI);
                        AddPivToList(ref pivsToDraw, pivAux2);
                        if (pivAux.Station <= sheet.FinalProgressive)
                        {
                            pivAux2 = CPPiv.Copy(pivAux);
                            AddPivToList(ref pivsToDraw, pivAux2);
                        }
                        else
                        {
                            // pivAux lies past the sheet end, so the segment is cut at
                            // FinalProgressive by the same linear interpolation.
                            double elevation = (pivAux.Elevation - pivI.Elevation) / (pivAux.Station - pivI.Station) * (sheet.FinalProgressive - pivI.Station) +
                                                pivI.Elevation;
                            pivAux2 = CPPiv.Copy(pivOriginal);
                            pivAux2.Name = "";
                            pivAux2.Station = sheet.FinalProgressive;
                            pivAux2.Elevation = elevation;
                            AddPivToList(ref pivsToDraw, pivAux2);
                        }
                    }

                    if (bLastSheeet)
                    {
                        // On the last sheet, an end progressive inside this segment, or within
                        // 0.0001 of its end, adds a cut point. Both the elevation and the station
                        // come from the end progressive.
                        if ((_endProgressive > pivI.Station && _endProgressive < pivAux.Station) ||
                            (Math.Abs( _endProgressive - pivAux.Station) < 0.0001))
                        {
                            // The elevation comes from the same interpolation along the segment;
                            // if a sheet-edge point already lies within 0.001 of the end
                            // progressive, AddPivToList drops this one.
                            double elevation = (pivAux.Elevation - pivI.Elevation) / (pivAux.Station - pivI.Station) * 
                                (_endProgressive - pivI.Station)+ pivI.Elevation;
                            pivAux2 = CPPiv.Copy(pivOriginal);
                            pivAux2.Name = "";
                            pivAux2.Station = _endProgressive;
                            pivAux2.Elevation = elevation;
                            AddPivToList(ref pivsToDraw, pivAux2);
                        }
                    }
                }
            }
        }
        private void AddPivToList(ref CPPivCollection pivsToDraw, CPPiv newPiv)
        {
            // Verificar si ya existe un CPIV con la misma progresiva
            bool exists = false;
            foreach (var piv in pivsToDraw)
            {
                // Stations within 0.001 count as the same point. The entry already in the list
                // wins, so a named piv added first keeps its name over a later cut point, and the
                // reverse also holds.
                if (Math.Abs(piv.Station - newPiv.Station) < 0.001) 
                {
                    exists = true;
                    break;
                }
            }

            if (!exists)
            {
                // Points are appended in the order GetPivsToDraw produces them, and DividePivs
                // relies on that order to pair each piv with its neighbours.
                pivsToDraw.Add(newPiv);
            }
        }
    }
}
