/*
 * Shows one parcel vertex's coordinates next to the parcel and certifier data, and collects
 * descriptive text for a monograph. On OK it fills the template's #X# placeholders into RtfText
 * and builds RtfFileName. The constructor sets display formats from the geo-reference settings
 * and, when a datum is given, prepares datumClass from the parcel's central meridian and
 * hemisphere. Load fills the vertex and datum combos and then the parcel fields. Picking a vertex
 * fills its coordinates and reloads the parcel fields. The caller reads RtfText and RtfFileName
 * once the dialog closes with OK.
 */
using System;
using System.Text;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Janus.Windows.UI;
using Janus.Windows.EditControls;
using SysaNix;
using CPControls;
using TortaTix.Point;
using CPGraphic.Document.Settings;
using TortaTix.General;
using TortaTix.Surveying;
using TortaTix.Surveying.Configurations;
using TortaTix.Surveying.GeoDatum;
using TortaTix.GeoReferencing;
using Bentley.topoGRAPH.Dialogs.Surveying;
using Bentley.topoGRAPH.Dialogs.DlgBasic;

namespace Bentley.topoGRAPH.Dialogs.LandLot
{
  public partial class DlgVertexMonograph : DlgParent
  {
    CPGeoReferenceSettings settings;
    CPDatumClass datumClass;
    CPParcel TheParcel { get; set; }
    public string RtfFileName { get; set; }
    public string RtfText { get; set; }
    /// <summary>
    /// Holds the current selection; each new selection is compared with it by Name, so choosing a
    /// vertex with the same name does not refill the fields.
    /// </summary>
    CPTopographicPoint verticePoint = new CPTopographicPoint();

    string strTemplate;
    string folderName;

    public DlgVertexMonograph(CPGeoReferenceSettings settings, CPParcel parcel, 
                              string strTemplate, CPDatum datum, string fileFolder)
    {
      InitializeComponent();

      this.settings = settings;
      this.strTemplate = strTemplate;
      this.TheParcel = parcel;
      this.folderName = fileFolder;

      // Builds the format from the configured precision, e.g. precision 3 gives "0.000 m".
      string utmFormat = "0." + new string('0', settings.GeoRefUTMCoordPrecision) + " m";
      string heightFormat = "0." + new string('0', settings.GeoRefElevationPrecision) + " m";

      editNorthing.FormatString = editEasting.FormatString = utmFormat;
      editElevation.FormatString = heightFormat;

      editLatitude.AngularUnit = editLongitude.AngularUnit = AngularUnit.Degree;
      editErrorLatitude.AngularUnit = editErrorLongitude.AngularUnit = AngularUnit.Degree;

      editLatitude.Decimals = settings.GeoRefGeodeticCoordPrecision;
      editLongitude.Decimals = settings.GeoRefGeodeticCoordPrecision;

      editMC.Decimals = 0;
      editMC.AngularUnit = AngularUnit.Degree;

      // Error fields always show three decimals, whatever the geodetic precision setting is.
      editErrorLatitude.Decimals = editErrorLongitude.Decimals = 3;

      // Without a datum, datumClass stays null, and FillEllipsoidCoordinates passes it on as is.
      if (datum != null)
      {
        datumClass = new CPDatumClass();
        datumClass.Datum = datum;

        // Sign is forced by hemisphere and not taken from the stored value: a meridian of 45 in
        // the East becomes -45 degrees, and 45 anywhere else becomes +45. AcceptSign is set below
        // so the negative value is kept.
        double radAng = (this.TheParcel.EWHemisphere == EWHemisphere.East) ? Math.Abs(this.TheParcel.CentralMeridian) * (-1) : Math.Abs(this.TheParcel.CentralMeridian);
        CPAngle longAng = new CPAngle();
        longAng.AcceptSign = true;
        longAng.Radian = CPAngle.DegreeToRadian(radAng);

        datumClass.SetMeridian(longAng);
        datumClass.SetHemisphere(this.TheParcel.NSHemisphere);
      }
    }
    #region Dialog Events
    void DlgVertexMonograph_Load(object sender, EventArgs e)
    {
      // Order matters: FillParcelData looks for the parcel's datum among comboDatum's items, so
      // the datum list must be loaded first.
      PopulateVerticesCombo();
      PopulateComboDatum();
      FillParcelData();
    }
    #endregion
    #region Methods
    void PopulateVerticesCombo()
    {
      // Adds a blank first entry (empty text, unnamed point at a default position) so the combo
      // can show no vertex.
      CPTopographicPoint gPoint = new CPTopographicPoint(null, null, new CPPoint3D());
      comboVertices.Items.Add(new UIComboBoxItem("", gPoint));

      // The bound is Count() - 1, so the last traverse point is never listed; points whose
      // geometry is an arc or clothoid are skipped too.
      for (int i = 0; i < TheParcel.TraversePoints.Count() - 1; i++)
      {
        gPoint = TheParcel.TraversePoints[i];
        if (gPoint.Point.GeometricType != GeometricType.Arc && gPoint.Point.GeometricType != GeometricType.Clothoid)
        {
          comboVertices.Items.Add(new UIComboBoxItem(gPoint.Name, gPoint));
        }
      }
    }
    void PopulateComboDatum()
    {
      // Items are DatumTag objects; FillParcelData later casts each item's DataRow back to
      // DatumTag.
      comboDatum.DataSource = DatumTag.GetDatumList(AppCfg.Instance.DatumFilePath);
      comboDatum.DisplayMember = "DatumName";
      comboDatum.ValueMember = "Val";
    }
    void FillEllipsoidCoordinates(CPTopographicPoint gPoint)
    {
      // The 'E' and 'N' arguments are passed exactly as written: the first call gives the latitude
      // and the second the longitude.
      CPAngle latAngle = CPBoundary.GetGeodetic(datumClass, gPoint.Point, 'E');
      CPAngle lonAngle = CPBoundary.GetGeodetic(datumClass, gPoint.Point, 'N');

      labelNSHemisphere.Text = (latAngle.Radian < 0) ? "N" : "S"; // N is negative / S is positive
      labelEWHemisphere.Text = (lonAngle.Radian < 0) ? "W" : "E";

      // The edit boxes show magnitudes only; the hemisphere letter lives in the labels, and
      // TranslateVariables appends it to the text.
      latAngle.Radian = Math.Abs(latAngle.Radian);
      editLatitude.SetValue(latAngle);

      lonAngle.Radian = Math.Abs(lonAngle.Radian);
      editLongitude.SetValue(lonAngle);
    }
    void FillUTMCoordinates(CPTopographicPoint gPoint)
    {
      // Northing comes from Y and easting from X.
      editNorthing.Value = gPoint.Point.Y;
      editEasting.Value = gPoint.Point.X;

      // The box is cleared first, and a Z of PositiveInfinity means no height, so such a vertex
      // leaves Elevation empty. EnableDisableControls then unlocks the box for typing.
      editElevation.Text = "";
      if (gPoint.Point.Z != Double.PositiveInfinity)
      {
        editElevation.Value = gPoint.Point.Z;
      }
    }
    void FillParcelData()
    {
      // Datums are matched by name and the first match wins; with no match the current selection
      // is left alone.
      foreach (UIComboBoxItem item in comboDatum.Items)
      {
        DatumTag mDatumItem = (DatumTag)item.DataRow;
        if (mDatumItem.Datum.Name == this.TheParcel.DatumName)
        {
          comboDatum.SelectedItem = item;
          break;
        }
      }

      // Here CentralMeridian is converted from degrees. The constructor converts the same property
      // from degrees too.
      var centralMeridian = new CPAngle(CPAngle.DegreeToRadian(this.TheParcel.CentralMeridian));

      editMC.SetValue(centralMeridian);
      editCertifierCode.Text = this.TheParcel.Certifier.Code;
      editTechnician.Text = this.TheParcel.Certifier.Techinician.Name;
      editParcelName.Text = this.TheParcel.Name;
      editLocation.Text = this.TheParcel.SiteLocation.StreetName;
      editMunicipality.Text = this.TheParcel.SiteLocation.Municipality;
    }
    /// <summary>
    /// Elevation is editable only when empty, whatever bEnabled is. The caller passes true when the
    /// vertex point is not valid, so the coordinate and parcel fields can then be typed in by hand.
    /// </summary>
    void EnableDisableControls(bool bEnabled)
    {
      editElevation.Enabled = editElevation.Text.Length > 0 ? false : true;

      editNorthing.Enabled = editEasting.Enabled = editMC.Enabled = comboDatum.Enabled =
       editCertifierCode.Enabled = editTechnician.Enabled = editParcelName.Enabled =
       editLocation.Enabled = editMunicipality.Enabled = bEnabled;
    }
    void btCancel_Click(object sender, EventArgs e)
    {
      // Any answer but Yes resets DialogResult to None, which keeps the dialog open even though
      // the button is the form's CancelButton.
      if (CPUserMessage.ShowQuestion(LandLotStrings.AbandonMonograph) != System.Windows.Forms.DialogResult.Yes)
      {
        this.DialogResult = DialogResult.None;
      }
    }
    void btOk_Click(object sender, EventArgs e)
    {
      if (ValidateData())
      {
        // E.g. folder "out", vertex "V1" gives out\<MonographText>_V1.rtf; the vertex text is used
        // untrimmed here.
        RtfFileName = folderName + @"\" + LandLotStrings.MonographText + "_" + comboVertices.Text + ".rtf";

        TranslateVariables();
      }
      else
      {
        // Resetting to None stops the OK button's DialogResult from closing the form after a
        // failed check.
        DialogResult = DialogResult.None;
      }
    }
    void comboVertices_TextChanged(object sender, EventArgs e)
    {
      // OK can be pressed only while the vertex combo shows some text.
      this.btOk.Enabled = comboVertices.Text.Length > 0;
    }
    void comboVertices_SelectedValueChanged(object sender, EventArgs e)
    {
      CPTopographicPoint selVertex = ((CPTopographicPoint)comboVertices.SelectedValue);

      // On a real change this refills the coordinates and calls FillParcelData again, which
      // overwrites any edits to the parcel fields.
      if (selVertex != null && selVertex.Name != verticePoint.Name)
      {
        verticePoint = (CPTopographicPoint)comboVertices.SelectedValue;
        FillEllipsoidCoordinates(verticePoint);
        FillUTMCoordinates(verticePoint);
        FillParcelData();

        EnableDisableControls(!(selVertex.Point).IsValid());
      }
    }
    bool ValidateData()
    {
      // Gathers every failed check so one error box lists them all.
      StringBuilder stringToShow = new StringBuilder();

      if (this.comboVertices.Text.Length == 0)
      {
        stringToShow.Append(LandLotStrings.MonographVertexIsEmpty + "\r\n");
      }
      if (this.editVertexDescription.Text.Length == 0)
      {
        stringToShow.Append(LandLotStrings.MonographDescriptionIsEmpty + "\r\n");
      }

      if (stringToShow.Length > 0)
      {
        CPUserMessage.Show(stringToShow.ToString(), MessageType.Error);
        return false;
      }

      return true;
    }
    void TranslateVariables()
    {
      // StringBuilder.Replace swaps every occurrence of a placeholder. Any field with empty text
      // becomes "......."; text that is only spaces is trimmed to an empty string instead.
      string value = "";

      // Change variables with values in the UI
      StringBuilder strBuilder = new StringBuilder(strTemplate);

      value = this.comboVertices.Text.Length > 0 ? comboVertices.Text.Trim() : ".......";
      strBuilder.Replace("#A#", value);

      value = this.editParcelName.Text.Length > 0 ? editParcelName.Text.Trim() : ".......";
      strBuilder.Replace("#B#", value);

      value = this.editMunicipality.Text.Length > 0 ? editMunicipality.Text.Trim() : ".......";
      strBuilder.Replace("#C#", value);

      value = this.editTechnician.Text.Length > 0 ? editTechnician.Text.Trim() : ".......";
      strBuilder.Replace("#D#", value);

      value = this.editCertifierCode.Text.Length > 0 ? editCertifierCode.Text.Trim() : ".......";
      strBuilder.Replace("#E#", value);

      value = this.comboDatum.Text.Length > 0 ? comboDatum.Text.Trim() : ".......";
      strBuilder.Replace("#F#", value);

      // The date uses the current culture's short format; it always has some text, so the fallback
      // never applies.
      string strDate = this.calendarCombo.Value.ToShortDateString();
      value = strDate.Length > 0 ? strDate.Trim() : ".......";
      strBuilder.Replace("#G#", value);

      // The hemisphere letter is added only when a latitude is shown.
      value = this.editLatitude.Text.Length > 0 ? editLatitude.Text.Trim() + " " + labelNSHemisphere.Text : ".......";
      strBuilder.Replace("#H#", value);

      value = this.editLongitude.Text.Length > 0 ? editLongitude.Text.Trim() + " " + labelEWHemisphere.Text : ".......";
      strBuilder.Replace("#I#", value);

      value = this.editElevation.Text.Length > 0 ? editElevation.Text.Trim() : ".......";
      strBuilder.Replace("#J#", value);

      // Northing goes to #L# and easting to #K#, so the placeholders are not in alphabetical order
      // here.
      value = this.editNorthing.Text.Length > 0 ? editNorthing.Text.Trim() : ".......";
      strBuilder.Replace("#L#", value);

      value = this.editEasting.Text.Length > 0 ? editEasting.Text.Trim() : ".......";
      strBuilder.Replace("#K#", value);

      value = this.editMC.Text.Length > 0 ? editMC.Text.Trim() : ".......";
      strBuilder.Replace("#M#", value);

      value = this.editErrorLatitude.Text.Length > 0 ? editErrorLatitude.Text.Trim() : ".......";
      strBuilder.Replace("#N#", value);

      value = this.editErrorLongitude.Text.Length > 0 ? editErrorLongitude.Text.Trim() : ".......";
      strBuilder.Replace("#O#", value);

      value = this.editErrorElevation.Text.Length > 0 ? editErrorElevation.Text.Trim() : ".......";
      strBuilder.Replace("#P#", value);

      value = this.editLocation.Text.Length > 0 ? editLocation.Text.Trim() : ".......";
      strBuilder.Replace("#Q#", value);

      value = this.editVertexDescription.Text.Length > 0 ? editVertexDescription.Text.Trim() : ".......";
      strBuilder.Replace("#R#", value);

      value = this.editReferenceStations.Text.Length > 0 ? editReferenceStations.Text.Trim() : ".......";
      strBuilder.Replace("#S#", value);

      value = this.editManufacturer.Text.Length > 0 ? editManufacturer.Text.Trim() : ".......";
      strBuilder.Replace("#T#", value);

      value = this.editModel.Text.Length > 0 ? editModel.Text.Trim() : ".......";
      strBuilder.Replace("#U#", value);

      value = this.editSerialNumber.Text.Length > 0 ? editSerialNumber.Text.Trim() : ".......";
      strBuilder.Replace("#V#", value);

      RtfText = strBuilder.ToString();
    }
    #endregion
  }
}
