/*
 * Computes cut and fill volumes between two chosen stakes of a road section set, and can store the
 * result as a new project document. Load fills the combos with stake progressives, profile types,
 * geological categories, pavement layer types and the templates used by the section's template
 * sequence. Picking a first profile type narrows the allowed second types, and picking a type
 * lists the matching profile names. Calculate validates the inputs; DoCalculation then walks the
 * stakes, fills five area slots per stake from pairs of section profiles or from pavement
 * polygons, and turns consecutive areas into volumes by average end area, the prismoidal formula
 * or, on curves, Pappus's theorem, after which DoSigmaCalculation writes running totals. Changes
 * to the stake range, profile selections, method or calculation type call ClearAllData, which
 * blanks the results and re-enables Calculate, and OK adds the volumes to the sections and the
 * project document.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Bentley.Geometry;
using Bentley.Interop.MicroStationDGN;
using Janus.Windows.CalendarCombo;
using Janus.Windows.EditControls;
using Strings = Bentley.topoGRAPH.Resources.Strings.GlobalStrings;

#endregion

namespace Bentley.topoGRAPH.Dialogs.Sections
{
    /// <summary>
    /// The document fields used here (editName, editAuthor, calendarDate, editDescription,
    /// buttonOk, buttonCancel, lblAlert) are inherited from DlgNewDocument. Results live in the
    /// CPVolumes object passed to the constructor, whose StakeAreas and total arrays DoCalculation
    /// replaces at the start of every run.
    /// </summary>
    public class DlgVolumes : DlgBasic.DlgNewDocument
    {

        #region Class Variables

        /// <summary>
        /// Starts true so the calculation-type radio handlers ignore CheckedChanged events raised
        /// before the dialog is ready; DlgVolumes_Load sets it again at its start and clears it as
        /// its very last step.
        /// </summary>
        private bool initializing = true;

        /// <summary>
        /// Set by the two method radios; CalculateVolume uses the average end area formula when
        /// this is SemiAddition and the prismoidal formula for any other value.
        /// </summary>
        private TortaTix.Roads.Sections.Volumes.CalculationMethod calculationMethod;
        /// <summary>
        /// Set by the four type radios. It decides which basic profiles CheckForBasicProfiles
        /// requires, which area routine DoCalculation runs per stake, which result labels
        /// ChangeControls shows, and whether DoSigmaCalculation sums all five slots or one.
        /// </summary>
        private TortaTix.Roads.Sections.Volumes.CalculationType calculationType;

        /// <summary>
        /// Datum for CalculateArea. CalculateProfileAreas resets it to positive infinity and
        /// RemoveRepeatedpoints lowers it to the smallest elevation in both profiles, so every
        /// trapezoid height measured from it is zero or positive.
        /// </summary>
        private double lowerElevation;
        /// <summary>
        /// Start and end offsets of the span the two profiles share, written by GetMaxMin during
        /// each CalculateProfileAreas call. CalculateVegetalLayer multiplies their difference by
        /// the layer height, so it reads whatever the most recent profile pair left here.
        /// </summary>
        private double distanceMax;
        private double distanceMin;

        /// <summary>
        /// Profile types chosen in the From and To type combos. Together they pick one of the
        /// pairwise Calculate routines in DoCalculation and the required basic profiles in
        /// CheckForBasicProfiles; clearing a combo's selection leaves the previous value in place.
        /// </summary>
        private TortaTix.Roads.Sections.ProfileType firstProfile;
        private TortaTix.Roads.Sections.ProfileType secondProfile;
        #endregion


        #region Properties

        /// <summary>
        /// Section set that owns the volumes; Settings and RoadDoc both start from its stake-out,
        /// and most lookups below go through it.
        /// </summary>
        private TortaTix.Roads.Sections.CPSections Sections
        {
            get { return Volumes.Sections; }
        }

        /// <summary>
        /// Walks stake-out, horizontal alignment and road document up to the project document's
        /// settings. The casts throw InvalidCastException if a parent has another type.
        /// DoCalculation reads the staking notation and the volume display precision from here.
        /// </summary>
        private CPGraphic.Document.Settings.CPSettings Settings
        {
            get
            {
                TortaTix.Roads.HorizontalAlignment.CPHAlignment hAlignment =
                    (TortaTix.Roads.HorizontalAlignment.CPHAlignment)Sections.Stakeout.Parent;
                CPGraphic.Document.CPGraphDocRoad roadDoc = (CPGraphic.Document.CPGraphDocRoad)hAlignment.Parent;
                return roadDoc.CurrentProjectDoc.Settings;
            }
        }

        /// <summary>
        /// Same path as Settings but stops at the road document; buttonOk_Click sets its Changed
        /// flag and CheckForBasicProfiles formats stake labels with its staking notation.
        /// </summary>
        private CPGraphic.Document.CPGraphDocRoad RoadDoc
        {
            get
            {
                TortaTix.Roads.HorizontalAlignment.CPHAlignment hAlignment =
                    (TortaTix.Roads.HorizontalAlignment.CPHAlignment)Sections.Stakeout.Parent;
                return (CPGraphic.Document.CPGraphDocRoad)hAlignment.Parent;
            }
        }

        /// <summary>
        /// Stakes listed in the initial and final progressive combos. DoCalculation itself iterates
        /// Volumes.GetStakes and keeps those whose progressive lies between the two chosen stakes'
        /// progressives.
        /// </summary>
        private TortaTix.Roads.HorizontalAlignment.CPStakeCollection Stakes { get; set; }
        private TortaTix.Roads.Sections.Volumes.CPVolumes Volumes { get; set; }
        private CPGraphic.Document.CPProjectDoc ProjectDoc { get; set; }

        /// <summary>
        /// Profile infos picked in comboName and comboNameTo, or null when nothing is picked.
        /// ValidateControlsTo refuses the same object on both sides, and the generic routines read
        /// their Guid to find each stake's profile.
        /// </summary>
        public TortaTix.Roads.Sections.CPSectionProfileInfo ProfileInfo { get; set; }
        public TortaTix.Roads.Sections.CPSectionProfileInfo ProfileInfoTo { get; set; }

        /// <summary>
        /// Library loaded by ReadTemplateLib; its Templates list is what comboTemplate offers,
        /// filtered by the template sequence.
        /// </summary>
        private TortaTix.Roads.Sections.Template.CPTemplateLib TemplateLib { get; set; }
        private List<TortaTix.Roads.Sections.Template.CPTemplate> Templates { get; set; }

        /// <summary>
        /// Copied from the circular and clothoid checkboxes when Calculate is pressed. When either
        /// is set, Pavement runs compute section centroids on curve stakes and can compute span
        /// volumes by Pappus instead of CalculateVolume.
        /// </summary>
        private bool VolumeByPlateAreasCircular { get; set; }
        private bool VolumeByPlateAreasSpiral { get; set; }

        #endregion

        #region Methods

        #region Constructors
        /// <summary>
        /// COM application handle used only by CalculatePavimentSectionCentroid to build line
        /// elements and a complex shape whose centroid it reads.
        /// </summary>
        private Bentley.Interop.MicroStationDGN.Application comApp = Bentley.MicroStation.InteropServices.Utilities.ComApp;
        /// <summary>
        /// Only stores references; filling the combos waits for DlgVolumes_Load, when the controls
        /// exist. Both profile selections start as null so RefreshProfile and ValidateControlsTo
        /// see no choice until a name is picked.
        /// </summary>
        public DlgVolumes(string caption, TortaTix.Roads.Sections.Volumes.CPVolumes volumes, TortaTix.Roads.HorizontalAlignment.CPStakeCollection stakeCollection, CPGraphic.Document.CPProjectDoc projectDoc, List<string> names)
            : base(caption, volumes, projectDoc.Folder, names, CPTG3DStrings.Volumes, true)
        {
            InitializeComponent();

            this.Stakes = stakeCollection;
            this.ProfileInfo = null;
            this.ProfileInfoTo = null;
            this.ProjectDoc = projectDoc;
            this.Volumes = volumes;
            VolumeByPlateAreasCircular = false;
            VolumeByPlateAreasSpiral = false;
        }

        #endregion

        /// <summary>
        /// Prepares the dialog in a fixed order: templates, pavement group placement, combo
        /// contents, stake range, layout sizes, and finally initializing = false so that later
        /// radio changes are handled.
        /// </summary>
        private void DlgVolumes_Load(object sender, EventArgs e)
        {
            initializing = true;
            // Null means the template library file was missing or could not be read; comboTemplate
            // then stays as the designer left it and an error message is shown.
            Templates = ReadTemplateLib();
            if (Templates != null)
            {
                // Offers only templates that appear in the vertical alignment's template sequence
                // and also exist in the library, matched by name; the value stored is the
                // library's template object, not the step's own template.
                if (Sections.VAlignment.TemplateSequence != null)
                {
                    bool isItem;
                    foreach (TortaTix.Roads.Sections.Template.CPTemplateStep step in Sections.VAlignment.TemplateSequence.Steps)
                    {
                        // Skips a step whose template name is already listed, so a template used
                        // by several steps of the sequence appears once.
                        isItem = false;
                        foreach (UIComboBoxItem item in comboTemplate.Items)
                            if (step.Template.Name == ((TortaTix.Roads.Sections.Template.CPTemplate)item.Value).Name)
                            {
                                isItem = true;
                                break;
                            }

                        if (!isItem)
                        {
                            foreach (TortaTix.Roads.Sections.Template.CPTemplate template in Templates)
                                if (template.Name == step.Template.Name)
                                {
                                    comboTemplate.Items.Add(step.Template.Name, template);
                                    break;
                                }
                        }
                    }
                }
            }
            else
            {
                SysaNix.CPUserMessage.ShowError(DlgStyleStrings.TemplateLibraryNotFound);
            }

            // Moves the pavement group into the calculation group at the From group's position;
            // ChangeControls shows one or the other, so they share that slot.
            groupPavement.Location = new Point(groupFrom.Location.X, groupFrom.Location.Y);
            // The curve-volume option group is hidden until ChangeControls shows it for the
            // Pavement calculation type.
            groupTrapezoid.Location = new Point(425, 79);
            groupTrapezoid.Visible = false;
            groupUseForCalculation.Controls.Add(groupPavement);

            // Generic maps to PavementLayerType.None; FillComboNamePavement passes the selected
            // value to GetLayers to filter each platform's pavement layers.
            comboTypePavement.Items.Add(DlgStyleStrings.Surface, TortaTix.Roads.Sections.Template.PavementLayerType.Surface);
            comboTypePavement.Items.Add(DlgStyleStrings.Base, TortaTix.Roads.Sections.Template.PavementLayerType.Base);
            comboTypePavement.Items.Add(DlgStyleStrings.SubBase, TortaTix.Roads.Sections.Template.PavementLayerType.SubBase);
            comboTypePavement.Items.Add(DlgStyleStrings.SubGrade, TortaTix.Roads.Sections.Template.PavementLayerType.SubGrade);
            comboTypePavement.Items.Add(DlgStyleStrings.Shoulder, TortaTix.Roads.Sections.Template.PavementLayerType.Shoulder);
            comboTypePavement.Items.Add(DlgStyleStrings.Generic, TortaTix.Roads.Sections.Template.PavementLayerType.None);

            // Result labels start empty until DoCalculation writes the formatted volumes into
            // them.
            labelCutValue.Text = "";
            labelFillValue.Text = "";
            labelThirdValue.Text = "";
            labelFillFirstValue.Text = "";

            // Only profile types the sections contain are offered as the first profile; no type is
            // selected at first, so the name combo and the second-type list stay empty until the
            // user picks.
            FillComboType();
            comboType.SelectedValue = null;

            // Category items carry GeologicalCategory values; these read-only combos are displayed
            // only when a GeologicalLevel profile is chosen.
            comboCategory.Items.Add("1°", TortaTix.Roads.Sections.GeologicalCategory.First);
            comboCategory.Items.Add("2°", TortaTix.Roads.Sections.GeologicalCategory.Second);
            comboCategory.Items.Add("3°", TortaTix.Roads.Sections.GeologicalCategory.Third);

            // FillComboTypeTo returns with an empty list here because comboType has no selection
            // yet.
            FillComboTypeTo();
            comboTypeTo.SelectedValue = null;

            comboCategoryTo.Items.Add("1°", TortaTix.Roads.Sections.GeologicalCategory.First);
            comboCategoryTo.Items.Add("2°", TortaTix.Roads.Sections.GeologicalCategory.Second);
            comboCategoryTo.Items.Add("3°", TortaTix.Roads.Sections.GeologicalCategory.Third);

            // Both progressive combos list every stake of Stakes with its progressive shown to
            // three decimals and the CPStake itself as the value; DoCalculation reads Progressive
            // from the selected values.
            foreach (TortaTix.Roads.HorizontalAlignment.CPStake stake in Stakes)
            {
                comboInitialProgressive.Items.Add(new UIComboBoxItem(SysaNix.CPFormatter.FormatValue(stake.Progressive.Value, 3), stake));
                comboEndProgressive.Items.Add(new UIComboBoxItem(SysaNix.CPFormatter.FormatValue(stake.Progressive.Value, 3), stake));
            }
            // Defaults the range to the whole stake list, first stake to last. With no stakes both
            // combos stay unselected and ValidateFields later reports the missing initial
            // progressive.
            if (Stakes.Count > 0)
            {
                comboInitialProgressive.SelectedIndex = 0;
                comboEndProgressive.SelectedIndex = Stakes.Count - 1;
            }

            // These size and position values are the same ones the unchecked branch of
            // checkCreateDocument_CheckedChanged uses, so the dialog opens as if document creation
            // were turned off.
            this.Size = new Size(this.Size.Width, 550);
            buttonCancel.Location = new Point(585, 412);

            groupDocument.FrameStyle = Janus.Windows.EditControls.FrameStyle.Flat;
            // Places the inherited date control; checkCreateDocument_CheckedChanged enables it
            // only while a document is to be created.
            calendarDate.Location = new Point(699, 557);
            calendarDate.Size = new Size(107, 20);

            comboType.Focus();
            // Cleared last, so the calculation-type radios start reacting only after all combos
            // have been filled.
            initializing = false;
        }

        /// <summary>
        /// Reads the template library whose path comes from the project document settings. It
        /// returns the library's templates, or null when the file does not exist or reading throws,
        /// in which case the exception message is shown. The library object is named from the road
        /// document's settings and filled by SerializeIn through a binary reader over the file
        /// stream.
        /// </summary>
        private List<TortaTix.Roads.Sections.Template.CPTemplate> ReadTemplateLib()
        {
            System.IO.StreamReader streamReader = null;
            try
            {
                string templateName = ProjectDoc.Settings.RoadSettings.SectionSettings.TemplateLibraryName;
                if (System.IO.File.Exists(templateName))
                {
                    streamReader = new System.IO.StreamReader(templateName);
                    System.IO.BinaryReader binaryReader = new System.IO.BinaryReader(streamReader.BaseStream);
                    TemplateLib = new TortaTix.Roads.Sections.Template.CPTemplateLib((Sections.Stakeout.HAlignment.Parent as CPGraphic.Document.CPGraphDocRoad).Settings.RoadSettings.SectionSettings.TemplateLibraryName, Strings.DefaultTemplateDescription);
                    TemplateLib.SerializeIn(binaryReader);

                    // Closing the StreamReader also closes the base stream the BinaryReader reads
                    // from.
                    streamReader.Close();
                }
                else
                {
                    return null;
                }
            }
            catch (Exception erro)
            {
                // The reader is still null when the exception came before the file was opened, for
                // example from the settings lookup.
                if (streamReader != null)
                {
                    streamReader.Close();
                }

                SysaNix.CPUserMessage.Show(erro.Message, SysaNix.MessageType.Error);
                return null;
            }
            return TemplateLib.Templates;
        }

        /// <summary>
        /// Changing either end of the stake range invalidates any shown volumes, so results are
        /// cleared and Calculate is enabled again.
        /// </summary>
        private void comboInitialProgressive_SelectedIndexChanged(object sender, EventArgs e)
        {
            ClearAllData();
        }

        private void comboEndProgressive_SelectedIndexChanged(object sender, EventArgs e)
        {
            ClearAllData();
        }

        /// <summary>
        /// Resets the From side: results cleared, measurement and category controls hidden, profile
        /// names refilled for the new type, then the controls for that type shown. FillCombos runs
        /// before firstProfile is updated, so the name handler it may trigger reads comboType
        /// directly.
        /// </summary>
        private void comboType_SelectedIndexChanged(object sender, EventArgs e)
        {
            ClearAllData();
            labelNumber.Visible = false;
            editNumber.Visible = false;
            labelDateFrom.Visible = false;
            calendarDateFrom.Visible = false;
            comboCategory.Visible = false;
            labelCategory.Visible = false;

            FillCombos();

            if (comboType.SelectedValue != null)
            {
                this.firstProfile = (TortaTix.Roads.Sections.ProfileType)comboType.SelectedValue;
                // Measurement profiles show their number and date; the early return skips the
                // geological check, which cannot match this type.
                if (firstProfile == TortaTix.Roads.Sections.ProfileType.Measurement)
                {
                    labelNumber.Visible = true;
                    editNumber.Visible = true;
                    labelDateFrom.Visible = true;
                    calendarDateFrom.Visible = true;

                    return;
                }

                // Geological profiles show the category combo and label moved onto the number
                // field's position, since the two sets are never visible at the same time.
                if (firstProfile == TortaTix.Roads.Sections.ProfileType.GeologicalLevel)
                {
                    comboCategory.Visible = true;
                    comboCategory.Location = new Point(editNumber.Location.X, editNumber.Location.Y);
                    labelCategory.Visible = true;
                    labelCategory.Location = new Point(labelNumber.Location.X, labelNumber.Location.Y);
                }
            }
        }

        /// <summary>
        /// To-side counterpart of comboType_SelectedIndexChanged, working on the list
        /// FillComboTypeTo built from the From type.
        /// </summary>
        private void comboTypeTo_SelectedIndexChanged(object sender, EventArgs e)
        {
            ClearAllData();
            labelNumberTo.Visible = false;
            editNumberTo.Visible = false;
            labelDateTo.Visible = false;
            calendarDateTo.Visible = false;
            comboCategoryTo.Visible = false;
            labelCategoryTo.Visible = false;

            FillCombosTo();

            if (comboTypeTo.SelectedValue != null)
            {
                this.secondProfile = (TortaTix.Roads.Sections.ProfileType)comboTypeTo.SelectedValue;
                if (secondProfile == TortaTix.Roads.Sections.ProfileType.Measurement)
                {
                    labelNumberTo.Visible = true;
                    editNumberTo.Visible = true;
                    labelDateTo.Visible = true;
                    calendarDateTo.Visible = true;

                    return;
                }

                if (secondProfile == TortaTix.Roads.Sections.ProfileType.GeologicalLevel)
                {
                    comboCategoryTo.Visible = true;
                    comboCategoryTo.Location = new Point(editNumberTo.Location.X, editNumberTo.Location.Y);
                    labelCategoryTo.Visible = true;
                    labelCategoryTo.Location = new Point(labelNumberTo.Location.X, labelNumberTo.Location.Y);
                }
            }
        }

        /// <summary>
        /// Records the chosen From profile, rebuilds the allowed To types (which clears the To type
        /// list and selection) and refreshes the read-only From fields.
        /// </summary>
        private void comboName_SelectedIndexChanged(object sender, EventArgs e)
        {
            ClearAllData();
            if (comboName.SelectedValue != null)
            {
                ProfileInfo = (TortaTix.Roads.Sections.CPSectionProfileInfo)comboName.SelectedValue;
            }
            else
            {
                ProfileInfo = null;
            }

            FillComboTypeTo();
            RefreshProfile();
        }

        /// <summary>
        /// Records the chosen To profile, or null when the name combo was cleared, and refreshes
        /// the read-only To fields.
        /// </summary>
        private void comboNameTo_SelectedIndexChanged(object sender, EventArgs e)
        {
            ClearAllData();
            if (comboNameTo.SelectedValue != null)
            {
                ProfileInfoTo = (TortaTix.Roads.Sections.CPSectionProfileInfo)comboNameTo.SelectedValue;
            }
            else
            {
                ProfileInfoTo = null;
            }

            RefreshProfileTo();
        }

        /// <summary>
        /// Lists the sections' profile infos of the selected From type. NaturalTerrain and Project
        /// stop at the first match, so a single entry is offered; Measurement, GeologicalLevel and
        /// Generic list every match in collection order.
        /// </summary>
        private void FillCombos()
        {
            comboName.Items.Clear();
            editNumber.Text = "";

            if (Sections != null)
            {
                if (comboType.SelectedIndex != -1)
                {
                    TortaTix.Roads.Sections.ProfileType type = (TortaTix.Roads.Sections.ProfileType)comboType.SelectedValue;
                    foreach (TortaTix.Roads.Sections.CPSectionProfileInfo info in Sections.InfoCollection.Infos)
                    {
                        if (type == TortaTix.Roads.Sections.ProfileType.NaturalTerrain)
                        {
                            if (info.Type == TortaTix.Roads.Sections.ProfileType.NaturalTerrain)
                            {
                                comboName.Items.Add(info.Name, info);
                                break;
                            }
                        }
                        else if (type == TortaTix.Roads.Sections.ProfileType.Measurement)
                        {
                            if (info.Type == TortaTix.Roads.Sections.ProfileType.Measurement)
                            {
                                comboName.Items.Add(info.Name, info);
                            }
                        }
                        else if (type == TortaTix.Roads.Sections.ProfileType.GeologicalLevel)
                        {
                            if (info.Type == TortaTix.Roads.Sections.ProfileType.GeologicalLevel)
                            {
                                comboName.Items.Add(info.Name, info);
                            }
                        }
                        else if (type == TortaTix.Roads.Sections.ProfileType.Project)
                        {
                            if (info.Type == TortaTix.Roads.Sections.ProfileType.Project)
                            {
                                comboName.Items.Add(info.Name, info);
                                break;
                            }
                        }
                        else if (type == TortaTix.Roads.Sections.ProfileType.Generic)
                        {
                            if (info.Type == TortaTix.Roads.Sections.ProfileType.Generic)
                            {
                                comboName.Items.Add(info.Name, info);
                            }
                        }
                    }
                }
            }

            // A single candidate is selected automatically, which raises
            // comboName_SelectedIndexChanged and sets ProfileInfo; with several or none, the user
            // must choose.
            if (comboName.Items.Count == 1)
            {
                comboName.SelectedIndex = 0;
            }
            else
            {
                comboName.SelectedValue = null;
                comboCategory.SelectedValue = null;
            }
        }

        /// <summary>
        /// Same listing and auto-selection rules as FillCombos, applied to the To combos.
        /// </summary>
        private void FillCombosTo()
        {
            comboNameTo.Items.Clear();
            editNumberTo.Text = "";

            if (Sections != null)
            {
                if (comboTypeTo.SelectedIndex != -1)
                {
                    TortaTix.Roads.Sections.ProfileType type = (TortaTix.Roads.Sections.ProfileType)comboTypeTo.SelectedValue;
                    foreach (TortaTix.Roads.Sections.CPSectionProfileInfo info in Sections.InfoCollection.Infos)
                    {
                        if (type == TortaTix.Roads.Sections.ProfileType.NaturalTerrain)
                        {
                            if (info.Type == TortaTix.Roads.Sections.ProfileType.NaturalTerrain)
                            {
                                comboNameTo.Items.Add(info.Name, info);
                                break;
                            }
                        }
                        else if (type == TortaTix.Roads.Sections.ProfileType.Measurement)
                        {
                            if (info.Type == TortaTix.Roads.Sections.ProfileType.Measurement)
                            {
                                comboNameTo.Items.Add(info.Name, info);
                            }
                        }
                        else if (type == TortaTix.Roads.Sections.ProfileType.GeologicalLevel)
                        {
                            if (info.Type == TortaTix.Roads.Sections.ProfileType.GeologicalLevel)
                            {
                                comboNameTo.Items.Add(info.Name, info);
                            }
                        }
                        else if (type == TortaTix.Roads.Sections.ProfileType.Project)
                        {
                            if (info.Type == TortaTix.Roads.Sections.ProfileType.Project)
                            {
                                comboNameTo.Items.Add(info.Name, info);
                                break;
                            }
                        }
                        else if (type == TortaTix.Roads.Sections.ProfileType.Generic)
                        {
                            if (info.Type == TortaTix.Roads.Sections.ProfileType.Generic)
                            {
                                comboNameTo.Items.Add(info.Name, info);
                            }
                        }
                    }
                }
            }

            if (comboNameTo.Items.Count == 1)
            {
                comboNameTo.SelectedIndex = 0;
            }
            else
            {
                comboNameTo.SelectedValue = null;
                comboCategoryTo.SelectedValue = null;
            }
        }

        /// <summary>
        /// Project is not added here, so a project profile can only be the second profile of a
        /// pair.
        /// </summary>
        private void FillComboType()
        {
            if (Sections.CheckIfExists(TortaTix.Roads.Sections.ProfileType.NaturalTerrain))
            {
                comboType.Items.Add(DlgProfileGroupStrings.String1, TortaTix.Roads.Sections.ProfileType.NaturalTerrain);
            }
            if (Sections.CheckIfExists(TortaTix.Roads.Sections.ProfileType.Measurement))
            {
                comboType.Items.Add(DlgProfileGroupStrings.String2, TortaTix.Roads.Sections.ProfileType.Measurement);
            }
            if (Sections.CheckIfExists(TortaTix.Roads.Sections.ProfileType.GeologicalLevel))
            {
                comboType.Items.Add(DlgProfileGroupStrings.String3, TortaTix.Roads.Sections.ProfileType.GeologicalLevel);
            }
            if (Sections.CheckIfExists(TortaTix.Roads.Sections.ProfileType.Generic))
            {
                comboType.Items.Add(DlgProfileGroupStrings.Generic, TortaTix.Roads.Sections.ProfileType.Generic);
            }
        }

        /// <summary>
        /// Builds the second-type list from the first type, offering only types the sections
        /// contain. The resulting pairs are NaturalTerrain to Measurement, GeologicalLevel, Project
        /// or Generic; Measurement to Measurement, Project or Generic; GeologicalLevel to
        /// GeologicalLevel or Project; Generic to Generic. These are the same pairs DoCalculation
        /// dispatches on.
        /// </summary>
        private void FillComboTypeTo()
        {
            comboTypeTo.SelectedValue = null;
            comboTypeTo.Items.Clear();
            if (comboType.SelectedValue == null)
            {
                return;
            }

            TortaTix.Roads.Sections.ProfileType profileType = (TortaTix.Roads.Sections.ProfileType)comboType.SelectedValue;

            if (profileType == TortaTix.Roads.Sections.ProfileType.NaturalTerrain ||
                profileType == TortaTix.Roads.Sections.ProfileType.Measurement ||
                profileType == TortaTix.Roads.Sections.ProfileType.Project)
            {
                if (Sections.CheckIfExists(TortaTix.Roads.Sections.ProfileType.Measurement))
                {
                    comboTypeTo.Items.Add(DlgProfileGroupStrings.String2, TortaTix.Roads.Sections.ProfileType.Measurement);
                }
            }

            if (profileType == TortaTix.Roads.Sections.ProfileType.NaturalTerrain ||
                profileType == TortaTix.Roads.Sections.ProfileType.GeologicalLevel)
            {
                if (Sections.CheckIfExists(TortaTix.Roads.Sections.ProfileType.GeologicalLevel))
                {
                    comboTypeTo.Items.Add(DlgProfileGroupStrings.String3, TortaTix.Roads.Sections.ProfileType.GeologicalLevel);
                }
            }

            if (profileType == TortaTix.Roads.Sections.ProfileType.NaturalTerrain ||
                profileType == TortaTix.Roads.Sections.ProfileType.Measurement ||
                profileType == TortaTix.Roads.Sections.ProfileType.GeologicalLevel)
            {
                if (Sections.CheckIfExists(TortaTix.Roads.Sections.ProfileType.Project))
                {
                    comboTypeTo.Items.Add(DlgProfileGroupStrings.String4, TortaTix.Roads.Sections.ProfileType.Project);
                }
            }
            if (profileType == TortaTix.Roads.Sections.ProfileType.NaturalTerrain ||
               profileType == TortaTix.Roads.Sections.ProfileType.Measurement ||
               profileType == TortaTix.Roads.Sections.ProfileType.Generic)
            {
                if (Sections.CheckIfExists(TortaTix.Roads.Sections.ProfileType.Generic))
                {
                    comboTypeTo.Items.Add(DlgProfileGroupStrings.Generic, TortaTix.Roads.Sections.ProfileType.Generic);
                }
            }
        }

        /// <summary>
        /// Fills the read-only From fields from ProfileInfo, or resets them when nothing is
        /// selected; for measurement profiles the number and date are copied from the info.
        /// </summary>
        private void RefreshProfile()
        {
            if (ProfileInfo == null)
            {
                editDesc.Text = "";
                editNumber.Value = 0;
                calendarDate.Value = DateTime.Today;
                comboCategory.SelectedValue = -1;
                return;
            }

            editDesc.Text = ProfileInfo.Description;
            if ((TortaTix.Roads.Sections.ProfileType)comboType.SelectedValue == TortaTix.Roads.Sections.ProfileType.Measurement)
            {
                editNumber.Text = ProfileInfo.MeasurementNumber.ToString();
                calendarDate.Value = ProfileInfo.Date;
            }
            else if ((TortaTix.Roads.Sections.ProfileType)comboType.SelectedValue == TortaTix.Roads.Sections.ProfileType.GeologicalLevel)
            {
                comboCategory.SelectedValue = comboName.SelectedValue;
            }
        }

        /// <summary>
        /// To-side counterpart of RefreshProfile, reading ProfileInfoTo and comboTypeTo.
        /// </summary>
        private void RefreshProfileTo()
        {
            if (ProfileInfoTo == null)
            {
                editDescTo.Text = "";
                editNumberTo.Value = 0;
                calendarDateTo.Value = DateTime.Today;
                comboCategoryTo.SelectedValue = -1;
                return;
            }

            editDescTo.Text = ProfileInfoTo.Description;
            if ((TortaTix.Roads.Sections.ProfileType)comboTypeTo.SelectedValue == TortaTix.Roads.Sections.ProfileType.Measurement)
            {
                editNumberTo.Text = ProfileInfoTo.MeasurementNumber.ToString();
                calendarDateTo.Value = ProfileInfoTo.Date;
            }
            else if ((TortaTix.Roads.Sections.ProfileType)comboTypeTo.SelectedValue == TortaTix.Roads.Sections.ProfileType.GeologicalLevel)
            {
                comboCategoryTo.SelectedValue = comboNameTo.SelectedValue;
            }
        }

        /// <summary>
        /// Each method radio clears results and records its method; the new method takes effect at
        /// the next calculation.
        /// </summary>
        private void radioSemiAddition_CheckedChanged(object sender, EventArgs e)
        {
            ClearAllData();
            calculationMethod = TortaTix.Roads.Sections.Volumes.CalculationMethod.SemiAddition;
        }

        private void radioPrism_CheckedChanged(object sender, EventArgs e)
        {
            ClearAllData();
            calculationMethod = TortaTix.Roads.Sections.Volumes.CalculationMethod.Prismoidal;
        }

        /// <summary>
        /// Type radios act only after Load and only for the radio that became checked, so the event
        /// of the radio being unchecked does not change the type.
        /// </summary>
        private void radioProfiles_CheckedChanged(object sender, EventArgs e)
        {
            if (initializing == false)
            {
                if (radioProfiles.Checked)
                {
                    ClearAllData();
                    calculationType = TortaTix.Roads.Sections.Volumes.CalculationType.Profiles;
                    ChangeControls();
                }
            }
        }

        private void radioPavement_CheckedChanged(object sender, EventArgs e)
        {
            if (initializing == false)
            {
                if (radioPavement.Checked)
                {
                    ClearAllData();
                    calculationType = TortaTix.Roads.Sections.Volumes.CalculationType.Pavement;
                    ChangeControls();
                };
            }
        }

        private void radioCategories_CheckedChanged(object sender, EventArgs e)
        {
            if (initializing == false)
            {
                if (radioCategories.Checked == true)
                {
                    ClearAllData();
                    calculationType = TortaTix.Roads.Sections.Volumes.CalculationType.Categories;
                    ChangeControls();
                }
            }
        }

        private void radioVegetal_CheckedChanged(object sender, EventArgs e)
        {
            if (initializing == false)
            {
                if (radioVegetal.Checked == true)
                {
                    ClearAllData();
                    calculationType = TortaTix.Roads.Sections.Volumes.CalculationType.Vegetal;
                    ChangeControls();
                }
            }
        }

        /// <summary>
        /// Shows the input group and result labels that fit calculationType: Profiles shows the
        /// From and To groups with cut and fill, Categories three category labels, Vegetal and
        /// Pavement a single total, and Pavement alone the template and curve options.
        /// </summary>
        private void ChangeControls()
        {
            if (calculationType == TortaTix.Roads.Sections.Volumes.CalculationType.Profiles)
            {
                groupPavement.Visible = false;
                groupTrapezoid.Visible = false;
                groupFrom.Visible = true;
                groupTo.Visible = true;
                labelX.Visible = true;

                labelCut.Text = DlgStyleStrings.Cut;
                labelCut.Visible = true;
                labelCutValue.Visible = true;
                labelFill.Text = DlgStyleStrings.Fill;
                labelFill.Visible = true;
                labelFillValue.Visible = true;
                labelThird.Visible = false;
                labelThirdValue.Visible = false;
                labelFillFirst.Visible = false;
                labelFillFirstValue.Visible = false;
            }

            if (calculationType == TortaTix.Roads.Sections.Volumes.CalculationType.Categories)
            {
                groupPavement.Visible = false;
                groupTrapezoid.Visible = false;
                groupFrom.Visible = false;
                groupTo.Visible = false;
                labelX.Visible = false;

                labelCut.Text = DlgStyleStrings.FirstCategory;
                labelCut.Visible = true;
                labelCutValue.Visible = true;
                labelFill.Text = DlgStyleStrings.SecondCategory;
                labelFill.Visible = true;
                labelFillValue.Visible = true;
                labelThird.Visible = true;
                labelThirdValue.Visible = true;
                labelFillFirst.Visible = false;
                labelFillFirstValue.Visible = false;
            }
            else if (calculationType == TortaTix.Roads.Sections.Volumes.CalculationType.Vegetal)
            {
                groupPavement.Visible = false;
                groupTrapezoid.Visible = false;
                groupFrom.Visible = false;
                groupTo.Visible = false;
                labelX.Visible = false;

                labelCut.Text = DlgStyleStrings.Total;
                labelCut.Visible = true;
                labelCutValue.Visible = true;
                labelFill.Visible = false;
                labelFillValue.Visible = false;
                labelThird.Visible = false;
                labelThirdValue.Visible = false;
                labelFillFirst.Visible = false;
                labelFillFirstValue.Visible = false;
            }
            else if (calculationType == TortaTix.Roads.Sections.Volumes.CalculationType.Pavement)
            {
                groupPavement.Visible = true;
                groupTrapezoid.Visible = true;
                groupFrom.Visible = false;
                groupTo.Visible = false;
                labelX.Visible = false;

                labelCut.Text = DlgStyleStrings.Total;
                labelCut.Visible = true;
                labelCutValue.Visible = true;
                labelFill.Visible = false;
                labelFillValue.Visible = false;
                labelThird.Visible = false;
                labelThirdValue.Visible = false;
                labelFillFirst.Visible = false;
                labelFillFirstValue.Visible = false;
            }
        }

        /// <summary>
        /// Runs a calculation only after ValidateFields passes. The curve options are sampled now,
        /// so toggling them later has no effect until the next run. On success running totals are
        /// written and Calculate stays disabled until ClearAllData enables it again.
        /// </summary>
        private void btCalculate_Click(object sender, EventArgs e)
        {
            if (ValidateFields() == false)
            {
                return;
            }

            VolumeByPlateAreasSpiral = chkClothoidTrapezoid.Checked;
            VolumeByPlateAreasCircular = chkCircularTrapezoid.Checked;
            bool output = DoCalculation();

            if (output)
            {
                DoSigmaCalculation();

                btClear.Enabled = true;
                btCalculate.Enabled = false;
                btShowTable.Enabled = true;
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Closing with Cancel leaves the sections and the project document untouched; the
            // volumes object keeps whatever the last calculation wrote.
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Resets both profile type choices as well as the results; the calculation type and method
        /// radios keep their state.
        /// </summary>
        private void btClear_Click(object sender, EventArgs e)
        {
            ClearAllData();
            comboType.SelectedValue = null;
            comboTypeTo.SelectedValue = null;
        }

        /// <summary>
        /// Called by the range, profile, method and type handlers: blanks the results, enables
        /// Calculate, disables Clear and Show Table, and deselects the pavement layer, so a later
        /// Pavement run needs the layer picked again.
        /// </summary>
        private void ClearAllData()
        {
            CleanCutFillValues();
            btClear.Enabled = false;
            btCalculate.Enabled = true;
            btShowTable.Enabled = false;
            comboNamePavement.SelectedValue = null;
        }

        private bool IsClean()
        {
            if (labelCutValue.Text == "")
            {
                return true;
            }

            return false;
        }

        private void CleanCutFillValues()
        {
            labelCutValue.Text = "";
            labelFillValue.Text = "";
            labelThirdValue.Text = "";
            labelFillFirstValue.Text = "";
        }

        /// <summary>
        /// Calls SetCurrentValues(0) on the volumes and shows them modally in DlgViewVolumes; the
        /// button is enabled after a successful calculation and disabled by ClearAllData.
        /// </summary>
        private void btShowTable_Click(object sender, EventArgs e)
        {
            Volumes.SetCurrentValues(0);

            DlgViewVolumes dlgView = new DlgViewVolumes(Volumes);
            dlgView.ShowDialog();
        }

        /// <summary>
        /// Stores the volumes once the inherited ValidateControls passes: they join the sections'
        /// volume list, are registered in the project document under the sections' Guid, and the
        /// road document is flagged as changed.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            if (ValidateControls() == false)
            {
                return;
            }

            this.Sections.Volumes.Add(Volumes);
            ProjectDoc.AddItem(Sections.Guid, Volumes);

            RoadDoc.Changed = true;
        }

        /// <summary>
        /// Template and layer-type changes both rebuild the pavement layer list, which needs both
        /// to be selected.
        /// </summary>
        private void comboTemplate_SelectedValueChanged(object sender, EventArgs e)
        {
            FillComboNamePavement();
        }

        private void comboTypePavement_SelectedIndexChanged(object sender, EventArgs e)
        {
            FillComboNamePavement();
        }

        /// <summary>
        /// Lists the layers of the chosen type from every platform of the selected template that
        /// has a pavement. CalculatePavement later matches layers on each stake's project profile
        /// by type and name, not by this object.
        /// </summary>
        private void FillComboNamePavement()
        {
            comboNamePavement.Items.Clear();
            if (comboTemplate.SelectedValue != null)
            {
                TortaTix.Roads.Sections.Template.CPTemplate template = (TortaTix.Roads.Sections.Template.CPTemplate)comboTemplate.SelectedValue;
                if (template != null && comboTypePavement.SelectedValue != null)
                {
                    TortaTix.Roads.Sections.Template.PavementLayerType pavementType =
                        (TortaTix.Roads.Sections.Template.PavementLayerType)comboTypePavement.SelectedValue;

                    List<int> pointIndexList = new List<int>();
                    List<TortaTix.Roads.Sections.Template.CPPlatform> platformList = template.GetPlatforms(ref pointIndexList);
                    List<TortaTix.Roads.Sections.Template.CPPavementLayer> pavementList;
                    foreach (TortaTix.Roads.Sections.Template.CPPlatform platform in platformList)
                    {
                        if (platform.Pavement != null)
                        {
                            pavementList = new List<TortaTix.Roads.Sections.Template.CPPavementLayer>();
                            platform.Pavement.GetLayers(pavementType, ref pavementList);
                            foreach (TortaTix.Roads.Sections.Template.CPPavementLayer pavement in pavementList)
                            {
                                comboNamePavement.Items.Add(new UIComboBoxItem(pavement.Name, pavement));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows the selected pavement layer's description, or blanks it when no layer is selected.
        /// </summary>
        private void comboName_SelectedValueChanged(object sender, EventArgs e)
        {
            if (comboNamePavement.SelectedValue != null)
            {
                TortaTix.Roads.Sections.Template.CPPavementLayer pavement =
                    (TortaTix.Roads.Sections.Template.CPPavementLayer)comboNamePavement.SelectedValue;
                editDescriptionPavement.Text = pavement.Description;
            }
            else
            {
                editDescriptionPavement.Text = "";
            }
        }

        /// <summary>
        /// Document fields and OK are usable only while the box is checked; the dialog grows to
        /// show them and shrinks back otherwise, using the same compact size and Cancel position as
        /// Load.
        /// </summary>
        private void checkCreateDocument_CheckedChanged(object sender, EventArgs e)
        {
            editName.Enabled = checkCreateDocument.Checked;
            editAuthor.Enabled = checkCreateDocument.Checked;
            calendarDate.Enabled = checkCreateDocument.Checked;
            editDescription.Enabled = checkCreateDocument.Checked;
            buttonOk.Visible = checkCreateDocument.Checked;

            if (checkCreateDocument.Checked == true)
            {
                this.Size = new Size(this.Size.Width, 770);
                groupDocument.FrameStyle = Janus.Windows.EditControls.FrameStyle.Etched;
                buttonCancel.Location = new Point(699, 698);
            }
            else
            {
                this.Size = new Size(this.Size.Width, 550);
                groupDocument.FrameStyle = Janus.Windows.EditControls.FrameStyle.Flat;
                buttonCancel.Location = new Point(585, 412);
            }
        }

        /// <summary>
        /// Checks the stake range first: both ends chosen and the end not before the start,
        /// compared by combo index, so choosing the same stake twice passes. Profile choices are
        /// checked only for the Profiles type.
        /// </summary>
        private bool ValidateFields()
        {
            int startIdx = comboInitialProgressive.SelectedIndex;
            int endIdx = comboEndProgressive.SelectedIndex;
            if (startIdx == -1)
            {
                SysaNix.CPUserMessage.ShowError(DlgStyleStrings.InitalProgMustbeInformed);
                return false;
            }
            if (endIdx == -1)
            {
                SysaNix.CPUserMessage.ShowError(DlgStyleStrings.FinalProgMustbeInformed);
                return false;
            }

            if (endIdx < startIdx)
            {
                SysaNix.CPUserMessage.ShowError(DlgStyleStrings.InitialMustBeSmaller);
                return false;
            }

            if (calculationType == TortaTix.Roads.Sections.Volumes.CalculationType.Profiles)
            {
                if (!ValidateControlsFrom())
                {
                    return false;
                }
                if (!ValidateControlsTo())
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The From side needs both a type and a profile name.
        /// </summary>
        private bool ValidateControlsFrom()
        {
            if (comboType.SelectedIndex == -1)
            {
                SysaNix.CPUserMessage.Show(DlgProfileGroupStrings.String5, SysaNix.MessageType.Warning);
                return false;
            }
            if (comboName.SelectedIndex == -1)
            {
                SysaNix.CPUserMessage.Show(DlgProfileGroupStrings.String6, SysaNix.MessageType.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// The same profile info on both sides is refused before the To type and name are checked.
        /// </summary>
        private bool ValidateControlsTo()
        {
            if (ProfileInfo != null && ProfileInfoTo != null && ProfileInfo == ProfileInfoTo)
            {
                SysaNix.CPUserMessage.Show(DlgProfileGroupStrings.String11, SysaNix.MessageType.Warning);
                return false;
            }
            if (comboTypeTo.SelectedIndex == -1)
            {
                SysaNix.CPUserMessage.Show(DlgProfileGroupStrings.String12, SysaNix.MessageType.Warning);
                return false;
            }
            if (comboNameTo.SelectedIndex == -1)
            {
                SysaNix.CPUserMessage.Show(DlgProfileGroupStrings.String13, SysaNix.MessageType.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Resets the result containers, then for each stake inside the chosen progressive range
        /// checks the basic profiles, fills the stake's area slots with the routine for the current
        /// type, and from the second kept stake on turns the pair of area sets into volumes added
        /// to the totals. It returns false as soon as a stake cannot be computed, after the failing
        /// routine shows its message, leaving partial results in Volumes; on success it writes the
        /// result labels and description.
        /// </summary>
        private bool DoCalculation()
        {
            double progressiveInitial = ((TortaTix.Roads.HorizontalAlignment.CPStake)comboInitialProgressive.SelectedValue).Progressive.Value;
            double progressiveEnd = ((TortaTix.Roads.HorizontalAlignment.CPStake)comboEndProgressive.SelectedValue).Progressive.Value;
            // Slot layout of the five-element area and volume arrays used by the routines below: 0
            // main cut and fill, 1 to 3 first to third soil category, 4 vegetal layer.
            Volumes.StakeAreas = new System.ComponentModel.BindingList<TortaTix.Roads.Sections.Volumes.CPStakeAreas>();
            Volumes.VolumeCut = new double[5];
            Volumes.VolumeFill = new double[5];

            // previousStakeAreas is the last stake kept for volume pairing; isFirstStake stays
            // true until one stake has been kept.
            TortaTix.Roads.Sections.Volumes.CPStakeAreas previousStakeAreas = null;
            double previousProgressive = 0;
            bool isFirstStake = true;
            Volumes.Type = this.calculationType;

            // Measurement numbers are stored with the volumes only for the Profiles type, and only
            // for the side that uses a measurement profile.
            if (calculationType == TortaTix.Roads.Sections.Volumes.CalculationType.Profiles)
            {
                Volumes.FirstProfile = firstProfile;
                Volumes.SecondProfile = secondProfile;
                if (firstProfile == TortaTix.Roads.Sections.ProfileType.Measurement)
                {
                    Volumes.FirstMeasurement = Convert.ToInt32(editNumber.Value);
                }
                if (secondProfile == TortaTix.Roads.Sections.ProfileType.Measurement)
                {
                    Volumes.SecondMeasurement = Convert.ToInt32(editNumberTo.Value);
                }
            }
            Volumes.Method = calculationMethod;
            StringBuilder warnMsg = new StringBuilder();
            // The break at the first stake beyond the final progressive means later stakes are
            // never examined, so the loop relies on GetStakes being in ascending progressive
            // order; stakes before the initial progressive are skipped.
            for (int i = 0; i < Volumes.GetStakes.Count; i++)
            {
                TortaTix.Roads.HorizontalAlignment.CPStake stake = Volumes.GetStakes[i];
                if (stake.Progressive < progressiveInitial)
                {
                    continue;
                }
                if (stake.Progressive > progressiveEnd)
                {
                    break;
                }
                TortaTix.Roads.Sections.Volumes.CPStakeAreas stakeAreas = new TortaTix.Roads.Sections.Volumes.CPStakeAreas(Settings.RoadSettings.StakingNotation, Sections.Stakeout.StakeoutInterval);

                // Evaluated before this stake is kept, using the stake just before it in GetStakes
                // rather than the previous kept stake.
                bool isInsideInterference = IsInsideInterference(i, isFirstStake);
                stakeAreas.Stake = stake;
                TortaTix.Roads.Sections.CPSectionProfile profileNaturalTerrain = null;
                TortaTix.Roads.Sections.CPSectionProfileProject profileProject = null;
                bool isInterference = false;
                // False aborts the whole run. isInterference set means a superelevation or
                // widening stake lacked a basic profile; the stake is then skipped without
                // becoming the previous stake.
                if (CheckForBasicProfiles(stake, ref profileNaturalTerrain, ref profileProject, ref warnMsg, ref isInterference))
                {
                    if (isInterference == false)
                    {
                        // Totals restart while no stake has been kept yet.
                        if (isFirstStake)
                        {
                            for (int j = 0; j < 5; j++)
                            {
                                Volumes.VolumeCut[j] = 0;
                                Volumes.VolumeFill[j] = 0;
                            }
                        }
                        // Dispatches on the From and To pair; a pair not listed here runs no area
                        // routine for the stake.
                        if (calculationType == TortaTix.Roads.Sections.Volumes.CalculationType.Profiles)
                        {
                            if (firstProfile == TortaTix.Roads.Sections.ProfileType.NaturalTerrain && secondProfile == TortaTix.Roads.Sections.ProfileType.Project)
                            {
                                if (CalculateTerrainProject(stakeAreas, profileNaturalTerrain, profileProject) == false)
                                {
                                    return false;
                                }
                            }
                            else if (firstProfile == TortaTix.Roads.Sections.ProfileType.NaturalTerrain && secondProfile == TortaTix.Roads.Sections.ProfileType.Measurement)
                            {
                                if (CalculateTerrainMeasurement(stakeAreas, profileNaturalTerrain) == false)
                                {
                                    return false;
                                }
                            }
                            else if (firstProfile == TortaTix.Roads.Sections.ProfileType.NaturalTerrain && secondProfile == TortaTix.Roads.Sections.ProfileType.GeologicalLevel)
                            {
                                if (CalculateTerrainGeological(stakeAreas, profileNaturalTerrain, profileProject) == false)
                                {
                                    return false;
                                }
                            }
                            else if (firstProfile == TortaTix.Roads.Sections.ProfileType.NaturalTerrain && secondProfile == TortaTix.Roads.Sections.ProfileType.Generic)
                            {
                                if (CalculateTerrainGeneric(stakeAreas, profileNaturalTerrain) == false)
                                {
                                    return false;
                                }
                            }
                            else if (firstProfile == TortaTix.Roads.Sections.ProfileType.Measurement && secondProfile == TortaTix.Roads.Sections.ProfileType.Measurement)
                            {
                                if (CalculateMeasurementMeasurement(stakeAreas) == false)
                                {
                                    return false;
                                }
                            }
                            else if (firstProfile == TortaTix.Roads.Sections.ProfileType.Measurement && secondProfile == TortaTix.Roads.Sections.ProfileType.Project)
                            {
                                if (CalculateMeasurementProject(stakeAreas, profileProject) == false)
                                {
                                    return false;
                                }
                            }
                            else if (firstProfile == TortaTix.Roads.Sections.ProfileType.Measurement && secondProfile == TortaTix.Roads.Sections.ProfileType.Generic)
                            {
                                if (CalculateMeasurementGeneric(stakeAreas) == false)
                                {
                                    return false;
                                }
                            }
                            else if (firstProfile == TortaTix.Roads.Sections.ProfileType.GeologicalLevel && secondProfile == TortaTix.Roads.Sections.ProfileType.Project)
                            {
                                if (CalculateGeologicalProject(stakeAreas, profileProject) == false)
                                {
                                    return false;
                                }
                            }
                            else if (firstProfile == TortaTix.Roads.Sections.ProfileType.GeologicalLevel && secondProfile == TortaTix.Roads.Sections.ProfileType.GeologicalLevel)
                            {
                                if (CalculateGeologicalGeological(stakeAreas) == false)
                                {
                                    return false;
                                }
                            }
                            else if (firstProfile == TortaTix.Roads.Sections.ProfileType.Generic && secondProfile == TortaTix.Roads.Sections.ProfileType.Generic)
                            {
                                if (CalculateGenericGeneric(stakeAreas) == false)
                                {
                                    return false;
                                }
                            }
                        }
                        else if (calculationType == TortaTix.Roads.Sections.Volumes.CalculationType.Categories)
                        {
                            if (CalculateCategories(stakeAreas, profileNaturalTerrain, profileProject) == false)
                            {
                                return false;
                            }
                        }
                        else if (calculationType == TortaTix.Roads.Sections.Volumes.CalculationType.Vegetal)
                        {
                            if (CalculateProfileAreas(stakeAreas, profileNaturalTerrain, profileProject, 0) == false)
                            {
                                return false;
                            }
                            CalculateVegetalLayer(stakeAreas);
                        }
                        else // calculationType == TortaTix.Roads.Sections.Volumes.CalculationType.PlateByArea
                        {
                            // The pavement layer choice is checked inside the loop, so a missing
                            // choice fails on the first stake that passes the profile checks.
                            if (comboTypePavement.SelectedValue == null || comboNamePavement.SelectedValue == null)
                            {
                                SysaNix.CPUserMessage.ShowError(DlgStyleStrings.PavementTypeMustBeInformed);
                                return false;
                            }
                            TortaTix.Roads.Sections.Template.PavementLayerType pavementType = (TortaTix.Roads.Sections.Template.PavementLayerType)comboTypePavement.SelectedValue;
                            TortaTix.Roads.Sections.Template.CPPavementLayer layer = (TortaTix.Roads.Sections.Template.CPPavementLayer)this.comboNamePavement.SelectedValue;
                            CalculatePavement(stakeAreas, profileProject, pavementType, layer);

                            // On curve stakes the section centroid is stored for
                            // CalculateVolumeByPappus, which needs it on both stakes of a span.
                            if (VolumeByPlateAreasCircular || VolumeByPlateAreasSpiral)
                            {
                                isInterference = StakeInCurve(i);
                                if (isInterference)
                                    CalculatePavimentSectionCentroid(stakeAreas, profileProject, pavementType, layer);
                            }
                        }

                        // The first kept stake only provides end areas; volumes start with the
                        // second.
                        if (!isFirstStake)
                        {
                            // When the midpoint to the previous stake lies inside an interference,
                            // this stake becomes the new previous stake without a volume and
                            // without being added to StakeAreas, so that span contributes nothing
                            // to the totals.
                            if (isInsideInterference)
                            {
                                previousStakeAreas = stakeAreas;
                                previousProgressive = stake.Progressive.Value;
                                isFirstStake = false;
                                continue;
                            }
                            // Span length from the previous kept stake; progressives 120 and 140
                            // give 20.
                            stakeAreas.Distance = Volumes.GetStakes[i].Progressive.Value - previousProgressive;
                            // Pappus applies only for Pavement with a curve option on, a
                            // non-tangent stake, and a circular curve under the circular option or
                            // a spiral under the clothoid option. An invalid revolution center
                            // falls back to CalculateVolume, while a failed center calculation
                            // aborts the run.
                            bool pappusApplies = CheckTypePappus(i);
                            bool volumeByPappus = false;
                            if (VolumeByPlateAreasCircular || VolumeByPlateAreasSpiral)
                                if (calculationType == TortaTix.Roads.Sections.Volumes.CalculationType.Pavement)
                                    if (pappusApplies)
                                    {
                                        TortaTix.Point.CPPoint3D RevolutionCenter = new TortaTix.Point.CPPoint3D();
                                        double dTheta = Double.PositiveInfinity;

                                        if (VolumeByPlateAreasCircular && stake.CurveH.CurveType == TortaTix.CurveHType.Circular
                                            || this.VolumeByPlateAreasSpiral && ((stake.CurveH.CurveType == TortaTix.CurveHType.IncomingSpiral ||
                                                                                    stake.CurveH.CurveType == TortaTix.CurveHType.IncomingSpiral ||
                                                                                    stake.CurveH.CurveType == TortaTix.CurveHType.OutgoingSpiral)))
                                        {
                                            if (CalculateRevolutionCenterAndAngle(i, ref RevolutionCenter, ref dTheta))
                                            {
                                                if(RevolutionCenter.IsValid())
                                                {
                                                    CalculateVolumeByPappus(previousStakeAreas, stakeAreas, dTheta, RevolutionCenter);
                                                    volumeByPappus = true;
                                                };
                                            }
                                            else
                                            { return false; }
                                        }
                                    }

                            if (volumeByPappus == false)
                                CalculateVolume(previousStakeAreas, stakeAreas);

                            // Adds the span's five volume slots to the totals.
                            for (int j = 0; j < 5; j++)
                            {
                                Volumes.VolumeCut[j] += stakeAreas.AllVolumesCut[j];
                                Volumes.VolumeFill[j] += stakeAreas.AllVolumesFill[j];
                            }
                        }
                        Volumes.StakeAreas.Add(stakeAreas);
                        previousStakeAreas = stakeAreas;
                        previousProgressive = stake.Progressive.Value;
                    }
                }
                else
                {
                    return false;
                }

                // Stays true only while every stake examined so far was skipped.
                isFirstStake = previousStakeAreas == null;
            }

            // Skipped superelevation or widening stakes are reported together in one message once
            // the loop ends.
            if (warnMsg.Length > 0)
            {
                SysaNix.CPUserMessage.Show(warnMsg.ToString(), SysaNix.MessageType.Message);
            }

            // Profiles shows slot 0 cut and fill and builds the description from
            // CalculationBetween followed by the first and second profile names.
            if (calculationType == TortaTix.Roads.Sections.Volumes.CalculationType.Profiles)
            {
                labelCutValue.Text = SysaNix.CPFormatter.FormatValue(Volumes.VolumeCut[0], Settings.VolumePrecision) + " m³";
                labelFillValue.Text = SysaNix.CPFormatter.FormatValue(Volumes.VolumeFill[0], Settings.VolumePrecision) + " m³";
                editDescription.Text = DlgStyleStrings.CalculationBetween;

                if (Volumes.FirstProfile == TortaTix.Roads.Sections.ProfileType.Generic)
                {
                    editDescription.Text += DlgStyleStrings.GenericX;
                }
                else if (Volumes.FirstProfile == TortaTix.Roads.Sections.ProfileType.GeologicalLevel)
                {
                    editDescription.Text += DlgStyleStrings.GeologicaLayer + Volumes.FirstGeoLayer + " X ";
                }
                else if (Volumes.FirstProfile == TortaTix.Roads.Sections.ProfileType.Measurement)
                {
                    editDescription.Text += DlgStyleStrings.Measurement + Volumes.FirstMeasurement.ToString() + " X ";
                }
                else if (Volumes.FirstProfile == TortaTix.Roads.Sections.ProfileType.NaturalTerrain)
                {
                    editDescription.Text += DlgStyleStrings.NaturalTerrainX;
                }
                else if (Volumes.FirstProfile == TortaTix.Roads.Sections.ProfileType.Project)
                {
                    editDescription.Text += DlgStyleStrings.ProjectX;
                }

                if (Volumes.SecondProfile == TortaTix.Roads.Sections.ProfileType.Generic)
                {
                    editDescription.Text += DlgStyleStrings.Generic;
                }
                else if (Volumes.SecondProfile == TortaTix.Roads.Sections.ProfileType.GeologicalLevel)
                {
                    editDescription.Text += DlgStyleStrings.GeologicaLayer + Volumes.SecondGeoLayer;
                }
                else if (Volumes.SecondProfile == TortaTix.Roads.Sections.ProfileType.Measurement)
                {
                    editDescription.Text += DlgStyleStrings.Measurement + Volumes.SecondMeasurement.ToString();
                }
                else if (Volumes.SecondProfile == TortaTix.Roads.Sections.ProfileType.NaturalTerrain)
                {
                    editDescription.Text += DlgStyleStrings.NaturalTerrain;
                }
                else if (Volumes.SecondProfile == TortaTix.Roads.Sections.ProfileType.Project)
                {
                    editDescription.Text += DlgStyleStrings.Project;
                }
            }
            else if (calculationType == TortaTix.Roads.Sections.Volumes.CalculationType.Categories)
            {
                // Categories shows the cut of slots 1 to 3 and the fill of slot 0.
                labelCutValue.Text = SysaNix.CPFormatter.FormatValue(Volumes.VolumeCut[1], Settings.VolumePrecision) + " m³";
                labelFillValue.Text = SysaNix.CPFormatter.FormatValue(Volumes.VolumeCut[2], Settings.VolumePrecision) + " m³";
                labelThirdValue.Text = SysaNix.CPFormatter.FormatValue(Volumes.VolumeCut[3], Settings.VolumePrecision) + " m³";
                labelFillFirstValue.Text = SysaNix.CPFormatter.FormatValue(Volumes.VolumeFill[0], Settings.VolumePrecision) + " m³";
                editDescription.Text = DlgStyleStrings.VolumeSoilCategories;
            }
            else if (calculationType == TortaTix.Roads.Sections.Volumes.CalculationType.Vegetal)
            {
                // Vegetal shows slot 4 cut plus fill as one total.
                labelCutValue.Text = SysaNix.CPFormatter.FormatValue(Volumes.VolumeCut[4] + Volumes.VolumeFill[4], Settings.VolumePrecision) + " m³";
                editDescription.Text = DlgStyleStrings.VolumePavementLayers;
            }
            else if (calculationType == TortaTix.Roads.Sections.Volumes.CalculationType.Pavement)
            {
                // Pavement areas are stored as fill, so the total is slot 0 fill.
                labelCutValue.Text = SysaNix.CPFormatter.FormatValue(Volumes.VolumeFill[0], Settings.VolumePrecision) + " m³";
            }

            return true;
        }

        /// <summary>
        /// Writes running totals on the kept stakes in list order. Pavement and Categories add all
        /// five slots: with an earlier accumulated cut of 40 and a stake's cut volumes 10, 2, 3, 1
        /// and 0, the stake gets 56. Other types use one slot, 0 for Profiles and 4 for Vegetal.
        /// </summary>
        private void DoSigmaCalculation()
        {
            if (Volumes.Type == TortaTix.Roads.Sections.Volumes.CalculationType.Pavement ||
                Volumes.Type == TortaTix.Roads.Sections.Volumes.CalculationType.Categories)
            {
                Volumes.StakeAreas[0].AccumulateCutVolume = Volumes.StakeAreas[0].AllVolumesCut[0];
                Volumes.StakeAreas[0].AccumulateFillVolume = Volumes.StakeAreas[0].AllVolumesFill[0];
                Volumes.StakeAreas[0].AccumulateCutVolume = Volumes.StakeAreas[0].AccumulateCutVolume + Volumes.StakeAreas[0].AllVolumesCut[1];
                Volumes.StakeAreas[0].AccumulateFillVolume = Volumes.StakeAreas[0].AccumulateFillVolume + Volumes.StakeAreas[0].AllVolumesFill[1];
                Volumes.StakeAreas[0].AccumulateCutVolume = Volumes.StakeAreas[0].AccumulateCutVolume + Volumes.StakeAreas[0].AllVolumesCut[2];
                Volumes.StakeAreas[0].AccumulateFillVolume = Volumes.StakeAreas[0].AccumulateFillVolume + Volumes.StakeAreas[0].AllVolumesFill[2];
                Volumes.StakeAreas[0].AccumulateCutVolume = Volumes.StakeAreas[0].AccumulateCutVolume + Volumes.StakeAreas[0].AllVolumesCut[3];
                Volumes.StakeAreas[0].AccumulateFillVolume = Volumes.StakeAreas[0].AccumulateFillVolume + Volumes.StakeAreas[0].AllVolumesFill[3];
                Volumes.StakeAreas[0].AccumulateCutVolume = Volumes.StakeAreas[0].AccumulateCutVolume + Volumes.StakeAreas[0].AllVolumesCut[4];
                Volumes.StakeAreas[0].AccumulateFillVolume = Volumes.StakeAreas[0].AccumulateFillVolume + Volumes.StakeAreas[0].AllVolumesFill[4];
                for (int i = 1; i < Volumes.StakeAreas.Count; i++)
                {
                    Volumes.StakeAreas[i].AccumulateCutVolume = Volumes.StakeAreas[i - 1].AccumulateCutVolume + Volumes.StakeAreas[i].AllVolumesCut[0];
                    Volumes.StakeAreas[i].AccumulateFillVolume = Volumes.StakeAreas[i - 1].AccumulateFillVolume + Volumes.StakeAreas[i].AllVolumesFill[0];
                    Volumes.StakeAreas[i].AccumulateCutVolume = Volumes.StakeAreas[i].AccumulateCutVolume + Volumes.StakeAreas[i].AllVolumesCut[1];
                    Volumes.StakeAreas[i].AccumulateFillVolume = Volumes.StakeAreas[i].AccumulateFillVolume + Volumes.StakeAreas[i].AllVolumesFill[1];
                    Volumes.StakeAreas[i].AccumulateCutVolume = Volumes.StakeAreas[i].AccumulateCutVolume + Volumes.StakeAreas[i].AllVolumesCut[2];
                    Volumes.StakeAreas[i].AccumulateFillVolume = Volumes.StakeAreas[i].AccumulateFillVolume + Volumes.StakeAreas[i].AllVolumesFill[2];
                    Volumes.StakeAreas[i].AccumulateCutVolume = Volumes.StakeAreas[i].AccumulateCutVolume + Volumes.StakeAreas[i].AllVolumesCut[3];
                    Volumes.StakeAreas[i].AccumulateFillVolume = Volumes.StakeAreas[i].AccumulateFillVolume + Volumes.StakeAreas[i].AllVolumesFill[3];
                    Volumes.StakeAreas[i].AccumulateCutVolume = Volumes.StakeAreas[i].AccumulateCutVolume + Volumes.StakeAreas[i].AllVolumesCut[4];
                    Volumes.StakeAreas[i].AccumulateFillVolume = Volumes.StakeAreas[i].AccumulateFillVolume + Volumes.StakeAreas[i].AllVolumesFill[4];
                }
            }
            else
            {
                long index = 0;
                if (Volumes.Type == TortaTix.Roads.Sections.Volumes.CalculationType.Vegetal)
                {
                    index = 4;
                }
                Volumes.StakeAreas[0].AccumulateCutVolume = Volumes.StakeAreas[0].AllVolumesCut[index];
                Volumes.StakeAreas[0].AccumulateFillVolume = Volumes.StakeAreas[0].AllVolumesFill[index];

                for (int i = 1; i < Volumes.StakeAreas.Count; i++)
                {
                    Volumes.StakeAreas[i].AccumulateCutVolume = Volumes.StakeAreas[i - 1].AccumulateCutVolume + Volumes.StakeAreas[i].AllVolumesCut[index];
                    Volumes.StakeAreas[i].AccumulateFillVolume = Volumes.StakeAreas[i - 1].AccumulateFillVolume + Volumes.StakeAreas[i].AllVolumesFill[index];
                }
            }
        }

        /// <summary>
        /// Fetches the stake's natural terrain and project profiles and checks those the current
        /// type needs, each needing at least two points. A missing one aborts with an error, except
        /// on superelevation or widening stakes, where a warning line is appended and ignoreStake
        /// tells the caller to skip the stake. Pairs that look up their own profiles, such as
        /// Measurement with Measurement, require neither basic profile here.
        /// </summary>
        private bool CheckForBasicProfiles(TortaTix.Roads.HorizontalAlignment.CPStake stake,
            ref TortaTix.Roads.Sections.CPSectionProfile profileNaturalTerrain,
            ref TortaTix.Roads.Sections.CPSectionProfileProject profileProject,
            ref StringBuilder warnMsg,
            ref bool ignoreStake)
        {
            profileNaturalTerrain = stake.ProfileCollection.GetProfile(TortaTix.Roads.Sections.ProfileType.NaturalTerrain);
            profileProject = (TortaTix.Roads.Sections.CPSectionProfileProject)stake.ProfileCollection.GetProfile(TortaTix.Roads.Sections.ProfileType.Project);

            bool verifyNaturalTerrain = false;
            bool verifyProject = false;

            if (calculationType == TortaTix.Roads.Sections.Volumes.CalculationType.Profiles)
            {
                // Terrain paired with a project or geological profile needs both basic profiles,
                // because the geological routine also measures against the project.
                if ((firstProfile == TortaTix.Roads.Sections.ProfileType.NaturalTerrain && secondProfile == TortaTix.Roads.Sections.ProfileType.Project) ||
                    (firstProfile == TortaTix.Roads.Sections.ProfileType.NaturalTerrain && secondProfile == TortaTix.Roads.Sections.ProfileType.GeologicalLevel))
                {
                    verifyNaturalTerrain = true;
                    verifyProject = true;
                }
                else if (firstProfile == TortaTix.Roads.Sections.ProfileType.NaturalTerrain &&
                    (secondProfile == TortaTix.Roads.Sections.ProfileType.Measurement || secondProfile == TortaTix.Roads.Sections.ProfileType.Generic))
                {
                    verifyNaturalTerrain = true;
                    verifyProject = false;
                }
                else if ((firstProfile == TortaTix.Roads.Sections.ProfileType.Measurement && secondProfile == TortaTix.Roads.Sections.ProfileType.Project) ||
                    (firstProfile == TortaTix.Roads.Sections.ProfileType.GeologicalLevel && secondProfile == TortaTix.Roads.Sections.ProfileType.Project))
                {
                    verifyNaturalTerrain = false;
                    verifyProject = true;
                }
            }
            else if (calculationType == TortaTix.Roads.Sections.Volumes.CalculationType.Categories ||
                     calculationType == TortaTix.Roads.Sections.Volumes.CalculationType.Vegetal)
            {
                verifyNaturalTerrain = true;
                verifyProject = true;
            }
            else // calculationType == TortaTix.Roads.Sections.Volumes.CalculationType.PlateByArea
            {
                verifyNaturalTerrain = false;
                verifyProject = true;
            }

            // Superelevation and widening stakes may lack profiles without stopping the run; both
            // checks below can add a warning for the same stake.
            bool ignore = stake.IsSuperElevationType() || stake.IsWideningType();

            if (verifyNaturalTerrain)
            {
                if (profileNaturalTerrain == null || profileNaturalTerrain.Points.Count < 2)
                {
                    if (ignore)
                    {
                        string strWarn1 = string.Format(DlgStyleStrings.NoNaturalPoints1, SysaNix.CPStakeFormatter.ToString(stake.Progressive.Value,
                                                                                                                        RoadDoc.Settings.RoadSettings.StakingNotation,
                                                                                                                        Sections.Stakeout.StakeoutInterval));
                        strWarn1 += "\r\n";
                        warnMsg.Append(strWarn1);
                        ignore = true;
                        ignoreStake = true;
                    }
                    else
                    {
                        SysaNix.CPUserMessage.ShowError(string.Format(DlgStyleStrings.NoNaturalPoints, SysaNix.CPStakeFormatter.ToString(stake.Progressive.Value,
                                                                                                                                        RoadDoc.Settings.RoadSettings.StakingNotation,
                                                                                                                                        Sections.Stakeout.StakeoutInterval)));
                        return false;
                    }
                }
            }

            if (verifyProject)
            {
                if (profileProject == null || profileProject.Points.Count < 2)
                {
                    if (ignore)
                    {
                        string strWarn1 = string.Format(DlgStyleStrings.NoProjectPoints1, SysaNix.CPStakeFormatter.ToString(stake.Progressive.Value,
                                                                                                                        RoadDoc.Settings.RoadSettings.StakingNotation,
                                                                                                                        Sections.Stakeout.StakeoutInterval));
                        strWarn1 += "\r\n";
                        warnMsg.Append(strWarn1);
                        ignore = true;
                        ignoreStake = true;
                    }
                    else
                    {
                        SysaNix.CPUserMessage.ShowError(string.Format(DlgStyleStrings.NoProjectPoints, SysaNix.CPStakeFormatter.ToString(stake.Progressive.Value,
                                                                                                                                        RoadDoc.Settings.RoadSettings.StakingNotation,
                                                                                                                                        Sections.Stakeout.StakeoutInterval)));
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Slot 0 from terrain (first) to project (second); the vegetal layer is then removed from
        /// the cut and added to the fill.
        /// </summary>
        private bool CalculateTerrainProject(TortaTix.Roads.Sections.Volumes.CPStakeAreas stakeAreas,
                                             TortaTix.Roads.Sections.CPSectionProfile profileNaturalTerrain,
                                             TortaTix.Roads.Sections.CPSectionProfile profileProject)
        {
            CalculateProfileAreas(stakeAreas, profileNaturalTerrain, profileProject, 0);
            DiscountVegetalLayer(stakeAreas);
            return true;
        }

        /// <summary>
        /// The measurement profile is found by the number in the To field; fewer than two points
        /// counts as not found.
        /// </summary>
        private bool CalculateTerrainMeasurement(TortaTix.Roads.Sections.Volumes.CPStakeAreas stakeAreas, TortaTix.Roads.Sections.CPSectionProfile profileNaturalTerrain)
        {
            int measurement = Convert.ToInt32(editNumberTo.Value);
            Guid guid = Sections.GetMeasurementProfileGuid(measurement);
            TortaTix.Roads.Sections.CPSectionProfile measurementProfile = stakeAreas.Stake.GetProfile(guid);

            if (measurementProfile == null || measurementProfile.Points.Count <= 1)
            {
                SysaNix.CPUserMessage.ShowError(DlgStyleStrings.Measurement + measurement.ToString() + DlgStyleStrings.ProfileNotFound);
                return false;
            }

            CalculateProfileAreas(stakeAreas, profileNaturalTerrain, measurementProfile, 0);
            DiscountVegetalLayer(stakeAreas);
            return true;
        }

        /// <summary>
        /// Worked case: a terrain-to-project cut of 50 and a geological-to-project cut of 30 leave
        /// slot 0 with cut 20 and fill 0. The geological profile is looked up by the text shown in
        /// the To name combo.
        /// </summary>
        private bool CalculateTerrainGeological(TortaTix.Roads.Sections.Volumes.CPStakeAreas stakeAreas,
                                                TortaTix.Roads.Sections.CPSectionProfile profileNaturalTerrain,
                                                TortaTix.Roads.Sections.CPSectionProfile profileProject)
        {
            CalculateProfileAreas(stakeAreas, profileNaturalTerrain, profileProject, 0);
            double fillFirst = stakeAreas.AllAreasCut[0];

            string comboValue = comboNameTo.Text;
            Guid guid = Sections.GetGeologicalProfileGuid(comboValue);
            TortaTix.Roads.Sections.CPSectionProfile profileGeological = stakeAreas.Stake.GetProfile(guid);

            if (profileGeological == null || profileGeological.Points.Count <= 1)
            {
                SysaNix.CPUserMessage.ShowError(DlgStyleStrings.GeologicalProfile + comboValue + DlgStyleStrings.ProfileNotFound);
                return false;
            }

            CalculateProfileAreas(stakeAreas, profileGeological, profileProject, 0);
            stakeAreas.AllAreasFill[0] = 0;
            stakeAreas.AllAreasCut[0] = fillFirst - stakeAreas.AllAreasCut[0];

            return true;
        }

        /// <summary>
        /// The generic profile is taken from ProfileInfoTo's Guid on this stake.
        /// </summary>
        private bool CalculateTerrainGeneric(TortaTix.Roads.Sections.Volumes.CPStakeAreas stakeAreas,
                                             TortaTix.Roads.Sections.CPSectionProfile profileNaturalTerrain)
        {
            TortaTix.Roads.Sections.CPSectionProfile profileFrom = stakeAreas.Stake.GetProfile(ProfileInfoTo.Guid);
            if (profileFrom == null || profileFrom.Points.Count <= 1)
            {
                SysaNix.CPUserMessage.ShowError(DlgVolumeStrings.Generic_profile_not_found);
                return false;
            }
            CalculateProfileAreas(stakeAreas, profileNaturalTerrain, profileFrom, 0);
            return true;
        }

        /// <summary>
        /// Both measurement profiles are found by the numbers in the From and To fields; the first
        /// is the From side of the area difference.
        /// </summary>
        private bool CalculateMeasurementMeasurement(TortaTix.Roads.Sections.Volumes.CPStakeAreas stakeAreas)
        {
            int measure1 = Convert.ToInt32(editNumber.Value);
            int measure2 = Convert.ToInt32(editNumberTo.Value);

            Guid guid = Sections.GetMeasurementProfileGuid(measure1);
            TortaTix.Roads.Sections.CPSectionProfile profileMea1 = stakeAreas.Stake.GetProfile(guid);

            if (profileMea1 == null || profileMea1.Points.Count <= 1)
            {
                SysaNix.CPUserMessage.ShowError(DlgStyleStrings.Measurement + measure1.ToString() + DlgStyleStrings.ProfileNotFound);
                return false;
            }

            guid = Sections.GetMeasurementProfileGuid(measure2);
            TortaTix.Roads.Sections.CPSectionProfile profileMea2 = stakeAreas.Stake.GetProfile(guid);

            if (profileMea2 == null || profileMea2.Points.Count <= 1)
            {
                SysaNix.CPUserMessage.ShowError(DlgStyleStrings.Measurement + measure2.ToString() + DlgStyleStrings.ProfileNotFound);
                return false;
            }

            CalculateProfileAreas(stakeAreas, profileMea1, profileMea2, 0);

            return true;
        }

        /// <summary>
        /// Measurement profile from the From number against the stake's project profile.
        /// </summary>
        private bool CalculateMeasurementProject(TortaTix.Roads.Sections.Volumes.CPStakeAreas stakeAreas, TortaTix.Roads.Sections.CPSectionProfile profileProject)
        {
            int measure1 = Convert.ToInt32(editNumber.Value);

            Guid guid = Sections.GetMeasurementProfileGuid(measure1);
            TortaTix.Roads.Sections.CPSectionProfile profileMea1 = stakeAreas.Stake.GetProfile(guid);

            if (profileMea1 == null || profileMea1.Points.Count <= 1)
            {
                SysaNix.CPUserMessage.ShowError(DlgStyleStrings.Measurement + measure1.ToString() + DlgStyleStrings.ProfileNotFound);
                return false;
            }

            CalculateProfileAreas(stakeAreas, profileMea1, profileProject, 0);

            return true;
        }

        /// <summary>
        /// Measurement profile from the From number against the generic profile chosen on the To
        /// side.
        /// </summary>
        private bool CalculateMeasurementGeneric(TortaTix.Roads.Sections.Volumes.CPStakeAreas stakeAreas)
        {
            int measure1 = Convert.ToInt32(editNumber.Value);
            Guid guid = Sections.GetMeasurementProfileGuid(measure1);
            TortaTix.Roads.Sections.CPSectionProfile profileMea1 = stakeAreas.Stake.GetProfile(guid);

            if (profileMea1 == null || profileMea1.Points.Count <= 1)
            {
                SysaNix.CPUserMessage.ShowError(DlgStyleStrings.Measurement + measure1.ToString() + DlgStyleStrings.ProfileNotFound);
                return false;
            }

            TortaTix.Roads.Sections.CPSectionProfile profileGeneric = stakeAreas.Stake.GetProfile(ProfileInfoTo.Guid);
            if (profileGeneric == null || profileGeneric.Points.Count <= 1)
            {
                SysaNix.CPUserMessage.ShowError(DlgVolumeStrings.Generic_profile_not_found);
                return false;
            }

            CalculateProfileAreas(stakeAreas, profileMea1, profileGeneric, 0);
            return true;
        }

        /// <summary>
        /// Geological profile named in the To combo against the project profile.
        /// </summary>
        private bool CalculateGeologicalProject(TortaTix.Roads.Sections.Volumes.CPStakeAreas stakeAreas, TortaTix.Roads.Sections.CPSectionProfile profileProject)
        {
            string comboValue = comboNameTo.Text;
            Guid guid = Sections.GetGeologicalProfileGuid(comboValue);
            TortaTix.Roads.Sections.CPSectionProfile profileGeological = stakeAreas.Stake.GetProfile(guid);

            if (profileGeological == null || profileGeological.Points.Count <= 1)
            {
                SysaNix.CPUserMessage.ShowError(DlgStyleStrings.GeologicaLayer + comboValue + DlgStyleStrings.ProfileNotFound);
                return false;
            }

            CalculateProfileAreas(stakeAreas, profileGeological, profileProject, 0);

            return true;
        }

        /// <summary>
        /// Both geological profiles are looked up by the names shown in the From and To combos.
        /// </summary>
        private bool CalculateGeologicalGeological(TortaTix.Roads.Sections.Volumes.CPStakeAreas stakeAreas)
        {
            string comboValue = comboName.Text;
            Guid guid = Sections.GetGeologicalProfileGuid(comboValue);
            TortaTix.Roads.Sections.CPSectionProfile profileGeological1 = stakeAreas.Stake.GetProfile(guid);

            if (profileGeological1 == null || profileGeological1.Points.Count <= 1)
            {
                SysaNix.CPUserMessage.ShowError(DlgStyleStrings.GeologicaLayer + comboValue + DlgStyleStrings.ProfileNotFound);
                return false;
            }
            comboValue = comboNameTo.Text;

            guid = Sections.GetGeologicalProfileGuid(comboValue);
            TortaTix.Roads.Sections.CPSectionProfile profileGeological2 = stakeAreas.Stake.GetProfile(guid);

            if (profileGeological2 == null || profileGeological2.Points.Count <= 1)
            {
                SysaNix.CPUserMessage.ShowError(DlgStyleStrings.GeologicaLayer + comboValue + DlgStyleStrings.ProfileNotFound);
                return false;
            }

            CalculateProfileAreas(stakeAreas, profileGeological1, profileGeological2, 0);
            double fillFirst = stakeAreas.AllAreasCut[0];

            CalculateProfileAreas(stakeAreas, profileGeological2, profileGeological2, 0);
            stakeAreas.AllAreasFill[0] = 0;
            stakeAreas.AllAreasCut[0] = fillFirst - stakeAreas.AllAreasCut[0];

            return true;
        }

        /// <summary>
        /// Both generic profiles come from the chosen infos' Guids; the error names whichever one
        /// is missing on this stake.
        /// </summary>
        private bool CalculateGenericGeneric(TortaTix.Roads.Sections.Volumes.CPStakeAreas stakeAreas)
        {
            TortaTix.Roads.Sections.CPSectionProfile profileFrom = stakeAreas.Stake.GetProfile(ProfileInfo.Guid);
            if (profileFrom == null || profileFrom.Points.Count <= 1)
            {
                SysaNix.CPUserMessage.ShowError(string.Format(DlgVolumeStrings.Generic_profile_0_not_found, ProfileInfo.Name));
                return false;
            }

            TortaTix.Roads.Sections.CPSectionProfile profileTo = stakeAreas.Stake.GetProfile(ProfileInfoTo.Guid);
            if (profileTo == null || profileTo.Points.Count <= 1)
            {
                SysaNix.CPUserMessage.ShowError(string.Format(DlgVolumeStrings.Generic_profile_0_not_found, ProfileInfoTo.Name));
                return false;
            }
            CalculateProfileAreas(stakeAreas, profileFrom, profileTo, 0);
            return true;
        }

        /// <summary>
        /// Worked case: a terrain-to-project cut of 100 after the vegetal discount, a
        /// second-category cut of 60 in slot 2 and a third-category cut of 25 in slot 3 give slot 3
        /// = 25, slot 2 = 60 - 25 = 35 and slot 1 = 100 - 35 - 25 = 40, each clamped at zero, with
        /// the fill of slots 1 and 2 set to zero.
        /// </summary>
        private bool CalculateCategories(TortaTix.Roads.Sections.Volumes.CPStakeAreas stakeAreas,
                                        TortaTix.Roads.Sections.CPSectionProfile profileNaturalTerrain,
                                        TortaTix.Roads.Sections.CPSectionProfile profileProject)
        {
            CalculateProfileAreas(stakeAreas, profileNaturalTerrain, profileProject, 0);

            // Must run right after the slot 0 areas, because the later CalculateProfileAreas calls
            // overwrite the distanceMin and distanceMax that the vegetal layer width uses.
            DiscountVegetalLayer(stakeAreas);

            double cut = stakeAreas.AllAreasCut[0];

            Guid guid = Sections.GetGeologicalProfileGuid(TortaTix.Roads.Sections.GeologicalCategory.Second);
            TortaTix.Roads.Sections.CPSectionProfile profile = stakeAreas.Stake.GetProfile(guid);

            if (profile == null || profile.Points.Count <= 1)
            {
                SysaNix.CPUserMessage.ShowError(DlgStyleStrings.SecondNotFound);
                return false;
            }

            CalculateProfileAreas(stakeAreas, profile, profileProject, 2);

            guid = Sections.GetGeologicalProfileGuid(TortaTix.Roads.Sections.GeologicalCategory.Third);
            profile = stakeAreas.Stake.GetProfile(guid);

            if (profile == null || profile.Points.Count <= 1)
            {
                SysaNix.CPUserMessage.ShowError(DlgStyleStrings.ThirdNotFound);
                return false;
            }

            CalculateProfileAreas(stakeAreas, profile, profileProject, 3);

            stakeAreas.AllAreasFill[2] = 0;
            stakeAreas.AllAreasCut[2] = stakeAreas.AllAreasCut[2] - stakeAreas.AllAreasCut[3];
            if (stakeAreas.AllAreasCut[2] < 0)
            {
                stakeAreas.AllAreasCut[2] = 0;
            }

            stakeAreas.AllAreasFill[1] = 0;
            stakeAreas.AllAreasCut[1] = cut - stakeAreas.AllAreasCut[2] - stakeAreas.AllAreasCut[3];
            if (stakeAreas.AllAreasCut[1] < 0)
            {
                stakeAreas.AllAreasCut[1] = 0;
            }
            return true;
        }

        /// <summary>
        /// Area between two cross-section profiles stored in slot idx: cut where the first profile
        /// lies above the second, fill where it lies below. The profiles are copied, sorted and
        /// clipped to their common span, their crossings are inserted into both lists, and the
        /// areas under each profile down to lowerElevation are compared region by region between
        /// crossings. It returns true in every case.
        /// </summary>
        private bool CalculateProfileAreas(TortaTix.Roads.Sections.Volumes.CPStakeAreas stakeAreas,
                                           TortaTix.Roads.Sections.CPSectionProfile profile1,
                                           TortaTix.Roads.Sections.CPSectionProfile profile2,
                                           int idx)
        {
            List<TortaTix.Point.CPPoint2D> profilePoints1 = new List<TortaTix.Point.CPPoint2D>();
            List<TortaTix.Point.CPPoint2D> profilePoints2 = new List<TortaTix.Point.CPPoint2D>();

            // Rounding to 4 decimals in offset and 3 in elevation matches CalculateIntersection,
            // so crossings can later be recognised by exact comparison.
            TransferPoints(profile1, profilePoints1);
            TransferPoints(profile2, profilePoints2);

            SortPoints(profilePoints1);
            SortPoints(profilePoints2);

            // Only repeated offsets at the ends are collapsed; inner vertical steps stay.
            RemoveAlignedPoints(profilePoints1);
            RemoveAlignedPoints(profilePoints2);

            // Clips both lists to the shared offset range and sets distanceMin and distanceMax;
            // with no overlap the first list is emptied and both areas come out zero.
            GetMaxMin(profilePoints1, profilePoints2);

            List<TortaTix.Point.CPPoint2D> intersectionPoints = new List<TortaTix.Point.CPPoint2D>();
            List<int> intersectionIndexes1 = new List<int>();
            List<int> intersectionIndexes2 = new List<int>();
            // Tests every segment pair; a crossing counts only if it lies within both segments'
            // bounding boxes, and an exactly repeated point is recorded once.
            for (int iProfile1 = 0; iProfile1 < profilePoints1.Count - 1; iProfile1++)
            {
                for (int iProfile2 = 0; iProfile2 < profilePoints2.Count - 1; iProfile2++)
                {
                    double xi = 0;
                    double yi = 0;
                    if (!CalculateIntersection(profilePoints1, iProfile1, profilePoints2, iProfile2, ref xi, ref yi))
                    {
                        continue;
                    }

                    if (!IsInside(profilePoints1, iProfile1, profilePoints2, iProfile2, xi, yi))
                    {
                        continue;
                    }

                    int j = 0;
                    for (; j < intersectionPoints.Count; j++)
                    {
                        if ((xi == intersectionPoints[j].X) && (yi == intersectionPoints[j].Y))
                        {
                            break;
                        }
                    }

                    if (j == intersectionPoints.Count)
                    {
                        intersectionPoints.Add(new TortaTix.Point.CPPoint2D(xi, yi));
                        // Stores the position just after each segment's start, where the crossing
                        // will be inserted.
                        intersectionIndexes1.Add(iProfile1 + 1);
                        intersectionIndexes2.Add(iProfile2 + 1);
                    }
                }
            }

            for (int i = 0; i < intersectionPoints.Count; i++)
            {
                // Adding i offsets each stored position by the number of crossings already
                // inserted into the list.
                profilePoints1.Insert(intersectionIndexes1[i] + i, new TortaTix.Point.CPPoint2D(intersectionPoints[i].X, intersectionPoints[i].Y));
                profilePoints2.Insert(intersectionIndexes2[i] + i, new TortaTix.Point.CPPoint2D(intersectionPoints[i].X, intersectionPoints[i].Y));
            }

            // Reset here so RemoveRepeatedpoints can take the minimum over both finished lists.
            lowerElevation = Double.PositiveInfinity;
            RemoveRepeatedpoints(profilePoints1);
            RemoveRepeatedpoints(profilePoints2);
            RemoveFirstLastPointIntersections(profilePoints1, intersectionPoints);
            RemoveFirstLastPointIntersections(profilePoints2, intersectionPoints);

            double area1 = 0;
            double area2 = 0;
            stakeAreas.AllAreasCut[idx] = 0;
            stakeAreas.AllAreasFill[idx] = 0;
            int startIdx = 0;
            // Worked case: first profile (0,10) to (10,10), second (0,8) to (10,12). They cross at
            // (5,10) and lowerElevation is 8. From 0 to 5 the first gives 10 and the second 5, so
            // 5 goes to cut; from 5 to 10 the first gives 10 and the second 15, so 5 goes to fill.
            for (int i = 0; i < profilePoints1.Count - 1; i++)
            {
                area1 = area1 + CalculateArea(profilePoints1[i], profilePoints1[i + 1]);
                // A region ends at a crossing or at the first profile's last point; the second
                // profile is then summed from where its previous region stopped up to the same
                // crossing, or to its end.
                if (CheckIfIntersectionPointWasReached(profilePoints1[i + 1], intersectionPoints) || (i == profilePoints1.Count - 2))
                {
                    int j = startIdx;
                    for (; j < profilePoints2.Count - 1; j++)
                    {
                        area2 = area2 + CalculateArea(profilePoints2[j], profilePoints2[j + 1]);
                        if (CheckIfIntersectionPointWasReached(profilePoints2[j + 1], intersectionPoints))
                        {
                            break;
                        }
                    }
                    startIdx = j + 1;
                    double area = area2 - area1;
                    if (area > 0)
                    {
                        stakeAreas.AllAreasFill[idx] = stakeAreas.AllAreasFill[idx] + area;
                    }
                    else
                    {
                        stakeAreas.AllAreasCut[idx] = stakeAreas.AllAreasCut[idx] + Math.Abs(area);
                    }

                    area1 = area2 = 0;
                }
            }
            return true;
        }

        /// <summary>
        /// Takes the vegetal layer out of slot 0: its fill share is added to the fill and its cut
        /// share subtracted from the cut, which is clamped at zero.
        /// </summary>
        private void DiscountVegetalLayer(TortaTix.Roads.Sections.Volumes.CPStakeAreas stakeAreas)
        {
            CalculateVegetalLayer(stakeAreas);
            stakeAreas.AllAreasFill[0] += stakeAreas.AllAreasFill[4];
            stakeAreas.AllAreasCut[0] -= stakeAreas.AllAreasCut[4];
            if (stakeAreas.AllAreasCut[0] < 0)
            {
                stakeAreas.AllAreasCut[0] = 0;
            }
        }

        /// <summary>
        /// Splits the vegetal layer area between cut and fill in proportion to slot 0. The height
        /// comes from entry i when the stake's progressive lies between entries i and i+1
        /// inclusive; a stake outside all ranges, or zero slot 0 areas, leaves slot 4 at zero.
        /// Example: width 20 and height 0.3 give 6; with cut 30 and fill 10, slot 4 gets cut 4.5
        /// and fill 1.5.
        /// </summary>
        private void CalculateVegetalLayer(TortaTix.Roads.Sections.Volumes.CPStakeAreas stakeAreas)
        {
            stakeAreas.AllAreasCut[4] = 0;
            stakeAreas.AllAreasFill[4] = 0;

            if (distanceMin == Double.PositiveInfinity || distanceMax == Double.PositiveInfinity)
            {
                return;
            }

            double totalArea = stakeAreas.AllAreasCut[0] + stakeAreas.AllAreasFill[0];
            if (totalArea != 0)
            {
                for (int i = 0; i < Sections.VegetalLayer.Count - 1; i++)
                {
                    TortaTix.Roads.Sections.CPVegetalLayerRange vegetalLayer1 = Sections.VegetalLayer[i];
                    TortaTix.Roads.Sections.CPVegetalLayerRange vegetalLayer2 = Sections.VegetalLayer[i + 1];
                    if (stakeAreas.Progressive >= vegetalLayer1.Progressive.Value)
                    {
                        if (stakeAreas.Progressive <= vegetalLayer2.Progressive.Value)
                        {
                            double distanceDiff = Math.Abs(distanceMax - distanceMin);
                            double vegArea = distanceDiff * vegetalLayer1.Height.Value;
                            stakeAreas.AllAreasFill[4] = (vegArea * stakeAreas.AllAreasFill[0]) / totalArea;
                            stakeAreas.AllAreasCut[4] = (vegArea * stakeAreas.AllAreasCut[0]) / totalArea;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shoelace formula over the closed polygon of each layer on the project profile's
        /// platforms that matches the chosen type and name, summed and halved into slot 0 fill
        /// while slot 0 cut stays zero. Example: (0,0), (2,0), (2,1), (0,1) give terms 0, 4, 0 and
        /// 0 and an area of 2.
        /// </summary>
        private void CalculatePavement(TortaTix.Roads.Sections.Volumes.CPStakeAreas stakeAreas, TortaTix.Roads.Sections.CPSectionProfileProject profileProject,
                                       TortaTix.Roads.Sections.Template.PavementLayerType type, TortaTix.Roads.Sections.Template.CPPavementLayer layer)
        {
            stakeAreas.AllAreasCut[0] = 0;
            stakeAreas.AllAreasFill[0] = 0;
            foreach (TortaTix.Roads.Sections.Template.CPTemplateObject templateObject in profileProject.References)
            {
                if (templateObject is TortaTix.Roads.Sections.Template.CPPlatform)
                {
                    TortaTix.Roads.Sections.Template.CPPlatform platform = templateObject as TortaTix.Roads.Sections.Template.CPPlatform;
                    if (platform.Pavement != null)
                    {
                        foreach (TortaTix.Roads.Sections.Template.CPPavementLayer pLayer in platform.Pavement.Layers)
                        {
                            if (pLayer.Type == type && pLayer.Name == layer.Name && pLayer.Points != null && pLayer.Points.Count > 0)
                            {
                                // The last term, with i equal to the point count, closes the
                                // polygon back to the first point.
                                for (int i = 1; i <= pLayer.Points.Count; i++)
                                {
                                    double xSum, yDiff;
                                    if (i < pLayer.Points.Count)
                                    {
                                        xSum = pLayer.Points[i].X + pLayer.Points[i - 1].X;
                                        yDiff = pLayer.Points[i].Y - pLayer.Points[i - 1].Y;
                                    }
                                    else
                                    {
                                        xSum = pLayer.Points[0].X + pLayer.Points[i - 1].X;
                                        yDiff = pLayer.Points[0].Y - pLayer.Points[i - 1].Y;
                                    }

                                    stakeAreas.AllAreasFill[0] += xSum * yDiff;
                                }
                            }
                        }
                    }
                }
            }

            stakeAreas.AllAreasFill[0] = Math.Abs(stakeAreas.AllAreasFill[0]) / 2;
        }

        /// <summary>
        /// Exact equality works because both point sets were rounded the same way.
        /// </summary>
        private bool CheckIfIntersectionPointWasReached(TortaTix.Point.CPPoint2D point, List<TortaTix.Point.CPPoint2D> intersectionPoints)
        {
            for (int i = 0; i < intersectionPoints.Count; i++)
            {
                if (point.X == intersectionPoints[i].X &&
                    point.Y == intersectionPoints[i].Y)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Trapezoid between the segment and lowerElevation: width times mean height. Example:
        /// (0,10) to (5,10) with datum 8 gives 4 times 5 over 2, which is 10.
        /// </summary>
        private double CalculateArea(TortaTix.Point.CPPoint2D p1, TortaTix.Point.CPPoint2D p2)
        {
            double deltaX = p1.X - p2.X;
            double y = p1.Y + p2.Y - 2 * lowerElevation;
            return Math.Abs((y * deltaX / 2));
        }

        /// <summary>
        /// Intersects the infinite lines through two segments; IsInside later limits the result to
        /// the segments. A vertical first segment evaluates the second line at its offset, and
        /// lines whose slopes differ by less than 0.000005 report no crossing. Results are rounded
        /// the same way as TransferPoints.
        /// </summary>
        private bool CalculateIntersection(List<TortaTix.Point.CPPoint2D> profilePoints1, int i,
                                           List<TortaTix.Point.CPPoint2D> profilePoints2, int j, ref double xi, ref double yi)
        {
            double x11 = profilePoints1[i].X;
            double y11 = profilePoints1[i].Y;
            double x12 = profilePoints1[i + 1].X;
            double y12 = profilePoints1[i + 1].Y;

            double x21 = profilePoints2[j].X;
            double y21 = profilePoints2[j].Y;
            double x22 = profilePoints2[j + 1].X;
            double y22 = profilePoints2[j + 1].Y;

            double m1, m2, denominator;
            if (x12 == x11)
            {
                if ((denominator = x22 - x21) == 0)
                {
                    return false;
                }

                xi = x12;
                yi = (xi * (y22 - y21) + x22 * y21 - x21 * y22) / denominator;

                xi = SysaNix.CPMath.Fix(xi, 4);
                yi = SysaNix.CPMath.Fix(yi, 3);
                return true;
            }

            if ((denominator = (x12 - x11)) != 0)
            {
                m1 = (y12 - y11) / denominator;
            }
            else
            {
                m1 = Double.PositiveInfinity;
            }

            if ((denominator = (x22 - x21)) != 0)
            {
                m2 = (y22 - y21) / denominator;
            }
            else
            {
                m2 = Double.PositiveInfinity;
            }

            double b1 = y11 - m1 * x11;
            double b2 = y21 - m2 * x21;

            if ((denominator = m1 - m2) < 0.000005 && denominator > -0.000005)
            {
                return false;
            }

            xi = SysaNix.CPMath.Fix((b2 - b1) / denominator, 4);
            yi = SysaNix.CPMath.Fix((b2 * m1 - b1 * m2) / denominator, 3);
            return true;
        }

        /// <summary>
        /// Inclusive bounding-box test of the point against both segments, so crossings at segment
        /// ends count.
        /// </summary>
        private bool IsInside(List<TortaTix.Point.CPPoint2D> profilePoints1, int i,
                              List<TortaTix.Point.CPPoint2D> profilePoints2, int j, double xi, double yi)
        {
            double x11 = profilePoints1[i].X;
            double y11 = profilePoints1[i].Y;
            double x12 = profilePoints1[i + 1].X;
            double y12 = profilePoints1[i + 1].Y;

            double x21 = profilePoints2[j].X;
            double y21 = profilePoints2[j].Y;
            double x22 = profilePoints2[j + 1].X;
            double y22 = profilePoints2[j + 1].Y;

            double[] xMin = new double[2];
            double[] yMin = new double[2];
            double[] xMax = new double[2];
            double[] yMax = new double[2];

            if (x11 > x12)
            {
                xMax[0] = x11;
                xMin[0] = x12;
            }
            else
            {
                xMax[0] = x12;
                xMin[0] = x11;
            }

            if (y11 > y12)
            {
                yMax[0] = y11;
                yMin[0] = y12;
            }
            else
            {
                yMax[0] = y12;
                yMin[0] = y11;
            }

            if (x21 > x22)
            {
                xMax[1] = x21;
                xMin[1] = x22;
            }
            else
            {
                xMax[1] = x22;
                xMin[1] = x21;
            }

            if (y21 > y22)
            {
                yMax[1] = y21;
                yMin[1] = y22;
            }
            else
            {
                yMax[1] = y22;
                yMin[1] = y21;
            }

            if ((xi >= xMin[0] && xi <= xMax[0]) && (yi >= yMin[0] && yi <= yMax[0] && (xi >= xMin[1] && (xi <= xMax[1])) && (yi >= yMin[1] && yi <= yMax[1])))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Bubble sort by offset that swaps coordinate values inside the point objects rather than
        /// the list slots; points with equal offsets keep their order.
        /// </summary>
        private void SortPoints(List<TortaTix.Point.CPPoint2D> points)
        {
            double tempPoint;
            for (int n = 0; n < points.Count - 1; n++)
            {
                for (int m = points.Count - 1; m > n; m--)
                {
                    if (points[m].X < points[m - 1].X)
                    {
                        tempPoint = points[m].X; points[m].X = points[m - 1].X; points[m - 1].X = tempPoint;
                        tempPoint = points[m].Y; points[m].Y = points[m - 1].Y; points[m - 1].Y = tempPoint;
                    }
                }
            }
        }

        /// <summary>
        /// Copies offset and elevation into new points, so the sorting and clipping that follow
        /// leave the stored profile untouched.
        /// </summary>
        private void TransferPoints(TortaTix.Roads.Sections.CPSectionProfile profile, List<TortaTix.Point.CPPoint2D> Points)
        {
            foreach (TortaTix.Roads.Sections.CPSectionProfilePoint point in profile.Points)
            {
                double distance = SysaNix.CPMath.Fix(point.Distance.Value, 4);
                double elevation = SysaNix.CPMath.Fix(point.Elevation.Value, 3);
                Points.Add(new TortaTix.Point.CPPoint2D(distance, elevation));
            }
        }

        /// <summary>
        /// Collapses equal-offset runs at both ends: the leading run keeps its last point and the
        /// trailing run its first. Example: offsets 0, 0, 0, 5, 9, 9 become 0, 5, 9.
        /// </summary>
        private void RemoveAlignedPoints(List<TortaTix.Point.CPPoint2D> points)
        {
            int nPts = points.Count;
            // The iterator's i-- and i++ cancel, so i stays 0 while nPts counts down with each
            // removal.
            for (int i = 0; i < nPts - 1; nPts--, i--, i++)
            {
                if (points[i].X != points[i + 1].X)
                {
                    break;
                }
                points.RemoveAt(i);
            }

            for (int i = nPts - 1; i > 0; i--)
            {
                if (points[i].X != points[i - 1].X)
                {
                    break;
                }
                points.RemoveAt(i);
            }
        }

        /// <summary>
        /// Makes both lists cover the same offsets. Example: offsets 0, 5, 10 against 3, 8: nothing
        /// is trimmed, the first list's end points are replaced by points interpolated at 3 and 8,
        /// and distanceMin and distanceMax become 3 and 8.
        /// </summary>
        private void GetMaxMin(List<TortaTix.Point.CPPoint2D> points1, List<TortaTix.Point.CPPoint2D> points2)
        {
            double minOuter = points1[0].X;
            double minInner = points2[0].X;
            double maxOuter = points1[points1.Count - 1].X;
            double maxInner = points2[points2.Count - 1].X;

            // No overlap: the first list is emptied and everything below is skipped.
            if (maxOuter < minInner || maxInner < minOuter)
            {
                points1.Clear();
                return;
            }

            if (minOuter < minInner)
            {
                RemovePointsAtBegining(points1, minInner);
            }
            else if (minOuter > minInner)
            {
                RemovePointsAtBegining(points2, minOuter);
            }

            maxOuter = points1[points1.Count - 1].X;
            maxInner = points2[points2.Count - 1].X;

            if (maxOuter > maxInner)
            {
                RemovePointsAtEnd(points1, maxInner);
            }
            else if (maxOuter < maxInner)
            {
                RemovePointsAtEnd(points2, maxOuter);
            }

            minOuter = points1[0].X;
            minInner = points2[0].X;
            if (minInner < minOuter)
            {
                points2[0] = CalculateFirstPoint(points1[0], points2[0], points2[1]);
                distanceMin = points2[0].X;
            }
            else if (minInner > minOuter)
            {
                points1[0] = CalculateFirstPoint(points2[0], points1[0], points1[1]);
                distanceMin = points1[0].X;
            }
            else
            {
                distanceMin = minInner;
            }

            maxOuter = points1[points1.Count - 1].X;
            maxInner = points2[points2.Count - 1].X;
            if (maxInner > maxOuter)
            {
                points2[points2.Count - 1] = CalculateLastPoint(points1[points1.Count - 1], points2[points2.Count - 2], points2[points2.Count - 1]);
                distanceMax = points2[points2.Count - 1].X;
            }
            else if (maxInner < maxOuter)
            {
                points1[points1.Count - 1] = CalculateLastPoint(points2[points2.Count - 1], points1[points1.Count - 2], points1[points1.Count - 1]);
                distanceMax = points1[points1.Count - 1].X;
            }
            else
            {
                distanceMax = maxInner;
            }
        }

        /// <summary>
        /// Removes the points before the one just ahead of minDistance, keeping one point below it
        /// for interpolation. Example: offsets 0, 1, 2, 5 with minimum 3 become 2, 5.
        /// </summary>
        private void RemovePointsAtBegining(List<TortaTix.Point.CPPoint2D> points, double minDistance)
        {
            int i = 1;
            for (; i < points.Count - 1; i++)
            {
                if (points[i].X >= minDistance) break;
            }

            for (int j = i - 2; j >= 0; j--)
            {
                points.RemoveAt(j);
            }
        }

        /// <summary>
        /// Removes the points after the first one past maxDistance, keeping it for interpolation.
        /// Example: offsets 0, 5, 9, 12 with maximum 8 become 0, 5, 9.
        /// </summary>
        private void RemovePointsAtEnd(List<TortaTix.Point.CPPoint2D> points, double maxDistance)
        {
            int i = points.Count - 2;
            for (; i >= 0; i--)
            {
                if (points[i].X <= maxDistance)
                {
                    break;
                }
            }

            for (int j = points.Count - 1; j > i + 1; j--)
            {
                points.RemoveAt(j);
            }
        }

        /// <summary>
        /// Linear interpolation on segment p1 to p2 at p0's offset. Example: p1 (0,0), p2 (5,10)
        /// and offset 3 give (3,6). A vertical segment yields p2's elevation.
        /// </summary>
        private TortaTix.Point.CPPoint2D CalculateFirstPoint(TortaTix.Point.CPPoint2D p0, TortaTix.Point.CPPoint2D p1, TortaTix.Point.CPPoint2D p2)
        {
            double diff_y = p2.Y - p1.Y;
            double diff_x = p0.X - p1.X;
            double diff_x1 = p2.X - p1.X;

            if (diff_x1 == 0)
            {
                diff_x1 = diff_x;
            }

            double newX = p0.X;
            double newY = SysaNix.CPMath.Fix(p1.Y + diff_x * diff_y / diff_x1, 3);

            return new TortaTix.Point.CPPoint2D(newX, newY);
        }

        /// <summary>
        /// Same interpolation on the last segment p1 to p2 at p0's offset. Example: p1 (5,0), p2
        /// (10,10) and offset 8 give (8,6).
        /// </summary>
        private TortaTix.Point.CPPoint2D CalculateLastPoint(TortaTix.Point.CPPoint2D p0, TortaTix.Point.CPPoint2D p1, TortaTix.Point.CPPoint2D p2)
        {
            double diff_y = p2.Y - p1.Y;
            double diff_x = p1.X - p0.X;
            double diff_x1 = p1.X - p2.X;

            if (diff_x1 == 0)
            {
                diff_x1 = diff_x;
            }

            double newX = p0.X;
            double newY = SysaNix.CPMath.Fix(p1.Y + diff_x * diff_y / diff_x1, 3);
            return new TortaTix.Point.CPPoint2D(newX, newY);
        }

        /// <summary>
        /// Drops consecutive identical points, such as a crossing inserted onto an existing vertex,
        /// then lowers lowerElevation to this list's minimum elevation.
        /// </summary>
        private void RemoveRepeatedpoints(List<TortaTix.Point.CPPoint2D> points)
        {
            int nPts = points.Count;
            for (int i = 0; i < nPts - 1; i++)
            {
                if ((points[i].X == points[i + 1].X) && (points[i].Y == points[i + 1].Y))
                {
                    points.RemoveAt(i);
                    i--;
                    nPts = nPts - 1;
                }
            }

            nPts = points.Count;
            for (int i = 0; i < nPts; i++)
            {
                if (points[i].Y < lowerElevation)
                {
                    lowerElevation = points[i].Y;
                }
            }
        }

        /// <summary>
        /// Removes from the shared crossing list every crossing equal to this list's first point,
        /// so it does not mark a region boundary in the area loop.
        /// </summary>
        private void RemoveFirstLastPointIntersections(List<TortaTix.Point.CPPoint2D> points, List<TortaTix.Point.CPPoint2D> intersectionPoints)
        {
            int nInters = intersectionPoints.Count;
            for (int i = 0; i < nInters; i++)
            {
                if ((points[0].X == intersectionPoints[i].X) && (points[0].Y == intersectionPoints[i].Y))
                {
                    intersectionPoints.RemoveAt(i);
                    nInters = nInters - 1;
                    i--;
                }
            }
        }

        /// <summary>
        /// Turns the end areas of two kept stakes into volumes for all five slots, clamping
        /// negative areas to zero first, and adds them to the stake's volumes. Example: areas 10
        /// and 20 over 20 give 300 by average end area and (30 + 14.14) x 20 / 3 = 294.28 by the
        /// prismoidal formula.
        /// </summary>
        private void CalculateVolume(TortaTix.Roads.Sections.Volumes.CPStakeAreas previousStakeAreas, TortaTix.Roads.Sections.Volumes.CPStakeAreas stakeAreas)
        {
            for (int i = 0; i <= 4; i++)
            {
                if (stakeAreas.AllAreasCut[i] < 0)
                {
                    stakeAreas.AllAreasCut[i] = 0;
                }
                if (stakeAreas.AllAreasFill[i] < 0)
                {
                    stakeAreas.AllAreasFill[i] = 0;
                }

                double cut = 0;
                double fill = 0;
                if (calculationMethod == TortaTix.Roads.Sections.Volumes.CalculationMethod.SemiAddition)
                {
                    cut = (stakeAreas.AllAreasCut[i] + previousStakeAreas.AllAreasCut[i]) * stakeAreas.Distance / 2;
                    fill = (stakeAreas.AllAreasFill[i] + previousStakeAreas.AllAreasFill[i]) * stakeAreas.Distance / 2;
                }
                else
                {
                    cut = (stakeAreas.AllAreasCut[i] + previousStakeAreas.AllAreasCut[i] + Math.Sqrt(stakeAreas.AllAreasCut[i] * previousStakeAreas.AllAreasCut[i])) * stakeAreas.Distance / 3;
                    fill = (stakeAreas.AllAreasFill[i] + previousStakeAreas.AllAreasFill[i] + Math.Sqrt(stakeAreas.AllAreasFill[i] * previousStakeAreas.AllAreasFill[i])) * stakeAreas.Distance / 3;
                }
                stakeAreas.AllVolumesCut[i] += cut;
                stakeAreas.AllVolumesFill[i] += fill;
            }
        }

        /// <summary>
        /// Tests the midpoint between the previous stake in GetStakes and this one; progressives
        /// 100 and 120 test 110. No interferences, the first index or the first kept stake give
        /// false.
        /// </summary>
        private bool IsInsideInterference(int idx, bool bFirst)
        {
            if (Sections.Interferences == null || Sections.Interferences.Count == 0)
            {
                return false;
            }
            if (idx == 0 || bFirst == true)
            {
                return false;
            }

            TortaTix.Roads.HorizontalAlignment.CPStake stake = Volumes.GetStakes[idx - 1];
            TortaTix.Roads.HorizontalAlignment.CPStake nextStake = Volumes.GetStakes[idx];
            double middle = (stake.Progressive.Value + nextStake.Progressive.Value) / 2;
            if (Sections.InsideInterference(middle))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A tangent stake looks at the next stake instead, so a stake just before a curve counts;
        /// the last stake is judged on its own.
        /// </summary>
        private bool StakeInCurve(int idxStake)
        {
            TortaTix.Roads.HorizontalAlignment.CPStake stake = Volumes.GetStakes[idxStake];

            if (stake.CurveH.CurveType == TortaTix.CurveHType.Tangent)
                if (idxStake < Volumes.GetStakes.Count - 1)
                    stake = Volumes.GetStakes[idxStake + 1];

            return stake.CurveH.CurveType == TortaTix.CurveHType.Circular ||
                    stake.CurveH.CurveType == TortaTix.CurveHType.IncomingSpiral ||
                    stake.CurveH.CurveType == TortaTix.CurveHType.IncomingSpiral ||
                    stake.CurveH.CurveType == TortaTix.CurveHType.OutgoingSpiral;
        }

        /// <summary>
        /// Builds a closed six-sided shape from the first six points of the matching layer and
        /// reads its centroid. The sign of the centroid's offset picks the stake azimuth or its
        /// counter-azimuth, the 3D centroid is placed at the absolute offset from the stake
        /// position, and Z is the centroid height relative to the layer's second point. A layer
        /// with fewer than six points sets no centroid.
        /// </summary>
        private void CalculatePavimentSectionCentroid(TortaTix.Roads.Sections.Volumes.CPStakeAreas stakeAreas,
                                                      TortaTix.Roads.Sections.CPSectionProfileProject profileProject,
                                                      TortaTix.Roads.Sections.Template.PavementLayerType pavimentType,
                                                      TortaTix.Roads.Sections.Template.CPPavementLayer pavimentLayer)
        {
            foreach (TortaTix.Roads.Sections.Template.CPTemplateObject templateObject in profileProject.References)
            {
                if (templateObject is TortaTix.Roads.Sections.Template.CPPlatform)
                {
                    TortaTix.Roads.Sections.Template.CPPlatform platform = templateObject as TortaTix.Roads.Sections.Template.CPPlatform;
                    if (platform.Pavement != null)
                    {
                        foreach (TortaTix.Roads.Sections.Template.CPPavementLayer pLayer in platform.Pavement.Layers)
                            if (pLayer.Type == pavimentType && pLayer.Name == pavimentLayer.Name && pLayer.Points != null && pLayer.Points.Count > 5)
                            {
                                Point3d point1 = comApp.Point3dFromXY(pLayer.Points[0].X, pLayer.Points[0].Y);
                                Point3d point2 = comApp.Point3dFromXY(pLayer.Points[1].X, pLayer.Points[1].Y);
                                Point3d point3 = comApp.Point3dFromXY(pLayer.Points[2].X, pLayer.Points[2].Y);
                                Point3d point4 = comApp.Point3dFromXY(pLayer.Points[3].X, pLayer.Points[3].Y);
                                Point3d point5 = comApp.Point3dFromXY(pLayer.Points[4].X, pLayer.Points[4].Y);
                                Point3d point6 = comApp.Point3dFromXY(pLayer.Points[5].X, pLayer.Points[5].Y);

                                List<Element> elemList = new List<Element>();

                                Point3d[] vtx = new Point3d[] { point1, point2 };
                                Element elem = comApp.CreateLineElement1(null, ref vtx);
                                elemList.Add(elem);
                                vtx = new Point3d[] { point2, point3 };
                                elem = comApp.CreateLineElement1(null, ref vtx);
                                elemList.Add(elem);

                                vtx = new Point3d[] { point3, point4 };
                                elem = comApp.CreateLineElement1(null, ref vtx);
                                elemList.Add(elem);
                                vtx = new Point3d[] { point4, point5 };
                                elem = comApp.CreateLineElement1(null, ref vtx);
                                elemList.Add(elem);
                                vtx = new Point3d[] { point5, point6 };
                                elem = comApp.CreateLineElement1(null, ref vtx);
                                elemList.Add(elem);
                                vtx = new Point3d[] { point6, point1 };
                                elem = comApp.CreateLineElement1(null, ref vtx);
                                elemList.Add(elem);

                                ComplexShapeElement CSE = TGUtilities.ComplexShapeElementFromElementList(elemList);
                                Point3d Centroid = CSE.Centroid();
                                double dZ = Centroid.Y - pLayer.Points[1].Y;
                                if (Centroid.X < 0)
                                {
                                    stakeAreas.Centroid = new TortaTix.Point.CPPoint3D(stakeAreas.Stake.Position, (double)(stakeAreas.Stake.Azimuth),
                                                                                          Math.Abs(Centroid.X));
                                }
                                else
                                {
                                    stakeAreas.Centroid = new TortaTix.Point.CPPoint3D(stakeAreas.Stake.Position, (double)(stakeAreas.Stake.Azimuth.CounterAzimuth()),
                                                                                          Math.Abs(Centroid.X));
                                }

                                stakeAreas.Centroid.Z = dZ;

                                // The break leaves only this platform's layer loop; a later
                                // platform with a matching layer overwrites the centroid.
                                break;
                            }
                    }
                }
            }
        }

        private double CalculateCentralAngle(TortaTix.Point.CPPoint3D centerPt, int idxStake)
        {
            TortaTix.Roads.HorizontalAlignment.CPStake nextStake = Volumes.GetStakes[idxStake];
            TortaTix.Roads.HorizontalAlignment.CPStake stake = Volumes.GetStakes[idxStake - 1];

            TortaTix.General.CPAzimuth azimuthPreviusStake = new TortaTix.General.CPAzimuth(centerPt, stake.Position);
            TortaTix.General.CPAzimuth azimuthStake = new TortaTix.General.CPAzimuth(centerPt, nextStake.Position);

            double centralangle = 0;
            if (azimuthStake.Radian > azimuthPreviusStake.Radian)
                centralangle = azimuthStake.Radian - azimuthPreviusStake.Radian;
            else
                centralangle = azimuthStake.Radian + 2 * Math.PI - azimuthPreviusStake.Radian;

            return centralangle;
        }

        /// <summary>
        /// Center of revolution and swept angle between the previous stake in GetStakes and this
        /// one. A circular curve uses its arc center. For a spiral, the clothoid point at the span
        /// midpoint is taken, measured from the other end for outgoing spirals or incoming ones
        /// whose start radius is smaller, plus L1, and the arc through both stakes and that point
        /// gives the center. A null point shows a message and returns false.
        /// </summary>
        private bool CalculateRevolutionCenterAndAngle(int idxStake, ref TortaTix.Point.CPPoint3D revolutionCenter, ref double thetaRadian)
        {
            TortaTix.Roads.HorizontalAlignment.CPStake stakeNext = Volumes.GetStakes[idxStake];
            TortaTix.Roads.HorizontalAlignment.CPStake stake = Volumes.GetStakes[idxStake - 1];

            double dProgressive = stakeNext.Progressive.Value;
            double dPreviousProgressive = stake.Progressive.Value;

            if (stakeNext.CurveH.CurveType == TortaTix.CurveHType.Circular)
            {
                TortaTix.Roads.HorizontalAlignment.CPCurveHCircular circ = stakeNext.CurveH as TortaTix.Roads.HorizontalAlignment.CPCurveHCircular;
                revolutionCenter = new TortaTix.Point.CPPoint3D(circ.Arc.Center);
            }
            else if (stakeNext.CurveH.CurveType == TortaTix.CurveHType.IncomingSpiral ||
                     stakeNext.CurveH.CurveType == TortaTix.CurveHType.IncomingSpiral ||
                     stakeNext.CurveH.CurveType == TortaTix.CurveHType.OutgoingSpiral)
            {
                TortaTix.Roads.HorizontalAlignment.CPCurveHSpiral spiral = stakeNext.CurveH as TortaTix.Roads.HorizontalAlignment.CPCurveHSpiral;
                bool bIsIn = false;
                if (stakeNext.CurveH.CurveType == TortaTix.CurveHType.IncomingSpiral)
                {
                    bIsIn = (spiral.StartRadius < spiral.EndRadius);
                }

                double dDistanceFromTs = (dProgressive + dPreviousProgressive) / 2 - spiral.StartProgressive;

                if ((stakeNext.CurveH.CurveType == TortaTix.CurveHType.OutgoingSpiral) || bIsIn)
                    dDistanceFromTs = spiral.Length - dDistanceFromTs;

                dDistanceFromTs += spiral.L1;

                TortaTix.Point.CPPoint3D Pt3d = spiral.Clothoid.GetPointAt(dDistanceFromTs);
                if (Pt3d == null)
                {
                    string strError = String.Format(DlgVolumeStrings.CurveProblem, SysaNix.CPFormatter.FormatValue(dProgressive, 3));
                    SysaNix.CPUserMessage.Show(strError, SysaNix.MessageType.Message);
                    return false;
                }
                TortaTix.BasicObjects.CPArc Arc = TortaTix.BasicObjects.CPArc.CreateFrom3Points(stake.Position, Pt3d, stakeNext.Position,
                                                                                                        false);
                revolutionCenter = new TortaTix.Point.CPPoint3D(Arc.Center);
            }
            TortaTix.General.CPAzimuth azimuthPreviusStake = new TortaTix.General.CPAzimuth(revolutionCenter, stake.Position);
            TortaTix.General.CPAzimuth azimuthStake = new TortaTix.General.CPAzimuth(revolutionCenter, stakeNext.Position);

            double maxAngle = Math.Max(azimuthPreviusStake.Radian, azimuthStake.Radian);
            double minAngle = Math.Min(azimuthPreviusStake.Radian, azimuthStake.Radian);

            // Handles the wrap past zero: azimuths 6.2 and 0.1 become 6.2 and 6.383, giving 0.183
            // instead of 6.1.
            if (maxAngle > 3 * Math.PI / 2 && minAngle <= Math.PI / 2)
            {
                double temp = minAngle + 2 * Math.PI;
                minAngle = maxAngle;
                maxAngle = temp;
            }

            thetaRadian = maxAngle - minAngle;

            return true;
        }

        /// <summary>
        /// Mean of the two slot 0 fill areas times the path of their centroids, taken as the mean
        /// radius times the angle. Example: areas 2 and 3, radii 50 and 52 and angle 0.2 give 2.5 x
        /// 51 x 0.2 = 25.5. It overwrites slot 0 volumes; the other slots are not computed for this
        /// span.
        /// </summary>
        private void CalculateVolumeByPappus(TortaTix.Roads.Sections.Volumes.CPStakeAreas previousStakeAreas, TortaTix.Roads.Sections.Volumes.CPStakeAreas stakeAreas,
                                             double sweepAngleRadian, TortaTix.Point.CPPoint3D centerOfRevolution)
        {
            double avgAreal = (stakeAreas.AllAreasFill[0] + (previousStakeAreas.AllAreasFill[0])) / 2;

            double radiusPriviousArea = centerOfRevolution.GetDistance(stakeAreas.Centroid);
            double radiusArea = centerOfRevolution.GetDistance(previousStakeAreas.Centroid);

            double formulaBaseRad = (radiusPriviousArea + radiusArea) / 2;
            double linearDist0 = formulaBaseRad * sweepAngleRadian;
            double currentVol = avgAreal * linearDist0;

            stakeAreas.AllVolumesCut[0] = 0;
            stakeAreas.AllVolumesFill[0] = currentVol;
        }

        /// <summary>
        /// Any curve type other than tangent qualifies.
        /// </summary>
        private bool CheckTypePappus(int idxStake)
        {
            TortaTix.Roads.HorizontalAlignment.CPStake stake = Volumes.GetStakes[idxStake];

            return (stake.CurveH.CurveType != TortaTix.CurveHType.Tangent &&
                    stake.CurveH.CurveType != TortaTix.CurveHType.Tangent);
        }

        /// <summary>
        /// Disposes the components container when disposing, then lets the base form release its
        /// own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region InitializeComponent

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgVolumes));
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.comboInitialProgressive = new Janus.Windows.EditControls.UIComboBox();
            this.comboEndProgressive = new Janus.Windows.EditControls.UIComboBox();
            this.uiGroupBox2 = new Janus.Windows.EditControls.UIGroupBox();
            this.radioProfiles = new Janus.Windows.EditControls.UIRadioButton();
            this.radioPavement = new Janus.Windows.EditControls.UIRadioButton();
            this.radioCategories = new Janus.Windows.EditControls.UIRadioButton();
            this.radioVegetal = new Janus.Windows.EditControls.UIRadioButton();
            this.groupUseForCalculation = new Janus.Windows.EditControls.UIGroupBox();
            this.labelX = new System.Windows.Forms.Label();
            this.groupTo = new Janus.Windows.EditControls.UIGroupBox();
            this.labelTypeTo = new System.Windows.Forms.Label();
            this.labelDateTo = new System.Windows.Forms.Label();
            this.comboTypeTo = new Janus.Windows.EditControls.UIComboBox();
            this.labelNumberTo = new System.Windows.Forms.Label();
            this.editNumberTo = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.calendarDateTo = new Janus.Windows.CalendarCombo.CalendarCombo();
            this.editDescTo = new Janus.Windows.GridEX.EditControls.EditBox();
            this.labelCategoryTo = new System.Windows.Forms.Label();
            this.comboNameTo = new Janus.Windows.EditControls.UIComboBox();
            this.comboCategoryTo = new Janus.Windows.EditControls.UIComboBox();
            this.labelDescTo = new System.Windows.Forms.Label();
            this.labelNameTo = new System.Windows.Forms.Label();
            this.groupFrom = new Janus.Windows.EditControls.UIGroupBox();
            this.comboType = new Janus.Windows.EditControls.UIComboBox();
            this.labelCategory = new System.Windows.Forms.Label();
            this.labelNumber = new System.Windows.Forms.Label();
            this.editDesc = new Janus.Windows.GridEX.EditControls.EditBox();
            this.calendarDateFrom = new Janus.Windows.CalendarCombo.CalendarCombo();
            this.comboName = new Janus.Windows.EditControls.UIComboBox();
            this.labelDateFrom = new System.Windows.Forms.Label();
            this.editNumber = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.labelDesc = new System.Windows.Forms.Label();
            this.labelType = new System.Windows.Forms.Label();
            this.comboCategory = new Janus.Windows.EditControls.UIComboBox();
            this.labelName = new System.Windows.Forms.Label();
            this.groupTrapezoid = new Janus.Windows.EditControls.UIGroupBox();
            this.chkCircularTrapezoid = new Janus.Windows.EditControls.UICheckBox();
            this.chkClothoidTrapezoid = new Janus.Windows.EditControls.UICheckBox();
            this.uiGroupBox5 = new Janus.Windows.EditControls.UIGroupBox();
            this.labelCut = new System.Windows.Forms.Label();
            this.labelFill = new System.Windows.Forms.Label();
            this.labelCutValue = new System.Windows.Forms.Label();
            this.labelFillValue = new System.Windows.Forms.Label();
            this.checkCreateDocument = new Janus.Windows.EditControls.UICheckBox();
            this.groupDocument = new Janus.Windows.EditControls.UIGroupBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btCalculate = new Janus.Windows.EditControls.UIButton();
            this.btClear = new Janus.Windows.EditControls.UIButton();
            this.btShowTable = new Janus.Windows.EditControls.UIButton();
            this.labelThird = new System.Windows.Forms.Label();
            this.labelThirdValue = new System.Windows.Forms.Label();
            this.labelFillFirst = new System.Windows.Forms.Label();
            this.labelFillFirstValue = new System.Windows.Forms.Label();
            this.groupPavement = new Janus.Windows.EditControls.UIGroupBox();
            this.comboTemplate = new Janus.Windows.EditControls.UIComboBox();
            this.labelTemplate = new System.Windows.Forms.Label();
            this.comboTypePavement = new Janus.Windows.EditControls.UIComboBox();
            this.editDescriptionPavement = new Janus.Windows.GridEX.EditControls.EditBox();
            this.comboNamePavement = new Janus.Windows.EditControls.UIComboBox();
            this.labelDescriptionPavement = new System.Windows.Forms.Label();
            this.labelTypePavement = new System.Windows.Forms.Label();
            this.labelNamePavement = new System.Windows.Forms.Label();
            this.radioPrism = new Janus.Windows.EditControls.UIRadioButton();
            this.radioSemiAddition = new Janus.Windows.EditControls.UIRadioButton();
            this.uiGroupBox4 = new Janus.Windows.EditControls.UIGroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox2)).BeginInit();
            this.uiGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupUseForCalculation)).BeginInit();
            this.groupUseForCalculation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupTo)).BeginInit();
            this.groupTo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupFrom)).BeginInit();
            this.groupFrom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupTrapezoid)).BeginInit();
            this.groupTrapezoid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupDocument)).BeginInit();
            this.groupDocument.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupPavement)).BeginInit();
            this.groupPavement.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox4)).BeginInit();
            this.uiGroupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // calendarDate
            // 
            resources.ApplyResources(this.calendarDate, "calendarDate");
            // 
            // 
            // 
            this.calendarDate.DropDownCalendar.AccessibleDescription = resources.GetString("calendarDate.DropDownCalendar.AccessibleDescription");
            this.calendarDate.DropDownCalendar.AccessibleName = resources.GetString("calendarDate.DropDownCalendar.AccessibleName");
            this.calendarDate.DropDownCalendar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("calendarDate.DropDownCalendar.Anchor")));
            this.calendarDate.DropDownCalendar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("calendarDate.DropDownCalendar.BackgroundImage")));
            this.calendarDate.DropDownCalendar.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("calendarDate.DropDownCalendar.BackgroundImageLayout")));
            this.calendarDate.DropDownCalendar.DayOfWeekAbbreviation = ((Janus.Windows.CalendarCombo.DayOfWeekAbbreviation)(resources.GetObject("calendarDate.DropDownCalendar.DayOfWeekAbbreviation")));
            this.calendarDate.DropDownCalendar.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("calendarDate.DropDownCalendar.Dock")));
            this.calendarDate.DropDownCalendar.FirstDayOfWeek = ((Janus.Windows.CalendarCombo.CalendarDayOfWeek)(resources.GetObject("calendarDate.DropDownCalendar.FirstDayOfWeek")));
            this.calendarDate.DropDownCalendar.Font = ((System.Drawing.Font)(resources.GetObject("calendarDate.DropDownCalendar.Font")));
            this.calendarDate.DropDownCalendar.HeaderFormat = resources.GetString("calendarDate.DropDownCalendar.HeaderFormat");
            this.calendarDate.DropDownCalendar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("calendarDate.DropDownCalendar.ImeMode")));
            this.calendarDate.DropDownCalendar.MaximumSize = ((System.Drawing.Size)(resources.GetObject("calendarDate.DropDownCalendar.MaximumSize")));
            this.calendarDate.DropDownCalendar.OfficeColorScheme = Janus.Windows.CalendarCombo.OfficeColorScheme.Olive;
            this.calendarDate.DropDownCalendar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("calendarDate.DropDownCalendar.RightToLeft")));
            this.calendarDate.DropDownCalendar.Visible = ((bool)(resources.GetObject("calendarDate.DropDownCalendar.Visible")));
            this.calendarDate.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            this.calendarDate.DropDownCalendar.WeekNumbers = ((bool)(resources.GetObject("calendarDate.DropDownCalendar.WeekNumbers")));
            this.calendarDate.DropDownCalendar.WeekRule = ((System.Globalization.CalendarWeekRule)(resources.GetObject("calendarDate.DropDownCalendar.WeekRule")));
            // 
            // editDescription
            // 
            resources.ApplyResources(this.editDescription, "editDescription");
            // 
            // labelDate
            // 
            resources.ApplyResources(this.labelDate, "labelDate");
            // 
            // labelAuthor
            // 
            resources.ApplyResources(this.labelAuthor, "labelAuthor");
            // 
            // editAuthor
            // 
            resources.ApplyResources(this.editAuthor, "editAuthor");
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // labelDescription
            // 
            resources.ApplyResources(this.labelDescription, "labelDescription");
            // 
            // labelSectionName
            // 
            resources.ApplyResources(this.labelSectionName, "labelSectionName");
            // 
            // editName
            // 
            resources.ApplyResources(this.editName, "editName");
            // 
            // lblAlert
            // 
            resources.ApplyResources(this.lblAlert, "lblAlert");
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // comboInitialProgressive
            // 
            resources.ApplyResources(this.comboInitialProgressive, "comboInitialProgressive");
            // 
            // 
            // 
            this.comboInitialProgressive.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.comboInitialProgressive.Name = "comboInitialProgressive";
            this.comboInitialProgressive.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Olive;
            this.comboInitialProgressive.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.comboInitialProgressive.SelectedIndexChanged += new System.EventHandler(this.comboInitialProgressive_SelectedIndexChanged);
            // 
            // comboEndProgressive
            // 
            resources.ApplyResources(this.comboEndProgressive, "comboEndProgressive");
            // 
            // 
            // 
            this.comboEndProgressive.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.comboEndProgressive.Name = "comboEndProgressive";
            this.comboEndProgressive.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Olive;
            this.comboEndProgressive.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.comboEndProgressive.SelectedIndexChanged += new System.EventHandler(this.comboEndProgressive_SelectedIndexChanged);
            // 
            // uiGroupBox2
            // 
            resources.ApplyResources(this.uiGroupBox2, "uiGroupBox2");
            this.uiGroupBox2.Controls.Add(this.comboInitialProgressive);
            this.uiGroupBox2.Controls.Add(this.label4);
            this.uiGroupBox2.Controls.Add(this.comboEndProgressive);
            this.uiGroupBox2.Controls.Add(this.label3);
            this.uiGroupBox2.Name = "uiGroupBox2";
            this.uiGroupBox2.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Olive;
            this.uiGroupBox2.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2010;
            // 
            // radioProfiles
            // 
            resources.ApplyResources(this.radioProfiles, "radioProfiles");
            this.radioProfiles.Checked = true;
            this.radioProfiles.Name = "radioProfiles";
            this.radioProfiles.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Olive;
            this.radioProfiles.TabStop = true;
            this.radioProfiles.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.radioProfiles.CheckedChanged += new System.EventHandler(this.radioProfiles_CheckedChanged);
            // 
            // radioPavement
            // 
            resources.ApplyResources(this.radioPavement, "radioPavement");
            this.radioPavement.Name = "radioPavement";
            this.radioPavement.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Olive;
            this.radioPavement.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.radioPavement.CheckedChanged += new System.EventHandler(this.radioPavement_CheckedChanged);
            // 
            // radioCategories
            // 
            resources.ApplyResources(this.radioCategories, "radioCategories");
            this.radioCategories.Name = "radioCategories";
            this.radioCategories.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Olive;
            this.radioCategories.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.radioCategories.CheckedChanged += new System.EventHandler(this.radioCategories_CheckedChanged);
            // 
            // radioVegetal
            // 
            resources.ApplyResources(this.radioVegetal, "radioVegetal");
            this.radioVegetal.Name = "radioVegetal";
            this.radioVegetal.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Olive;
            this.radioVegetal.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.radioVegetal.CheckedChanged += new System.EventHandler(this.radioVegetal_CheckedChanged);
            // 
            // groupUseForCalculation
            // 
            resources.ApplyResources(this.groupUseForCalculation, "groupUseForCalculation");
            this.groupUseForCalculation.Controls.Add(this.labelX);
            this.groupUseForCalculation.Controls.Add(this.groupTo);
            this.groupUseForCalculation.Controls.Add(this.radioProfiles);
            this.groupUseForCalculation.Controls.Add(this.groupFrom);
            this.groupUseForCalculation.Controls.Add(this.radioVegetal);
            this.groupUseForCalculation.Controls.Add(this.radioPavement);
            this.groupUseForCalculation.Controls.Add(this.radioCategories);
            this.groupUseForCalculation.Controls.Add(this.groupTrapezoid);
            this.groupUseForCalculation.Name = "groupUseForCalculation";
            this.groupUseForCalculation.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Olive;
            this.groupUseForCalculation.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2010;
            // 
            // labelX
            // 
            resources.ApplyResources(this.labelX, "labelX");
            this.labelX.Name = "labelX";
            // 
            // groupTo
            // 
            resources.ApplyResources(this.groupTo, "groupTo");
            this.groupTo.Controls.Add(this.labelTypeTo);
            this.groupTo.Controls.Add(this.labelDateTo);
            this.groupTo.Controls.Add(this.comboTypeTo);
            this.groupTo.Controls.Add(this.labelNumberTo);
            this.groupTo.Controls.Add(this.editNumberTo);
            this.groupTo.Controls.Add(this.calendarDateTo);
            this.groupTo.Controls.Add(this.editDescTo);
            this.groupTo.Controls.Add(this.labelCategoryTo);
            this.groupTo.Controls.Add(this.comboNameTo);
            this.groupTo.Controls.Add(this.comboCategoryTo);
            this.groupTo.Controls.Add(this.labelDescTo);
            this.groupTo.Controls.Add(this.labelNameTo);
            this.groupTo.Name = "groupTo";
            this.groupTo.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Olive;
            this.groupTo.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            // 
            // labelTypeTo
            // 
            resources.ApplyResources(this.labelTypeTo, "labelTypeTo");
            this.labelTypeTo.BackColor = System.Drawing.Color.Transparent;
            this.labelTypeTo.Name = "labelTypeTo";
            // 
            // labelDateTo
            // 
            resources.ApplyResources(this.labelDateTo, "labelDateTo");
            this.labelDateTo.BackColor = System.Drawing.Color.Transparent;
            this.labelDateTo.Name = "labelDateTo";
            // 
            // comboTypeTo
            // 
            resources.ApplyResources(this.comboTypeTo, "comboTypeTo");
            // 
            // 
            // 
            this.comboTypeTo.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboTypeTo.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.comboTypeTo.Name = "comboTypeTo";
            this.comboTypeTo.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Olive;
            this.comboTypeTo.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.comboTypeTo.SelectedIndexChanged += new System.EventHandler(this.comboTypeTo_SelectedIndexChanged);
            // 
            // labelNumberTo
            // 
            resources.ApplyResources(this.labelNumberTo, "labelNumberTo");
            this.labelNumberTo.BackColor = System.Drawing.Color.Transparent;
            this.labelNumberTo.Name = "labelNumberTo";
            // 
            // editNumberTo
            // 
            resources.ApplyResources(this.editNumberTo, "editNumberTo");
            // 
            // 
            // 
            this.editNumberTo.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editNumberTo.DecimalDigits = 0;
            this.editNumberTo.Name = "editNumberTo";
            this.editNumberTo.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Olive;
            this.editNumberTo.ReadOnly = true;
            this.editNumberTo.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.editNumberTo.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // calendarDateTo
            // 
            resources.ApplyResources(this.calendarDateTo, "calendarDateTo");
            // 
            // 
            // 
            this.calendarDateTo.BorderStyle = Janus.Windows.CalendarCombo.BorderStyle.Flat;
            this.calendarDateTo.DropDownCalendar.AccessibleDescription = resources.GetString("calendarDateTo.DropDownCalendar.AccessibleDescription");
            this.calendarDateTo.DropDownCalendar.AccessibleName = resources.GetString("calendarDateTo.DropDownCalendar.AccessibleName");
            this.calendarDateTo.DropDownCalendar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("calendarDateTo.DropDownCalendar.Anchor")));
            this.calendarDateTo.DropDownCalendar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("calendarDateTo.DropDownCalendar.BackgroundImage")));
            this.calendarDateTo.DropDownCalendar.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("calendarDateTo.DropDownCalendar.BackgroundImageLayout")));
            this.calendarDateTo.DropDownCalendar.DayOfWeekAbbreviation = ((Janus.Windows.CalendarCombo.DayOfWeekAbbreviation)(resources.GetObject("calendarDateTo.DropDownCalendar.DayOfWeekAbbreviation")));
            this.calendarDateTo.DropDownCalendar.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("calendarDateTo.DropDownCalendar.Dock")));
            this.calendarDateTo.DropDownCalendar.FirstDayOfWeek = ((Janus.Windows.CalendarCombo.CalendarDayOfWeek)(resources.GetObject("calendarDateTo.DropDownCalendar.FirstDayOfWeek")));
            this.calendarDateTo.DropDownCalendar.Font = ((System.Drawing.Font)(resources.GetObject("calendarDateTo.DropDownCalendar.Font")));
            this.calendarDateTo.DropDownCalendar.HeaderFormat = resources.GetString("calendarDateTo.DropDownCalendar.HeaderFormat");
            this.calendarDateTo.DropDownCalendar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("calendarDateTo.DropDownCalendar.ImeMode")));
            this.calendarDateTo.DropDownCalendar.MaximumSize = ((System.Drawing.Size)(resources.GetObject("calendarDateTo.DropDownCalendar.MaximumSize")));
            this.calendarDateTo.DropDownCalendar.OfficeColorScheme = Janus.Windows.CalendarCombo.OfficeColorScheme.Olive;
            this.calendarDateTo.DropDownCalendar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("calendarDateTo.DropDownCalendar.RightToLeft")));
            this.calendarDateTo.DropDownCalendar.Visible = ((bool)(resources.GetObject("calendarDateTo.DropDownCalendar.Visible")));
            this.calendarDateTo.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            this.calendarDateTo.DropDownCalendar.WeekNumbers = ((bool)(resources.GetObject("calendarDateTo.DropDownCalendar.WeekNumbers")));
            this.calendarDateTo.DropDownCalendar.WeekRule = ((System.Globalization.CalendarWeekRule)(resources.GetObject("calendarDateTo.DropDownCalendar.WeekRule")));
            this.calendarDateTo.Name = "calendarDateTo";
            this.calendarDateTo.OfficeColorScheme = Janus.Windows.CalendarCombo.OfficeColorScheme.Olive;
            this.calendarDateTo.ReadOnly = true;
            this.calendarDateTo.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            // 
            // editDescTo
            // 
            resources.ApplyResources(this.editDescTo, "editDescTo");
            // 
            // 
            // 
            this.editDescTo.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editDescTo.Name = "editDescTo";
            this.editDescTo.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Olive;
            this.editDescTo.ReadOnly = true;
            this.editDescTo.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // labelCategoryTo
            // 
            resources.ApplyResources(this.labelCategoryTo, "labelCategoryTo");
            this.labelCategoryTo.BackColor = System.Drawing.Color.Transparent;
            this.labelCategoryTo.Name = "labelCategoryTo";
            // 
            // comboNameTo
            // 
            resources.ApplyResources(this.comboNameTo, "comboNameTo");
            // 
            // 
            // 
            this.comboNameTo.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboNameTo.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.comboNameTo.Name = "comboNameTo";
            this.comboNameTo.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Olive;
            this.comboNameTo.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.comboNameTo.SelectedIndexChanged += new System.EventHandler(this.comboNameTo_SelectedIndexChanged);
            // 
            // comboCategoryTo
            // 
            resources.ApplyResources(this.comboCategoryTo, "comboCategoryTo");
            // 
            // 
            // 
            this.comboCategoryTo.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboCategoryTo.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.comboCategoryTo.Name = "comboCategoryTo";
            this.comboCategoryTo.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Olive;
            this.comboCategoryTo.ReadOnly = true;
            this.comboCategoryTo.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // labelDescTo
            // 
            resources.ApplyResources(this.labelDescTo, "labelDescTo");
            this.labelDescTo.BackColor = System.Drawing.Color.Transparent;
            this.labelDescTo.Name = "labelDescTo";
            // 
            // labelNameTo
            // 
            resources.ApplyResources(this.labelNameTo, "labelNameTo");
            this.labelNameTo.BackColor = System.Drawing.Color.Transparent;
            this.labelNameTo.Name = "labelNameTo";
            // 
            // groupFrom
            // 
            resources.ApplyResources(this.groupFrom, "groupFrom");
            this.groupFrom.Controls.Add(this.comboType);
            this.groupFrom.Controls.Add(this.labelCategory);
            this.groupFrom.Controls.Add(this.labelNumber);
            this.groupFrom.Controls.Add(this.editDesc);
            this.groupFrom.Controls.Add(this.calendarDateFrom);
            this.groupFrom.Controls.Add(this.comboName);
            this.groupFrom.Controls.Add(this.labelDateFrom);
            this.groupFrom.Controls.Add(this.editNumber);
            this.groupFrom.Controls.Add(this.labelDesc);
            this.groupFrom.Controls.Add(this.labelType);
            this.groupFrom.Controls.Add(this.comboCategory);
            this.groupFrom.Controls.Add(this.labelName);
            this.groupFrom.Name = "groupFrom";
            this.groupFrom.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Olive;
            this.groupFrom.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            // 
            // comboType
            // 
            resources.ApplyResources(this.comboType, "comboType");
            // 
            // 
            // 
            this.comboType.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboType.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.comboType.Name = "comboType";
            this.comboType.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Olive;
            this.comboType.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.comboType.SelectedIndexChanged += new System.EventHandler(this.comboType_SelectedIndexChanged);
            // 
            // labelCategory
            // 
            resources.ApplyResources(this.labelCategory, "labelCategory");
            this.labelCategory.BackColor = System.Drawing.Color.Transparent;
            this.labelCategory.Name = "labelCategory";
            // 
            // labelNumber
            // 
            resources.ApplyResources(this.labelNumber, "labelNumber");
            this.labelNumber.BackColor = System.Drawing.Color.Transparent;
            this.labelNumber.Name = "labelNumber";
            // 
            // editDesc
            // 
            resources.ApplyResources(this.editDesc, "editDesc");
            // 
            // 
            // 
            this.editDesc.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editDesc.Name = "editDesc";
            this.editDesc.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Olive;
            this.editDesc.ReadOnly = true;
            this.editDesc.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // calendarDateFrom
            // 
            resources.ApplyResources(this.calendarDateFrom, "calendarDateFrom");
            // 
            // 
            // 
            this.calendarDateFrom.BorderStyle = Janus.Windows.CalendarCombo.BorderStyle.Flat;
            this.calendarDateFrom.DropDownCalendar.AccessibleDescription = resources.GetString("calendarDateFrom.DropDownCalendar.AccessibleDescription");
            this.calendarDateFrom.DropDownCalendar.AccessibleName = resources.GetString("calendarDateFrom.DropDownCalendar.AccessibleName");
            this.calendarDateFrom.DropDownCalendar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("calendarDateFrom.DropDownCalendar.Anchor")));
            this.calendarDateFrom.DropDownCalendar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("calendarDateFrom.DropDownCalendar.BackgroundImage")));
            this.calendarDateFrom.DropDownCalendar.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("calendarDateFrom.DropDownCalendar.BackgroundImageLayout")));
            this.calendarDateFrom.DropDownCalendar.DayOfWeekAbbreviation = ((Janus.Windows.CalendarCombo.DayOfWeekAbbreviation)(resources.GetObject("calendarDateFrom.DropDownCalendar.DayOfWeekAbbreviation")));
            this.calendarDateFrom.DropDownCalendar.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("calendarDateFrom.DropDownCalendar.Dock")));
            this.calendarDateFrom.DropDownCalendar.FirstDayOfWeek = ((Janus.Windows.CalendarCombo.CalendarDayOfWeek)(resources.GetObject("calendarDateFrom.DropDownCalendar.FirstDayOfWeek")));
            this.calendarDateFrom.DropDownCalendar.Font = ((System.Drawing.Font)(resources.GetObject("calendarDateFrom.DropDownCalendar.Font")));
            this.calendarDateFrom.DropDownCalendar.HeaderFormat = resources.GetString("calendarDateFrom.DropDownCalendar.HeaderFormat");
            this.calendarDateFrom.DropDownCalendar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("calendarDateFrom.DropDownCalendar.ImeMode")));
            this.calendarDateFrom.DropDownCalendar.MaximumSize = ((System.Drawing.Size)(resources.GetObject("calendarDateFrom.DropDownCalendar.MaximumSize")));
            this.calendarDateFrom.DropDownCalendar.OfficeColorScheme = Janus.Windows.CalendarCombo.OfficeColorScheme.Olive;
            this.calendarDateFrom.DropDownCalendar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("calendarDateFrom.DropDownCalendar.RightToLeft")));
            this.calendarDateFrom.DropDownCalendar.Visible = ((bool)(resources.GetObject("calendarDateFrom.DropDownCalendar.Visible")));
            this.calendarDateFrom.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            this.calendarDateFrom.DropDownCalendar.WeekNumbers = ((bool)(resources.GetObject("calendarDateFrom.DropDownCalendar.WeekNumbers")));
            this.calendarDateFrom.DropDownCalendar.WeekRule = ((System.Globalization.CalendarWeekRule)(resources.GetObject("calendarDateFrom.DropDownCalendar.WeekRule")));
            this.calendarDateFrom.Name = "calendarDateFrom";
            this.calendarDateFrom.OfficeColorScheme = Janus.Windows.CalendarCombo.OfficeColorScheme.Olive;
            this.calendarDateFrom.ReadOnly = true;
            this.calendarDateFrom.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            // 
            // comboName
            // 
            resources.ApplyResources(this.comboName, "comboName");
            // 
            // 
            // 
            this.comboName.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboName.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.comboName.Name = "comboName";
            this.comboName.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Olive;
            this.comboName.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.comboName.SelectedIndexChanged += new System.EventHandler(this.comboName_SelectedIndexChanged);
            this.comboName.SelectedValueChanged += new System.EventHandler(this.comboName_SelectedValueChanged);
            // 
            // labelDateFrom
            // 
            resources.ApplyResources(this.labelDateFrom, "labelDateFrom");
            this.labelDateFrom.BackColor = System.Drawing.Color.Transparent;
            this.labelDateFrom.Name = "labelDateFrom";
            // 
            // editNumber
            // 
            resources.ApplyResources(this.editNumber, "editNumber");
            // 
            // 
            // 
            this.editNumber.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editNumber.DecimalDigits = 0;
            this.editNumber.Name = "editNumber";
            this.editNumber.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Olive;
            this.editNumber.ReadOnly = true;
            this.editNumber.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.editNumber.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // labelDesc
            // 
            resources.ApplyResources(this.labelDesc, "labelDesc");
            this.labelDesc.BackColor = System.Drawing.Color.Transparent;
            this.labelDesc.Name = "labelDesc";
            // 
            // labelType
            // 
            resources.ApplyResources(this.labelType, "labelType");
            this.labelType.BackColor = System.Drawing.Color.Transparent;
            this.labelType.Name = "labelType";
            // 
            // comboCategory
            // 
            resources.ApplyResources(this.comboCategory, "comboCategory");
            // 
            // 
            // 
            this.comboCategory.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboCategory.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.comboCategory.Name = "comboCategory";
            this.comboCategory.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Olive;
            this.comboCategory.ReadOnly = true;
            this.comboCategory.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // labelName
            // 
            resources.ApplyResources(this.labelName, "labelName");
            this.labelName.BackColor = System.Drawing.Color.Transparent;
            this.labelName.Name = "labelName";
            // 
            // groupTrapezoid
            // 
            resources.ApplyResources(this.groupTrapezoid, "groupTrapezoid");
            this.groupTrapezoid.Controls.Add(this.chkCircularTrapezoid);
            this.groupTrapezoid.Controls.Add(this.chkClothoidTrapezoid);
            this.groupTrapezoid.Name = "groupTrapezoid";
            this.groupTrapezoid.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Olive;
            this.groupTrapezoid.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2010;
            // 
            // chkCircularTrapezoid
            // 
            resources.ApplyResources(this.chkCircularTrapezoid, "chkCircularTrapezoid");
            this.chkCircularTrapezoid.Name = "chkCircularTrapezoid";
            // 
            // chkClothoidTrapezoid
            // 
            resources.ApplyResources(this.chkClothoidTrapezoid, "chkClothoidTrapezoid");
            this.chkClothoidTrapezoid.Name = "chkClothoidTrapezoid";
            // 
            // uiGroupBox5
            // 
            resources.ApplyResources(this.uiGroupBox5, "uiGroupBox5");
            this.uiGroupBox5.FrameStyle = Janus.Windows.EditControls.FrameStyle.Etched;
            this.uiGroupBox5.Name = "uiGroupBox5";
            this.uiGroupBox5.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Orange;
            this.uiGroupBox5.TextAlignment = Janus.Windows.EditControls.TextAlignment.Center;
            this.uiGroupBox5.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2010;
            // 
            // labelCut
            // 
            resources.ApplyResources(this.labelCut, "labelCut");
            this.labelCut.BackColor = System.Drawing.Color.White;
            this.labelCut.Name = "labelCut";
            // 
            // labelFill
            // 
            resources.ApplyResources(this.labelFill, "labelFill");
            this.labelFill.BackColor = System.Drawing.Color.White;
            this.labelFill.Name = "labelFill";
            // 
            // labelCutValue
            // 
            resources.ApplyResources(this.labelCutValue, "labelCutValue");
            this.labelCutValue.BackColor = System.Drawing.Color.White;
            this.labelCutValue.ForeColor = System.Drawing.Color.DarkGreen;
            this.labelCutValue.Name = "labelCutValue";
            // 
            // labelFillValue
            // 
            resources.ApplyResources(this.labelFillValue, "labelFillValue");
            this.labelFillValue.BackColor = System.Drawing.Color.White;
            this.labelFillValue.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.labelFillValue.Name = "labelFillValue";
            // 
            // checkCreateDocument
            // 
            resources.ApplyResources(this.checkCreateDocument, "checkCreateDocument");
            this.checkCreateDocument.Name = "checkCreateDocument";
            this.checkCreateDocument.CheckedChanged += new System.EventHandler(this.checkCreateDocument_CheckedChanged);
            // 
            // groupDocument
            // 
            resources.ApplyResources(this.groupDocument, "groupDocument");
            this.groupDocument.Controls.Add(this.checkCreateDocument);
            this.groupDocument.FrameStyle = Janus.Windows.EditControls.FrameStyle.Etched;
            this.groupDocument.Name = "groupDocument";
            this.groupDocument.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Olive;
            this.groupDocument.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.BackColor = System.Drawing.Color.White;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // btCalculate
            // 
            resources.ApplyResources(this.btCalculate, "btCalculate");
            this.btCalculate.Name = "btCalculate";
            this.btCalculate.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Olive;
            this.btCalculate.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.btCalculate.Click += new System.EventHandler(this.btCalculate_Click);
            // 
            // btClear
            // 
            resources.ApplyResources(this.btClear, "btClear");
            this.btClear.Name = "btClear";
            this.btClear.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Olive;
            this.btClear.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.btClear.Click += new System.EventHandler(this.btClear_Click);
            // 
            // btShowTable
            // 
            resources.ApplyResources(this.btShowTable, "btShowTable");
            this.btShowTable.Name = "btShowTable";
            this.btShowTable.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Olive;
            this.btShowTable.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.btShowTable.Click += new System.EventHandler(this.btShowTable_Click);
            // 
            // labelThird
            // 
            resources.ApplyResources(this.labelThird, "labelThird");
            this.labelThird.BackColor = System.Drawing.Color.White;
            this.labelThird.Name = "labelThird";
            // 
            // labelThirdValue
            // 
            resources.ApplyResources(this.labelThirdValue, "labelThirdValue");
            this.labelThirdValue.BackColor = System.Drawing.Color.White;
            this.labelThirdValue.ForeColor = System.Drawing.Color.Maroon;
            this.labelThirdValue.Name = "labelThirdValue";
            // 
            // labelFillFirst
            // 
            resources.ApplyResources(this.labelFillFirst, "labelFillFirst");
            this.labelFillFirst.BackColor = System.Drawing.Color.White;
            this.labelFillFirst.Name = "labelFillFirst";
            // 
            // labelFillFirstValue
            // 
            resources.ApplyResources(this.labelFillFirstValue, "labelFillFirstValue");
            this.labelFillFirstValue.BackColor = System.Drawing.Color.White;
            this.labelFillFirstValue.ForeColor = System.Drawing.Color.Black;
            this.labelFillFirstValue.Name = "labelFillFirstValue";
            // 
            // groupPavement
            // 
            resources.ApplyResources(this.groupPavement, "groupPavement");
            this.groupPavement.Controls.Add(this.comboTemplate);
            this.groupPavement.Controls.Add(this.labelTemplate);
            this.groupPavement.Controls.Add(this.comboTypePavement);
            this.groupPavement.Controls.Add(this.editDescriptionPavement);
            this.groupPavement.Controls.Add(this.comboNamePavement);
            this.groupPavement.Controls.Add(this.labelDescriptionPavement);
            this.groupPavement.Controls.Add(this.labelTypePavement);
            this.groupPavement.Controls.Add(this.labelNamePavement);
            this.groupPavement.Name = "groupPavement";
            this.groupPavement.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Olive;
            this.groupPavement.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            // 
            // comboTemplate
            // 
            resources.ApplyResources(this.comboTemplate, "comboTemplate");
            // 
            // 
            // 
            this.comboTemplate.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboTemplate.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.comboTemplate.Name = "comboTemplate";
            this.comboTemplate.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Olive;
            this.comboTemplate.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.comboTemplate.SelectedValueChanged += new System.EventHandler(this.comboTemplate_SelectedValueChanged);
            // 
            // labelTemplate
            // 
            resources.ApplyResources(this.labelTemplate, "labelTemplate");
            this.labelTemplate.BackColor = System.Drawing.Color.Transparent;
            this.labelTemplate.Name = "labelTemplate";
            // 
            // comboTypePavement
            // 
            resources.ApplyResources(this.comboTypePavement, "comboTypePavement");
            // 
            // 
            // 
            this.comboTypePavement.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboTypePavement.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.comboTypePavement.Name = "comboTypePavement";
            this.comboTypePavement.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Olive;
            this.comboTypePavement.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.comboTypePavement.SelectedIndexChanged += new System.EventHandler(this.comboTypePavement_SelectedIndexChanged);
            // 
            // editDescriptionPavement
            // 
            resources.ApplyResources(this.editDescriptionPavement, "editDescriptionPavement");
            // 
            // 
            // 
            this.editDescriptionPavement.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editDescriptionPavement.Name = "editDescriptionPavement";
            this.editDescriptionPavement.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Olive;
            this.editDescriptionPavement.ReadOnly = true;
            this.editDescriptionPavement.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // comboNamePavement
            // 
            resources.ApplyResources(this.comboNamePavement, "comboNamePavement");
            // 
            // 
            // 
            this.comboNamePavement.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboNamePavement.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.comboNamePavement.Name = "comboNamePavement";
            this.comboNamePavement.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Olive;
            this.comboNamePavement.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // labelDescriptionPavement
            // 
            resources.ApplyResources(this.labelDescriptionPavement, "labelDescriptionPavement");
            this.labelDescriptionPavement.BackColor = System.Drawing.Color.Transparent;
            this.labelDescriptionPavement.Name = "labelDescriptionPavement";
            // 
            // labelTypePavement
            // 
            resources.ApplyResources(this.labelTypePavement, "labelTypePavement");
            this.labelTypePavement.BackColor = System.Drawing.Color.Transparent;
            this.labelTypePavement.Name = "labelTypePavement";
            // 
            // labelNamePavement
            // 
            resources.ApplyResources(this.labelNamePavement, "labelNamePavement");
            this.labelNamePavement.BackColor = System.Drawing.Color.Transparent;
            this.labelNamePavement.Name = "labelNamePavement";
            // 
            // radioPrism
            // 
            resources.ApplyResources(this.radioPrism, "radioPrism");
            this.radioPrism.Name = "radioPrism";
            this.radioPrism.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Olive;
            this.radioPrism.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.radioPrism.CheckedChanged += new System.EventHandler(this.radioPrism_CheckedChanged);
            // 
            // radioSemiAddition
            // 
            resources.ApplyResources(this.radioSemiAddition, "radioSemiAddition");
            this.radioSemiAddition.Checked = true;
            this.radioSemiAddition.Name = "radioSemiAddition";
            this.radioSemiAddition.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Olive;
            this.radioSemiAddition.TabStop = true;
            this.radioSemiAddition.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.radioSemiAddition.CheckedChanged += new System.EventHandler(this.radioSemiAddition_CheckedChanged);
            // 
            // uiGroupBox4
            // 
            resources.ApplyResources(this.uiGroupBox4, "uiGroupBox4");
            this.uiGroupBox4.Controls.Add(this.radioSemiAddition);
            this.uiGroupBox4.Controls.Add(this.radioPrism);
            this.uiGroupBox4.Name = "uiGroupBox4";
            this.uiGroupBox4.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Olive;
            this.uiGroupBox4.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2010;
            // 
            // DlgVolumes
            // 
            this.AcceptButton = this.btCalculate;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupPavement);
            this.Controls.Add(this.labelFillFirst);
            this.Controls.Add(this.labelFillFirstValue);
            this.Controls.Add(this.labelThird);
            this.Controls.Add(this.labelThirdValue);
            this.Controls.Add(this.labelFill);
            this.Controls.Add(this.labelCut);
            this.Controls.Add(this.btShowTable);
            this.Controls.Add(this.btClear);
            this.Controls.Add(this.btCalculate);
            this.Controls.Add(this.labelFillValue);
            this.Controls.Add(this.labelCutValue);
            this.Controls.Add(this.uiGroupBox4);
            this.Controls.Add(this.groupUseForCalculation);
            this.Controls.Add(this.uiGroupBox2);
            this.Controls.Add(this.groupDocument);
            this.Controls.Add(this.uiGroupBox5);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "DlgVolumes";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.DlgVolumes_Load);
            this.Controls.SetChildIndex(this.pictureBox1, 0);
            this.Controls.SetChildIndex(this.uiGroupBox5, 0);
            this.Controls.SetChildIndex(this.groupDocument, 0);
            this.Controls.SetChildIndex(this.uiGroupBox2, 0);
            this.Controls.SetChildIndex(this.groupUseForCalculation, 0);
            this.Controls.SetChildIndex(this.uiGroupBox4, 0);
            this.Controls.SetChildIndex(this.labelCutValue, 0);
            this.Controls.SetChildIndex(this.labelFillValue, 0);
            this.Controls.SetChildIndex(this.btCalculate, 0);
            this.Controls.SetChildIndex(this.btClear, 0);
            this.Controls.SetChildIndex(this.btShowTable, 0);
            this.Controls.SetChildIndex(this.labelCut, 0);
            this.Controls.SetChildIndex(this.labelFill, 0);
            this.Controls.SetChildIndex(this.labelThirdValue, 0);
            this.Controls.SetChildIndex(this.labelThird, 0);
            this.Controls.SetChildIndex(this.labelFillFirstValue, 0);
            this.Controls.SetChildIndex(this.labelFillFirst, 0);
            this.Controls.SetChildIndex(this.groupPavement, 0);
            this.Controls.SetChildIndex(this.editName, 0);
            this.Controls.SetChildIndex(this.labelSectionName, 0);
            this.Controls.SetChildIndex(this.labelDescription, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.buttonOk, 0);
            this.Controls.SetChildIndex(this.editAuthor, 0);
            this.Controls.SetChildIndex(this.labelAuthor, 0);
            this.Controls.SetChildIndex(this.labelDate, 0);
            this.Controls.SetChildIndex(this.editDescription, 0);
            this.Controls.SetChildIndex(this.calendarDate, 0);
            this.Controls.SetChildIndex(this.lblAlert, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox2)).EndInit();
            this.uiGroupBox2.ResumeLayout(false);
            this.uiGroupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupUseForCalculation)).EndInit();
            this.groupUseForCalculation.ResumeLayout(false);
            this.groupUseForCalculation.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupTo)).EndInit();
            this.groupTo.ResumeLayout(false);
            this.groupTo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupFrom)).EndInit();
            this.groupFrom.ResumeLayout(false);
            this.groupFrom.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupTrapezoid)).EndInit();
            this.groupTrapezoid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupDocument)).EndInit();
            this.groupDocument.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupPavement)).EndInit();
            this.groupPavement.ResumeLayout(false);
            this.groupPavement.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox4)).EndInit();
            this.uiGroupBox4.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region Controls

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// Values are the CPStake objects from Stakes; ValidateFields compares the two combos'
        /// indexes, and DoCalculation uses the stakes' progressives as range bounds.
        /// </summary>
        private Janus.Windows.EditControls.UIComboBox comboInitialProgressive;
        private Janus.Windows.EditControls.UIComboBox comboEndProgressive;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox2;
        /// <summary>
        /// Calculation type radios; their handlers act only once Load has finished.
        /// </summary>
        private Janus.Windows.EditControls.UIRadioButton radioProfiles;
        private Janus.Windows.EditControls.UIRadioButton radioPavement;
        private Janus.Windows.EditControls.UIRadioButton radioCategories;
        private Janus.Windows.EditControls.UIRadioButton radioVegetal;
        private Janus.Windows.EditControls.UIGroupBox groupUseForCalculation;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox5;
        private System.Windows.Forms.Label labelCut;
        private System.Windows.Forms.Label labelFill;
        /// <summary>
        /// Result labels written by DoCalculation and blanked by CleanCutFillValues; ChangeControls
        /// changes the captions beside them with the calculation type.
        /// </summary>
        private System.Windows.Forms.Label labelCutValue;
        private System.Windows.Forms.Label labelFillValue;
        private Janus.Windows.EditControls.UICheckBox checkCreateDocument;
        private Janus.Windows.EditControls.UIGroupBox groupDocument;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label labelX;
        private Janus.Windows.EditControls.UIGroupBox groupTo;
        private System.Windows.Forms.Label labelTypeTo;
        private System.Windows.Forms.Label labelDateTo;
        /// <summary>
        /// Items hold ProfileType values built by FillComboTypeTo from the From type.
        /// </summary>
        private Janus.Windows.EditControls.UIComboBox comboTypeTo;
        private System.Windows.Forms.Label labelNumberTo;
        /// <summary>
        /// Read-only numeric field for the To measurement number; its Value selects the measurement
        /// profile in the calculation routines.
        /// </summary>
        private Janus.Windows.GridEX.EditControls.NumericEditBox editNumberTo;
        private Janus.Windows.CalendarCombo.CalendarCombo calendarDateTo;
        private Janus.Windows.GridEX.EditControls.EditBox editDescTo;
        private System.Windows.Forms.Label labelCategoryTo;
        /// <summary>
        /// Items hold CPSectionProfileInfo objects; its Text is the name used to look up the To
        /// geological profile.
        /// </summary>
        private Janus.Windows.EditControls.UIComboBox comboNameTo;
        private Janus.Windows.EditControls.UIComboBox comboCategoryTo;
        private System.Windows.Forms.Label labelDescTo;
        private System.Windows.Forms.Label labelNameTo;
        private Janus.Windows.EditControls.UIGroupBox groupFrom;
        /// <summary>
        /// Items hold ProfileType values limited to the types the sections contain.
        /// </summary>
        private Janus.Windows.EditControls.UIComboBox comboType;
        private System.Windows.Forms.Label labelCategory;
        private System.Windows.Forms.Label labelNumber;
        private Janus.Windows.GridEX.EditControls.EditBox editDesc;
        private Janus.Windows.CalendarCombo.CalendarCombo calendarDateFrom;
        /// <summary>
        /// Items hold CPSectionProfileInfo objects; its Text names the From geological profile.
        /// </summary>
        private Janus.Windows.EditControls.UIComboBox comboName;
        private System.Windows.Forms.Label labelDateFrom;
        /// <summary>
        /// Read-only field whose Value is the From measurement number.
        /// </summary>
        private Janus.Windows.GridEX.EditControls.NumericEditBox editNumber;
        private System.Windows.Forms.Label labelDesc;
        private System.Windows.Forms.Label labelType;
        private Janus.Windows.EditControls.UIComboBox comboCategory;
        private System.Windows.Forms.Label labelName;
        private Janus.Windows.EditControls.UIButton btCalculate;
        private Janus.Windows.EditControls.UIButton btClear;
        private Janus.Windows.EditControls.UIButton btShowTable;
        /// <summary>
        /// Third category result, shown only for the Categories type.
        /// </summary>
        private System.Windows.Forms.Label labelThird;
        private System.Windows.Forms.Label labelThirdValue;
        private System.Windows.Forms.Label labelFillFirst;
        private System.Windows.Forms.Label labelFillFirstValue;
        /// <summary>
        /// Moved into groupUseForCalculation during Load and shown only for the Pavement type.
        /// </summary>
        private Janus.Windows.EditControls.UIGroupBox groupPavement;
        private Janus.Windows.EditControls.UIComboBox comboTypePavement;
        private Janus.Windows.GridEX.EditControls.EditBox editDescriptionPavement;
        /// <summary>
        /// Items hold CPPavementLayer objects; CalculatePavement matches project layers by this
        /// layer's type and name.
        /// </summary>
        private Janus.Windows.EditControls.UIComboBox comboNamePavement;
        private System.Windows.Forms.Label labelDescriptionPavement;
        private System.Windows.Forms.Label labelTypePavement;
        private System.Windows.Forms.Label labelNamePavement;
        /// <summary>
        /// Items hold library CPTemplate objects used by the template sequence.
        /// </summary>
        private Janus.Windows.EditControls.UIComboBox comboTemplate;
        private System.Windows.Forms.Label labelTemplate;
        /// <summary>
        /// Sampled into VolumeByPlateAreasSpiral at Calculate; its circular partner feeds
        /// VolumeByPlateAreasCircular.
        /// </summary>
        private Janus.Windows.EditControls.UICheckBox chkClothoidTrapezoid;
        private Janus.Windows.EditControls.UIGroupBox groupTrapezoid;
        private Janus.Windows.EditControls.UICheckBox chkCircularTrapezoid;
        /// <summary>
        /// Method radios; semi-addition starts checked.
        /// </summary>
        private Janus.Windows.EditControls.UIRadioButton radioPrism;
        private Janus.Windows.EditControls.UIRadioButton radioSemiAddition;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox4;

        #endregion

    }
}
