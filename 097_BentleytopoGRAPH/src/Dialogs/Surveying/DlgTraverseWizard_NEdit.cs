/*
 * Moves traverse data between the wizard's pages and the traverse object held by the fieldbook.
 * ValidateCurrentPage checks only the tab now selected, caching that page's collected data in the
 * collected* fields and showing every problem in one error message. SaveTraverseData writes the
 * controls and those cached fields into traverseObj, collecting any page never validated, and adds
 * a new traverse to the fieldbook's list. It marks the fieldbook changed on success.
 * FillInTraverseData goes the other way, loading each page's controls from traverseObj through one
 * Fill method per page.
 */
namespace Bentley.topoGRAPH.Dialogs.Surveying
{
    using Bentley.topoGRAPH;
    using Bentley.topoGRAPH.Dialogs.DlgBasic;
    using SysaNix;
    using TortaTix;
    using TortaTix.General;
    using TortaTix.Point;
    using TortaTix.Surveying;
    using TortaTix.Surveying.Configurations;
    using Janus.Windows.EditControls;
    using Janus.Windows.GridEX;
    using System;
    using System.ComponentModel;
    using System.Text;
    using System.Windows.Forms;


    partial class DlgTraverseWizard : DlgParent
    {
        /// <summary>
        /// Returns true when the selected page has no problems. Otherwise it appends one localized
        /// line per problem to a single StringBuilder, shows them together and returns false. The
        /// station, tolerance, ABNT, datum and method pages also store their collected data in
        /// fields that SaveTraverseData reuses instead of reading the controls again.
        /// </summary>
        private bool ValidateCurrentPage()
        {
            StringBuilder stringBuilder = new StringBuilder();
            CPStationInfoCollection stationInfos;

            if (this.uiTabTraverse.SelectedTab == this.pageName)
            {
                // validando o nome
                if (this.isNewTraverse)
                {
                    // Name uniqueness is checked only for a traverse not yet added.
                    // SaveTraverseData clears isNewTraverse after adding, so a saved traverse is
                    // not flagged against its own name. The loop stops at the first match, giving
                    // at most one message.
                    foreach (CPSurveyTraverse trav in fieldbookDoc.Traverses)
                    {
                        if (trav.Name == editName.Text)
                        {
                            stringBuilder.AppendFormat(SurveyStringTable.TraverseAlreadyExists, new object[] { trav.Name });
                            stringBuilder.AppendLine();
                            break;
                        }
                    }
                }
            }
            else if (this.uiTabTraverse.SelectedTab == this.pageSequence)
            {
                // A null result and a result with fewer than two stations both fail the page.
                stationInfos = ReadSequencePoints();
                if ((stationInfos == null) || ((stationInfos != null) && (stationInfos.Count < 2)))
                {
                    stringBuilder.AppendLine(SurveyStringTable.TooFewStations);
                }
            }
            else if (this.uiTabTraverse.SelectedTab == this.pageStation)
            {
                // The collected reference data is cached even when validation fails, so a later
                // save uses what was on screen at this check.
                this.collectedRefData = CollectReferencePageData();
                // A null SequencePoints does not fail here; it falls through to the start and
                // finish checks.
                if ((this.collectedRefData.SequencePoints != null) && (collectedRefData.SequencePoints.Count < 2))
                {
                    stringBuilder.AppendLine(SurveyStringTable.TooFewStations);
                }
                else
                {
                    // Start e Start Reference
                    if ((this.collectedRefData.StartFinish.Start.Name.Length == 0) || (collectedRefData.StartFinish.Start.Point.X == double.PositiveInfinity) || (collectedRefData.StartFinish.Start.Point.Y == double.PositiveInfinity))
                    {
                        // The start is reported missing when its name is empty or either
                        // coordinate is PositiveInfinity, the value these checks treat as not
                        // informed.
                        stringBuilder.AppendLine(SurveyStringTable.TraverseStartNotInformed);
                    }

                    // The start reference needs both a name and a valid azimuth; its coordinates
                    // are not checked.
                    if ((collectedRefData.StartFinish.StartRef.Name.Length == 0) || (!collectedRefData.StartFinish.StartRef.Azimuth.IsValid()))
                    {
                        stringBuilder.AppendLine(SurveyStringTable.TraverseStartReferenceNotInformed);
                    }

                    // Finish e Finish Reference
                    if ((collectedRefData.StartFinish.Finish.Name.Length >= 0) && ((collectedRefData.StartFinish.Finish.Point.X != double.PositiveInfinity) || (collectedRefData.StartFinish.Finish.Point.Y != double.PositiveInfinity)))
                    {
                        // This block runs when the finish point has at least one coordinate set.
                        // Its reference is reported missing only when the reference point lacks a
                        // coordinate and the azimuth is invalid, so either a complete reference
                        // point or a valid azimuth is enough.
                        bool invalidFinishRef = (collectedRefData.StartFinish.FinishRef.Point.X == double.PositiveInfinity) || (collectedRefData.StartFinish.FinishRef.Point.Y == double.PositiveInfinity);
                        bool invalidFinishAzimuth = !collectedRefData.StartFinish.FinishRef.Azimuth.IsValid();

                        if ((collectedRefData.StartFinish.FinishRef.Name.Length >= 0) && (invalidFinishRef) && (invalidFinishAzimuth))
                        {
                            stringBuilder.AppendLine(SurveyStringTable.TraverseFinishReferenceNotInformed);
                        }
                    }
                }
            }
            else if (this.uiTabTraverse.SelectedTab == this.pageTolerances)
            {
                // The tolerance page has no checks; its data is only collected for saving.
                this.collectedToleranceData = CollectTolerancePageData();
            }
            else if (this.uiTabTraverse.SelectedTab == this.pageABNT)
            {
                // Class and type must both be chosen, and each traverse type needs its own
                // coefficients. Closed needs B and D, Branched needs A, B, C and D, and
                // FreelyDisposed needs A, B, C, E and F. A and B are tested with IsValid, the
                // others against PositiveInfinity.
                this.collectedAbntData = CollectAbntPageData();

                if (this.collectedAbntData.Abnt.TraverseClass == ABNTTraverseClass.Unknown)
                {
                    stringBuilder.AppendLine(SurveyStringTable.TraverseClasseNotInformed);
                }

                if (this.collectedAbntData.Abnt.TraverseType == ABNTTraverseType.Unknown)
                {
                    stringBuilder.AppendLine(SurveyStringTable.TraverseTypeNotInformed);
                }

                if (this.collectedAbntData.Abnt.TraverseType == ABNTTraverseType.Closed)
                {
                    if (!this.collectedAbntData.Abnt.B.IsValid() || (this.collectedAbntData.Abnt.D == double.PositiveInfinity))
                    {
                        stringBuilder.AppendLine(SurveyStringTable.AbntParametersImcomplete);
                    }
                }
                else if (this.collectedAbntData.Abnt.TraverseType == ABNTTraverseType.Branched)
                {
                    if (!this.collectedAbntData.Abnt.A.IsValid() || !this.collectedAbntData.Abnt.B.IsValid() || (this.collectedAbntData.Abnt.C == double.PositiveInfinity) || (this.collectedAbntData.Abnt.D == double.PositiveInfinity))
                    {
                        stringBuilder.AppendLine(SurveyStringTable.AbntParametersImcomplete);
                    }
                }
                else if (this.collectedAbntData.Abnt.TraverseType == ABNTTraverseType.FreelyDisposed)
                {
                    if (!collectedAbntData.Abnt.A.IsValid() || !collectedAbntData.Abnt.B.IsValid() || (collectedAbntData.Abnt.C == double.PositiveInfinity) || (collectedAbntData.Abnt.E == double.PositiveInfinity) || (collectedAbntData.Abnt.F == double.PositiveInfinity))
                    {
                        stringBuilder.AppendLine(SurveyStringTable.AbntParametersImcomplete);
                    }
                }
            }
            else if (this.uiTabTraverse.SelectedTab == this.pageDatum)
            {
                // The datum comes from the selected combo item's DataRow cast to DatumTag, and a
                // datum whose name is empty is reported as not informed. The central meridian must
                // also be valid.
                this.collectedGeoreferencingData = CollectGeorreferencePageData();

                this.collectedDatumTag = (DatumTag)this.comboDatum.SelectedItem.DataRow;
                if (collectedDatumTag.Datum.Name == "")
                {
                    stringBuilder.AppendLine(SurveyStringTable.DatumNotInformed);
                }

                if (!collectedGeoreferencingData.Georreferencing.CentralMeridian.IsValid())
                {
                    stringBuilder.AppendLine(SurveyStringTable.CentralMeridianNotInformed);
                }

                // collectedDatum is set whether or not the checks above added errors.
                this.collectedDatum = this.collectedDatumTag.Datum;
            }
            else if (this.uiTabTraverse.SelectedTab == this.pageMethod)
            {
                // Standard errors and termination criteria are checked only when the collected
                // method is least squares.
                this.collectedLSMData = CollectLSMData();

                // One of the two method radios must be checked.
                if (!this.radioCoventional.Checked && !this.radioLeastSquare.Checked)
                {
                    stringBuilder.AppendLine(SurveyStringTable.AdjustmentMethod);
                }

                if (this.collectedLSMData.AdjustmentMethod == MethodOfAdjustment.LeastSquare)
                {
                    // validando os dados de erro da estação
                    if ((this.checkEquipSE.Checked == false)
                        && ((this.editHorizAngleSE.RealValue == double.PositiveInfinity)
                            || (this.editVertAngleSE.RealValue == double.PositiveInfinity)
                            || (this.editMmSE.RealValue == double.PositiveInfinity)
                            || (this.editPpmSE.RealValue == double.PositiveInfinity)))
                    {
                        // Manual standard errors are required only while checkEquipSE is
                        // unchecked. In that case the horizontal angle, vertical angle, mm and ppm
                        // values must all be set.
                        stringBuilder.AppendLine(SurveyStringTable.StandarErrorValueNotInformed);
                    }

                    // A maximum iteration of 999999 or more, or an unset minimum correction, is
                    // reported as missing termination criteria.
                    if ((this.editMaximumIteration.RealValue >= 999999) || (this.editMinorCorrection.RealValue == double.PositiveInfinity))
                    {
                        stringBuilder.AppendLine(SurveyStringTable.TerminationCriteriaNotInformed);
                    }
                }
            }

            if (stringBuilder.Length > 0)
            {
                CPUserMessage.Show(stringBuilder.ToString(), MessageType.Error);
                return false;
            }
            return true;
        }


        /// <summary>
        /// Copia todos os dados da central de dados da página para os objetos do formulário pai
        /// </summary>
        private bool SaveTraverseData()
        {
            // Mode names the stage in progress and is appended to the caption of the generic error
            // message, so a failure tells whether it happened while adding or while saving the
            // traverse. It stays empty while the general information is copied.
            string Mode = "";
            try
            {
                // Name, Author, Date e Description
                traverseObj.Name = editName.Text;
                traverseObj.Author = editAuthor.Text;
                traverseObj.Date = this.calendarDate.Value;
                traverseObj.Description = editDescription.Text;

                // Traverse Data
                if (this.traverseType == Traverse_Type.Closed)
                {
                    // Only a closed traverse records whether the adjustment was performed; other
                    // types leave TraverseCalculated as it was.
                    this.traverseObj.TraverseCalculated = this.adjustmentPerformed;
                }

                // Adicionar o Traverso à Fieldbook caso seja novo
                Mode = SurveyStringTable.AddingTraverse;
                // A new traverse is added before its remaining data is copied. AddTraverse
                // returning false is reported as a duplicate name and ends the save with false,
                // before any later data is written.
                if (this.isNewTraverse)
                {
                    if (!this.fieldbookDoc.Traverses.AddTraverse(this.traverseObj))
                    {
                        string text = string.Format(SurveyStringTable.TraverseAlreadyExists, traverseObj.Name);
                        CPUserMessage.ShowError(text, "", null, MessageBoxButtons.OK);
                        return false;
                    }

                    // signalize to parent that the traverse was added
                    this.newTraverseAdded = true;
                    // Clearing isNewTraverse keeps a second save from adding the traverse again.
                    // It also stops the name check in ValidateCurrentPage from matching this
                    // traverse itself.
                    this.isNewTraverse = false;
                }

                // Erros
                Mode = SurveyStringTable.SavingTraverse;
                // Closure errors are copied only when ClosureError exists; otherwise the traverse
                // keeps its previous error values.
                if (this.ClosureError != null)
                {
                    this.traverseObj.Errors.AbntLongitudinalError = this.ClosureError.AbntLongitudinalError;
                    this.traverseObj.Errors.AbntMeanAzimuthError = this.ClosureError.AbntMeanAzimuthError;
                    this.traverseObj.Errors.AbntMeanCoordinatesError = this.ClosureError.AbntMeanCoordinatesError;
                    this.traverseObj.Errors.AbntMeanRelativeError = this.ClosureError.AbntMeanRelativeError;
                    this.traverseObj.Errors.AbntTransversalError = this.ClosureError.AbntTransversalError;
                    this.traverseObj.Errors.AngularError = this.ClosureError.AngularError;
                    this.traverseObj.Errors.AltimetricalError = this.ClosureError.AltimetricalError;
                    this.traverseObj.Errors.RelativeLinearError = this.ClosureError.RelativeLinearError;
                    this.traverseObj.Errors.TotalLinearError = this.ClosureError.TotalLinearError;
                    this.traverseObj.Errors.XLinearError = this.ClosureError.XLinearError;
                    this.traverseObj.Errors.YLinearError = this.ClosureError.YLinearError;
                }

                // Referências
                if (this.collectedRefData == null)
                {
                    // Each page's data is taken from the cache filled by ValidateCurrentPage. A
                    // page never validated is collected from its controls here, so saving works
                    // whichever page the user last visited.
                    this.collectedRefData = this.CollectReferencePageData();
                }
                traverseObj.References.Start.Name = this.collectedRefData.StartFinish.Start.Name;
                traverseObj.References.Finish.Name = this.collectedRefData.StartFinish.Finish.Name;
                traverseObj.References.StartRef.Name = this.collectedRefData.StartFinish.StartRef.Name;
                traverseObj.References.FinishRef.Name = this.collectedRefData.StartFinish.FinishRef.Name;
                traverseObj.References.StartPoint.X = this.collectedRefData.StartFinish.StartPoint.X;
                traverseObj.References.StartPoint.Y = this.collectedRefData.StartFinish.StartPoint.Y;
                traverseObj.References.StartPoint.Z = this.collectedRefData.StartFinish.StartPoint.Z;
                traverseObj.References.StartReferencePoint.X = this.collectedRefData.StartFinish.StartReferencePoint.X;
                traverseObj.References.StartReferencePoint.Y = this.collectedRefData.StartFinish.StartReferencePoint.Y;
                traverseObj.References.StartReferencePoint.Z = this.collectedRefData.StartFinish.StartReferencePoint.Z;
                traverseObj.References.StartToRefAzimuth = this.collectedRefData.StartFinish.StartToRefAzimuth;
                traverseObj.References.FinishPoint.X = this.collectedRefData.StartFinish.FinishPoint.X;
                traverseObj.References.FinishPoint.Y = this.collectedRefData.StartFinish.FinishPoint.Y;
                traverseObj.References.FinishPoint.Z = this.collectedRefData.StartFinish.FinishPoint.Z;
                traverseObj.References.FinishReferencePoint.X = this.collectedRefData.StartFinish.FinishReferencePoint.X;
                traverseObj.References.FinishReferencePoint.Y = this.collectedRefData.StartFinish.FinishReferencePoint.Y;
                traverseObj.References.FinishReferencePoint.Z = this.collectedRefData.StartFinish.FinishReferencePoint.Z;
                traverseObj.References.FinishToRefAzimuth = this.collectedRefData.StartFinish.FinishToRefAzimuth;

                // Tolerâncias
                if (this.collectedToleranceData == null)
                {
                    this.collectedToleranceData = this.CollectTolerancePageData();
                }
                // RelativeLinearTolerance is written twice: first the informed value here, then
                // the calculated one from ClosureTolerance when it exists. The angular and
                // altimetrical tolerances keep their informed and calculated values in separate
                // properties.
                this.traverseObj.Tolerances.InformedAngularTolerance = this.collectedToleranceData.Tolerances.AngularTolerance;
                this.traverseObj.Tolerances.InformedAltimetricalTolerance = this.collectedToleranceData.Tolerances.AltimetricalTolerance;
                this.traverseObj.Tolerances.RelativeLinearTolerance = this.collectedToleranceData.Tolerances.RelativeLinearTolerance;
                // IsUTM and IsABNT must be set before the ABNT and georeferencing blocks below,
                // which read them to decide whether to copy their data.
                this.traverseObj.IsUTM = (this.collectedToleranceData.CoordinateSystem == CoordinateSystem.UTM);
                this.traverseObj.IsABNT = this.collectedToleranceData.UseAbnt;

                // Tolerâncias (calculadas)
                if (this.ClosureTolerance != null)
                {
                    this.traverseObj.Tolerances.AngularTolerance = this.ClosureTolerance.AngularTolerance;
                    this.traverseObj.Tolerances.AltimetricalTolerance = this.ClosureTolerance.AltimetricalTolerance;
                    this.traverseObj.Tolerances.RelativeLinearTolerance = this.ClosureTolerance.RelativeLinearTolerance;
                    this.traverseObj.Tolerances.InformedAltimToleranceUnit = this.ClosureTolerance.InformedAltimToleranceUnit;
                }

                // Dados da ABNT
                if (this.traverseObj.IsABNT)
                {
                    if (this.collectedAbntData == null)
                    {
                        this.collectedAbntData = this.CollectAbntPageData();
                    }

                    this.traverseObj.ABNTParameters.TraverseClass = this.collectedAbntData.Abnt.TraverseClass;
                    this.traverseObj.ABNTParameters.TraverseType = this.collectedAbntData.Abnt.TraverseType;
                    this.traverseObj.ABNTParameters.ReferenceElevation = this.collectedAbntData.Abnt.ReferenceElevation;
                    this.traverseObj.ABNTParameters.A = this.collectedAbntData.Abnt.A;
                    this.traverseObj.ABNTParameters.B = this.collectedAbntData.Abnt.B;
                    this.traverseObj.ABNTParameters.C = this.collectedAbntData.Abnt.C;
                    this.traverseObj.ABNTParameters.D = this.collectedAbntData.Abnt.D;
                    this.traverseObj.ABNTParameters.E = this.collectedAbntData.Abnt.E;
                    this.traverseObj.ABNTParameters.F = this.collectedAbntData.Abnt.F;
                }

                // Dados de georreferenciamento
                if (this.traverseObj.IsUTM)
                {
                    if (this.collectedGeoreferencingData == null)
                    {
                        this.collectedGeoreferencingData = this.CollectGeorreferencePageData();
                    }

                    this.traverseObj.Georreference.Datum = this.collectedGeoreferencingData.Georreferencing.Datum;
                    // Only the Radian value of the central meridian is copied, into the meridian
                    // object the traverse already holds.
                    this.traverseObj.Georreference.CentralMeridian.Radian = this.collectedGeoreferencingData.Georreferencing.CentralMeridian.Radian;
                    this.traverseObj.Georreference.NSHemisphere = this.collectedGeoreferencingData.Georreferencing.NSHemisphere;
                    this.traverseObj.Georreference.EWHemisphere = this.collectedGeoreferencingData.Georreferencing.EWHemisphere;
                }

                // Dados do LSM
                if (this.collectedLSMData == null)
                {
                    this.collectedLSMData = this.CollectLSMData();
                }
                this.traverseObj.IsLeastSquare = (this.collectedLSMData.AdjustmentMethod == MethodOfAdjustment.LeastSquare);
                // LSM parameters are written only for the least-squares method and only when
                // ParameterLSM is present; otherwise the traverse keeps its previous LSM
                // parameters.
                if (this.traverseObj.IsLeastSquare && this.collectedLSMData.ParameterLSM != null)
                {
                    traverseObj.LSMParameters.HorizontalAngleSD = this.collectedLSMData.ParameterLSM.HorizontalAngleSD;
                    traverseObj.LSMParameters.VerticalAngleSD = this.collectedLSMData.ParameterLSM.VerticalAngleSD;
                    traverseObj.LSMParameters.DistanceSDMm = this.collectedLSMData.ParameterLSM.DistanceSDMm;
                    traverseObj.LSMParameters.DistanceSDPpm = this.collectedLSMData.ParameterLSM.DistanceSDPpm;
                    traverseObj.LSMParameters.UseEquipmentSD = this.collectedLSMData.ParameterLSM.UseEquipmentSD;
                    traverseObj.LSMParameters.MinimumReadingForSD = this.collectedLSMData.ParameterLSM.MinimumReadingForSD;
                    traverseObj.LSMParameters.MaximumIteration = this.collectedLSMData.ParameterLSM.MaximumIteration;
                    traverseObj.LSMParameters.MinimumCorrection = this.collectedLSMData.ParameterLSM.MinimumCorrection;
                }

                // Publica os status de distribuição dos fechamentos
                this.traverseObj.DistributeAltMisclosure = this.checkDistributeAltimetrical.Checked;
                this.traverseObj.DistributeAngMisclosure = this.checkDistributeAngular.Checked;

                // Observed and adjusted area and perimeter come from the form's properties and are
                // written on every successful pass.
                this.traverseObj.Area = ObservedArea;
                this.traverseObj.AdjustedArea = AdjustedArea;
                this.traverseObj.Perimeter = ObservedPerimeter;
                this.traverseObj.AdjustedPerimeter = AdjustedPerimeter;
            }
            catch (OutOfMemoryException)
            {
                // Out-of-memory gets a fixed message, while any other exception shows its own
                // message with the stage held in Mode. Both return false without setting the
                // fieldbook's Changed flag, though values already copied into traverseObj stay as
                // written.
                CPUserMessage.ShowError(SurveyStringTable.InsufficientMemory + " - SaveTraverseData()", "Attention", null, MessageBoxButtons.OK);
                return false;
            }
            catch (Exception ex)
            {
                CPUserMessage.ShowError(ex.Message, "DlgTraverseWizard - SaveTraverseData()-" + Mode, null, MessageBoxButtons.OK);
                return false;
            }

            // set the changed flag
            this.fieldbookDoc.Changed = true;
            return true;
        }


        /// <summary>
        /// Copia todos os dados do objeto Traverse para os controles da central de dados
        /// </summary>
        private void FillInTraverseData()
        {
            // Each page is loaded from traverseObj by its own method. The two misclosure
            // distribution checkboxes belong to no page method and are set last.
            FillInformation();
            FillSequenceGrid();
            FillStartFinish();
            FillTolerances();
            FillAbntData();
            FillGeorreferenceData();
            FillLSMData();

            this.checkDistributeAltimetrical.Checked = this.traverseObj.DistributeAltMisclosure;
            this.checkDistributeAngular.Checked = this.traverseObj.DistributeAngMisclosure;
        }


        private void FillWithStationList()
        {
            // Replaces the sequence grid's rows with the names in GraphicStationList, in list
            // order, setting only each row's station name. The start and finish combos then get
            // the first and last names of the list.
            BindingList<TagGridTraverseSequence> bindingTGTS = (BindingList<TagGridTraverseSequence>)this.gridSequence.DataSource; ;

            this.gridSequence.SuspendBinding();
            bindingTGTS.Clear();

            TagGridTraverseSequence tgts;
            foreach (string station in this.GraphicStationList)
            {
                tgts = this.AddTag(this.gridSequence);
                tgts.StationName = station;
            }

            this.gridSequence.ResumeBinding();

            this.comboStart.Text = GraphicStationList[0];
            this.comboFinish.Text = GraphicStationList[GraphicStationList.Count - 1];
        }


        private void FillInformation()
        {
            this.editName.Text = this.traverseObj.Name;
            this.calendarDate.Value = this.traverseObj.Date;
            this.editAuthor.Text = this.traverseObj.Author;
            this.editDescription.Text = this.traverseObj.Description;
        }


        /// <summary>
        /// Rebuilds the grid from traverseObj.Points in order, one row per point with only the
        /// station name set. Unlike FillWithStationList it leaves the start and finish combos
        /// alone, since FillStartFinish sets them from the saved references.
        /// </summary>
        private void FillSequenceGrid()
        {
            BindingList<TagGridTraverseSequence> bindingTGTS = (BindingList<TagGridTraverseSequence>)this.gridSequence.DataSource; ;

            this.gridSequence.SuspendBinding();
            bindingTGTS.Clear();

            TagGridTraverseSequence tgts;
            foreach (CPSurveyTraversePoint point in traverseObj.Points)
            {
                tgts = this.AddTag(this.gridSequence);
                tgts.StationName = point.Name;
            }

            this.gridSequence.ResumeBinding();
        }


        private void FillStartFinish()
        {
            // start and finish

            this.comboStart.Text = this.traverseObj.References.Start.Name;
            this.comboFinish.Text = this.traverseObj.References.Finish.Name;
            this.comboStartReference.Text = this.traverseObj.References.StartRef.Name;
            this.comboFinishReference.Text = this.traverseObj.References.FinishRef.Name;

            // With XYZ notation X goes to the NX edits and Y to the EY edits; any other notation
            // swaps them. For example, a start point with X 1000 and Y 2000 then shows NX 2000 and
            // EY 1000. Elevations always come from Z.
            if (this.Settings.AxisNotation == AxisNotation.XYZ)
            {
                this.editNXStart.RealValue = this.traverseObj.References.StartPoint.X;
                this.editEYStart.RealValue = this.traverseObj.References.StartPoint.Y;
                this.editNXStartReference.RealValue = this.traverseObj.References.StartReferencePoint.X;
                this.editEYStartReference.RealValue = this.traverseObj.References.StartReferencePoint.Y;
                this.editNXFinish.RealValue = this.traverseObj.References.FinishPoint.X;
                this.editEYFinish.RealValue = this.traverseObj.References.FinishPoint.Y;
                this.editNXFinishReference.RealValue = this.traverseObj.References.FinishReferencePoint.X;
                this.editEYFinishReference.RealValue = this.traverseObj.References.FinishReferencePoint.Y;
            }
            else
            {
                this.editNXStart.RealValue = this.traverseObj.References.StartPoint.Y;
                this.editEYStart.RealValue = this.traverseObj.References.StartPoint.X;
                this.editNXStartReference.RealValue = this.traverseObj.References.StartReferencePoint.Y;
                this.editEYStartReference.RealValue = this.traverseObj.References.StartReferencePoint.X;
                this.editNXFinish.RealValue = this.traverseObj.References.FinishPoint.Y;
                this.editEYFinish.RealValue = this.traverseObj.References.FinishPoint.X;
                this.editNXFinishReference.RealValue = this.traverseObj.References.FinishReferencePoint.Y;
                this.editEYFinishReference.RealValue = this.traverseObj.References.FinishReferencePoint.X;
            }

            // Each azimuth is written only when valid; an invalid azimuth leaves the edit with
            // whatever it already held.
            if (this.traverseObj.References.StartToRefAzimuth.IsValid())
            {
                this.editAzimStartReference.SetValue(this.traverseObj.References.StartToRefAzimuth.Radian);
            }
            this.editElevationStart.RealValue = this.traverseObj.References.StartPoint.Z;
            this.editElevationStartReference.RealValue = traverseObj.References.StartReferencePoint.Z;
            this.editElevationFinish.RealValue = this.traverseObj.References.FinishPoint.Z;
            editElevationFinishReference.RealValue = traverseObj.References.FinishReferencePoint.Z;
            if (this.traverseObj.References.FinishToRefAzimuth.IsValid())
            {
                this.editAzimFinishReference.SetValue(this.traverseObj.References.FinishToRefAzimuth.Radian);
            }
        }


        private void FillTolerances()
        {
            // tolerâncias
            this.editAngularTolerance.SetValue(this.traverseObj.Tolerances.InformedAngularTolerance);
            // The angular and altimetrical edits show the informed tolerances, not the calculated
            // ones. The relative linear edit shows RelativeLinearTolerance, which a save may have
            // overwritten with the calculated value. The coordinate system combo uses index 1 for
            // UTM and 0 otherwise.
            this.editAltimetricalTolerance.RealValue = this.traverseObj.Tolerances.InformedAltimetricalTolerance;
            this.editRelativeLinear.RealValue = this.traverseObj.Tolerances.RelativeLinearTolerance;

            // plane reference
            this.comboCoordinateSystem.SelectedIndex = this.traverseObj.IsUTM ? 1 : 0;
            this.checkABNT.Checked = this.traverseObj.IsABNT;
        }


        private void FillAbntData()
        {
            if (this.traverseObj.IsABNT)
            {
                // Enum values are used directly as combo indexes, so the combo items must follow
                // the order of ABNTTraverseClass and ABNTTraverseType. For a traverse that is not
                // ABNT nothing is loaded, leaving the page's controls as they were.
                this.comboClass.SelectedIndex = (int)this.traverseObj.ABNTParameters.TraverseClass;
                this.comboType.SelectedIndex = (int)this.traverseObj.ABNTParameters.TraverseType;
                this.editReferenceElevation.RealValue = this.traverseObj.ABNTParameters.ReferenceElevation;
                this.editCoefficienta.SetValue(this.traverseObj.ABNTParameters.A);
                this.editCoefficientb.SetValue(this.traverseObj.ABNTParameters.B);
                this.editCoefficientc.RealValue = this.traverseObj.ABNTParameters.C;
                this.editCoefficientd.RealValue = this.traverseObj.ABNTParameters.D;
                this.editCoefficiente.RealValue = this.traverseObj.ABNTParameters.E;
                this.editCoefficientf.RealValue = this.traverseObj.ABNTParameters.F;
            }
        }


        private void FillGeorreferenceData()
        {
            // dados de georreferenciamento
            if (this.traverseObj.IsUTM)
            {
                // Selects the first datum item whose name matches the saved datum name; with no
                // match the selection is unchanged.
                foreach (UIComboBoxItem item in comboDatum.Items)
                {
                    if (((DatumTag)item.DataRow).Datum.Name == this.traverseObj.Georreference.Datum.Name)
                    {
                        comboDatum.SelectedItem = item;
                        break;
                    }
                }

                editCentralMeridian.SetValue(this.traverseObj.Georreference.CentralMeridian);

                // The east/west hemisphere is derived from the sign of the central meridian, not
                // from the saved EWHemisphere. A negative radian value selects index 0, and zero
                // or positive selects index 1; for example, -0.785 gives 0.
                this.comboEWHemisphere.SelectedIndex = this.traverseObj.Georreference.CentralMeridian.Radian < 0 ? 0 : 1;
                // The north/south hemisphere's enum value is used directly as the combo index.
                this.comboHemisphere.SelectedIndex = (int)this.traverseObj.Georreference.NSHemisphere;
            }
        }


        private void FillLSMData()
        {
            // adjustment method
            if (this.traverseObj.IsLeastSquare)
            {
                this.radioLeastSquare.Checked = true;
            }
            else
            {
                this.radioCoventional.Checked = true;
            }

            // dados do LSM
            if (this.traverseObj.IsLeastSquare)
            {
                // Standard errors and termination criteria are loaded only for least-squares
                // traverses; otherwise those edits keep their current contents.
                this.editHorizAngleSE.RealValue = this.traverseObj.LSMParameters.HorizontalAngleSD;
                this.editVertAngleSE.RealValue = this.traverseObj.LSMParameters.VerticalAngleSD;
                this.editMmSE.RealValue = this.traverseObj.LSMParameters.DistanceSDMm;
                this.editPpmSE.RealValue = this.traverseObj.LSMParameters.DistanceSDPpm;
                this.checkEquipSE.Checked = this.traverseObj.LSMParameters.UseEquipmentSD;
                // A stored MinimumReadingForSD of 999999 is shown as PositiveInfinity, the value
                // the checks in ValidateCurrentPage treat as not informed. Any other value is
                // shown unchanged.
                this.editNumberRepetitionSE.RealValue = this.traverseObj.LSMParameters.MinimumReadingForSD == 999999 ? double.PositiveInfinity : this.traverseObj.LSMParameters.MinimumReadingForSD;
                this.editMaximumIteration.RealValue = this.traverseObj.LSMParameters.MaximumIteration;
                this.editMinorCorrection.RealValue = this.traverseObj.LSMParameters.MinimumCorrection;
            }
        }
    }
}
