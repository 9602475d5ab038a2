using System;
using System.Collections.Generic;
using System.Linq;

using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Roads.VerticalAlignment;
using TortaTix;
using TortaTix.General;
using SysaNix;
using CPGraphic.Layer;
using TortaTix.Point;
using CPGraphic.Font;
using System.Windows.Forms;
using CPGraphic.GraphObject;
using CPGraphic.Style;
using System.Drawing;
using CPGraphic.GraphObject.CurveV;

namespace CPGraphic.Document
{
    /// <summary>
    /// Classe relativa Carta de um projeto de via.
    /// </summary>
    public partial class CPGraphDocRoad : CPGraphDoc
    {
        #region Private Methods

        #region Vertical Curves

        /// <summary>
        /// Divide as curvas verticais entre as folhas. Caso uma curva seja dividida entre duas folhas
        /// deve ser criada duas curvas, uma para cada folha.
        /// 
        /// Palavras-chave: alinhamento vertical, curvas verticais, folhas.
        /// </summary>
        /// <param name="verticalAlignment">Alinhamento vertical que será realizada a operação.</param>
        /// <param name="side">Lado da pista que será realizada a operação.</param>
        /// <returns>Uma lista com a coleção de curvas verticais para cada folha.</returns>
        private List<CPCurveVCollection> DivideVerticalCurves(CPVAlignment verticalAlignment, CarriagewaySide side)
        {
            // The curves are copied, not split in place, so dividing at sheet boundaries never
            // changes the alignment's own curves. Each copy keeps the original in Parent so drawn
            // pieces still refer back to the real curve.
            CPCurveVCollection curves = side == CarriagewaySide.Left ? verticalAlignment.LeftOrSingleCurves : verticalAlignment.RightCurves;
            CPCurveVCollection curvesToDivide = new CPCurveVCollection(verticalAlignment);

            CPCurveV curve;

            // Only Gradient, Parabola, Circular and EndPoint curves are copied. A curve of any
            // other type is left out of the division and out of every sheet.
            for (int i = 0; i < curves.Count; i++)
            {
                curve = curves[i];
                if (curve.CurveType == CurveVType.Gradient)
                {
                    CPCurveVGradient curveGradient =
                        new CPCurveVGradient((CPCurveVGradient)curve);
                    curveGradient.Parent = curve;
                    curvesToDivide.Add(curveGradient);
                }
                else if (curve.CurveType == CurveVType.Parabola)
                {
                    CPCurveVParabola curveParabola =
                        new CPCurveVParabola((CPCurveVParabola)curve);
                    curveParabola.Parent = curve;
                    curvesToDivide.Add(curveParabola);
                }
                else if (curve.CurveType == CurveVType.Circular)
                {
                    CPCurveVCircular curveCircular =
                        new CPCurveVCircular((CPCurveVCircular)curve);
                    curveCircular.Parent = curve;
                    curvesToDivide.Add(curveCircular);
                }
                else if (curve.CurveType == CurveVType.EndPoint)
                {
                    CPCurveVEndPoint curveEnd =
                        new CPCurveVEndPoint((CPCurveVEndPoint)curve);
                    curveEnd.Parent = curve;
                    curvesToDivide.Add(curveEnd);
                }
            }
            for (int i = 0; i < listSheetInfo.Count; i++)
            {
                DivideCurveInTheList(listSheetInfo[i].InitialProgressive, curvesToDivide);
            }
            // Splitting at every sheet's initial progressive, plus the final progressive of the
            // last sheet, makes each sheet boundary fall on a curve end. The grouping loop below
            // depends on that to close each sheet exactly.
            DivideCurveInTheList(listSheetInfo[listSheetInfo.Count - 1].FinalProgressive, curvesToDivide);

            List<CPCurveVCollection> curvesList = new List<CPCurveVCollection>();

            CPCurveVCollection curvesBySheet;
            double auxDist;

            // Progressives are compared with the summed horizontal lengths of the pieces. A sheet
            // therefore takes every piece whose end lies past its initial progressive, with both
            // values rounded to 3 decimals so tiny floating differences at a boundary do not move
            // a piece to the wrong sheet.
            for (int i = 0; i < listSheetInfo.Count; i++)
            {
                curvesBySheet = new CPCurveVCollection(verticalAlignment);
                auxDist = 0;
                // The scan starts from the first piece for every sheet, so each sheet finds its
                // own range independently of the previous one.
                for (int j = 0; j < curvesToDivide.Count; j++)
                {
                    curve = curvesToDivide[j];
                    auxDist += curve.HorizontalLength;
                    if (CPMath.Fix(auxDist, 3) > CPMath.Fix(listSheetInfo[i].InitialProgressive, 3))
                    {
                        curvesBySheet.Add(curve);
                        // A piece that ends within 0.001 of the sheet's final progressive closes
                        // the sheet. Setting the collection to null stops it from being added a
                        // second time below.
                        if (Math.Abs(auxDist - listSheetInfo[i].FinalProgressive) < 0.001)
                        {
                            curvesList.Add(curvesBySheet);
                            curvesBySheet = null;
                            break;
                        }
                    }
                }
                // If no piece ends on the final progressive, the sheet keeps all pieces to the end
                // of the list. This also adds an empty collection when no piece qualified, so the
                // result always has one entry per sheet.
                if (curvesBySheet != null)
                {
                    curvesList.Add(curvesBySheet);
                }
            }

            return curvesList;
        }

        /// <summary>
        /// Divide a lista com curvas verticais para as divisões das folhas.
        /// 
        /// Palavras-chave: alinhamento vertical, curvas verticais, folhas, divisão.
        /// </summary>
        /// <param name="divDistance">Progressiva da divisão da folha.</param>
        /// <param name="listCurve">Lista com as curvas.</param>
        private void DivideCurveInTheList(double divDistance, CPCurveVCollection listCurve)
        {
            double currentDist = 0;
            for (int i = 0; i < listCurve.Count; i++)
            {
                CPCurveV curve = listCurve[i];
                currentDist += curve.HorizontalLength;
                // The comparison is strict. A division that falls exactly on a curve end splits
                // nothing, because the next curve already starts there.
                if (currentDist > divDistance)
                {
                    // Only the first curve that crosses the division is split, and the method
                    // returns after one insertion. Each division distance yields at most one extra
                    // piece.
                    CPCurveV c = curve.DivideCurveAt(divDistance);
                    // When the curve cannot be divided at this distance, the list is left as it
                    // is.
                    if (c == null)
                    {
                        break;
                    }
                    // The second half goes right after the first so the list stays ordered by
                    // station. It gets the same Parent, so both halves point to the original
                    // curve.
                    listCurve.Insert(i + 1, c);
                    c.Parent = curve.Parent;
                    return;
                }
            }
        }

        /// <summary>
        /// Cria os objetos de acordo com a configuração do filtro com os objetos do alinhamento vertical.
        /// </summary>
        /// <param name="filter">Objeto que contém as opções de escolha das curvas verticais</param>
        /// <param name="side">Lado do alinhamento.</param>
        /// <param name="startProgressive">Progressiva inicial do desenho.</param>
        /// <param name="endProgressive">Progressiva encerramento do desenho.</param>
        private void CreateVerticalCurvesObjects(CPObjectFilter filter, CarriagewaySide side, double startProgressive, double endProgressive)
        {
            CPVAlignment vAlignment = (CPVAlignment)filter.MainObject;
            CPLayer VAlignCurvesLayer = GetLayer(filter, GraphDocStrings.Vertical_Curves, Color.White);

            DrawProfileLines(filter, VAlignCurvesLayer, side, startProgressive, endProgressive);

            // Desenhar o perfil do Greide
            CPStyleLine lineStyle = GetLineStyle(GraphDocStrings.Vertical_Curves, VerticalSettings.SimpleLeftGradeProfileLine);

            List<CPCurveVCollection> curvesInSheet = new List<CPCurveVCollection>();
            // There is one collection per sheet, in the same order as listSheetInfo, which the
            // sheet loop below indexes by position.
            curvesInSheet = DivideVerticalCurves(vAlignment, side);

            double minZ = double.PositiveInfinity;
            double maxZ = double.NegativeInfinity;

            CPPoint3DCollection points = new CPPoint3DCollection();

            CPCurveVCollection curvesInsheet = null;
            int sheetIndex;
            for (sheetIndex = 0; sheetIndex < listSheetInfo.Count; sheetIndex++)
            {
                CPSheetInfo shInfo = listSheetInfo[sheetIndex];
                curvesInsheet = curvesInSheet[sheetIndex];
                // minZ, maxZ and points build up across all sheets, because they are passed by
                // reference and never reset between calls.
                DrawGradeProfile(filter, shInfo, curvesInsheet, VAlignCurvesLayer, lineStyle, ref minZ, ref maxZ, ref points, side);

            }

            CPStyleLine stlyeLineTerrainProfile = (CPStyleLine)CreateStyle(CPGraphic.Style.StyleType.Line, GraphDocStrings.TerrainProfile, Settings.RoadSettings.VerticalSettings.TerrainProfileLine.Color);
            CPStakeTypeCollection stakeTypeProfile = new CPStakeTypeCollection();
            // Stakes of these types are used for the terrain profile. The right side also uses its
            // reference stakes for the same alignment.
            stakeTypeProfile.Add(new CPStakeType(StakeType.NotableHorizontal));
            stakeTypeProfile.Add(new CPStakeType(StakeType.Axis));
            stakeTypeProfile.Add(new CPStakeType(StakeType.SingleOrLeftNotableVertical, vAlignment.Guid));
            if (side == CarriagewaySide.Right)
            {
                stakeTypeProfile.Add(new CPStakeType(StakeType.RightNotableVertical, vAlignment.Guid));
            }
            foreach (CPSheetInfo shInfo in listSheetInfo)
            {
                DrawTerrainProfile(VAlignCurvesLayer, stlyeLineTerrainProfile, filter, false, shInfo, vAlignment.Stakeout,
                                   side, stakeTypeProfile, vAlignment.DistortFactor, vAlignment.PaperToWorldX, vAlignment.PaperToWorldZ);
            }
            #region Draw horizontal Notable

            CPStyleLine lineStyleNotable = GetLineStyle(GraphDocStrings.Vertical_Notable, VerticalSettings.PivLine);
            CPStyleLabel labelStyleNotable = GetLabelStyle(GraphDocStrings.Vertical_Notable, VerticalSettings.PivFont);

            CPCurveVCollection curves = side == CarriagewaySide.Left ? vAlignment.LeftOrSingleCurves : vAlignment.RightCurves;
            for (int i = 0; i < curves.Count; i++)
            {
                CPGeomObject curveObject = curves[i];
                CPCurveV curve = (CPCurveV)curveObject;
                // Curves are taken to be ordered by start station. Those before the drawing start
                // are skipped, and the loop stops at the first one past the end.
                if (curve.StartStation < startProgressive)
                {
                    continue;
                }
                if (curve.StartStation > endProgressive)
                {
                    break;
                }
                // The graduation origin's Z is passed as the minimum elevation for the stake.
                if (VerticalSettings.DrawHorizontalNotables)
                    CreateVerticalNotableStakes(curve, i, i == curves.Count - 1, graduationOrigin.Z, VAlignCurvesLayer,
                                   lineStyleNotable, labelStyleNotable, vAlignment);
            }
            #endregion

        }

        /// <summary>
        /// Desenha os perfis de greide do projeto de via
        /// </summary>
        private void DrawGradeProfile(CPObjectFilter filter, CPSheetInfo sheetInfo, CPCurveVCollection vCurves, CPLayer VAlignCurvesLayer, CPStyleLine lineStyle, ref double minZ, ref double maxZ, ref CPPoint3DCollection points, CarriagewaySide side)
        {
            CPVAlignment vAlignment = (CPVAlignment)filter.MainObject;
            CPStakeout stakeout = vAlignment.Stakeout;
            CPCurveVCollection curves = side == CarriagewaySide.Left ? vAlignment.LeftOrSingleCurves : vAlignment.RightCurves;
            // Nothing is drawn when the chosen side has no curves, even if this sheet received
            // pieces.
            if (curves.Count == 0)
            {
                return;
            }
            double displacementX = 0;

            for (int i = 0; i < vCurves.Count; i++)
            {
                CPGeomObject curveObject = vCurves[i];
                CPCurveV curve = (CPCurveV)curveObject;

                // The shift is taken from the sheet's first piece and applied to every piece. The
                // sheet's first station lands on its graduation origin X and the rest keep their
                // spacing. Example: origin X 200 and first station 1000 give a shift of -800, so
                // station 1250 is drawn at 450.
                if (i == 0)
                {
                    displacementX = sheetInfo.GraduationOrigin.X - curve.StartStation;
                }
                // The shift is applied to the copy, so the alignment's original curves keep their
                // stations.
                curve.DisplaceCurve(displacementX, 0.0);

                CPGraphCurveV graphCurvePV = null;

                // The graphic is built on the original curve (Parent), while Curve holds the
                // shifted piece actually drawn on the sheet. EndPoint pieces get no graphic and do
                // not count toward the elevation range.
                switch (curve.CurveType)
                {
                    case CurveVType.Circular:
                        graphCurvePV = new CPGraphCurveVCircular(VAlignCurvesLayer, lineStyle, (CPCurveVCircular)curve.Parent, true);
                        break;
                    case CurveVType.Parabola:
                        graphCurvePV = new CPGraphCurveVParabola(VAlignCurvesLayer, lineStyle, (CPCurveVParabola)curve.Parent, true);
                        break;
                    case CurveVType.Gradient:
                        graphCurvePV = new CPGraphCurveVGradient(VAlignCurvesLayer, lineStyle, (CPCurveVGradient)curve.Parent, true);
                        break;
                }
                if (graphCurvePV != null)
                {
                    graphCurvePV.CanMove = false;
                    graphCurvePV.Reference = curve.Parent;
                    graphCurvePV.Curve = curve;
                    minZ = Math.Min(curve.StartElevation, minZ);
                    maxZ = Math.Max(curve.StartElevation, maxZ);
                    minZ = Math.Min(curve.EndElevation, minZ);
                    maxZ = Math.Max(curve.EndElevation, maxZ);

                    // The start point is added only for the very first piece drawn. After that
                    // each piece adds only its end, which is the next piece's start, so no point
                    // is repeated.
                    if (points.Count == 0)
                    {
                        points.Add(new CPPoint3D(curve.StartStation, 0, curve.StartElevation));
                    }
                    points.Add(new CPPoint3D(curve.EndStation, 0, curve.EndElevation));

                    double pos = curve.EndStation;
                }
            }
        }

        /// <summary>
        /// Cria o PIV no greide caso conter seja necessário
        /// </summary>
        public void CreateVerticalNotableStakes(CPCurveV curve, int curveIdx, bool isLast, double minZ, CPLayer VAlignStakesLayer,
                                                CPStyleLine pivNotableLineStyle, CPStyleLabel pivNotableLabelStyle, CPVAlignment vAlignment)
        {
            // The first and last curves put their label below the point (-4 paper units), and the
            // others above it (3 paper units). Both offsets, and the 1-unit shift to the left, are
            // scaled to world units by PaperToWorldX/Z.
            int labelDirection = (curveIdx == 0 || isLast ? -2 : 1);
            double labelOffsetX = 1d;
            double labelOffsetZ = (labelDirection == 1 ? 3d : -4d);

            CPPoint3D pointLabel1 =
                  new CPPoint3D(curve.StartStation - labelOffsetX * vAlignment.PaperToWorldX, 0, curve.StartElevation + labelOffsetZ * vAlignment.PaperToWorldZ);
            CPPoint3D pt = new CPPoint3D(curve.StartStation, 0, curve.StartElevation);
            // Only the curve's start point is marked.
            AddVerticalNotableStake(curve, curve.StartPointName, pt, pointLabel1, VAlignStakesLayer,
                                    pivNotableLineStyle, pivNotableLabelStyle, vAlignment);
        }

        /// <summary>
        /// Adiciona o ponto notavel no greide cado der a necessidade no componente vertical
        /// </summary>
        private void AddVerticalNotableStake(CPCurveV curve, string name, CPPoint3D pt1, CPPoint3D labelPosition, CPLayer VAlignStakesLayer,
                                             CPStyleLine pivNotableLineStyle, CPStyleLabel pivNotableLabelStyle, CPVAlignment vAlignment)
        {
            string text = name;
            CPGraphic.Attribute.CPAttributeLabel labelInfo = pivNotableLabelStyle.GetLabelAttribute(0);

            CPPoint3D labelLocation = new CPPoint3D(labelPosition);
            // The label and the tick are placed separately, each moved into its own sheet
            // position.
            CalcPositionInSheetSet(ref labelLocation);
            CPGraphLabel l = CreateProfileGraphLabel(VAlignStakesLayer, pivNotableLabelStyle, labelLocation, text, Math.PI / 2, curve,
                                                     vAlignment.DistortFactor, true, false, TextAlignment.BottomLeft);
            l.IsSelectable = false;
            CalcPositionInSheetSet(ref pt1);
            // The tick rises PivSize paper units above the point, converted to world height.
            CPPoint3D pt2 = new CPPoint3D(pt1.X, pt1.Y, pt1.Z + VerticalSettings.PivSize * vAlignment.PaperToWorldZ);

            CPPoint3DCollection ptsLine = new CPPoint3DCollection();
            ptsLine.Add(pt1);
            ptsLine.Add(pt2);
            CPGraphPolyline polyline = CreateProfileGraphPolyline(VAlignStakesLayer, pivNotableLineStyle, ptsLine, true,
                                                                  vAlignment.DistortFactor, null, true);
            polyline.Reference = curve;
            polyline.IsSelectable = false;
        }

        /// <summary>
        /// Colocar objetos do alinhamento vertical dentro do conjunto de folhas.
        /// </summary>
        /// <param name="pos">Ponto que será colocado na posição de uma folha.</param>
        private void CalcPositionInSheetSet(ref CPPoint3D pos)
        {
            if (listSheetInfo != null && listSheetInfo.Count > 0)
            {
                foreach (CPSheetInfo sheetInfo in listSheetInfo)
                {
                    // A sheet covers the range from InitialProgressive up to and including
                    // FinalProgressive. A point exactly on a shared boundary goes to the earlier
                    // sheet, which is checked first. A point in no sheet keeps its X.
                    if (pos.X >= sheetInfo.InitialProgressive && pos.X <= sheetInfo.FinalProgressive)
                    {
                        // Example: initial progressive 1000 and graduation origin X 200 move X
                        // 1250 to 450.
                        pos.X = sheetInfo.GraduationOrigin.X + pos.X - sheetInfo.InitialProgressive;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Colocar um objeto de acordo com um numero de foldha escolhido.
        /// 
        /// Palavras chave: colocar ponto dentro da folha, converter progressiva para coordenada válida.
        /// </summary>
        /// <param name="pos">Ponto que será colocado na posição de uma folha.</param>
        /// <param name="sheetIndex">Indica a posição da folha que o ponto será colocado.</param>
        private void CalcPositionInSheetSet(ref CPPoint3D pos, int sheetIndex)
        {
            if (listSheetInfo != null && listSheetInfo.Count > 0)
            {
                // sheetIndex must be a valid index into listSheetInfo. Unlike the overload above,
                // the point goes to this sheet whether or not its X lies in the sheet's range.
                CPSheetInfo sheetInfo = listSheetInfo[sheetIndex];
                pos.X = sheetInfo.GraduationOrigin.X + pos.X - sheetInfo.InitialProgressive;
            }
        }
        #endregion

        #region Pivs

        /// <summary>
        /// Desenha os pivs caso o sheetSet não esteja atribuido
        /// </summary>
        private void DrawPivsWithoutSheets(CPObjectFilter filter, CarriagewaySide side, CPVAlignment vAlignment)
        {
            CPVAlignment cpvAlignment = (CPVAlignment)filter.MainObject;

            CPPivCollection pivs = side == CarriagewaySide.Left ? cpvAlignment.LeftOrSinglePivs : cpvAlignment.RightPivs;
            if (pivs.Count == 0)
            {
                return;
            }

            CPLayer pivLayer = GetLayer(filter, GraphDocStrings.PIV, VerticalSettings.PivLine.Color);
            CPStyleLine lineStyle = GetLineStyle(GraphDocStrings.PIV, VerticalSettings.PivLine);
            CPStyleLabel labelStyle = GetLabelStyle(GraphDocStrings.PIV, VerticalSettings.PivFont);

            CPGraphPiv currentPiv;
            CPPiv auxPreviousPiv = null;
            CPPiv auxNextPiv = null;
            for (int i = 0; i < pivs.Count; i++)
            {
                CPPiv piv = pivs[i];
                // The PIV and its neighbours are linked only after the lines are drawn. Lines are
                // drawn from the stored previous and next PIVs, not from the graphic's links.
                currentPiv = new CPGraphPiv(pivLayer, lineStyle, piv, 0, 1, true);
                currentPiv.IsSelectable = true;
                // auxPreviousPiv is still the previous PIV here. It is updated only at the end of
                // the loop.
                DrawPivInfo(filter, auxPreviousPiv, currentPiv, pivLayer, lineStyle, labelStyle, vAlignment);
                currentPiv.Reference = piv;
                if (i < pivs.Count - 1)
                {
                    auxNextPiv = pivs[i + 1];
                }
                else
                {
                    auxNextPiv = null;
                }
                AddLinesPiv(currentPiv, auxPreviousPiv, auxNextPiv, pivLayer, lineStyle, labelStyle, vAlignment);

                currentPiv.PreviousPiv = auxPreviousPiv;
                currentPiv.NextPiv = auxNextPiv;
                auxPreviousPiv = piv;
            }
        }

        /// <summary>
        /// Desenha os pivs no alinhamento vertical.
        /// 
        /// Palavras-chave: alinhamento vertical, PI, valores de greide, porcentagem no greide.
        /// </summary>
        /// <param name="filter">Filtro com os objetos e informações a serem utilizadas.</param>
        /// <param name="side">Lado da pista a ser desenhado.</param>
        private void DrawPivs(CPObjectFilter filter, CarriagewaySide side, CPVAlignment vAlignment, double startProgressive, double endProgressive)
        {
            CPVAlignment cpvAlignment = (CPVAlignment)filter.MainObject;

            CPPivCollection pivs = side == CarriagewaySide.Left ? cpvAlignment.LeftOrSinglePivs : cpvAlignment.RightPivs;
            if (pivs.Count == 0)
            {
                return;
            }

            CPLayer pivLayer = GetLayer(filter, GraphDocStrings.PIV, VerticalSettings.PivLine.Color);
            CPStyleLine lineStyle = GetLineStyle(GraphDocStrings.PIV, VerticalSettings.PivLine);
            CPStyleLabel labelStyle = GetLabelStyle(GraphDocStrings.PIV, VerticalSettings.PivFont);

            DividePivs(filter, vAlignment, pivs, pivLayer, lineStyle, labelStyle, startProgressive, endProgressive);
        }

        /// <summary>
        /// Adiciona as linhas e as porcentagens nos pivs.
        /// </summary>
        /// <param name="currentPiv">PIV atual a ser adicionado as linhas.</param>
        /// <param name="previousPiv">PIV anterior ao atual.</param>
        /// <param name="nextPiv">PIV posterior ao atual.</param>
        /// <param name="pivLayer">Layer a ser atribuido os pivs.</param>
        /// <param name="lineStyle">Estilo de liha a ser usado.</param>
        /// <param name="labelStyle">Estilo do label a ser usado.</param>
        /// <param name="vAlignment">Configuração do alinhamento vertical.</param>
        private void AddLinesPiv(CPGraphPiv currentPiv, CPPiv previousPiv, CPPiv nextPiv
                                 , CPLayer pivLayer, CPStyleLine lineStyle, CPStyleLabel labelStyle, CPVAlignment vAlignment)
        {
            if (previousPiv != null)
            {
                // The line to the previous PIV is not drawn again, because that PIV already drew
                // it as its next line. Only the grade label is added from this side.
                DrawLinePiv(currentPiv, previousPiv, pivLayer, lineStyle, labelStyle, vAlignment, false);
            }
            if (nextPiv != null)
            {
                DrawLinePiv(currentPiv, nextPiv, pivLayer, lineStyle, labelStyle, vAlignment, true);
            }
        }

        /// <summary>
        /// Adiciona as linhas e as porcentagens nos pivs.
        /// </summary>
        /// <param name="currentPiv">PIV atual a ser adicionado as linhas.</param>
        /// <param name="previousPiv">PIV anterior ao atual.</param>
        /// <param name="nextPiv">PIV posterior ao atual.</param>
        /// <param name="pivLayer">Layer a ser atribuido os pivs.</param>
        /// <param name="lineStyle">Estilo de liha a ser usado.</param>
        /// <param name="labelStyle">Estilo do label a ser usado.</param>
        /// <param name="vAlignment">Configuração do alinhamento vertical.</param>
        /// <param name="sheetIndex">Indice da folha a ser desenhada.</param>
        private void AddLinesPivSheet(CPGraphPiv currentPiv, CPPiv previousPiv, CPPiv nextPiv
                                       , CPLayer pivLayer, CPStyleLine lineStyle, CPStyleLabel labelStyle, CPVAlignment vAlignment, int sheetIndex)
        {
            // Only the line toward the next PIV is drawn, so each segment between two PIVs is
            // drawn once per sheet.
            if (nextPiv != null)
            {
                DrawLinePivSheet(currentPiv, nextPiv, pivLayer, lineStyle, labelStyle, vAlignment, sheetIndex, true);
            }
        }

        /// <summary>
        /// Desenha a linha de greide e a porcentagem do greide entre pivs.
        /// 
        /// Palavras-chave: porcentagem de greide, linha PIV, alinhamento vertical.
        /// </summary>
        /// <param name="currentPiv">PIV do objeto atual.</param>
        /// <param name="toPiv">PIV alvo.</param>
        /// <param name="pivLayer">Layer dos pivs.</param>
        /// <param name="lineStyle">Estilo de linha a ser utilizado para a inha de greide.</param>
        /// <param name="labelStyle">Estilo da label a ser utilizado para a porcentagem.</param>
        /// <param name="vAlignment">Objeto que armazena os dados do alinhamento vertical.</param>
        /// <param name="bCreateLine">Indica se a linha deve ser desenhada.</param>
        private void DrawLinePiv(CPGraphPiv currentPiv, CPPiv toPiv, CPLayer pivLayer, CPStyleLine lineStyle, CPStyleLabel labelStyle, CPVAlignment vAlignment, bool bCreateLine)
        {
            CPPoint3D lineStartPoint = new CPPoint3D(currentPiv.Piv.Station, 0, currentPiv.Piv.Elevation);
            CPPoint3D lineEndPoint = new CPPoint3D(toPiv.Station, 0, toPiv.Elevation);

            double valueX = lineEndPoint.X - lineStartPoint.X;
            double valueZ = lineEndPoint.Z - lineStartPoint.Z;

            // The absolute grade sets the angle used to offset the label from the line. The signed
            // grade is worked out separately below.
            double grade = Math.Abs(valueZ) / Math.Abs(valueX);
            double ang = Math.Atan(grade);

            // Grade and lengths come from the real stations before the ends are moved into the
            // sheets, so the label shows the design grade.
            CalcPositionInSheetSet(ref lineStartPoint);
            CalcPositionInSheetSet(ref lineEndPoint);
			
            if (bCreateLine)
            {
                CPPoint3DCollection line = new CPPoint3DCollection();
                line.Add(lineStartPoint);
                line.Add(lineEndPoint);

                CPGraphPolyline graph = CreateProfileGraphPolyline(pivLayer, lineStyle, line,
                                                                   true, vAlignment.DistortFactor, null, true);
                graph.IsSelectable = false;

            }

            // The grade's sign follows the elevation change. Example: a rise of 2 over 100 gives
            // 0.02, shown as 2.00%.
            grade = valueZ / Math.Abs(valueX);
            // When the sheet mapping puts the end left of the start, the ends are swapped and the
            // signs flipped so the label reads left to right with the right sign.
            if (lineEndPoint.X < lineStartPoint.X)
            {
                CPPoint3D aux = new CPPoint3D(lineStartPoint);
                lineStartPoint = lineEndPoint;
                lineEndPoint = aux;

                grade *= -1;

                valueX *= -1;
                valueZ *= -1;
            }


            double auxX = (lineStartPoint.X + lineEndPoint.X) / 2;
            double auxZ = (lineStartPoint.Z + lineEndPoint.Z) / 2;

            // The label sits one paper unit off the segment midpoint, perpendicular to the line,
            // scaled separately for X and Z. For a rising or flat grade the X offset is reversed
            // so the label stays on the upper side of the line.
            double x = Math.Abs(1 * Math.Sin(ang) * vAlignment.PaperToWorldX);
            double z = Math.Abs(1 * Math.Cos(ang) * vAlignment.PaperToWorldZ);
            if (grade >= 0)
            {
                x *= -1;
            }

            CPPoint3D position = new CPPoint3D(auxX + x, 0, auxZ + z);
            // The label is turned to the line's direction, taken from the unmoved station and
            // elevation differences.
            CPAngle angle = new CPAngle(valueX, valueZ);

            string label = string.Format("{0:0.00%}", grade);


            CreateProfileGraphLabel(pivLayer, labelStyle, position, label, angle.Radian, currentPiv, vAlignment.DistortFactor, true, false, TextAlignment.BottomCenter);
        }

        /// <summary>
        /// Desenha a linha de greide e a porcentagem do greide entre pivs.
        /// 
        /// Palavras-chave: porcentagem de greide, linha PIV, alinhamento vertical.
        /// </summary>
        /// <param name="currentPiv">PIV do objeto atual.</param>
        /// <param name="toPiv">PIV alvo.</param>
        /// <param name="pivLayer">Layer dos pivs.</param>
        /// <param name="lineStyle">Estilo de linha a ser utilizado para a inha de greide.</param>
        /// <param name="labelStyle">Estilo da label a ser utilizado para a porcentagem.</param>
        /// <param name="vAlignment">Objeto que armazena os dados do alinhamento vertical.</param>
        /// <param name="sheetIndex">Numero da folha em que deverá ser desenhado.</param>
        /// <param name="bCreateLine">Indica se a linha deve ser desenhada.</param>
        private void DrawLinePivSheet(CPGraphPiv currentPiv, CPPiv toPiv, CPLayer pivLayer, CPStyleLine lineStyle, CPStyleLabel labelStyle, CPVAlignment vAlignment, int sheetIndex, bool bCreateLine)
        {
            CPPoint3D lineStartPoint = new CPPoint3D(currentPiv.Piv.Station, 0, currentPiv.Piv.Elevation);
            CPPoint3D lineEndPoint = new CPPoint3D(toPiv.Station, 0, toPiv.Elevation);

            double valueX = lineEndPoint.X - lineStartPoint.X;
            double valueZ = lineEndPoint.Z - lineStartPoint.Z;

            // The absolute grade sets the angle used to offset the label. The signed grade is
            // worked out after the line is drawn.
            double grade = Math.Abs(valueZ) / Math.Abs(valueX);
            double ang = Math.Atan(grade);

            // Both ends go to the same given sheet, so the segment stays whole on that sheet even
            // if a PIV lies outside its range.
            CalcPositionInSheetSet(ref lineStartPoint, sheetIndex);
            CalcPositionInSheetSet(ref lineEndPoint, sheetIndex);

            if (bCreateLine)
            {
                CPPoint3DCollection line = new CPPoint3DCollection();
                line.Add(lineStartPoint);
                line.Add(lineEndPoint);

                CPGraphPolyline graph = CreateProfileGraphPolyline(pivLayer, lineStyle, line,
                                                                   true, vAlignment.DistortFactor, null, true);
                graph.IsSelectable = false;

            }

            // The grade's sign follows the elevation change. Example: a fall of 3 over 150 gives
            // -0.02, shown as -2.00%.
            grade = valueZ / Math.Abs(valueX);
            // Swapping keeps the label reading left to right and flips the sign so it still
            // matches the drawn direction.
            if (lineEndPoint.X < lineStartPoint.X)
            {
                CPPoint3D aux = new CPPoint3D(lineStartPoint);
                lineStartPoint = lineEndPoint;
                lineEndPoint = aux;

                grade *= -1;

                valueX *= -1;
                valueZ *= -1;
            }


            double auxX = (lineStartPoint.X + lineEndPoint.X) / 2;
            double auxZ = (lineStartPoint.Z + lineEndPoint.Z) / 2;

            // The label is offset one paper unit from the midpoint, perpendicular to the line. For
            // a rising or flat grade the X offset is reversed to keep the label above the line.
            double x = Math.Abs(1 * Math.Sin(ang) * vAlignment.PaperToWorldX);
            double z = Math.Abs(1 * Math.Cos(ang) * vAlignment.PaperToWorldZ);
            if (grade >= 0)
            {
                x *= -1;
            }

            CPPoint3D position = new CPPoint3D(auxX + x, 0, auxZ + z);
            CPAngle angle = new CPAngle(valueX, valueZ);

            string label = string.Format("{0:0.00%}", grade);


            CreateProfileGraphLabel(pivLayer, labelStyle, position, label, angle.Radian, currentPiv, vAlignment.DistortFactor, true, false, TextAlignment.BottomCenter);
        }

        #endregion




        #endregion
    }
}
