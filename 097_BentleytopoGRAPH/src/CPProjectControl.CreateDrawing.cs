/*
 * Draws an item from the project tree into the MicroStation model that shares the destination
 * document's name. treeViewProject_CreateDrawing branches on the runtime type of sourceData.
 * Survey traverse points become point elements through CreatePointElement and AddPointsToDrawing.
 * Radial shots and coordinate documents are first exported into a temporary graph document. For
 * road, stakeout, vertical alignment and section data, graphic objects are generated inside the
 * road document and picked out with a CPObjectFilter before GraphicObjectConverter.Convert copies
 * them into the model. The param argument means something different in each branch: a DialogResult
 * for coordinate documents, and a LoadSectionsOption or CPSectionToDTMData for sections.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SysaNix;
using TortaTix;
using TortaTix.Surveying;
using CPGraphic;
using CPGraphic.Attribute;
using CPGraphic.Document;
using CPGraphic.Document.Settings;
using CPGraphic.GraphObject;
using CPGraphic.Layer;
using CPGraphic.Style;
using Bentley.topoGRAPH.Conversion;
using Bentley.topoGRAPH.Core;
using Bentley.topoGRAPH.Dialogs.Roads;
using Bentley.topoGRAPH.Dialogs.Sections;
using Bentley.topoGRAPH.Support;
using Bentley.Interop.MicroStationDGN;
using Point2D = TortaTix.Point.CPPoint2D;
using Point3D = TortaTix.Point.CPPoint3D;
using TortaTix.Roads.Sections;
using TortaTix.Roads.VerticalAlignment;
using TortaTix.Roads.HorizontalAlignment;
using Bentley.topoGRAPH.Controls;
using Bentley.Civil.DTM;
using Bentley.DTM.Element;
using Bentley.MicroStation.InteropServices;
using Utilities = Bentley.MicroStation.InteropServices.Utilities;

namespace Bentley.topoGRAPH
{
    public partial class CPProjectControl : UserControl
    {


        /// <summary>
        /// Picks a branch by the first type test that matches sourceData, so the order of the tests
        /// decides which branch runs. Branches that open a dialog return with nothing drawn when it
        /// is not confirmed with OK. Wrong casts of sourceDoc or param throw InvalidCastException.
        /// </summary>
        private void treeViewProject_CreateDrawing(CPGraphDoc sourceDoc, CPObject sourceData, CPGraphDoc destinationDoc, object param)
        {
            // The COM application object is used only in the per-sheet section layout, to look up
            // and create levels in the active design file.
            Bentley.Interop.MicroStationDGN.Application app = Utilities.ComApp;
            if (sourceData is CPSurveyTraverse)
            {
                CPSurveyTraverse traverse = (CPSurveyTraverse)sourceData;
                List<PointElementData> elements = new List<PointElementData>();
                foreach (CPSurveyTraversePoint p in traverse.Points)
                {
                    // Points with an empty name or an invalid coordinate are skipped and never
                    // reach the drawing.
                    if (p.Name.Length > 0 && p.Point.IsValid())
                    {
                        elements.Add(CreatePointElement(p.Point, p.Name, p.Description, p.Guid));
                    }
                }
                this.AddPointsToDrawing(destinationDoc.Name, elements);
            }
            else if (sourceData is CPSurveyRadialShots)
            {
                // This branch requires sourceDoc to be a survey field book; another document type
                // makes the cast throw.
                CPGraphDocSurveyFieldBook sourceDoc2 = (CPGraphDocSurveyFieldBook)sourceDoc;
                CPSurveyRadialShots shots = (CPSurveyRadialShots)sourceData;

                // A temporary topographic document receives the exported shots, so the converter
                // works on a plain document instead of on the field book itself.
                CPGraphDoc newSourceDoc = this.CreateGraphDoc("aa", "", GraphDocType.Topographic, false);

                sourceDoc2.ExportRadialShots(shots, newSourceDoc);

                ITGModel destinationModel = TGApplicationBase.Instance.ModelManager.FindModel(destinationDoc.Name);
                // A null filter passes every object of the temporary document to the converter.
                GraphicObjectConverter.Convert(newSourceDoc, null, destinationModel, true);
            }
            else if (sourceData is CPGraphDocTopographic || sourceData is CPGraphDocUTM)
            {
                // param is unboxed to a DialogResult here. It chooses what happens to points whose
                // origin has no valid 3D value.
                DialogResult res = (DialogResult)param;
                CPGraphDocCoordinates sourceDoc2 = (CPGraphDocCoordinates)sourceDoc;

                CPGraphDoc newSourceDoc = this.CreateGraphDoc("aa", "", GraphDocType.TrueDistance, false);

                List<CPGraphPoint> points = sourceDoc2.ExportPoints(newSourceDoc);

                // None leaves such points unchanged, Yes sets their Z to 0, and No removes them
                // from the exported list.
                if (res != DialogResult.None)
                {
                    for (int i = 0; i < points.Count; i++)
                    {
                        CPGraphPoint point = points[i];
                        if (!point.PtOrigin.IsValid3D())
                        {
                            if (res == DialogResult.Yes)
                            {
                                point.PtOrigin.Z = 0;
                            }
                            else if (res == DialogResult.No)
                            {
                                // Decrementing i makes the loop test the element that moved into
                                // slot i next. For example, removing index 2 of five points shifts
                                // the old index 3 into index 2.
                                points.RemoveAt(i);
                                i--;
                                // Stops early once every point has been removed.
                                if (points.Count == 0) break;
                            }
                        }
                    }
                }
                ITGModel destinationModel = TGApplicationBase.Instance.ModelManager.FindModel(destinationDoc.Name);
                try
                {
                    GraphicObjectConverter.Convert(newSourceDoc, null, destinationModel, true);
                }
                catch (OutOfMemoryException ex)
                {
                    // Rethrows with the localized out-of-memory message and keeps the original
                    // exception as the inner exception.
                    throw new OutOfMemoryException(CPTG3DStrings.OutOfMemoryExceptionMessage, ex);
                }


            }
            else if (sourceData is CPGraphDocRoad)
            {
                CPGraphDocRoad sourceDoc2 = (CPGraphDocRoad)sourceData;
                // The filter limits conversion to the horizontal alignment objects of this road
                // document. They are generated first so that the converter finds them.
                CPObjectFilter filter = new CPObjectFilter(ObjectTypeFilter.HorizontalAlignment, sourceDoc2, false);
                sourceDoc2.GenerateHAlignmentObjects(filter);
                ITGModel destinationModel = TGApplicationBase.Instance.ModelManager.FindModel(destinationDoc.Name);
                GraphicObjectConverter.Convert(sourceDoc2, filter, destinationModel, true);
            }
            else if (sourceData is CPStakeout)
            {
                CPStakeout sourceData2 = (CPStakeout)sourceData;
                CPObjectFilter filter = new CPObjectFilter(ObjectTypeFilter.Stakeout, sourceData2, false);
                // The road document is reached as the parent of the stakeout's horizontal
                // alignment.
                CPGraphDocRoad sourceDoc2 = (CPGraphDocRoad)sourceData2.HAlignment.Parent;
                sourceDoc2.GenerateStakoutObjects(filter);
                ITGModel destinationModel = TGApplicationBase.Instance.ModelManager.FindModel(destinationDoc.Name);
                GraphicObjectConverter.Convert(sourceDoc2, filter, destinationModel, true);
            }
            else if (sourceData is CPVAlignment)
            {
                CPVAlignment sourceData2 = (CPVAlignment)sourceData;
                DlgMountingVerticalProfile dlgMnt = new DlgMountingVerticalProfile(sourceData2);
                // The dialog supplies the start and end progressives that bound the generated
                // profile.
                if (dlgMnt.ShowDialog() != DialogResult.OK)
                    return;

                CPObjectFilter filter = new CPObjectFilter(ObjectTypeFilter.VerticalAlignment, sourceData2, false);
                CPGraphDocRoad sourceDoc2 = (CPGraphDocRoad)sourceData2.Stakeout.HAlignment.Parent;

                // The first sheet attribute of the project's current sheet style controls how the
                // profile is split into sheets.
                CPStyleSheetStyle sytle = (CPStyleSheetStyle)CurrentProjectDoc.DefaultDrawingDoc.StyleCollection.GetCurrentStyle(StyleType.SheetStyle);
                CPAttributeSheet attSht = sytle.GetSheetAttribute(0);

                List<CPSheetInfo> lstSheets = sourceDoc2.GenerateVerticalAlignmentObjects(filter, CarriagewaySide.None, attSht, dlgMnt.StartProgressive,
                                                                                           dlgMnt.EndProgressive);
                // A null result means nothing was generated, so nothing is converted.
                if (lstSheets == null)
                    return;

                ITGModel destinationModel = TGApplicationBase.Instance.ModelManager.FindModel(destinationDoc.Name);
                GraphicObjectConverter.Convert(sourceDoc2, filter, destinationModel, true);

                if (sourceDoc2.Settings.RoadSettings.VerticalSettings.DrawSheet && lstSheets != null)
                {
                    foreach (CPSheetInfo sheetInfo in lstSheets)
                    {
                        // One sheet is drawn at each returned sheet's left X and bottom Z, rotated
                        // by π/2, with a null level argument.
                        this.CreateSheet(sheetInfo.LeftX, sheetInfo.BottomZ, Math.PI / 2, destinationDoc.Name, null);
                    }
                }
            }
            else if (sourceData is CPSections)
            {
                // For sections, the type of param selects the output: a drawing of sections, a
                // horizontal alignment drawing, or a DTM. Any other param converts the destination
                // document's own objects.
                if (param is Controls.TreeViewProjectControl.LoadSectionsOption)
                {
                    Controls.TreeViewProjectControl.LoadSectionsOption option = (Controls.TreeViewProjectControl.LoadSectionsOption)param;
                    if (option == global::Bentley.topoGRAPH.Controls.TreeViewProjectControl.LoadSectionsOption.Drawing)
                    {
                        CPSections sourceData2 = (CPSections)sourceData;
                        DlgMountSectionDrawing dlgSections = new DlgMountSectionDrawing(sourceData2);
                        if (dlgSections.ShowDialog() != DialogResult.OK)
                            return;

                        string sectionTempletLibraryName = this.CurrentProjectDoc.Settings.RoadSettings.SectionSettings.TemplateLibraryName;
                        string calPrjErr = "";
                        // The section project is calculated with the template library from the
                        // project settings before any section graphics are generated.
                        sourceData2.CalculateProject(sectionTempletLibraryName, ref calPrjErr);

                        CPObjectFilter filter = new CPObjectFilter(ObjectTypeFilter.Section, sourceData2, false);
                        CPGraphDocRoad sourceDoc2 = (CPGraphDocRoad)sourceData2.Stakeout.HAlignment.Parent;
                        sourceDoc2.GenerateRangeOfSectionObjects(filter, dlgSections.StartProgressive, dlgSections.EndProgressive);

                        List<CPGraphBlock> blocks = new List<CPGraphBlock>();
                        // Only blocks on layers whose owner GUID matches the sections object are
                        // gathered; these are the generated section drawings.
                        foreach (CPLayer layer in sourceDoc2.LayerCollection.Layers)
                        {
                            if (layer.OwnerGuid.CompareTo(filter.MainObject.Guid) == 0)
                            {
                                foreach (CPGraphObject graphObject in layer.ObjectCollection)
                                {
                                    if (graphObject.GraphType == GraphType.Block)
                                    {
                                        blocks.Add((CPGraphBlock)graphObject);
                                    }
                                }
                            }
                        }

                        List<double> widths = new List<double>();
                        List<double> heights = new List<double>();
                        // Each block's width and height are recorded, and the block is then
                        // shifted so its minimum corner sits at the origin. The layouts below can
                        // then place a block by moving it by its target position alone.
                        foreach (CPGraphBlock block in blocks)
                        {
                            widths.Add(block.PtMax.X - block.PtMin.X);
                            heights.Add(block.PtMax.Y - block.PtMin.Y);

                            // For example, a block with PtMin (120, 45) is moved by (-120, -45).
                            Point3D dif = new Point3D(-block.PtMin.X, -block.PtMin.Y, 0);
                            block.MoveObject(dif, false);
                            block.PtOrigin = new Point3D(0, 0, 0);
                        }

                        ITGModel destinationModel = TGApplicationBase.Instance.ModelManager.FindModel(destinationDoc.Name);
                        CPSectionSettings sectionSettings = sourceDoc2.Settings.RoadSettings.SectionSettings;
                        List<CPLayer> sectionLayers = new List<CPLayer>();
                        if (sectionSettings.GroupingSections == SectionGroupingType.AllTogether)
                        {
                            Point3D pt = new Point3D(0, 0, 0);
                            // Blocks go into a near-square grid. With 10 blocks, rows = ceil(√10)
                            // = 4 and columns = ceil(10/4) = 3. Each outer pass stacks up to 3
                            // blocks upward along Y and then steps right along X, giving stacks of
                            // 3, 3, 3 and 1.
                            int rows = (int)Math.Ceiling(Math.Sqrt(blocks.Count));
                            int collumns = (int)Math.Ceiling(blocks.Count / (double)rows);
                            for (int i = 0; i < rows; i++)
                            {
                                double max = 0;
                                for (int j = 0; j < collumns; j++)
                                {
                                    // The last stack may hold fewer blocks than the others.
                                    if (i * collumns + j >= blocks.Count)
                                        break;
                                    CPGraphBlock block = blocks[i * collumns + j];
                                    block.MoveObject(pt, false);
                                    block.PtOrigin = new Point3D(pt);
                                    // Consecutive blocks in a stack are separated by 10 drawing
                                    // units.
                                    pt.Y += heights[i * collumns + j] + 10;
                                    max = Math.Max(max, widths[i * collumns + j]);
                                }
                                // Y returns to 0, and the next stack starts right of the widest
                                // block in this one, plus a 10-unit gap.
                                pt.Y = 0;
                                pt.X += max + 10;
                            }
                        }
                        else if (sectionSettings.GroupingSections == SectionGroupingType.OnePerLayer)
                        {
                            for (int i = 0; i < blocks.Count; i++)
                            {
                                // Only the first block's layer stays visible; every other block's
                                // layer is hidden.
                                blocks[i].Layer.Visible = i == 0;
                            }
                        }
                        else
                        {
                            // The remaining grouping type packs blocks onto sheets. Sheet
                            // dimensions are multiplied by the drawing scale so they match model
                            // coordinates.
                            CPStyleSheetStyle styleSheet = (CPStyleSheetStyle)CurrentProjectDoc.DefaultDrawingDoc.StyleCollection.GetCurrentStyle(StyleType.SheetStyle);
                            double sheetHeight = styleSheet.Height;
                            double sheetWidth = styleSheet.Width;
                            double scale = CurrentProjectDoc.DefaultDrawingDoc.Settings.DrawingSettings.Scale;
                            sheetWidth *= scale;
                            sheetHeight *= scale;

                            Point2D sectionPt = new Point2D(0, 0);
                            int j = 0;
                            // j is the index of the first block not yet placed. Each pass of this
                            // loop creates one sheet, and its own layer, for the blocks that fit.
                            while (j < blocks.Count)
                            {
                                // When a level with the plain sheet name already exists, the name
                                // gets the destination document's name as a prefix, and that level
                                // is created if missing. Otherwise destinationLevel stays null and
                                // is passed to CreateSheet as null.
                                string name = CPTG3DStrings.Sheet + j;
                                Level destinationLevel = LevelHelper.GetLevel(app.ActiveDesignFile, name);
                                // check if level already exists
                                if (destinationLevel != null)
                                {
                                    name = destinationDoc.Name + "_" + name;
                                    destinationLevel = LevelHelper.GetLevel(app.ActiveDesignFile, name);
                                    if (destinationLevel == null)
                                    {
                                        destinationLevel = LevelHelper.CreateLevel(app.ActiveDesignFile, name);
                                    }
                                }

                                // A new layer in the road document, owned by the sections object,
                                // collects this sheet's blocks. It is listed in sectionLayers so
                                // it can be deleted after conversion.
                                CPLayer layer = new CPLayer(sourceDoc2, sourceData2.Guid, null, name, "", System.Drawing.Color.White, 1);
                                // Because the sheet is drawn rotated by π/2, its width runs along
                                // Y and its height along X in the checks below.
                                CreateSheet(sectionPt.X, sectionPt.Y, Math.PI / 2, destinationDoc.Name, destinationLevel);
                                sourceDoc2.LayerCollection.Layers.Add(layer);
                                // Placement starts at the sheet origin, offset by the scaled
                                // horizontal and vertical sheet displacements.
                                Point3D relPt = new Point3D(sectionPt.X + sectionSettings.SheetHDisplacement * scale, sectionPt.Y + sectionSettings.SheetVDisplacement * scale);
                                double hMax = 0;
                                int k = 0;
                                // At most SectionsPerSheet blocks are placed on one sheet.
                                for (int i = 0; i < sectionSettings.SectionsPerSheet; i++)
                                {
                                    if (j + i >= blocks.Count)
                                        break;

                                    CPGraphBlock block = blocks[j + i];
                                    block.MoveObject(relPt, false);
                                    block.PtOrigin = new Point3D(relPt);
                                    // The block moves from its generated layer to the sheet layer,
                                    // so it is converted with that sheet.
                                    block.Layer.RemoveGraphObject(block);
                                    layer.AddGraphObject(block, true);
                                    // k counts the blocks placed on this sheet so that j can
                                    // advance past them.
                                    k++;
                                    relPt.Y += heights[j + i] + sectionSettings.SectionSeparator * scale;
                                    hMax = Math.Max(hMax, widths[j + i]);

                                    // When the next block would run past the sheet width along Y,
                                    // placement starts a new column, to the right of the widest
                                    // block so far. The sheet is finished early if that column
                                    // would pass the sheet height along X.
                                    if (j + i < blocks.Count - 1 && relPt.Y + heights[j + i + 1] > sheetWidth)
                                    {
                                        relPt.Y = sectionPt.Y + sectionSettings.SheetVDisplacement * scale;
                                        relPt.X += hMax + sectionSettings.SectionSeparator * scale;
                                        if ((relPt.X - sectionPt.X) + widths[j + i + 1] > sheetHeight)
                                            break;
                                    }

                                }
                                j += k;
                                // The next sheet starts one scaled sheet height plus a section
                                // separator to the right.
                                sectionPt.X += sheetHeight + sectionSettings.SectionSeparator * scale;
                                sectionLayers.Add(layer);

                            }
                        }
                        // The count is recalculated during conversion unless the sections were
                        // grouped all together.
                        bool recalcCount = sourceDoc2.Settings.RoadSettings.SectionSettings.GroupingSections != SectionGroupingType.AllTogether;
                        GraphicObjectConverter.Convert(sourceDoc2, filter, destinationModel, recalcCount);

                        // The temporary sheet layers are removed from the road document once their
                        // blocks have been converted.
                        foreach (CPLayer layer in sectionLayers)
                        {
                            sourceDoc2.LayerCollection.DeleteLayer(layer);
                        }
                    }
                    else
                    {
                        CPSections sourceData2 = (CPSections)sourceData;
                        // This option draws the horizontal alignment between progressives chosen
                        // in the dialog, and the sections object is passed to the generator.
                        DlgMountingHorizontalAlignment dlgMnt = new DlgMountingHorizontalAlignment(sourceData2);
                        if (dlgMnt.ShowDialog() != DialogResult.OK)
                            return;

                        // The road document is reached through the sections' vertical alignment,
                        // its stakeout and the stakeout's horizontal alignment.
                        CPGraphDocRoad sourceDoc2 = (CPGraphDocRoad)sourceData2.VAlignment.Stakeout.HAlignment.Parent;
                        CPObjectFilter filter = new CPObjectFilter(ObjectTypeFilter.HorizontalAlignment, sourceDoc2, false);
                        sourceDoc2.GenerateHAlignmentObjects(filter, dlgMnt.StartProgressive, dlgMnt.EndProgressive, sourceData2);
                        ITGModel destinationModel = TGApplicationBase.Instance.ModelManager.FindModel(destinationDoc.Name);
                        GraphicObjectConverter.Convert(sourceDoc2, filter, destinationModel, true);
                    }
                }
                else if (param is CPSectionToDTMData)
                {
                    // A DTM is built from the cross sections described by data in the destination
                    // model.
                    CPSectionToDTMData data = param as CPSectionToDTMData;
                    ITGModel destinationModel = TGApplicationBase.Instance.ModelManager.FindModel(destinationDoc.Name);
                    // The model is cast to ITGElements so that its existing DTM elements can be
                    // iterated.
                    ITGElements elements = (ITGElements)destinationModel;
                    TgDtm tgDtm = new TgDtm();
                    Bentley.Civil.DTM.DTM newDtm = tgDtm.DTMFromCrossSection(destinationModel, data);

                    // When merging, only the first DTM whose name matches is used, after the user
                    // confirms. It is merged, retriangulated and committed. If the user declines
                    // or no name matches, the new DTM is not added anywhere.
                    if (data.MergeExisting)
                    {
                        DTMElementIterator iterator = elements.GetDTMIterator();
                        while (iterator.MoveNext())
                        {
                            if (iterator.Current.Name == data.DTMToMergeName)
                            {
                                string mergeAsk = string.Format(CPTG3DStrings.Merge_with_existing_DTM, data.DTMToMergeName);
                                if (CPUserMessage.ShowQuestion(mergeAsk, "topoGRAPH", null) != DialogResult.Yes)
                                    break;
                                DTMElement element = iterator.Current;
                                element.DTM.Merge(newDtm);
                                element.DTM.Triangulate();
                                element.DTM.Commit();

                                int viewNumber = TGApplicationBase.Instance.ViewManager.GetSelectedView();
                                TGApplicationBase.Instance.ViewManager.RefreshView(viewNumber);
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Otherwise the new DTM becomes an element named from the section profile
                        // name through GetNextDTMName, and it is registered in the destination
                        // document by name and ID.
                        DTMElement newDtmElement = TGApplicationBase.Instance.ElementFactory.CreateFromDtm(ref newDtm, destinationModel);
                        newDtmElement.Name = TgDtm.GetNextDTMName(destinationModel, data.SectionProfileInfo.Name);

                        destinationDoc.AddDTM(newDtmElement.Name, newDtmElement.ID);
                    }

                    // The selected view is fitted after either the merge or the addition.
                    TGViewManager viewManager = new TGViewManager();
                    viewManager.Fit(viewManager.GetSelectedView());

                }
                else
                {
                    // all objects
                    CPObjectFilter filter = new CPObjectFilter(ObjectTypeFilter.All, destinationDoc, false);
                    // This branch converts the destination document's own objects into its model,
                    // not the source data.
                    ITGModel destinationModel = TGApplicationBase.Instance.ModelManager.FindModel(destinationDoc.Name);
                    GraphicObjectConverter.Convert(destinationDoc, filter, destinationModel, true);

                }
            }
        }


        /// <summary>
        /// Builds point data for AddPointsToDrawing, replacing any NaN or infinite coordinate with
        /// 0. For example, (5, NaN, +∞) becomes (5, 0, 0). The name, description and GUID are
        /// copied unchanged.
        /// </summary>
        private PointElementData CreatePointElement(Point3D point, string name, string description, Guid guid)
        {


            PointElementData element = new PointElementData()
            {
                X = double.IsInfinity(point.X) || double.IsNaN(point.X) ? 0 : point.X,
                Y = double.IsInfinity(point.Y) || double.IsNaN(point.Y) ? 0 : point.Y,
                Z = double.IsInfinity(point.Z) || double.IsNaN(point.Z) ? 0 : point.Z,
                Name = name,
                Description = description,
                Guid = guid,
            };

            return element;
        }

    }
}
