/*
 * Drives a multi-page traverse-adjustment wizard built on a Janus tab control, turning fieldbook
 * station observations into a traverse and stepping it through the altimetric, angular, linear and
 * final adjustment calculations. Next chooses the following page from the traverse type,
 * coordinate system and ABNT options. The tab-changing handler validates the page and keeps a
 * history stack that Previous walks back along. The tab-changed handler runs each page's
 * calculations only when moving forward, and snapshots values into rawTraverseObj first so that
 * Previous can restore them. Finish, Cancel and form closing decide whether the traverse is saved,
 * added to the project or removed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using SysaNix;
using TortaTix.Surveying;
using CPGraphic;
using TortaTix.Surveying.GeoDatum;
using TortaTix.General;
using TortaTix;
using Janus.Windows.GridEX;
using CPGraphic.Document;
using TortaTix.Point;

namespace Bentley.topoGRAPH.Dialogs.Surveying
{
    public partial class DlgTraverseWizard : DlgParent
    {
        #region Public Function
        /// <summary>
        /// Rebuilds stationSummaryArray with one row per foresight of every station that has a
        /// backsight, as (backsight, occupied, foresight, sight type). Stations without a backsight
        /// add no row, and a backsight with no foresight collection gives one row with a null
        /// foresight and type 0. Returns true only when at least one row was built; on an exception
        /// the message is shown and false is returned, leaving the rows added before the failure in
        /// the array.
        /// </summary>
        private bool GetAllForeSights()
        {
            // The array is replaced before the try, so an earlier run's rows never survive into
            // this one.
            stationSummaryArray = new CPStationSummaryCollection();
            try
            {
                foreach (TortaTix.Surveying.CPSurveySession session in fieldbookDoc.SurveySessions)
                {
                    foreach (CPSurveyStation objStation in session.Stations)
                    {
                        // procura so BACKSIGHTS 
                        CPSurveySightedPointTS backsight = objStation.SightedPoints.FindByType(SightType.BackSight);
                        // Adiciona cada foresight de cada backsight como uma linha na lista
                        if (backsight != null)
                        {
                            CPSurveySightedPointTSCollection foresights = objStation.SightedPoints.FindForeSightCollection();
                            if (foresights != null)
                            {
                                foreach (TortaTix.Surveying.CPSurveySightedPointTS foresight in foresights)
                                {
                                    stationSummaryArray.AddSummary(new CPStationSummary(backsight.Name, objStation.Name, foresight.Name, foresight.TypeOfSight));
                                }
                            }
                            else
                            {
                                stationSummaryArray.AddSummary(new CPStationSummary(backsight.Name, objStation.Name, null, 0));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "DlgTraverseWizard - GetAllForeSights()");
                return false;
            }
            return stationSummaryArray.Count > 0;
        }

        /// <summary>
        /// Collects the stations that can serve as references for stationName from the rows built
        /// by GetAllForeSights, which must have run first. Each matching row adds its backsight,
        /// plus its sighted point when that sight is not a foresight. Returns null if an exception
        /// occurs.
        /// </summary>
        private CPStationInfoCollection GetAllReference(string stationName)
        {
            CPStationInfoCollection newCollection = new CPStationInfoCollection();
            try
            {
                foreach (CPStationSummary sum in stationSummaryArray)
                {
                    if (sum.Occupied == stationName)
                    {
                        // The backsight is added once per matching row, so a station with three
                        // foresight rows passes the same backsight to AddSequence three times.
                        if (sum.Backsight != null)
                        {
                            CPStationSummary newSum = new CPStationSummary(null, sum.Backsight, null, 0);
                            newCollection.AddSequence(newSum);
                        }

                        if (sum.Type != SightType.ForeSight)
                        {
                            // Rows created without a foresight carry a null name and are skipped
                            // here.
                            if (sum.Foresight != null)
                            {
                                CPStationSummary newSum = new CPStationSummary(null, sum.Foresight, null, 0);
                                newCollection.AddSequence(newSum);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CPUserMessage.ShowError(ex.Message + " DlgTraverseWizard - GetAllReference()");
                return null;
            }
            return newCollection;
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Runs after the tab has changed. It sets the button states for the new page, and when
        /// Forward is set it runs that page's calculations. Moving back leaves the values restored
        /// by buttonPrevious_Click untouched.
        /// </summary>
        private void uiTabTraverse_SelectedTabChanged(object sender, Janus.Windows.UI.Tab.TabEventArgs e)
        {
            // Disable Previous Button if first page
            buttonPrevious.Enabled  = !(uiTabTraverse.SelectedTab == pageName);      // First Page - First Tab
            // Only the adjustment page is final, so every other page offers Next and gives it the
            // Enter key through AcceptButton.
            if (uiTabTraverse.SelectedTab != pageAdjustment)
            {
                this.buttonNext.Enabled = true;
                this.buttonFinish.Enabled = false;
                this.AcceptButton = this.buttonNext;
            }
            else
            {
                this.buttonNext.Enabled = false;
                this.buttonFinish.Enabled = true;
                this.AcceptButton = this.buttonFinish;

            }

            // coloca o foco no primeiro controle da pgina
            if (Forward == true)
            {
                if (uiTabTraverse.SelectedTab == pageSequence)
                {
                    editAngularTolerance.Focus();
                    editAzimFinishReference.Focus();
                }
                else if (uiTabTraverse.SelectedTab == pageTolerances)
                {
                    editAngularTolerance.Focus();
                    // The traverse type is read here and later steers buttonNext_Click and the
                    // linear-error and errors pages.
                    traverseType = GetTraverseType();
                    EnableDisableTolerance(traverseType == Traverse_Type.Closed);
                    EnableDisableLeastSquare(traverseType == Traverse_Type.Closed);
                    if (traverseType == Traverse_Type.Open)
                    {
                        // An open traverse cannot use ABNT, so the option is both cleared and
                        // locked.
                        checkABNT.Checked = checkABNT.Enabled = false;
                    }
                }
                else if (uiTabTraverse.SelectedTab == pageABNT)
                {
                    editCoefficienta.Focus();
                    editCoefficientb.Focus();
                }
                else if (uiTabTraverse.SelectedTab == pageDatum)
                {
                    // For UTM the datum list is filled and SIRGAS2000 is preselected. The combo
                    // index is the datum's position in the loaded list plus one.
                    if (collectedToleranceData.CoordinateSystem == CoordinateSystem.UTM)
                    {
                        PopulateComboDatum();
                        CPDatumCollection datums = CPDatumCollection.Load(AppCfg.Instance.DatumFilePath);
                        int index = 0;
                        for (index = 0; index < datums.Count; index++)
                        {
                            if (datums[index].Guid == CPDatum.GuidSIRGAS2000)
                            {
                                break;
                            }
                        }
                        comboDatum.SelectedIndex = index + 1;
                    }
                    editCentralMeridian.Focus();
                }
                else if (uiTabTraverse.SelectedTab == pageAltimetricalError)
                {
                    // If the altimetric calculation cannot be initialised, nothing on this page was
                    // calculated: the wizard steps back to the previous page without the angular
                    // calculation below, and without the Previous button's undo steps, which
                    // restore from a rawTraverseObj this pass did not take.
                    if (!ExecuteAltimetricErrorPageOperation())
                    {
                        Forward = false;
                        uiTabTraverse.SelectedTab = pageStack.Last();
                        return;
                    }
                    ExecuteAngularErrorPageOperation();
                    ShowAngularMisclosure();
                }
                else if (uiTabTraverse.SelectedTab == pageABNTError)
                {
                    ExecuteABNTErrorPageOperation();
                    if (collectedToleranceData.UseAbnt == true && collectedAbntData.Abnt.TraverseType == TortaTix.Surveying.Configurations.ABNTTraverseType.OpenFree)
                    {
                        ShowLongitudinalTransversalMisclosures();
                    }
                }
                else if (uiTabTraverse.SelectedTab == pageLinearError)
                {
                    // Saves the current azimuths into rawTraverseObj before any angular
                    // distribution, so that Previous on this page can restore them.
                    for (int i = 0; i < NumberOfStation; i++)
                    {
                        rawTraverseObj.Points[i].Azimuth = new CPAzimuth(traverseObj.Points[i].Azimuth);
                        rawTraverseObj.Points[i].PlanarAzimuth = new CPAzimuth(traverseObj.Points[i].PlanarAzimuth);
                    }
                    // Verifica se o mtodo  convencional para aplicar altimetria ou no.
                    if (collectedLSMData.AdjustmentMethod == MethodOfAdjustment.Conventional &&
                        traverseType == Traverse_Type.Closed && 
                        checkDistributeAltimetrical.Checked == true)
                    {
                        DistributeAltimetricalMisclosure();
                    }
                    if (checkDistributeAngular.Checked == true)
                    {
                        // With ABNT OpenFree the angular distribution already ran in
                        // ExecuteABNTErrorPageOperation on the ABNT error page, so it is skipped
                        // here to avoid distributing it twice.
                        if ((collectedToleranceData.UseAbnt == false) ||
                            (collectedToleranceData.UseAbnt == true &&
                            collectedAbntData.Abnt.TraverseType != TortaTix.Surveying.Configurations.ABNTTraverseType.OpenFree))
                        {
                            DistributeAngularMisclosure();
                        }
                    }


                    // The flag passed tells CalculateCoordinates whether the coordinate system is
                    // topographical.
                    CalculateCoordinates(collectedToleranceData.CoordinateSystem == CoordinateSystem.Topographical);
                    CalculateLinearMisclosure();
                    ShowLinearMisclosure();
                    // Least squares always distributes the linear error; checking the box runs
                    // checkDistributeLinear_CheckedChanged, which keeps Next enabled.
                    if (collectedLSMData.AdjustmentMethod == MethodOfAdjustment.LeastSquare)
                    {
                        checkDistributeLinear.Checked = true;
                    }
                }
                else if (uiTabTraverse.SelectedTab == pageErrors)
                {

                    // Saves the coordinates before adjustment, so that Previous from this page can
                    // undo it.
                    for (int i = 0; i < NumberOfStation; i++)
                    {
                        rawTraverseObj.Points[i].Point = new CPPoint3D(traverseObj.Points[i].Point);
                    }
                    if (traverseType == Traverse_Type.Closed)
                    {
                        // Executa a compensao
                        if (PerformTraverseAdjustment())
                        {
                            adjustmentPerformed = true;

                            // mostra estatsticas da compensao
                            if (collectedLSMData.AdjustmentMethod == MethodOfAdjustment.LeastSquare)
                            {
                                ShowAdjustmentStatistics();
                            }

                            // Under the conventional method this is the last step, so Finish
                            // replaces Next, overriding the defaults set at the top of this
                            // handler.
                            if (collectedLSMData != null && collectedLSMData.AdjustmentMethod == MethodOfAdjustment.Conventional)
                            {
                                this.buttonNext.Enabled = false;
                                this.buttonFinish.Enabled = true;
                            }

                            // Distribui o erro linear?
                            if (checkDistributeLinear.Checked == true)
                            {
                                // Calcula a rea ajustada
                                CalculateAdjustedPerimeterArea();
                            }
                            // Mostra os itens na ltima pgina
                            ShowAreaPerimeterItens(gridAreaPerimeterAdjusted);
                            ShowAreaErrorTolerancesItens(gridResultsAdjusted);

                            if (collectedToleranceData.UseAbnt)    // Se utiliza norma ABNT
                            {
                                // Mostra os erros ABNT na ltima pgina
                                ShowAbntErrors(gridResultsAdjusted);
                            }
                        }
                    }
                    else
                    {
                        // Calcula a rea e Perimetro Ajustado
                        CalculateAdjustedPerimeterArea();
                        // Mostra os itens na ltima pgina
                        ShowAreaPerimeterItens(gridAreaPerimeterAdjusted);
                        // An open traverse is not adjusted: area and perimeter are computed and
                        // shown, and the wizard ends here with adjustmentPerformed set.
                        ShowAreaErrorTolerancesItens(gridResultsAdjusted);
                        this.buttonNext.Enabled = false;
                        this.buttonFinish.Enabled = true;
                        adjustmentPerformed = true;
                    }

                    // Saving runs whether or not the closed-traverse adjustment succeeded.
                    SaveTraverseData();
                }
            }
        }

        /// <summary>
        /// Only under least squares does this option change which page is last. Unchecked, the
        /// current page becomes final and Enter triggers Finish; checked, the wizard goes on to the
        /// adjustment page.
        /// </summary>
        private void checkDistributeLinear_CheckedChanged(object sender, EventArgs e)
        {
            
            if (collectedLSMData.AdjustmentMethod == MethodOfAdjustment.LeastSquare)
            {
                if (!checkDistributeLinear.Checked)
                {
                    this.buttonNext.Enabled = false;
                    this.buttonFinish.Enabled = true;
                    this.AcceptButton = this.buttonFinish;
                }
                else
                {
                    this.buttonNext.Enabled = true;
                    this.buttonFinish.Enabled = false;
                    this.AcceptButton = this.buttonNext;
                }
            }
        }

        /// <summary>
        /// Executa os calculos do erro de fechamento altimetrico
        /// </summary>
        private bool ExecuteAltimetricErrorPageOperation()
        {
            // If initialisation fails, nothing below runs and false is returned; callers then stay
            // on or return to the previous page.
            if (InitializeTraverseCalculation())
            {

                // The observed perimeter and area need the azimuths, so they are skipped when the
                // azimuth calculation fails, while the tolerances are still computed.
                if (CalculateAllTraverseAzimuths())
                {
                    CalculateObservedPerimeterArea();
                }

                CalculateAllTolerances();
                // This copy of traverseObj is the baseline that buttonPrevious_Click restores
                // from, so it is taken before the altimetric misclosure is calculated.
                rawTraverseObj = new CPSurveyTraverse(traverseObj);
                CalculateAltimetricalMisclosure();
                ShowAltimetricalMisclosure();
                return true;
            }
            return false;
        }
        /// <summary>
        /// Executa os calculos do erro de fechamento angular
        /// </summary>
        private void ExecuteAngularErrorPageOperation()
        {

            if (collectedToleranceData.CoordinateSystem == CoordinateSystem.UTM)
            {
                for (int i = 0; i < NumberOfStation; i++)
                    rawTraverseObj.Points[i] = new CPSurveyTraversePoint(traverseObj.Points[i]);

                datumClass.Datum = collectedDatum;
                CalculateReductionToUTM();
                ApproximateCoordinates(Phase.Planar);
            }

            // Least squares does its own angular distribution, so the option is cleared and
            // locked; otherwise it is re-enabled in case an earlier pass locked it.
            checkDistributeAngular.Enabled = true;
            if (collectedLSMData.AdjustmentMethod == MethodOfAdjustment.LeastSquare)
            {
                checkDistributeAngular.Checked = false;
                checkDistributeAngular.Enabled = false;
            }
            CalculateAngularMisclosure();
        }

        /// <summary>
        /// Executa os calculos do erro de fechamento da poligonal ABNT
        /// </summary>
        private void ExecuteABNTErrorPageOperation()
        {
            // Copia os azimutes caso j tenha sido distribudo erro angular
            for (int i = 0; i < NumberOfStation; i++)
            {
                rawTraverseObj.Points[i].Azimuth = new CPAzimuth(traverseObj.Points[i].Azimuth);
                rawTraverseObj.Points[i].PlanarAzimuth = new CPAzimuth(traverseObj.Points[i].PlanarAzimuth);
            }

            // Verifica se deve distribuir o erro angular.
            if (checkDistributeAngular.Checked == true)
            {
                DistributeAngularMisclosure();
            }

            CalculateCoordinates(true);

            if (collectedToleranceData.UseAbnt == true && collectedAbntData.Abnt.TraverseType == TortaTix.Surveying.Configurations.ABNTTraverseType.OpenFree)
            {
                // Precisa ser calculado pois a opo verificar erro mximo usa a opo abort para navegar
                CalculateLongitudinalTransversalMisclosure();
            }
        }

        /// <summary>
        /// Keeps pageStack in step with navigation. Moving forward, the page being left must pass
        /// ValidateCurrentPage or the change is cancelled, and when it passes it is pushed onto the
        /// stack. Moving back, the target page, which buttonPrevious_Click takes from the top of
        /// the stack, is removed from it.
        /// </summary>
        private void uiTabTraverse_ChangingSelectedTab(object sender, Janus.Windows.UI.Tab.TabCancelEventArgs e)
        {
            // Se esta avancando para a proxima pgina
            if (Forward == true)
            {
                // Valida a pgina antiga
                if (!ValidateCurrentPage() == true)
                {
                    e.Cancel = true;
                    return;
                }
                // Coloca na pilha de pginas
                pageStack.Add(e.PreviousPage);
            }
            else
            {
                // Remove a pagina atual da pilha
                pageStack.Remove(e.Page);
            }
        }

        /// <summary>
        /// The angular, altimetric and relative linear tolerance fields are switched together; the
        /// tolerances page passes true only for a closed traverse.
        /// </summary>
        private void EnableDisableTolerance(bool bEnable)
        {
            editAngularTolerance.Enabled = editAltimetricalTolerance.Enabled = editRelativeLinear.Enabled = bEnable;
        }

        private void EnableDisableLeastSquare(bool bEnable)
        {
            // The conventional method is selected before least squares is disabled, so a disabled
            // option can never stay selected.
            if (bEnable == false)
            {
                radioCoventional.Checked = true;
            }
            radioLeastSquare.Enabled = bEnable;
        }

        /// <summary>
        /// Sets Forward to false so that the tab-changed handler skips recalculation. It then
        /// undoes what the current page applied to traverseObj, using the snapshots in
        /// rawTraverseObj, and returns to the last page on pageStack.
        /// </summary>
        private void buttonPrevious_Click(object sender, EventArgs e)
        {
            Forward = false;

            if (uiTabTraverse.SelectedTab.Index <= 9)    // Not necessary to calculate next again
            {
                AdjustedArea = Double.PositiveInfinity;
                AdjustedPerimeter = 0;
            }

            if (uiTabTraverse.SelectedTab == pageAltimetricalError)
            {
                if (checkDistributeAltimetrical.Checked == true)
                {
                    // Heights are restored for every station except the first, index 0.
                    for (int i = 1; i < NumberOfStation; i++)
                    {
                        traverseObj.Points[i].Z = rawTraverseObj.Points[i].Z;
                    }
                }
                AltimetricalMisclosureDistributed = false;

                // For UTM the whole points are restored from the copy taken in
                // ExecuteAngularErrorPageOperation, undoing the reduction to UTM.
                if (collectedToleranceData.CoordinateSystem == CoordinateSystem.UTM)
                    for (int i = 0; i < NumberOfStation; i++)
                        traverseObj.Points[i] = new CPSurveyTraversePoint(rawTraverseObj.Points[i]);
            }
            else if (uiTabTraverse.SelectedTab == pageABNTError)
            {
                if (checkDistributeAngular.Checked == true)
                {
                    // The azimuths saved in ExecuteABNTErrorPageOperation are restored and the
                    // coordinates recalculated from them.
                    for (int i = 0; i < NumberOfStation; i++)
                    {
                        traverseObj.Points[i].Azimuth = new CPAzimuth(rawTraverseObj.Points[i].Azimuth);
                        traverseObj.Points[i].PlanarAzimuth = new CPAzimuth(rawTraverseObj.Points[i].PlanarAzimuth);
                    }
                    CalculateCoordinates(collectedToleranceData.CoordinateSystem == CoordinateSystem.Topographical);
                    AngularMisclosureDistributed = false;
                }
            }
            // "Desfaz" a distribuio do erro angular para o SCT ou distribuio de erros ABNT
            else if (uiTabTraverse.SelectedTab == pageLinearError)
            {
                // This mirrors the condition under which entering this page distributed the
                // angular error, so the azimuths are restored only when that distribution ran.
                if (checkDistributeAngular.Checked == true &&
                    ((collectedToleranceData.UseAbnt == false) ||
                    (collectedToleranceData.UseAbnt == true && 
                    collectedAbntData.Abnt.TraverseType != TortaTix.Surveying.Configurations.ABNTTraverseType.OpenFree))
                    )
                {
                    for (int i = 0; i < NumberOfStation; i++)
                    {
                        traverseObj.Points[i].Azimuth = new CPAzimuth(rawTraverseObj.Points[i].Azimuth);
                        traverseObj.Points[i].PlanarAzimuth = new CPAzimuth(rawTraverseObj.Points[i].PlanarAzimuth);
                    }

                    CalculateCoordinates(collectedToleranceData.CoordinateSystem == CoordinateSystem.Topographical);
                    AngularMisclosureDistributed = false;
                }
            }
            // "Desfaz" a distribuio para o compensador de Mnimos Quadrados
            else if (uiTabTraverse.SelectedTab == pageErrors)
            {
                //  "Desfaz" o  Compensador de Mnimos Quadrados
                if (adjustmentPerformed)
                {
                    // The coordinates saved when this page was entered are restored, undoing the
                    // adjustment.
                    for (int i = 0; i < NumberOfStation; i++)
                    {
                        traverseObj.Points[i].Point = new TortaTix.Point.CPPoint3D(rawTraverseObj.Points[i].Point);
                    }

                    AdjustedArea = Double.PositiveInfinity;
                    AdjustedPerimeter = 0;
                }
                // Cleared even when no adjustment ran, so FormClosing can again offer to save.
                adjustmentPerformed = false;
            }
            uiTabTraverse.SelectedTab = pageStack.Last();
        }

        /// <summary>
        /// Sets Forward and selects the next page for the current one; the page's calculations then
        /// run in the tab-changed handler. Example: on the tolerances page with UTM chosen the
        /// datum page comes next, else the ABNT page if checked, else the method page.
        /// </summary>
        private void buttonNext_Click(object sender, EventArgs e)
        {
            Forward = true;

            if (uiTabTraverse.SelectedTab == pageName)
            {
                uiTabTraverse.SelectedTab = pageSequence;
            }
            else if (uiTabTraverse.SelectedTab == pageSequence)
            {
                uiTabTraverse.SelectedTab = pageStation;
            }
            else if (uiTabTraverse.SelectedTab == pageStation)
            {
                uiTabTraverse.SelectedTab = pageTolerances;
            }
            else if (uiTabTraverse.SelectedTab == pageTolerances)  //current page
            {
                // Verifica se tem q aboutar datum
                if (comboCoordinateSystem.SelectedIndex == 1)   // UTM
                {
                    uiTabTraverse.SelectedTab = pageDatum;
                }
                // Testa para ver se tem que aboutar parmetros de ABNT
                else if (checkABNT.Checked)
                {
                    uiTabTraverse.SelectedTab = pageABNT;
                }
                else
                {
                    uiTabTraverse.SelectedTab = pageMethod;
                }
            }
            else if (uiTabTraverse.SelectedTab == pageABNT || uiTabTraverse.SelectedTab == pageDatum)
            {
                uiTabTraverse.SelectedTab = pageMethod;
            }
            else if (uiTabTraverse.SelectedTab == pageMethod)//current page
            {
                if (traverseType == Traverse_Type.Closed)  // Verifica se  poligonal fechada
                {
                    uiTabTraverse.SelectedTab = pageAltimetricalError;
                }
                else //open traverse
                {
                    // An open traverse skips the error pages. All three calculations run here and
                    // the wizard jumps to the errors page; if initialisation fails it stays on the
                    // method page.
                    if (ExecuteAltimetricErrorPageOperation())
                    {
                        ExecuteAngularErrorPageOperation();

                        ExecuteABNTErrorPageOperation();

                        traverseObj.TraverseCalculated = true;

                        uiTabTraverse.SelectedTab = pageErrors;
                    }
                }
            }
            else if (uiTabTraverse.SelectedTab == pageAltimetricalError)
            {
                // Only ABNT OpenFree traverses pass through the ABNT error page before the linear
                // error page.
                if (collectedToleranceData.UseAbnt == true && collectedAbntData.Abnt.TraverseType == TortaTix.Surveying.Configurations.ABNTTraverseType.OpenFree)
                {
                    uiTabTraverse.SelectedTab = pageABNTError;
                }
                else // Se no ABNT Segue normal
                {
                    uiTabTraverse.SelectedTab = pageLinearError;
                }
            }
            else if (uiTabTraverse.SelectedTab == pageABNTError)
            {
                uiTabTraverse.SelectedTab = pageLinearError;
            }
            else if (uiTabTraverse.SelectedTab == pageLinearError) //current page
            {                
                    uiTabTraverse.SelectedTab = pageErrors;                
            }
            else if (uiTabTraverse.SelectedTab == pageErrors) //current page
            {
                uiTabTraverse.SelectedTab = pageAdjustment;
            }
        }

        /// <summary>
        /// A newly added traverse is registered in the project before the dialog closes through the
        /// cancel handler.
        /// </summary>
        private void buttonFinish_Click(object sender, EventArgs e)
        {
            if (newTraverseAdded)
            {
                fieldbookDoc.CurrentProjectDoc.AddItem(fieldbookDoc.Guid, traverseObj);
            }
            buttonCancel_Click(sender, e);
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes the dialog, which raises FormClosing.
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// When no adjustment was performed and the fieldbook changed, asks whether to save, but
        /// only if the reference page lists sequence points. If the user agrees and the save
        /// succeeds, the traverse is added to the project. Otherwise a traverse added when the
        /// wizard opened is removed again, so no unsaved traverse stays in the fieldbook.
        /// </summary>
        private void DlgTraverseWizard_FormClosing(object sender, FormClosingEventArgs e)
        {
            ReferenceData newRef = CollectReferencePageData();

            if (adjustmentPerformed == false)   // So grava se j no tiver realizado um ajustamento.
            {
                if (fieldbookDoc.Changed == true)
                {
                    if (newRef.SequencePoints != null && newRef.SequencePoints.Count > 0 &&
                        CPUserMessage.ShowQuestion(SurveyStringTable.String5) == DialogResult.Yes)
                    {
                        if (isNewTraverse)
                        {
                            // A new traverse gets one point per sequence station, named after the
                            // occupied station, with an empty string and a default CPPoint3D.
                            foreach (CPStationInfo pcl in newRef.SequencePoints)
                            {
                                CPSurveyTraversePoint point = new CPSurveyTraversePoint(pcl.Occupied, "", new CPPoint3D());
                                traverseObj.Points.Add(point);
                            }
                        }

                        if (SaveTraverseData() == true)
                        {
                            fieldbookDoc.CurrentProjectDoc.AddItem(fieldbookDoc.Guid, traverseObj);
                            return;
                        }
                    }
                    if (newTraverseAdded == true)
                    {
                        fieldbookDoc.Traverses.RemoveTraverse(traverseObj);
                        newTraverseAdded = false;
                    }
                }
            }
        }


        private void buttonFindStart_Click(object sender, EventArgs e)
        {
            // The button IDs 0 to 3 tell FillPointCoordinates which field to fill: start, start
            // reference, finish and finish reference.
            FindClicked(comboStart, 0);
        }

        private void buttonFindStartReeference_Click(object sender, EventArgs e)
        {
            FindClicked(comboStartReference, 1);
        }

        private void buttonFindFinish_Click(object sender, EventArgs e)
        {
            FindClicked(comboFinish, 2);
        }

        private void buttonFindFinishReeference_Click(object sender, EventArgs e)
        {
            FindClicked(comboFinishReference, 3);
        }

        /// <summary>
        /// Opens the coordinate search for the station chosen in the combo and fills the fields
        /// identified by buttonId. It does nothing when no item is selected, when the search is not
        /// confirmed with OK, or when no point was chosen.
        /// </summary>
        private void FindClicked(Janus.Windows.EditControls.UIComboBox combo, int buttonId)
        {
            Janus.Windows.EditControls.UIComboBoxItem item = combo.SelectedItem;
            if (item != null)
            {
                CPStationInfo comboStation = (CPStationInfo)item.DataRow;
                DlgSearchCoordinates dlgSearch = new DlgSearchCoordinates(fieldbookDoc, comboStation.StationSummary.Occupied);
                if (dlgSearch.ShowDialog() == DialogResult.OK)
                {
                    if (dlgSearch.SelectedPoint != null)
                    {
                        FillPointCoordinates(dlgSearch.SelectedPoint, buttonId);
                    }
                }
            }
        }
        #endregion
    }
}
