/*
 * Fills the points of one section profile, across a chosen range of stakes, from the DTM of a
 * points cloud linked to the road document. On load it lists every stake in both range combos and
 * every linked cloud that has a DTM, then copies the default fields into the numeric boxes. The
 * tab strip is hidden, so Next and Previous act as a two-step wizard. The first page checks the
 * cloud, the range and the side widths, then opens the triangulation or projection page according
 * to the method radio; the method group is hidden on load, so the triangulation radio checked in
 * the designer decides. Interpolate checks the visible page, then Calculate rebuilds each stake's
 * profile while the cloud calls back into this dialog for DTM elevations.
 */
using SysaNix;
using TortaTix.General;
using TortaTix.PointCloud;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Roads.Sections;
using CPGraphic.Document;
using Janus.Windows.EditControls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Bentley.topoGRAPH.Dialogs.Interpolation
{
  public partial class DlgInterpolateSectionProfiles : Bentley.topoGRAPH.Dialogs.DlgBasic.DlgParent
  {
    private CPStakeout Stakeout;
    private CPSectionProfileInfo ProfileInfo;
    /// <summary>
    /// Defaults shown in the edit boxes on load; ValidateControls, buttonNext_Click and Calculate
    /// overwrite them with the parsed box values.
    /// </summary>
    private double leftSide = 50;
    private double rightSide = 50;
    private double stripWidth = 100;
    private double pointsDistance = 5;
    private int pointsPerSquareMeter = 50;
    /// <summary>
    /// Filled on load in the same order as the range combo items, so a combo's SelectedIndex is
    /// also an index into this collection.
    /// </summary>
    private CPStakeCollection stakes;
    /// <summary>
    /// Set by the cloud combo's selection handler; buttonNext_Click refuses to leave the first page
    /// while nothing is selected, so Calculate can use it.
    /// </summary>
    private CPPointsCloud pointsCloud;
    private CPGraphDocRoad RoadDoc { get; set; }

    /// <summary>
    /// The given title is appended to the caption the designer resources set.
    /// </summary>
    public DlgInterpolateSectionProfiles(CPSectionProfileInfo info, CPStakeout stakeout, CPGraphDocRoad roadDoc,
      String title)
    {
      InitializeComponent();
      RoadDoc = roadDoc;
      ProfileInfo = info;
      Stakeout = stakeout;
      this.Text += title;
    }

    private void DlgInterpolateSections_Load(object sender, EventArgs e)
    {
      comboFromSection.Items.Clear();
      comboToSection.Items.Clear();

      stakes = Stakeout.GetStakes();

      CPHAlignment haligment = Stakeout.Parent as CPHAlignment;

      var graphDocRoad = haligment.Parent as CPGraphDocRoad;

      var settings = graphDocRoad.Settings;

      foreach (CPStake stake in stakes)
      {
        // A stake whose progressive is positive infinity is listed by its name; any other stake is
        // listed as its station, formatted with the road's staking notation and the stakeout
        // interval.
        String name = stake.Progressive == Double.PositiveInfinity ? stake.Name :
          CPStakeFormatter.ToString(stake.Progressive.Value, settings.RoadSettings.StakingNotation,
            Stakeout.StakeoutInterval);

        comboFromSection.Items.Add(name, stake);
        comboToSection.Items.Add(name, stake);
      }

      if (comboFromSection.Items.Count > 0)
      {
        comboFromSection.SelectedIndex = 0;
      }

      if (comboToSection.Items.Count > 0)
      {
        // The default range runs from the first stake to the last, so it covers every stake.
        comboToSection.SelectedIndex = comboToSection.Items.Count - 1;
      }

      foreach (CPGraphDocLink link in RoadDoc.GraphDocLinkCollection)
      {
        // Only clouds with a DTM are offered, because every elevation request in the handler below
        // goes to the DTM.
        if (link.GraphDoc is CPGraphDocPointsCloud && (link.GraphDoc as CPGraphDocPointsCloud).HasDtm())
        {
          comboPointsCloud.Items.Add(new UIComboBoxItem((link.GraphDoc as CPGraphDocPointsCloud).Name,
            link.GraphDoc as CPGraphDocPointsCloud));
        }
      }

      // A lone candidate is picked automatically; with two or more, the user must choose, and with
      // none, Next stops at the cloud check.
      if (comboPointsCloud.Items.Count == 1)
        comboPointsCloud.SelectedIndex = 0;


      editDistance.Value = pointsDistance;
      editLeftWidth.Value = leftSide;
      editRightWidth.Value = rightSide;
      editStripWidth.Value = stripWidth;
      editPointsPerSquareMeter.Value = pointsPerSquareMeter;

      // With the tabs hidden, the buttons are the only way between pages, and Interpolate stays
      // disabled until Next has checked the first page.
      tabControl.ShowTabs = false;
      buttonPrevious.Enabled = false;
      buttonInterpolate.Enabled = false;
      progress.Visible = false;
      groupMethod.Visible = false;
    }

    /// <summary>
    /// Keeps the contours and sides options mutually exclusive. Unchecking the other box raises
    /// this handler again for that box, but because it is now unchecked, nothing further changes.
    /// </summary>
    private void checkBox_CheckedChanged(object sender, EventArgs e)
    {
      var check = sender as UICheckBox;
      if (check == null)
        return;

      if (check.Equals(checkContours))
      {
        if (check.Checked && checkSide.Checked)
          checkSide.Checked = false;
      }
      else if (check.Equals(checkSide))
      {
        if (check.Checked && checkContours.Checked)
          checkContours.Checked = false;
      }
    }

    private void checkDistance_CheckedChanged(object sender, EventArgs e)
    {
      editDistance.Enabled = checkDistance.Checked;
    }

    /// <summary>
    /// A successful run sets DialogResult to OK, which closes the dialog when it is shown modally.
    /// </summary>
    private void buttonInterpolate_Click(object sender, EventArgs e)
    {
      if (!ValidateControls())
        return;


      if (!Calculate())
      {
        MessageBox.Show(DlgInterpolateSectionProfilesStrings.String1);
        return;
      }

      this.DialogResult = DialogResult.OK;
    }

    /// <summary>
    /// Checks only the page that is showing and stores the parsed values in the fields. For
    /// example, on the triangulation page with only sides checked, the point distance is not
    /// checked at all.
    /// </summary>
    private Boolean ValidateControls()
    {
      if (tabControl.SelectedTab == tabPagetriangulation)
      {
        if (!checkContours.Checked && !checkDistance.Checked && !checkSide.Checked)
        {
          CPUserMessage.Show(DlgInterpolateSectionProfilesStrings.String3, MessageType.Error);
          return false;
        }

        if (checkDistance.Checked)
        {
          if (editDistance.Value == null)
          {
            CPUserMessage.Show(DlgInterpolateSectionProfilesStrings.String4,
              MessageType.Error);
            return false;
          }

          pointsDistance = Convert.ToDouble(editDistance.Value);

          if (checkDistance.Checked && pointsDistance <= 0)
          {
            CPUserMessage.Show(DlgInterpolateSectionProfilesStrings.String5,
              MessageType.Error);
            return false;
          }
        }
      }
      else
      {
        stripWidth = Convert.ToDouble(editStripWidth.Value);

        if (stripWidth <= 0)
        {
          CPUserMessage.Show(DlgInterpolateSectionProfilesStrings.String6,
            MessageType.Error);
          return false;
        }

        if (editPointsDistance.Value == null)
        {
          CPUserMessage.Show(DlgInterpolateSectionProfilesStrings.String7,
            MessageType.Error);
          return false;
        }

        pointsDistance = Convert.ToDouble(editPointsDistance.Value);

        if (pointsDistance <= 0)
        {
          CPUserMessage.Show(DlgInterpolateSectionProfilesStrings.String8,
            MessageType.Error);
          return false;
        }

        if (checkFilter.Checked)
        {
          if (editPointsPerSquareMeter.Value == null)
          {
            CPUserMessage.Show(DlgInterpolateSectionProfilesStrings.String9,
              MessageType.Error);
            return false;
          }

          // The box holds a UInt32, which is converted and then cast; zero is rejected just below.
          pointsPerSquareMeter = (int) Convert.ToUInt32(editPointsPerSquareMeter.Value);

          if (pointsPerSquareMeter == 0)
          {
            CPUserMessage.Show(DlgInterpolateSectionProfilesStrings.String10,
              MessageType.Error);
            return false;
          }
        }
      }

      return true;
    }


    private void checkFilter_CheckedChanged(object sender, EventArgs e)
    {
      editPointsPerSquareMeter.Enabled = checkFilter.Checked;
    }

    private void comboPointsCloud_SelectedIndexChanged(object sender, EventArgs e)
    {
      UIComboBoxItem item = comboPointsCloud.SelectedItem;
      var pc = (CPGraphDocPointsCloud) item.Value;
      pointsCloud = pc.PointsCloud;
    }

    /// <summary>
    /// Does work only on the first page. Checks, in order, the cloud, the range order, the presence
    /// of both widths, that neither width is negative and that they are not both zero. For example,
    /// a left width of 0 and a right width of 20 passes.
    /// </summary>
    private void buttonNext_Click(object sender, EventArgs e)
    {
      if (tabControl.SelectedTab == tabPageInit)
      {
        if (comboPointsCloud.SelectedIndex == -1)
        {
          CPUserMessage.Show(DlgInterpolateSectionProfilesStrings.String11,
            MessageType.Error);
          comboPointsCloud.Focus();
          return;
        }

        // Equal indices are allowed and give a one-stake range.
        if (comboFromSection.SelectedIndex > comboToSection.SelectedIndex)
        {
          CPUserMessage.Show(DlgInterpolateSectionProfilesStrings.String12,
            MessageType.Error);
          comboFromSection.Focus();
          return;
        }


        if (editLeftWidth.Value == null || editRightWidth.Value == null)
        {
          CPUserMessage.Show(DlgInterpolateSectionProfilesStrings.String13, MessageType.Error);
          return;
        }

        leftSide = Convert.ToDouble(editLeftWidth.Value);
        rightSide = Convert.ToDouble(editRightWidth.Value);

        if (leftSide < 0 || rightSide < 0)
        {
          CPUserMessage.Show(DlgInterpolateSectionProfilesStrings.String14,
            MessageType.Error);
          return;
        }

        if (leftSide == 0 && rightSide == 0)
        {
          CPUserMessage.Show(DlgInterpolateSectionProfilesStrings.String15,
            MessageType.Error);
          return;
        }

        tabControl.SelectedTab = radioTriangulation.Checked ? tabPagetriangulation : tabPageProjection;

        buttonInterpolate.Enabled = true;
        buttonNext.Enabled = false;
        buttonPrevious.Enabled = true;
      }
    }


    private void buttonPrevious_Click(object sender, EventArgs e)
    {
      if (tabControl.SelectedTab != tabPageInit)
      {
        tabControl.SelectedTab = tabPageInit;
        buttonInterpolate.Enabled = false;
        buttonNext.Enabled = true;
        buttonPrevious.Enabled = false;
      }
    }

    /// <summary>
    /// Answers the cloud's elevation requests from the DTM. A point request gets Z only when
    /// TgDtm.InterpolateZ succeeds; otherwise Success and Z are left as they came. A side request
    /// appends the DTM crossings between its start and end points to any intersections already in
    /// the list.
    /// </summary>
    private void pointsCloud_InterpolateElevationHandler(object sender, CPPointsCloud.InterpolateElevationEventArgs e)
    {
      double dElevation = double.PositiveInfinity;
      if (e.Type == CPPointsCloud.InterpolationType.Point)
      {
        if (TgDtm.InterpolateZ(e.DTMReference.Model, e.DTMReference.DTM, e.X, e.Y, out dElevation))
        {
          e.Z = dElevation;
          e.Success = true;
        }
      }
      else if (e.Type == CPPointsCloud.InterpolationType.Side)
      {
        var sideEvent = e as CPPointsCloud.InterpolateSideEventArgs;

        var intersections = new List<TortaTix.Point.CPPoint3D>();

        if (TgDtm.InterpolateSides(sideEvent.DTMReference.Model, sideEvent.DTMReference.DTM,
          sideEvent.StartPoint, sideEvent.EndPoint, ref intersections))
        {
          if (sideEvent.Intersections == null)
            sideEvent.Intersections = new List<TortaTix.Point.CPPoint3D>();

          sideEvent.Intersections.AddRange(intersections);
          sideEvent.Success = true;
        }
      }
    }

    /// <summary>
    /// Rereads every value from the boxes, whichever page is showing, then rebuilds the profile on
    /// each stake from the From index to the To index inclusive.
    /// </summary>
    private bool Calculate()
    {
      leftSide = Convert.ToDouble(editLeftWidth.Value);
      rightSide = Convert.ToDouble(editRightWidth.Value);
      // The point spacing comes from the triangulation box or the projection box, according to the
      // chosen method.
      pointsDistance = Convert.ToDouble(radioTriangulation.Checked ? editDistance.Value : editPointsDistance.Value);
      stripWidth = Convert.ToDouble(editStripWidth.Value);
      pointsPerSquareMeter = Convert.ToInt32(editPointsPerSquareMeter.Value);

      var distance = checkDistance.Checked;
      var side = checkSide.Checked;
      var contours = checkContours.Checked;
      var fromSectionIndex = comboFromSection.SelectedIndex;
      var toSectionIndex = comboToSection.SelectedIndex;
      var triangulation = radioTriangulation.Checked;

      progress.Visible = true;
      // The bar is ranged by stake indices, so a range from 3 to 7 shows five steps.
      progress.Minimum = fromSectionIndex;
      progress.Maximum = toSectionIndex;

      // The profile methods below get their elevations by raising this event on the cloud, so the
      // handler has to be attached before the loop starts. It is detached again after the loop.
      pointsCloud.InterpolateElevationHandler +=
        new CPPointsCloud.InterpolateElevationDelegate(pointsCloud_InterpolateElevationHandler);

      for (int i = fromSectionIndex; i <= toSectionIndex; i++)
      {
        progress.Value = i;
        progress.Refresh();


        CPStake currentStake = stakes[i];

        // A stake whose azimuth is positive infinity is skipped, and its profile is left
        // untouched.
        if (currentStake.Azimuth.Radian != Double.PositiveInfinity)
        {
          //Se crea la transversal vacía
          CPSectionProfile profile = currentStake.GetProfile(ProfileInfo.Guid);
          // Profiles are matched by the Guid in ProfileInfo; a stake that lacks one gets a new,
          // empty profile built from that info.
          if (profile == null)
          {
            profile = new CPSectionProfile(ProfileInfo.Guid,
              ProfileInfo.Type,
              ProfileInfo.Name,
              ProfileInfo.MeasurementNumber,
              ProfileInfo.Category);
            currentStake.ProfileCollection.AddProfile(profile);
          }

          // Clearing the points means a rerun replaces the earlier points instead of adding to
          // them.
          profile.Points.Clear();

          if (triangulation)
          {
            //Se interpolan puntos basados en la estructura de la nube de puntos
            profile.InterpolateMainPoints(currentStake, leftSide, rightSide, pointsCloud, pointsDistance);

            //Se interpola el método de los puntos
            if (distance)
              profile.InterpolateDistance(currentStake, leftSide, rightSide, pointsCloud, pointsDistance);

            //Se interpola el método de los laterales
            if (side)
              profile.InterpolateSides(pointsCloud, currentStake, leftSide, rightSide);

            //Se interpola el método de los contornos
            if (contours)
              profile.InterpolateContours(pointsCloud, currentStake, leftSide, rightSide);

            // The enabled methods can add points at the same or overlapping places, so the
            // combined set is deduplicated, sorted and numbered again. The projection branch does
            // not call these three methods here.
            profile.RemoveDuplicated();
            profile.SortPoints();
            profile.RenumeratePoints();
          }
          else
          {
            profile.InterpolateProjection(currentStake, leftSide, rightSide, pointsCloud, stripWidth, pointsDistance,
              pointsPerSquareMeter);
          }
        }
      }

      pointsCloud.InterpolateElevationHandler -=
        new CPPointsCloud.InterpolateElevationDelegate(pointsCloud_InterpolateElevationHandler);

      return true;
    }
  }
}
