/*
 * Keeps the traverse wizard's start station, finish station and their two reference stations in
 * step with the field book and with each other. Picking a station in one of the four combos reads
 * its position from the field book into that slot's three coordinate fields. For a reference
 * station with no position, it reads the back azimuth instead, and a finish-side slot naming the
 * same station as its start-side slot copies the start values. Leaving a coordinate field pushes
 * the value into every slot whose combo shows the same station name, and plan coordinate edits
 * recompute the station-to-reference azimuth. Most edits set fieldbookDoc.Changed so the document
 * counts as modified.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Bentley.topoGRAPH.Dialogs.DlgBasic;
using SysaNix;
using TortaTix.General;
using TortaTix.Point;
using TortaTix.Surveying;
using CPGraphic.Document;
using CPGraphic.Document.Settings;
using Janus.Windows.GridEX;
using Janus.Windows.UI;
using Janus.Windows.UI.CommandBars;

namespace Bentley.topoGRAPH.Dialogs.Surveying
{
    public partial class DlgTraverseWizard : DlgParent
    {
        #region Event Handlers
        /// <summary>
        /// Fills the start coordinate fields from the field book position of the selected station
        /// and rebuilds the start reference list for that station.
        /// </summary>
        private void comboStart_SelectedIndexChanged(object sender, EventArgs e)
        {
            var item = comboStart.SelectedItem;
            // Fields are emptied first, so clearing the selection or picking a station with no
            // stored position leaves them blank rather than showing the previous station's values.
            editNXStart.Value = null;
            editEYStart.Value = null;
            editElevationStart.Value = null;
            if (item != null)
            {
                CPStationInfo stationInfo = (CPStationInfo)item.DataRow;
                editNXStart.Value = null;
                editEYStart.Value = null;
                editElevationStart.Value = null;
                // The lookup uses the station's Occupied value, not the combo text.
                CPPoint3D position = fieldbookDoc.Fieldbook.GetStationPosition(stationInfo.Occupied);
                if (position != null)
                {
                    // In XYZ notation the first field takes X and the second Y; in any other
                    // notation they are swapped, so the first field shows Y and the second X.
                    if (Settings.AxisNotation == AxisNotation.XYZ)
                    {
                        // A coordinate equal to positive infinity is treated as unknown and shown
                        // as an empty field instead of a number.
                        editNXStart.Value = position.X == double.PositiveInfinity ? null : position.X;
                        editEYStart.Value = position.Y == double.PositiveInfinity ? null : position.Y;
                    }
                    else
                    {
                        editNXStart.Value = position.Y == double.PositiveInfinity ? null : position.Y;
                        editEYStart.Value = position.X == double.PositiveInfinity ? null : position.X;
                    }
                    editElevationStart.Value = position.Z == double.PositiveInfinity ? null : position.Z;
                }
                // Runs whether or not a position was found, so the reference combo is always
                // refilled for a newly selected start.
                PopulateReferenceCombobox(comboStartReference, stationInfo.Occupied);
            }
        }

        /// <summary>
        /// Fills the finish coordinates, reusing the start values when finish and start are the
        /// same station, as in a closed traverse.
        /// </summary>
        private void comboFinish_SelectedIndexChanged(object sender, EventArgs e)
        {
            var item = comboFinish.SelectedItem;
            editNXFinish.Value = null;
            editEYFinish.Value = null;
            editElevationFinish.Value = null;
            if (item != null)
            {
                CPStationInfo stationInfoFinish = (CPStationInfo)item.DataRow;
                // The local is reused for the start selection; with no start selected, the finish
                // fields stay empty and the finish reference list is not refilled.
                item = comboStart.SelectedItem;
                editNXFinish.Value = null;
                editEYFinish.Value = null;
                editElevationFinish.Value = null;
                if (item != null)
                {
                    CPStationInfo stationInfoStart = (CPStationInfo)item.DataRow;
                    // Example: start and finish both occupy station P1, so the finish fields copy
                    // whatever the start fields hold, including values typed by hand, instead of
                    // rereading the field book.
                    if (stationInfoFinish.Occupied == stationInfoStart.Occupied)
                    {
                        editNXFinish.Value = editNXStart.Value;
                        editEYFinish.Value = editEYStart.Value;
                        editElevationFinish.Value = editElevationStart.Value;
                    }
                    else
                    {
                        CPPoint3D position = fieldbookDoc.Fieldbook.GetStationPosition(stationInfoFinish.Occupied);
                        if (position != null)
                        {
                            if (Settings.AxisNotation == AxisNotation.XYZ)
                            {
                                editNXFinish.Value = position.X == double.PositiveInfinity ? null : position.X;
                                editEYFinish.Value = position.Y == double.PositiveInfinity ? null : position.Y;
                            }
                            else
                            {
                                editNXFinish.Value = position.Y == double.PositiveInfinity ? null : position.Y;
                                editEYFinish.Value = position.X == double.PositiveInfinity ? null : position.X;
                            }
                            editElevationFinish.Value = position.Z == double.PositiveInfinity ? null : position.Z;
                        }
                    }
                    PopulateReferenceCombobox(comboFinishReference, stationInfoFinish.Occupied);
                }
            }
        }

        /// <summary>
        /// Fills the start reference coordinates, or its azimuth when the reference has no stored
        /// position.
        /// </summary>
        private void comboStartReference_SelectedIndexChanged(object sender, EventArgs e)
        {
            var item = comboStartReference.SelectedItem;
            editNXStartReference.Value = null;
            editEYStartReference.Value = null;
            editElevationStartReference.Value = null;
            if (item != null)
            {
                CPStationInfo stationInfo = (CPStationInfo)item.DataRow;
                CPPoint3D position = fieldbookDoc.Fieldbook.GetStationPosition(stationInfo.Occupied);
                if (position != null)
                {
                    if (Settings.AxisNotation == AxisNotation.XYZ)
                    {
                        editNXStartReference.Value = position.X == double.PositiveInfinity ? null : position.X;
                        editEYStartReference.Value = position.Y == double.PositiveInfinity ? null : position.Y;
                    }
                    else
                    {
                        editNXStartReference.Value = position.Y == double.PositiveInfinity ? null : position.Y;
                        editEYStartReference.Value = position.X == double.PositiveInfinity ? null : position.X;
                    }
                    editElevationStartReference.Value = position.Z == double.PositiveInfinity ? null : position.Z;
                }
                else
                {
                    // With no position, the start-to-reference direction comes from the field
                    // book's back azimuth, looked up by the two combo texts rather than by
                    // Occupied.
                    CPAzimuth az = fieldbookDoc.Fieldbook.GetStationBackAzimuth(comboStart.Text, comboStartReference.Text);
                    // Cleared before the lookup so a previous azimuth does not linger when none is
                    // found.
                    editAzimStartReference.Clear();
                    if (az != null)
                    {
                        editAzimStartReference.SetValue(az.Radian);
                    }
                }
            }
        }

        /// <summary>
        /// Fills the finish reference. If a start reference is selected and it is the same station,
        /// values are taken from it. Otherwise the field book is read.
        /// </summary>
        private void comboFinishReference_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The local is first the finish reference selection and is then reused for the start
            // reference selection.
            var itemFinishRef = comboFinishReference.SelectedItem;
            editNXFinishReference.Value = null;
            editEYFinishReference.Value = null;
            editElevationFinishReference.Value = null;
            if (itemFinishRef != null)
            {
                CPStationInfo stationInfoFinishRef = (CPStationInfo)itemFinishRef.DataRow;
                itemFinishRef = comboStartReference.SelectedItem;
                // The copy path is taken only when a start reference is selected and occupies the
                // same station as the finish reference.
                if (itemFinishRef != null && stationInfoFinishRef.Occupied == ((CPStationInfo)itemFinishRef.DataRow).Occupied)
                {
                    editNXFinishReference.Value = editNXStartReference.Value;
                    editEYFinishReference.Value = editEYStartReference.Value;
                    editElevationFinishReference.Value = editElevationStartReference.Value;
                    // A stored back azimuth from finish to finish reference is preferred; the
                    // coordinates are used only when the field book has none.
                    CPAzimuth azimuthFinishRef = fieldbookDoc.Fieldbook.GetStationBackAzimuth(comboFinish.Text, comboFinishReference.Text);
                    if (azimuthFinishRef == null)
                    {
                        // Built from the finish fields and the reference values just copied; if
                        // either point is not valid, no azimuth is computed and the field keeps
                        // its current content.
                        CPPoint3D ptFinish = new CPPoint3D(editNXFinish.RealValue, editEYFinish.RealValue, editElevationFinish.RealValue);
                        CPPoint3D ptFinishRef = new CPPoint3D(editNXFinishReference.RealValue, editEYFinishReference.RealValue, editElevationFinishReference.RealValue);
                        if (ptFinish.IsValid() && ptFinishRef.IsValid())
                        {
                            // Example: the finish point and reference point are both valid but no
                            // back azimuth is stored, so the azimuth is derived from the two
                            // positions.
                            azimuthFinishRef = new CPAzimuth(ptFinish, ptFinishRef);
                        }
                    }
                    if (azimuthFinishRef != null)
                    {
                        editAzimFinishReference.SetValue(new CPAngle(azimuthFinishRef.Radian));
                    }
                }
                else
                {
                    // The finish reference differs from the start reference, so it is read from
                    // the field book with the same axis order as the other slots.
                    CPPoint3D position = fieldbookDoc.Fieldbook.GetStationPosition(stationInfoFinishRef.Occupied);
                    if (position != null)
                    {
                        if (Settings.AxisNotation == AxisNotation.XYZ)
                        {
                            editNXFinishReference.Value = position.X;
                            editEYFinishReference.Value = position.Y;
                        }
                        else
                        {
                            editNXFinishReference.Value = position.Y;
                            editEYFinishReference.Value = position.X;
                        }
                        editElevationFinishReference.Value = position.Z;
                    }
                    else
                    {
                        // As for the start reference, a station without a position falls back to
                        // the stored back azimuth between the two named stations.
                        CPAzimuth az = fieldbookDoc.Fieldbook.GetStationBackAzimuth(comboFinish.Text, comboFinishReference.Text);
                        editAzimFinishReference.Clear();
                        if (az != null)
                        {
                            editAzimFinishReference.SetValue(az.Radian);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The find button is usable only while a station name is typed; any change to the name
        /// marks the document modified.
        /// </summary>
        private void comboStart_TextChanged(object sender, EventArgs e)
        {
            buttonFindStart.Enabled = comboStart.Text.Length > 0;
            fieldbookDoc.Changed = true;
        }

        private void comboFinish_TextChanged(object sender, EventArgs e)
        {
            buttonFindFinish.Enabled = comboFinish.Text.Length > 0;
            fieldbookDoc.Changed = true;
        }

        private void comboStartReference_TextChanged(object sender, EventArgs e)
        {
            buttonFindStartReeference.Enabled = comboStartReference.Text.Length > 0;
            fieldbookDoc.Changed = true;
        }

        private void comboFinishReference_TextChanged(object sender, EventArgs e)
        {
            buttonFindFinishReeference.Enabled = comboFinishReference.Text.Length > 0;
            fieldbookDoc.Changed = true;
        }

        /// <summary>
        /// Plan coordinate edits on the start or start reference recompute the start azimuth, which
        /// unlocks the azimuth field once either point becomes invalid.
        /// </summary>
        private void editNXStart_TextChanged(object sender, EventArgs e)
        {
            UpdateStartToReferenceAzimuth();
            fieldbookDoc.Changed = true;
        }

        /// <summary>
        /// On leaving, the value is written to every slot showing the same station name, so a
        /// shared station keeps one set of coordinates.
        /// </summary>
        private void editNXStart_Leave(object sender, EventArgs e)
        {
            UpdateNXCoordinate(comboStart.Text, editNXStart.Value);
        }

        private void editEYStart_TextChanged(object sender, EventArgs e)
        {
            UpdateStartToReferenceAzimuth();
            fieldbookDoc.Changed = true;
        }

        private void editEYStart_Leave(object sender, EventArgs e)
        {
            UpdateEYCoordinate(comboStart.Text, editEYStart.Value);
        }

        private void editElevationStart_Leave(object sender, EventArgs e)
        {
            UpdateElevation(comboStart.Text, editElevationStart.Value);
        }

        private void editNXStartReference_TextChanged(object sender, EventArgs e)
        {
            UpdateStartToReferenceAzimuth();
            fieldbookDoc.Changed = true;
        }

        private void editNXStartReference_Leave(object sender, EventArgs e)
        {
            UpdateNXCoordinate(comboStartReference.Text, editNXStartReference.Value);
        }

        private void editEYStartReference_TextChanged(object sender, EventArgs e)
        {
            UpdateStartToReferenceAzimuth();
            fieldbookDoc.Changed = true;
        }

        private void editEYStartReference_Leave(object sender, EventArgs e)
        {
            UpdateEYCoordinate(comboStartReference.Text, editEYStartReference.Value);
        }

        private void editElevationStartReference_Leave(object sender, EventArgs e)
        {
            UpdateElevation(comboStartReference.Text, editElevationStartReference.Value);
        }

        private void editAzimStartReference_Leave(object sender, EventArgs e)
        {
            // When start and finish use the same stations, keep both azimuths equal
            if (comboFinish.Text == comboStart.Text && comboFinishReference.Text == comboStartReference.Text)
            {
                // The value is passed through CPAzimuth before copying. Example: start P1 with
                // reference P2 and finish P1 with reference P2 share the same azimuth, so editing
                // one updates the other.
                CPAzimuth azimuth = new CPAzimuth(editAzimStartReference.Value.Radian);
                editAzimFinishReference.SetValue(azimuth.Radian);
            }
        }

        /// <summary>
        /// Finish plan coordinates drive the finish azimuth the same way the start ones drive the
        /// start azimuth.
        /// </summary>
        private void editNXFinish_ValueChanged(object sender, EventArgs e)
        {
            UpdateFinishToReferenceAzimuth();
            fieldbookDoc.Changed = true;
        }

        private void editNXFinish_Leave(object sender, EventArgs e)
        {
            UpdateNXCoordinate(comboFinish.Text, editNXFinish.Value);
        }

        private void editEYFinish_ValueChanged(object sender, EventArgs e)
        {
            UpdateFinishToReferenceAzimuth();
            fieldbookDoc.Changed = true;
        }

        private void editEYFinish_Leave(object sender, EventArgs e)
        {
            UpdateEYCoordinate(comboFinish.Text, editEYFinish.Value);
        }

        private void editElevationFinish_Leave(object sender, EventArgs e)
        {
            UpdateElevation(comboFinish.Text, editElevationFinish.Value);
        }

        private void editNXFinishReference_TextChanged(object sender, EventArgs e)
        {
            UpdateFinishToReferenceAzimuth();
            fieldbookDoc.Changed = true;
        }

        private void editNXFinishReference_Leave(object sender, EventArgs e)
        {
            UpdateNXCoordinate(comboFinishReference.Text, editNXFinishReference.Value);
        }

        private void editEYFinishReference_TextChanged(object sender, EventArgs e)
        {
            UpdateFinishToReferenceAzimuth();
            fieldbookDoc.Changed = true;
        }

        private void editEYFinishReference_Leave(object sender, EventArgs e)
        {
            UpdateEYCoordinate(comboFinishReference.Text, editEYFinishReference.Value);
        }

        private void editElevationFinishReference_Leave(object sender, EventArgs e)
        {
            UpdateElevation(comboFinishReference.Text, editElevationFinishReference.Value);
        }

        private void editAzimFinishReference_Leave(object sender, EventArgs e)
        {
            // When start and finish use the same stations, keep both azimuths equal
            if (comboFinish.Text == comboStart.Text && comboFinishReference.Text == comboStartReference.Text)
            {
                // Mirrors the start-side handler so that editing either azimuth keeps both equal
                // while the station pairs match by name.
                CPAzimuth azimuth = new CPAzimuth(editAzimFinishReference.Value.Radian);
                editAzimStartReference.SetValue(azimuth.Radian);
            }
        }

        /// <summary>
        /// Toolbar commands delegate to the sequence grid's station methods.
        /// </summary>
        private void commandInsertStation_Click(object sender, CommandEventArgs e)
        {
            InsertStation();
        }

        private void commandDeleteStation_Click(object sender, CommandEventArgs e)
        {
            DeleteStations();
        }

        private void commandSelectAllStations_Click(object sender, CommandEventArgs e)
        {
            gridSequence.SelectAll();
        }

        private void commandUnselectStations_Click(object sender, CommandEventArgs e)
        {
            // Empties the grid selection without removing any station.
            gridSequence.SelectedItems.Clear();
        }

        /// <summary>
        /// Header fields mark the document modified on any change, with no comparison to stored
        /// values.
        /// </summary>
        private void editName_TextChanged(object sender, EventArgs e)
        {
            fieldbookDoc.Changed = true;
        }

        private void editAuthor_TextChanged(object sender, EventArgs e)
        {
            fieldbookDoc.Changed = true;
        }

        private void calendarDate_ValueChanged(object sender, EventArgs e)
        {
            fieldbookDoc.Changed = true;
        }

        private void editDescription_TextChanged(object sender, EventArgs e)
        {
            fieldbookDoc.Changed = true;
        }

        /// <summary>
        /// A new traverse counts as modified on any azimuth edit; an existing one only when the
        /// value differs from its stored start-to-reference azimuth.
        /// </summary>
        private void editAzimStartReference_TextChanged(object sender, EventArgs e)
        {
            CPAzimuth azimuth = new CPAzimuth(editAzimStartReference.Value.Radian);
            if (!isNewTraverse)
            {
                // Compares radians exactly, so retyping the stored value does not mark the
                // document modified, but any rounding difference does.
                if (azimuth.Radian != traverseObj.References.StartToRefAzimuth.Radian)
                {
                    fieldbookDoc.Changed = true;
                }
            }
            else
            {
                fieldbookDoc.Changed = true;
            }
        }

        private void editAzimFinishReference_TextChanged(object sender, EventArgs e)
        {
            // Same rule as the start azimuth, compared against the stored finish-to-reference
            // azimuth.
            CPAzimuth azimuth = new CPAzimuth(editAzimFinishReference.Value.Radian);
            if (!isNewTraverse)
            {
                if (azimuth.Radian != traverseObj.References.FinishToRefAzimuth.Radian)
                {
                    fieldbookDoc.Changed = true;
                }
            }
            else
            {
                fieldbookDoc.Changed = true;
            }
        }

        private void editAngularTolerance_TextChanged(object sender, EventArgs e)
        {
            // The angular tolerance follows the same compare-with-stored rule, against the
            // informed angular tolerance.
            CPAngle tolerance = new CPAngle(editAngularTolerance.Value.Radian);
            if (!isNewTraverse)
            {
                if (tolerance.Radian != traverseObj.Tolerances.InformedAngularTolerance.Radian)
                {
                    fieldbookDoc.Changed = true;
                }
            }
            else
            {
                fieldbookDoc.Changed = true;
            }
        }

        /// <summary>
        /// Unlike the angular tolerance, these settings mark the document modified on any change.
        /// </summary>
        private void editAltimetricalTolerance_TextChanged(object sender, EventArgs e)
        {
            fieldbookDoc.Changed = true;
        }

        private void editRelativeLinear_TextChanged(object sender, EventArgs e)
        {
            fieldbookDoc.Changed = true;
        }

        private void comboCoordinateSystem_TextChanged(object sender, EventArgs e)
        {
            fieldbookDoc.Changed = true;
        }

        private void checkABNT_CheckedChanged(object sender, EventArgs e)
        {
            fieldbookDoc.Changed = true;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Blanks the coordinates of any start-side slots (bStart true) or finish-side slots whose
        /// combo shows the given name; the combo text itself is kept. Example: removing P3 with
        /// bStart false clears the finish fields if the finish is P3 and the finish reference
        /// fields if that is P3 too.
        /// </summary>
        private void RemoveFromStartFinish(bool bStart, string name)
        {
            if (bStart)
            {
                if (comboStart.Text == name)
                {
                    editNXStart.Value = null;
                    editEYStart.Value = null;
                    editElevationStart.Value = null;
                }
                if (comboStartReference.Text == name)
                {
                    editNXStartReference.Value = null;
                    editEYStartReference.Value = null;
                    editElevationStartReference.Value = null;
                }
            }
            else
            {
                if (comboFinish.Text == name)
                {
                    editNXFinish.Value = null;
                    editEYFinish.Value = null;
                    editElevationFinish.Value = null;
                }
                if (comboFinishReference.Text == name)
                {
                    editNXFinishReference.Value = null;
                    editEYFinishReference.Value = null;
                    editElevationFinishReference.Value = null;
                }
            }
        }

        /// <summary>
        /// Copies one plan value into each of the four slots whose combo text equals the station
        /// name. Example: start and finish reference both show P5, so leaving the start field with
        /// 1000 writes 1000 into the finish reference field as well.
        /// </summary>
        private void UpdateNXCoordinate(string stationName, object NXValue)
        {
            // Assignment is skipped when the field already holds the given value object.
            if (comboStart.Text == stationName && editNXStart.Value != NXValue)
                editNXStart.Value = NXValue;
            if (comboStartReference.Text == stationName && editNXStartReference.Value != NXValue)
                editNXStartReference.Value = NXValue;
            if (comboFinish.Text == stationName && editNXFinish.Value != NXValue)
                editNXFinish.Value = NXValue;
            if (comboFinishReference.Text == stationName && editNXFinishReference.Value != NXValue)
                editNXFinishReference.Value = NXValue;
        }

        /// <summary>
        /// Same propagation as UpdateNXCoordinate, for the second plan coordinate.
        /// </summary>
        private void UpdateEYCoordinate(string stationName, object EYValue)
        {
            if (comboStart.Text == stationName && editEYStart.Value != EYValue)
                editEYStart.Value = EYValue;
            if (comboStartReference.Text == stationName && editEYStartReference.Value != EYValue)
                editEYStartReference.Value = EYValue;
            if (comboFinish.Text == stationName && editEYFinish.Value != EYValue)
                editEYFinish.Value = EYValue;
            if (comboFinishReference.Text == stationName && editEYFinishReference.Value != EYValue)
                editEYFinishReference.Value = EYValue;
        }

        /// <summary>
        /// Same propagation for elevation; elevation does not take part in either azimuth update
        /// shown here.
        /// </summary>
        private void UpdateElevation(string stationName, object elevationValue)
        {
            if (comboStart.Text == stationName && editElevationStart.Value != elevationValue)
                editElevationStart.Value = elevationValue;
            if (comboStartReference.Text == stationName && editElevationStartReference.Value != elevationValue)
                editElevationStartReference.Value = elevationValue;
            if (comboFinish.Text == stationName && editElevationFinish.Value != elevationValue)
                editElevationFinish.Value = elevationValue;
            if (comboFinishReference.Text == stationName && editElevationFinishReference.Value != elevationValue)
                editElevationFinishReference.Value = elevationValue;
        }

        private void UpdateStartToReferenceAzimuth()
        {
            // The points are taken from the gathered reference page data rather than read from the
            // edit fields directly.
            ReferenceData data = CollectReferencePageData();
            // Starts from an empty, editable field, so the user can type an azimuth whenever
            // either point lacks a valid position.
            editAzimStartReference.Clear();
            editAzimStartReference.Enabled = true;
            // Azimuth is computed and locked when both points are known
            if (data.StartFinish.Start.Point.IsValid() && data.StartFinish.StartRef.Point.IsValid())
            {
                // The azimuth runs from the start station toward its reference point.
                CPAzimuth azimuth = new CPAzimuth(data.StartFinish.Start.Point, data.StartFinish.StartRef.Point);
                editAzimStartReference.SetValue(azimuth.Radian);
                editAzimStartReference.Enabled = false;
            }
        }

        private void UpdateFinishToReferenceAzimuth()
        {
            // Same flow as the start azimuth, using the finish and finish reference points.
            ReferenceData data = CollectReferencePageData();
            editAzimFinishReference.Clear();
            editAzimFinishReference.Enabled = true;
            // Azimuth is computed and locked when both points are known
            if (data.StartFinish.Finish.Point.IsValid() && data.StartFinish.FinishRef.Point.IsValid())
            {
                // Example: once both finish points are valid, the computed azimuth replaces any
                // typed value and the field is locked until one point becomes invalid again.
                CPAzimuth azimuth = new CPAzimuth(data.StartFinish.Finish.Point, data.StartFinish.FinishRef.Point);
                editAzimFinishReference.SetValue(azimuth.Radian);
                editAzimFinishReference.Enabled = false;
            }
        }
        #endregion
    }
}
