/*
 * Runs one modal dialog that creates, edits, exports or copies profile groups
 * (CPSectionProfileInfo) of a CPSections set, with the mode fixed by the constructor. The Load
 * handler uses that mode to fill the type combos, show or hide controls, resize the form and pick
 * the caption. buttonOk_Click validates the form and then dispatches by mode: New adds the group
 * to Sections and to every stake, and Edit writes the form back into ProfileInfo. Coordinates
 * turns each stake's profile points into 3D positions and writes them to a point cloud, to graph
 * points and polylines, or to SectionToDTMData. Copy moves points into a second group with an
 * elevation offset. ProfileInfo and ProfileInfoTo are shared state that the name-combo handlers
 * keep in step with the selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SysaNix;
using TortaTix;
using TortaTix.Point;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Roads.Sections;
using TortaTix.Roads.Sections.Template;
using TortaTix.General;
using TortaTix.BasicObjects;
using CPGraphic.Style;
using Janus.Windows.CalendarCombo;
using Janus.Windows.EditControls;
using Janus.Windows.GridEX;
using Janus.Windows.GridEX.EditControls;
using CPGraphic;
using CPGraphic.Document;
using CPGraphic.GraphObject;
using Bentley.topoGRAPH.Dialogs.DlgBasic;

namespace Bentley.topoGRAPH.Dialogs.Sections
{
    /// <summary>
    /// Dialog built on DlgParent whose controls come from InitializeComponent. It closes only when
    /// an event handler assigns DialogResult, because buttonOk carries no DialogResult of its own.
    /// </summary>
    public class DlgProfileGroup : DlgParent
    {
        #region Enums

        /// <summary>
        /// Define as operacoes que serao feitas
        /// </summary>
        public enum ProfileOperation { New, Edit, Interpolation, Coordinates, Copy };

        #endregion Enums

        #region Campos

        /// <summary>
        /// Section set that supplies the profile infos, the stakes (through Stakeout) and the
        /// CheckIfExists tests. FillComboType and FillComboTypeTo call it with no null check, so it
        /// must be set before Load runs.
        /// </summary>
        private CPSections Sections;

        /// <summary>
        /// Mode chosen in the constructor. It is read by Load, buttonOk_Click,
        /// comboType_SelectedIndexChanged and FillComboType, and is never changed afterwards.
        /// </summary>
        private ProfileOperation Operation;

        #endregion Campos

        #region Propriedades

        /// <summary>
        /// Retorna as informacoes da caixa de secao 1
        /// </summary>
        public CPSectionProfileInfo ProfileInfo { get; set; }

        /// <summary>
        /// Retorna as informacoes da caixa de secao 2
        /// </summary>
        public CPSectionProfileInfo ProfileInfoTo { get; set; }

        /// <summary>
        /// Documento atual
        /// </summary>
        public CPGraphDoc DestinationDoc { get; set; }

        /// <summary>
        /// Documentos existentes
        /// </summary>
        public List<string> ExistingDocs { get; set; }

        private string Caption { get; set; }

        private bool calculateToDTM = false;
        /// <summary>
        /// Setting true creates a new, empty CPSectionToDTMData and setting false drops it. Setting
        /// true a second time therefore discards whatever was collected before. It must be set
        /// before CalculateCoordinatesDrawing runs, since that method writes into SectionToDTMData
        /// without a null check whenever this is true.
        /// </summary>
        public bool CalculateToDTM
        {
            get
            {
                return calculateToDTM;
            }
            set
            {
                calculateToDTM = value;
                
                if (calculateToDTM)
                {
                    SectionToDTMData = new CPSectionToDTMData();
                }
                else
                {
                    SectionToDTMData = null;
                }
            }
        }

        /// <summary>
        /// Filled by CalculateCoordinatesDrawing with the points, names, descriptions, code lines,
        /// closed border and source profile info when CalculateToDTM is true. It can only be
        /// created or cleared through CalculateToDTM.
        /// </summary>
        public CPSectionToDTMData SectionToDTMData { get; private set; }

        #endregion Propriedades

        #region Construtores

        /// <summary>
        /// Construtor da classe
        /// </summary>
        /// <param name="Op">Operacao desejada</param>
        /// <param name="SecInfo">Informacao da secao</param>
        public DlgProfileGroup(CPSections sec, ProfileOperation op, CPSectionProfileInfo info)
        {
            // The wait cursor stays on through InitializeComponent and Load, and the last line of
            // the Load handler switches it back to the arrow.
            Cursor.Current = Cursors.WaitCursor;

            InitializeComponent();

            this.Sections = sec;
            // For New this is normally null and buttonOk_Click creates the object. Edit writes the
            // form values back into this same instance. In modes that show comboName, the
            // selection handler replaces it.
            this.ProfileInfo = info;
            this.ProfileInfoTo = null;
            this.Operation = op;
            // No DTM output is collected unless a caller later sets CalculateToDTM to true.
            SectionToDTMData = null;
        }

        /// <summary>
        /// Construtor da classe para o calculo de coordenadas
        /// </summary>
        /// <param name="sec">secoes</param>
        /// <param name="collection">collection</param>
        /// <param name="destDoc">Documento onde serao inseridas as coordenadas</param>
        /// <param name="existingDocs">Nomes dos documentos ja abertos</param>
        public DlgProfileGroup(CPSections sec, CPStakeCollection collection, CPGraphDoc destDoc, List<string> existingDocs)
        {
            // The cursor is reset to the arrow at the end of the Load handler.
            Cursor.Current = Cursors.WaitCursor;

            this.InitializeComponent();

            this.Sections = sec;

            // The source profile starts out unknown here. It is set when the user picks a name in
            // comboName, and ValidateControls requires that pick before CalculateCoordinates reads
            // ProfileInfo.Guid.
            ProfileInfo = null;
            ProfileInfoTo = null;
            Operation = ProfileOperation.Coordinates;
            // A non-null list makes CalculateCoordinates ask for the destination document through
            // DlgNewDocument before any points are written.
            ExistingDocs = existingDocs;
            DestinationDoc = destDoc;
            SectionToDTMData = null;
        }
        #endregion Construtores

        #region Eventos

        private void DlgCreateProfileGroup_Load(object sender, EventArgs e)
        {
            // The category combo and label sit exactly over the number box and its label. The type
            // handlers never show both at once, because a Measurement type shows number and date
            // while GeologicalLevel shows category.
            comboCategory.Location = new Point(editNumber.Location.X, editNumber.Location.Y);
            labelCategory.Location = new Point(labelNumber.Location.X, labelNumber.Location.Y);
            comboCategoryTo.Location = new Point(editNumberTo.Location.X, editNumberTo.Location.Y);
            labelCategoryTo.Location = new Point(labelNumberTo.Location.X, labelNumberTo.Location.Y);
            // Both type combos are filled before any selection is set below, so that the
            // SelectedValue assignments can find a matching item.
            this.FillComboType();
            this.FillComboTypeTo();

            // A new group's type is picked freely and starts with no selection. Every other mode
            // locks the type to the existing profile, except Coordinates and Copy, which unlock it
            // again further down.
            if (this.Operation == ProfileOperation.New)
            {
                comboType.ReadOnly = false;
                comboType.SelectedValue = null;
                comboType.Focus();
            }
            else
            {
                comboType.ReadOnly = true;

                editName.Focus();

                // Copies the given profile into the controls. The type is set before the name
                // because comboType's change handler refills comboName in non-New modes, and the
                // name can only match once that list exists.
                if (ProfileInfo != null)
                {
                    editName.Text = ProfileInfo.Name;
                    editDesc.Text = ProfileInfo.Description;
                    comboType.SelectedValue = ProfileInfo.Type;
                    comboName.SelectedValue = ProfileInfo;

                    if (ProfileInfo.Type == ProfileType.Measurement)
                    {
                        editNumber.Value = ProfileInfo.MeasurementNumber;
                        calendarDate.Value = ProfileInfo.Date;
                    }
                    else if (ProfileInfo.Type == ProfileType.GeologicalLevel)
                    {
                        comboCategory.SelectedValue = ProfileInfo.Category;
                    }
                }

                // These modes pick an existing group by name rather than typing one in. Number,
                // category, date and description become display-only, and RefreshProfile fills
                // them from the selected group.
                if (Operation == ProfileOperation.Coordinates || Operation == ProfileOperation.Copy)
                {
                    comboType.ReadOnly = false;
                    comboType.Focus();
                    comboName.Visible = true;
                    editName.Visible = false;
                    editNumber.ReadOnly = true;
                    comboCategory.ReadOnly = true;
                    calendarDate.ReadOnly = true;
                    editDesc.ReadOnly = true;
                }
            }

            // Only Copy needs the target group and the offset field. Other modes shrink the form
            // to 373 pixels wide so that only the source group shows, while Copy widens it to 774
            // to show both groups side by side.
            if (Operation != ProfileOperation.Copy)
            {
                this.Size = new Size(373, this.Size.Height);
                editOffset.Visible = false;
                labelOffset.Visible = false;
                groupTo.Visible = false;
                groupFrom.Text = "Info";
            }
            else
            {
                this.Size = new Size(774, this.Size.Height);
            }

            progress.Visible = false;

            // Interpolation gets its own caption, but buttonOk_Click runs no work for it beyond
            // validation.
            switch (Operation)
            {
                case ProfileOperation.Coordinates: Text = DlgProfileGroupStrings.ExportProfileGroupPoints; break;
                case ProfileOperation.Copy: Text = DlgProfileGroupStrings.CopyProfileGroups; break;
                case ProfileOperation.Edit: Text = DlgProfileGroupStrings.ProfileGroup; break;
                case ProfileOperation.Interpolation: Text = DlgProfileGroupStrings.InterpolateProfileGroupPoints; break;
                case ProfileOperation.New: Text = DlgProfileGroupStrings.CreateProfileGroup; break;
            }

            Cursor.Current = Cursors.Arrow;
        }

        /// <summary>
        /// ValidateControls runs first in every mode. After a validation failure, or after an
        /// operation that returns false, the dialog stays open with DialogResult unset.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            if (this.ValidateControls() == false)
                return;

            if (Operation == ProfileOperation.Copy)
            {
                // The && short-circuit means CopyProfiles only runs once the target checks pass. A
                // failing check leaves the stakes untouched.
                if (ValidateControlsTo() && CopyProfiles())
                {
                    DialogResult = System.Windows.Forms.DialogResult.OK;
                }
            }
            else
            {
                if (this.Operation == ProfileOperation.New)
                {
                    // The NaturalTerrain type and the empty strings are placeholders; GetValues
                    // overwrites the type, name and description from the form straight away.
                    ProfileInfo = new CPSectionProfileInfo(ProfileType.NaturalTerrain, "", "");
                    GetValues(ProfileInfo);

                    // A false result means Sections rejected the group, and CreateNewProfile has
                    // already told the user why, so the dialog simply stays open.
                    if (!this.CreateNewProfile(ProfileInfo))
                        return;
                }
                else if (Operation == ProfileOperation.Edit)
                {
                    // Edit changes the caller's object in place and makes no call on Sections. Any
                    // later handling of the change is up to the caller.
                    GetValues(ProfileInfo);
                }
                else if (Operation == ProfileOperation.Coordinates)
                {
                    // The dialog stays open when the export was cancelled or failed.
                    if (!CalculateCoordinates())
                        return;
                }

                DialogResult = System.Windows.Forms.DialogResult.OK;
            }
        }

        /// <summary>
        /// Writes name, description and type from the controls into info and returns the same
        /// instance. Measurement also takes the number, truncated to int by Convert.ToInt32, and
        /// the date. GeologicalLevel maps the category index to a category. A type that matches no
        /// branch becomes Generic.
        /// </summary>
        private CPSectionProfileInfo GetValues(CPSectionProfileInfo info)
        {
            info.Name = editName.Text;
            info.Description = this.editDesc.Text;

            // The unboxing cast throws if nothing is selected, so callers must run
            // ValidateControls first.
            ProfileType type = (ProfileType)comboType.SelectedValue;

            if (type == ProfileType.NaturalTerrain)
            {
                info.Type = ProfileType.NaturalTerrain;
            }
            else if (type == ProfileType.Measurement)
            {
                info.Type = ProfileType.Measurement;

                info.MeasurementNumber = System.Convert.ToInt32(editNumber.Value);
                info.Date = calendarDate.Value;
            }
            else if (type == ProfileType.GeologicalLevel)
            {
                info.Type = ProfileType.GeologicalLevel;

                // Index 0, 1 and 2 follow the order in which FillComboType adds the three
                // categories. An index of -1 leaves info.Category unchanged, and ValidateControls
                // rejects that case before this code is reached.
                if (comboCategory.SelectedIndex == 0)
                {
                    info.Category = GeologicalCategory.First;
                }
                else if (comboCategory.SelectedIndex == 1)
                {
                    info.Category = GeologicalCategory.Second;
                }
                else if (comboCategory.SelectedIndex == 2)
                {
                    info.Category = GeologicalCategory.Third;
                }
            }
            else if(type == ProfileType.Project)
            {
                info.Type = ProfileType.Project;
            }
            else
            {
                info.Type = ProfileType.Generic;
            }

            return info;
        }

        /// <summary>
        /// Hides every type-specific field and then shows only those for the new type. Measurement
        /// shows number and date; GeologicalLevel shows category, which occupies the same screen
        /// position.
        /// </summary>
        private void comboType_SelectedIndexChanged(object sender, EventArgs e)
        {
            //Desativa os campos variaveis
            labelNumber.Visible = false;
            editNumber.Visible = false;

            labelDate.Visible = false;
            calendarDate.Visible = false;

            comboCategory.Visible = false;
            labelCategory.Visible = false;

            // Only modes that select an existing group need the name list rebuilt for the new
            // type. New uses the free-text editName instead.
            if (this.Operation != ProfileOperation.New)
            {
                FillCombos();
            }

            ProfileType type = (ProfileType)comboType.SelectedValue;

            //Caso seja uma da tipo "Data"
            if (type == ProfileType.Measurement)
            {
                labelNumber.Visible = true;
                editNumber.Visible = true;
                labelDate.Visible = true;
                calendarDate.Visible = true;
            }
            //caso seja do tipo "Geologico"
            else if (type == ProfileType.GeologicalLevel)
            {
                comboCategory.Visible = true;
                labelCategory.Visible = true;
            }
        }

        /// <summary>
        /// Target-side counterpart of comboType_SelectedIndexChanged. It always rebuilds the name
        /// list, because the target side is only visible in Copy, where groups are picked by name.
        /// </summary>
        private void comboTypeTo_SelectedIndexChanged(object sender, EventArgs e)
        {
            //Desativa os campos variaveis
            labelNumberTo.Visible = false;
            editNumberTo.Visible = false;

            labelDateTo.Visible = false;
            calendarDateTo.Visible = false;

            comboCategoryTo.Visible = false;
            labelCategoryTo.Visible = false;

            FillCombosTo();

            ProfileType type = (ProfileType)comboTypeTo.SelectedValue;

            //Caso seja uma da tipo "Data"
            if (type == ProfileType.Measurement)
            {
                labelNumberTo.Visible = true;
                editNumberTo.Visible = true;
                labelDateTo.Visible = true;
                calendarDateTo.Visible = true;
            }
            //caso seja do tipo "Geologico"
            else if (type == ProfileType.GeologicalLevel)
            {
                comboCategoryTo.Visible = true;
                labelCategoryTo.Visible = true;
            }
        }

        /// <summary>
        /// Keeps ProfileInfo equal to the selected group, or null when nothing is selected, and
        /// then redraws the read-only detail fields. This replaces whatever ProfileInfo the
        /// constructor received.
        /// </summary>
        private void comboName_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboName.SelectedIndex != -1)
            {
                ProfileInfo = (CPSectionProfileInfo)comboName.SelectedValue;
            }
            else
            {
                ProfileInfo = null;
            }

            this.RefreshProfile();
        }

        /// <summary>
        /// Same as comboName_SelectedIndexChanged, but keeps ProfileInfoTo in step with the target
        /// combo.
        /// </summary>
        private void comboNameTo_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboNameTo.SelectedIndex != -1)
            {
                ProfileInfoTo = (CPSectionProfileInfo)comboNameTo.SelectedValue;
            }
            else
            {
                ProfileInfoTo = null;
            }

            this.RefreshProfileTo();
        }

        /// <summary>
        /// Rebuilds comboName from Sections.InfoCollection.Infos, keeping the infos whose type
        /// equals the selected type. Each item shows the name and holds the CPSectionProfileInfo
        /// object as its value.
        /// </summary>
        private void FillCombos()
        {
            this.comboName.Items.Clear();
            editNumber.Text = "";

            //Preenche o combo de nomes de secao se tiver um grupo de secoes correspondente canal correspondete )
            if(this.Sections != null && comboType.SelectedIndex != -1)
            {
                ProfileType itype = (ProfileType)comboType.SelectedValue;

                foreach (CPSectionProfileInfo info in Sections.InfoCollection.Infos)
                {
                    // NaturalTerrain and Project stop at the first match, so at most one entry is
                    // listed for them even if the collection holds more.
                    if ((itype == ProfileType.NaturalTerrain && info.Type == ProfileType.NaturalTerrain))
                    {
                        //Somente um "Estaca/Offset" e para essa opcao
                        comboName.Items.Add(info.Name, info);
                        break;
                    }
                    else if ((itype == ProfileType.Measurement && info.Type == ProfileType.Measurement))
                    {
                        comboName.Items.Add(info.Name, info);
                    }
                    else if ((itype == ProfileType.GeologicalLevel && info.Type == ProfileType.GeologicalLevel))
                    {
                        comboName.Items.Add(info.Name, info);
                    }
                    else if (itype == ProfileType.Project && info.Type == ProfileType.Project)
                    {
                        //Somente um "Estaca/Offset" e para essa opcao
                        comboName.Items.Add(info.Name, info);
                        break;
                    } 
                    else if ((itype == ProfileType.Generic && info.Type == ProfileType.Generic))
                    {
                        comboName.Items.Add(info.Name, info);
                    }
                }
            }

            //Caso tenha somente uma opcao, ja seleciona essa opcao como padrao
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
        /// Target-side copy of FillCombos. It guards on SelectedValue being non-null rather than on
        /// the selected index.
        /// </summary>
        private void FillCombosTo()
        {
            this.comboNameTo.Items.Clear();
            editNumberTo.Text = "";

            //Preenche o combo de nomes de secao se tiver um grupo de secoes correspondente canal correspondete )
            if (this.Sections != null && comboTypeTo.SelectedValue != null)
            {
                ProfileType itype = (ProfileType)comboTypeTo.SelectedValue;

                foreach (CPSectionProfileInfo info in Sections.InfoCollection.Infos)
                {
                    if ((itype == ProfileType.NaturalTerrain && info.Type == ProfileType.NaturalTerrain))
                    {
                        //Somente um "Estaca/Offset" e para essa opcao
                        comboNameTo.Items.Add(info.Name, info);
                        break;
                    }
                    else if ((itype == ProfileType.Measurement && info.Type == ProfileType.Measurement))
                    {
                        comboNameTo.Items.Add(info.Name, info);
                    }
                    else if ((itype == ProfileType.GeologicalLevel && info.Type == ProfileType.GeologicalLevel))
                    {
                        comboNameTo.Items.Add(info.Name, info);
                    }
                    else if (itype == ProfileType.Project && info.Type == ProfileType.Project)
                    {
                        //Somente um "Estaca/Offset" e para essa opcao
                        comboNameTo.Items.Add(info.Name, info);
                        break;
                    }
                    else if ((itype == ProfileType.Generic && info.Type == ProfileType.Generic))
                    {
                        comboNameTo.Items.Add(info.Name, info);
                    }
                }
            }

            //Caso tenha somente uma opcao, ja seleciona essa opcao como padrao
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
        /// Redraws the detail fields from ProfileInfo. With no profile it clears the description
        /// and resets the type's fields: number 0 and today's date for Measurement, no category for
        /// GeologicalLevel. The type casts assume comboType has a selection.
        /// </summary>
        private void RefreshProfile()
        {
            if (ProfileInfo == null)
            {
                editDesc.Text = "";
                if ((ProfileType)comboType.SelectedValue == ProfileType.Measurement)
                {
                    editNumber.Value = 0;
                    calendarDate.Value = System.DateTime.Today;
                }
                else if ((ProfileType)comboType.SelectedValue == ProfileType.GeologicalLevel)
                {
                    comboCategory.SelectedValue = null;
                }
            }
            else
            {
                editDesc.Text = ProfileInfo.Description;
                if ((ProfileType)comboType.SelectedValue == ProfileType.Measurement)
                {
                    editNumber.Text = ProfileInfo.MeasurementNumber.ToString();
                    calendarDate.Value = ProfileInfo.Date;
                }
                else if ((ProfileType)comboType.SelectedValue == ProfileType.GeologicalLevel)
                {
                    comboCategory.SelectedValue = ProfileInfo.Category;
                }
            }
        }

        /// <summary>
        /// Target-side copy of RefreshProfile, driven by ProfileInfoTo and comboTypeTo.
        /// </summary>
        private void RefreshProfileTo()
        {
            if (ProfileInfoTo == null)
            {
                editDescTo.Text = "";
                if ((ProfileType)comboTypeTo.SelectedValue == ProfileType.Measurement)
                {
                    editNumberTo.Value = 0;
                    calendarDateTo.Value = System.DateTime.Today;
                }
                else if ((ProfileType)comboTypeTo.SelectedValue == ProfileType.GeologicalLevel)
                {
                    comboCategoryTo.SelectedValue = null;
                }
            }
            else
            {
                editDescTo.Text = ProfileInfoTo.Description;
                if ((ProfileType)comboTypeTo.SelectedValue == ProfileType.Measurement)
                {
                    editNumberTo.Text = ProfileInfoTo.MeasurementNumber.ToString();
                    calendarDateTo.Value = ProfileInfoTo.Date;
                }
                else if ((ProfileType)comboTypeTo.SelectedValue == ProfileType.GeologicalLevel)
                {
                    comboCategoryTo.SelectedValue = ProfileInfoTo.Category;
                }
            }
        }

        /// <summary>
        /// Builds the type list and the three category entries. Modes other than New list only the
        /// types that already exist in Sections. New offers NaturalTerrain only while none exists,
        /// always offers Measurement, GeologicalLevel and Generic, and never offers Project.
        /// </summary>
        private void FillComboType()
        {
            this.comboType.Items.Clear();

            if (this.Operation != ProfileOperation.New)
            {
                if (this.Sections.CheckIfExists(ProfileType.NaturalTerrain))
                {
                    comboType.Items.Add(DlgProfileGroupStrings.String1, ProfileType.NaturalTerrain);
                }
                if (this.Sections.CheckIfExists(ProfileType.Measurement))
                {
                    this.comboType.Items.Add(DlgProfileGroupStrings.String2, ProfileType.Measurement);
                }
                if (this.Sections.CheckIfExists(ProfileType.GeologicalLevel))
                {
                    this.comboType.Items.Add(DlgProfileGroupStrings.String3, ProfileType.GeologicalLevel);
                }
                if(this.Sections.CheckIfExists(ProfileType.Project))
                {
                    this.comboType.Items.Add(DlgProfileGroupStrings.String4, ProfileType.Project);
                }
                if (this.Sections.CheckIfExists(ProfileType.Generic))
                {
                    this.comboType.Items.Add(DlgProfileGroupStrings.Generic, ProfileType.Generic);
                }
            }
            else
            {
                //Nao criar string 1
                if (!this.Sections.CheckIfExists(ProfileType.NaturalTerrain))
                {
                    comboType.Items.Add(DlgProfileGroupStrings.String1, ProfileType.NaturalTerrain);
                }

                this.comboType.Items.Add(DlgProfileGroupStrings.String2, ProfileType.Measurement);
                this.comboType.Items.Add(DlgProfileGroupStrings.String3, ProfileType.GeologicalLevel);
                this.comboType.Items.Add(DlgProfileGroupStrings.Generic, ProfileType.Generic);
            }

            // The category order First, Second, Third fixes the index mapping that GetValues
            // relies on.
            this.comboCategory.Items.Clear();
            this.comboCategory.Items.Add("1°", GeologicalCategory.First);
            this.comboCategory.Items.Add("2°", GeologicalCategory.Second);
            this.comboCategory.Items.Add("3°", GeologicalCategory.Third);
        }

        /// <summary>
        /// Lists only target types that already exist in Sections. Project is never included here,
        /// so a Project group cannot be chosen as a copy target.
        /// </summary>
        private void FillComboTypeTo()
        {
            this.comboTypeTo.Items.Clear();

            if (this.Sections.CheckIfExists(ProfileType.NaturalTerrain))
            {
                comboTypeTo.Items.Add(DlgProfileGroupStrings.String1, ProfileType.NaturalTerrain);
            }
            if (this.Sections.CheckIfExists(ProfileType.Measurement))
            {
                this.comboTypeTo.Items.Add(DlgProfileGroupStrings.String2, ProfileType.Measurement);
            }
            if (this.Sections.CheckIfExists(ProfileType.GeologicalLevel))
            {
                this.comboTypeTo.Items.Add(DlgProfileGroupStrings.String3, ProfileType.GeologicalLevel);
            }
            if (this.Sections.CheckIfExists(ProfileType.Generic))
            {
                this.comboTypeTo.Items.Add(DlgProfileGroupStrings.Generic, ProfileType.Generic);
            }

            this.comboCategoryTo.Items.Clear();
            this.comboCategoryTo.Items.Add("1°", GeologicalCategory.First);
            this.comboCategoryTo.Items.Add("2°", GeologicalCategory.Second);
            this.comboCategoryTo.Items.Add("3°", GeologicalCategory.Third);
        }

        /// <summary>
        /// Opens a nested dialog in New mode on the same Sections. On OK, CreateNewProfile has
        /// already added the group to Sections and an empty profile to every stake. The type list
        /// is rebuilt, and the new group is selected as the target and shown in the target fields.
        /// </summary>
        private void btNewGroup_Click(object sender, EventArgs e)
        {
            DlgProfileGroup dlg = new DlgProfileGroup(this.Sections, ProfileOperation.New, null);

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                this.FillComboTypeTo();

                bool isFound = false;
                foreach (UIComboBoxItem item in this.comboTypeTo.Items)
                {
                    if (((ProfileType)item.Value) == dlg.ProfileInfo.Type)
                    {
                        this.comboTypeTo.SelectedValue = dlg.ProfileInfo.Type;
                        isFound = true;
                        break;
                    }
                }

                if (!isFound)
                {
                    this.AddProfileType(dlg.ProfileInfo.Type);
                    this.comboTypeTo.SelectedValue = dlg.ProfileInfo.Type;
                }

                this.comboNameTo.Items.Add(dlg.ProfileInfo.Name, dlg.ProfileInfo);
                this.comboNameTo.SelectedValue = dlg.ProfileInfo;

                // ProfileInfoTo is assigned directly so that the target stays the new group
                // whatever the combo events above selected.
                this.ProfileInfoTo = dlg.ProfileInfo;
                this.editDescTo.Text = dlg.ProfileInfo.Description;

                if (dlg.ProfileInfo.Type == ProfileType.Measurement)
                {
                    editNumberTo.Value = dlg.ProfileInfo.MeasurementNumber;
                    calendarDateTo.Value = dlg.ProfileInfo.Date;
                }
                else if (dlg.ProfileInfo.Type == ProfileType.GeologicalLevel)
                {
                    comboCategoryTo.SelectedValue = dlg.ProfileInfo.Category;
                }
            }
        }

        /// <summary>
        /// Insere um novo tipo de offset
        /// </summary>
        /// <param name="type"></param>
        private void AddProfileType(ProfileType type)
        {
            if (type == ProfileType.NaturalTerrain)
            {
                comboType.Items.Add(DlgProfileGroupStrings.String1, ProfileType.NaturalTerrain);
            }
            else if (type == ProfileType.Measurement)
            {
                this.comboType.Items.Add(DlgProfileGroupStrings.String2, ProfileType.Measurement);
            }
            else if (type == ProfileType.GeologicalLevel)
            {
                this.comboType.Items.Add(DlgProfileGroupStrings.String3, ProfileType.GeologicalLevel);
            }
            else if (type == ProfileType.Project)
            {
                this.comboType.Items.Add(DlgProfileGroupStrings.String4, ProfileType.Project);
            }
            else if (type == ProfileType.Generic)
            {
                this.comboType.Items.Add(DlgProfileGroupStrings.Generic, ProfileType.Generic);
            }
        }

        #endregion Eventos

        #region Metodos Privados

        /// <summary>
        /// Checks the source side in order and stops at the first failure with an error message: a
        /// type must be chosen, then a name (a selection when comboName is shown, otherwise
        /// non-empty text in editName). Measurement needs a number of at least 1, so 0 is rejected.
        /// GeologicalLevel needs a category.
        /// </summary>
        private bool ValidateControls()
        {
            if (this.comboType.SelectedValue == null)
            {
                CPUserMessage.Show(DlgProfileGroupStrings.String5, MessageType.Error);
                return false;
            }

            ProfileType type = (ProfileType)comboType.SelectedValue;

            if (comboName.Visible == true)
            {
                if(comboName.SelectedIndex == -1)
                {
                    CPUserMessage.Show(DlgProfileGroupStrings.String6, MessageType.Error);
                    return false;
                }       
            }
            else
            {
                if (editName.Text.Length < 1)
                {
                    CPUserMessage.Show(DlgProfileGroupStrings.String6, MessageType.Error);
                    return false;
                }
            }

            if (type == ProfileType.Measurement)
            {
                DateTime date = calendarDate.Value;

                // An empty text box is caught before the Value conversion so that the user sees
                // the missing-number message rather than the range message.
                if (editNumber.Text.Length == 0)
                {
                    CPUserMessage.Show(DlgProfileGroupStrings.String8, MessageType.Error);
                    return false;
                }
                else if (System.Convert.ToInt32(editNumber.Value) < 1)
                {
                    CPUserMessage.Show(DlgProfileGroupStrings.String9, MessageType.Error);
                    return false;
                }
            }
            else if (type == ProfileType.GeologicalLevel)
            {
                if (comboCategory.SelectedIndex == -1)
                {
                    CPUserMessage.Show(DlgProfileGroupStrings.String10, MessageType.Error);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Checks the Copy target. Source and target must be different objects, compared by
        /// reference, and a target type, target group and offset must all be set.
        /// </summary>
        private bool ValidateControlsTo()
        {
            if (this.ProfileInfo == ProfileInfoTo)
            {
                CPUserMessage.Show(DlgProfileGroupStrings.String11, MessageType.Error);
                return false;
            }

            if (this.comboTypeTo.SelectedValue == null)
            {
                CPUserMessage.Show(DlgProfileGroupStrings.String12, MessageType.Error);
                return false;
            }

            if (this.comboNameTo.SelectedValue == null)
            {
                CPUserMessage.Show(DlgProfileGroupStrings.String13, MessageType.Error);
                return false;
            }

            // editOffset is configured to allow DBNull and starts out null, so both forms of
            // "empty" are tested. An offset of 0 passes and copies elevations unchanged.
            if (this.editOffset.Value == null || this.editOffset.Value is DBNull)
            {
                CPUserMessage.Show(DlgProfileGroupStrings.String14, MessageType.Error);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Cria uma nova secao
        /// </summary>
        private bool CreateNewProfile(CPSectionProfileInfo info)
        {
            if (!Sections.AddInfo(info))
            {
                if (info.Type == ProfileType.NaturalTerrain)
                {
                    CPUserMessage.Show(DlgProfileGroupStrings.String15, MessageType.Message);
                }
                else if (info.Type == ProfileType.Measurement)
                {
                    CPUserMessage.Show(DlgProfileGroupStrings.String16, MessageType.Message);
                }
                else if (info.Type == ProfileType.GeologicalLevel)
                {
                    CPUserMessage.Show(DlgProfileGroupStrings.String17, MessageType.Message);
                }
                else if (info.Type == ProfileType.Generic)
                {
                    CPUserMessage.Show(DlgProfileGroupStrings.GenericAlreadyExists, MessageType.Message);
                }
                return false;
            }
            else
            {
                CPStakeCollection collection = this.Sections.Stakeout.GetStakes();

                foreach (CPStake stake in collection)
                {
                    stake.ProfileCollection.AddProfile(new CPSectionProfile(info.Guid, info.Type, info.Name, info.MeasurementNumber, info.Category));
                }
            }

            return true;
        }

        /// <summary>
        /// When ExistingDocs is set, first lets the user confirm or set up the destination through
        /// DlgNewDocument, and returns false if that dialog is not accepted. It then sends
        /// point-cloud documents to CalculateCoordinatesPointsCloud and any other document to
        /// CalculateCoordinatesDrawing for the selected group.
        /// </summary>
        private bool CalculateCoordinates()
        {

            #region VER DOCUMENTO DE DESTINO

            if (ExistingDocs != null)
            {
                string path = "";

                // The path string passed to DlgNewDocument depends on whether the destination is a
                // point cloud.
                if (DestinationDoc is CPGraphDocPointsCloud)
                {
                    path = CPTG3DStrings.String55;
                }
                else
                {
                    path = CPTG3DStrings.String53;
                }

                DlgNewDocument dlg = new DlgNewDocument(Bentley.topoGRAPH.Dialogs.Sections.DlgProfileGroupStrings.String19, DestinationDoc, AppCfg.Instance.PointsCloudPath, ExistingDocs, path, true);

                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }
            }

            #endregion VER DOCUMENTO DE DESTINO

            if (DestinationDoc is CPGraphDocPointsCloud)
            {
                return CalculateCoordinatesPointsCloud();
            }
            
            return CalculateCoordinatesDrawing(ProfileInfo.Guid);  
        }

        /// <summary>
        /// Writes the selected group's points into the destination point cloud. Each stake's points
        /// are placed from the stake position, its azimuth in radians and the negated offset
        /// distance, with the elevation as Z. The computed X and Y are also stored back on the
        /// profile points. It returns false if the user declines to replace existing content or if
        /// the cloud ends up empty.
        /// </summary>
        private bool CalculateCoordinatesPointsCloud()
        {
            bool translateData = false;

            //Limpa o conteudo
            if (((DestinationDoc as CPGraphDocPointsCloud).PointsCloud.Count > 0))
            {
                if (CPUserMessage.ShowQuestion(DlgProfileGroupStrings.String20) == DialogResult.No)
                    return false;

                translateData = true;
            }

            CPPoint3D ptTranslation = (DestinationDoc as CPGraphDocPointsCloud).PtTranslation;

            List<CPSectionProfilePoint> points = new List<CPSectionProfilePoint>();
            List<CPPoint3D> interiorPoints = new List<CPPoint3D>();
            List<CPPoint3D> exteriorPoints = new List<CPPoint3D>();
            CPStakeCollection collection = this.Sections.Stakeout.GetStakes();

            progress.Visible = true;
            progress.Minimum = 0;
            progress.Maximum = collection.Count;

            for (int j = 0; j < collection.Count; j++)
            {
                progress.Value = j;
                this.progress.Refresh();

                CPStake stake = collection[j];
                CPSectionProfile profile = stake.GetProfile(ProfileInfo.Guid);

                if (profile != null)
                {
                    CPPoint3D interiorPoint = null;

                    double minDistance = double.PositiveInfinity;

                    CPPoint3D exteriorPoint = null;

                    double maxDistance = double.NegativeInfinity;

                    // Only points that give a valid 3D position are exported. For each stake, the
                    // points with the smallest and largest distance are kept as the inner and
                    // outer ends of that section.
                    foreach (CPSectionProfilePoint ptSec in profile.Points)
                    {
                        CPPoint3D ptCalc;

                        ptCalc = new CPPoint3D(stake.Position, stake.Azimuth.Radian, -(ptSec.Distance.Value));
                        ptCalc.Z = ptSec.Elevation.Value;

                        ptSec.X = ptCalc.X;
                        ptSec.Y = ptCalc.Y;

                        if (ptCalc.IsValid3D())
                        {
                            points.Add(ptSec);

                            if (ptSec.Distance < minDistance && ptSec.Distance != null)
                            {
                                minDistance = ptSec.Distance.Value;
                                interiorPoint = ptCalc;
                            }

                            if (ptSec.Distance > maxDistance && ptSec.Distance != null)
                            {
                                maxDistance = ptSec.Distance.Value;
                                exteriorPoint = ptCalc;
                            }
                        }
                    }

                    if (exteriorPoint != null)
                    {
                        // Outer ends are inserted at the front and inner ends appended. After the
                        // loop, interiorPoints runs from the first stake to the last and
                        // exteriorPoints from the last stake back to the first.
                        exteriorPoints.Insert(0, exteriorPoint);
                    }

                    if (interiorPoint != null)
                    {
                        interiorPoints.Add(interiorPoint);
                    }
                }
            }

            //Atualiza a coordenada de translacao
            if(translateData && interiorPoints.Count > 0)
            {
                // Joins the two lists and repeats the first inner point to make a closed ring.
                // With three stakes the ring is I1, I2, I3, E3, E2, E1, I1.
                List<CPPoint3D> lstPoints = new List<CPPoint3D>();

                foreach (CPPoint3D pt in interiorPoints)
                {
                    lstPoints.Add(new CPPoint3D(pt));
                }

                foreach (CPPoint3D pt in exteriorPoints)
                {
                    lstPoints.Add(new CPPoint3D(pt));
                }

                //Garante que o chegara no ponto de inicio
                lstPoints.Add(new CPPoint3D(interiorPoints[0]));

                //Translada para coordenadas reais
                foreach (CPPoint3D pt in lstPoints)
                {
                    //Caso nao tenha um ponto de referencia, pega a primeira coordenada como referencia
                    if (ptTranslation.IsValid3D() == false || ptTranslation.IsZero())
                    {
                        ptTranslation = new CPPoint3D(pt.X, pt.Y, 0.0);
                    }
                }

                CPGraphDocPointsCloud doc = (CPGraphDocPointsCloud )DestinationDoc;

                //Remove os pontos existentes na secao
                for (int i = doc.PointsCloud.Count - 1; i >= 0; i--)
                {
                    CPPoint3D pt = doc.PointsCloud[i];

                    if (CPGeomUtil.Inside(pt, lstPoints))
                    {
                        doc.PointsCloud.RemovePointAt(i);
                    }
                }
            }
            else
            {
                // Without a replace step, a document that has no valid translation point takes the
                // first exported point's position as its translation point.
                if (ptTranslation.IsValid3D() == false && points.Count > 0)
                {
                    DestinationDoc.SetTranslationPoint(points[0].Position);
                }
            }

            //Insere os pontos
            progress.Visible = true;
            progress.Minimum = 0;
            progress.Maximum = points.Count;

            // Each point is added with its stored X and Y, its elevation, and a color chosen by
            // GetElementColor from the template code.
            for (int i = 0; i < points.Count; i++)
            {
                progress.Value = i;
                this.progress.Refresh();
                CPSectionProfilePoint point = points[i];
                (DestinationDoc as CPGraphDocPointsCloud).PointsCloud.AddPoint(point.X, point.Y, point.Elevation.Value, GetElementColor(point.Code));
            }

            // An empty cloud after insertion shows an error and returns false, which keeps the
            // dialog open.
            if ((DestinationDoc as CPGraphDocPointsCloud).PointsCloud.Count == 0)
            {
                CPUserMessage.ShowError(DlgProfileGroupStrings.String21, "");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Places every valid profile point of profileGuid from the stake geometry. Each point
        /// becomes a CPGraphPoint on the current layer, or is recorded in SectionToDTMData when
        /// CalculateToDTM is true. Points that share their identifying keys across consecutive
        /// stakes are joined into polylines. It always returns true.
        /// </summary>
        public bool CalculateCoordinatesDrawing(Guid profileGuid)
        {
            CPStakeCollection collection = this.Sections.Stakeout.GetStakes();
            progress.Visible = true;
            progress.Minimum = 0;
            progress.Maximum = collection.Count;

            CPStyle pointStyle = DestinationDoc.CurrentStyleCollection[StyleType.Point];

            //Cria as linhas de cang, o polyline tipo CODIGO, etc
            List<List<CPSectionProfilePoint>> lines = new List<List<CPSectionProfilePoint>>();

            //Retorna uma collection com os pontos de imeio e externo da secao
            CPPoint3DCollection internPoints = new CPPoint3DCollection();
            CPPoint3DCollection externPoints = new CPPoint3DCollection();

            for (int j = 0; j < collection.Count; j++)
            {
                progress.Value = j;
                progress.Refresh();

                CPStake stake = collection[j];
                CPPoint3D interiorPoint = null; //1º da secao
                CPPoint3D exteriorPoint = null;
                CPSectionProfile profile = stake.GetProfile(profileGuid);

                if (profile != null)
                {
                    foreach (CPSectionProfilePoint ptSec in profile.Points)
                    {
                        CPPoint3D ptCalc;

                        ptCalc = new CPPoint3D(stake.Position, stake.Azimuth.Radian, -(ptSec.Distance.Value));
                        ptCalc.Z = ptSec.Elevation.Value;

                        // X and Y are stored on every point, including those that fail the
                        // validity check. The polylines built after the loop read these stored
                        // values for points from later stakes.
                        ptSec.X = ptCalc.X;
                        ptSec.Y = ptCalc.Y;

                        if (ptCalc.IsValid3D())
                        {
                            if (CalculateToDTM)
                            {
                                SectionToDTMData.Points.Add(new CPPoint3D(ptCalc));
                                SectionToDTMData.Names.Add(ptSec.Name);
                                SectionToDTMData.Descriptions.Add(ptSec.Description);
                            }
                            else
                            {
                                new CPGraphPoint(DestinationDoc.LayerCollection.CurrentLayer, pointStyle, ptCalc, ptSec.Name, null, true);
                            }

                            //Associa os pontos criado a sua respectiva linha
                            List<List<CPSectionProfilePoint>> newLines = this.GetSimilarPoints(j, ptSec, lines, profileGuid);

                            foreach (List<CPSectionProfilePoint> newLine in newLines)
                            {
                                lines.Add(newLine);
                            }

                            //Caso seja o primeiro ponto da estaca, obtem o
                            if (interiorPoint == null)
                            {
                                interiorPoint = new CPPoint3D(ptCalc);
                            }

                            exteriorPoint = new CPPoint3D(ptCalc);
                        }
                    }

                    // Stakes with no valid point add nothing to either list, so the border skips
                    // them.
                    if (interiorPoint != null)
                    {
                        internPoints.Add(interiorPoint);
                        externPoints.Insert(0, exteriorPoint);
                    }
                }
            }

            // The DTM border is the same kind of closed ring as in the point-cloud export: the
            // inner ends in stake order, the outer ends in reverse order, and the first inner end
            // again at the close.
            if (CalculateToDTM && internPoints.Count > 0)
            {
                SectionToDTMData.Border.AddRange(internPoints);
                SectionToDTMData.Border.AddRange(externPoints);
                SectionToDTMData.Border.Add(new CPPoint3D(internPoints[0]));
            }

            //Cria as linhas que o area inteligente identificara como secao
            CPStyle center2Style = DestinationDoc.CurrentStyleCollection[StyleType.Line];

            // Lines are built only after the stake loop has finished. Until then, points from
            // later stakes would not yet have their X and Y set.
            foreach (List<CPSectionProfilePoint> line in lines)
            {
                CPPolyline polyline = new CPPolyline();
                
                //Cria a Linha do Codigo
                foreach (CPSectionProfilePoint ptSec in line)
                {
                    polyline.Points.Add(new CPPoint3D(ptSec.X, ptSec.Y, ptSec.Elevation.Value));
                }

                // A run needs at least two points to form a line. Drawn lines use the line style,
                // are marked mandatory, and take their color from the code of their first point.
                if (polyline.Points.Count > 1)
                {
                    if (CalculateToDTM)
                    {
                        SectionToDTMData.Lines.Add(polyline.Points);
                    }
                    else
                    {
                        CPGraphPolyline graphPolyline = new CPGraphPolyline(DestinationDoc.LayerCollection.CurrentLayer, center2Style, polyline, PolylineType.DefinedByStyle, true);
                        graphPolyline.IsMandatoryLine = true;
                        graphPolyline.LineColor = GetElementColor(line[0].Code);
                    }
                }
            }

            if (CalculateToDTM)
            {
                SectionToDTMData.SectionProfileInfo = ProfileInfo;
            }

            return true;
        }

        /// <summary>
        /// Maps a template code to a color from the destination document's road or section
        /// settings. Codes with no case, and TerrainPoint, get LightGray. The two border codes
        /// share the shoulder color, and both component codes and CORRECTION_OFFSET use the side
        /// color.
        /// </summary>
        private Color GetElementColor(TemplateCode code)
        {
            Color color = Color.LightGray;

            switch (code)
            {
                case TemplateCode.CHANGE_SUPER_ELEVATION: color = DestinationDoc.Settings.RoadSettings.SectionSettings.BankColor; break;
                case TemplateCode.CenterSingleLeftPlatform: color = DestinationDoc.Settings.RoadSettings.SectionSettings.AxisColor; break;
                case TemplateCode.TerrainPoint: color = System.Drawing.Color.LightGray; break;
                case TemplateCode.AXIS_OFFSET: color = DestinationDoc.Settings.RoadSettings.SectionSettings.FillOffsetColor; break;
                case TemplateCode.CORRECTION_OFFSET: color = DestinationDoc.Settings.RoadSettings.SectionSettings.SideColor; break;
                case TemplateCode.RightBorderRightPlatform:
                case TemplateCode.LeftBorderSingleLeftPlatform: color = DestinationDoc.Settings.RoadSettings.SectionSettings.BorderShoulderColor; break;
                case TemplateCode.CURVE: color = DestinationDoc.Settings.RoadSettings.CurveColor; break;
                case TemplateCode.COMPONENT_RIGHT:
                case TemplateCode.COMPONENT_LEFT: color = DestinationDoc.Settings.RoadSettings.SectionSettings.SideColor; break;
                default: break;
            }

            return color;
        }

        /// <summary>
        /// Builds the lines that start at orgPoint on stake stakeIdx. A point matches when its
        /// parent guid, name, description, code and signal all equal those of orgPoint. If any
        /// point already in lines matches, it returns an empty list, so a later point with the same
        /// keys never starts a line of its own.
        /// </summary>
        private List<List<CPSectionProfilePoint>> GetSimilarPoints(int stakeIdx, CPSectionProfilePoint orgPoint, List<List<CPSectionProfilePoint>> lines, Guid profileGuid)
        {
            List<List<CPSectionProfilePoint>> newLines = new List<List<CPSectionProfilePoint>>();

            foreach (List<CPSectionProfilePoint> line in lines)
            {
                foreach (CPSectionProfilePoint pt in line)
                {
                    if (pt.ParentGuid == orgPoint.ParentGuid && pt.Name == orgPoint.Name &&
                             pt.Description == orgPoint.Description &&
                             pt.Code == orgPoint.Code &&
                             pt.Signal == orgPoint.Signal)
                    {
                        return newLines;
                    }
                }
            }

            List<CPSectionProfilePoint> profilePoints = new List<CPSectionProfilePoint>();

            profilePoints.Add(orgPoint);

            CPStakeCollection collection = this.Sections.Stakeout.GetStakes();

            // Walks the later stakes and takes the first matching point from each stake that has
            // this profile. Stakes without the profile are skipped without breaking the run.
            for (int i = stakeIdx + 1; i < collection.Count; i++)
            {
                CPStake stake = collection[i];

                CPSectionProfile profile = stake.GetProfile(profileGuid);

                if (profile != null)
                {
                    bool isFound = false;

                    foreach (CPSectionProfilePoint point in profile.Points)
                    {
                        if (orgPoint.ParentGuid == point.ParentGuid && orgPoint.Name == point.Name &&
                            orgPoint.Description == point.Description &&
                            orgPoint.Code == point.Code &&
                            orgPoint.Signal == point.Signal)
                        {
                            profilePoints.Add(point);
                            isFound = true;

                            break;
                        }
                    }

                    // A stake whose profile has no match ends the current run, which is kept only
                    // if it holds two or more points. For matches on stakes 0, 1, 2 and 4 but not
                    // 3, the result is [p0, p1, p2]; the run [p4] is dropped.
                    if (!isFound)
                    {
                        if (profilePoints.Count > 1)
                        {
                            newLines.Add(profilePoints);
                        }

                        profilePoints = new List<CPSectionProfilePoint>();
                    }
                }
            }

            if (profilePoints.Count > 1)
            {
                newLines.Add(profilePoints);
            }

            return newLines;
        }

        /// <summary>
        /// For every stake, replaces the target group's points with copies of the source group's
        /// points, raising each elevation by the offset: 102.5 with an offset of -0.3 gives 102.2.
        /// Only distance, elevation, name and description are copied. It always returns true.
        /// </summary>
        private bool CopyProfiles()
        {
            double offsetValue = System.Convert.ToDouble(editOffset.Value);
            CPStakeCollection collection = this.Sections.Stakeout.GetStakes();

            progress.Visible = true;
            progress.Minimum = 0;
            progress.Maximum = collection.Count;

            for (int i = 0; i < collection.Count; i++)
            {
                progress.Value = i;
                progress.Refresh();
                CPStake stake = collection[i];
                CPSectionProfile from = stake.GetProfile(ProfileInfo.Guid);
                CPSectionProfile to = stake.GetProfile(ProfileInfoTo.Guid);

                // A stake with neither profile is skipped. A stake with only the source profile
                // gets a new target profile built from ProfileInfoTo.
                if (to == null)
                {
                    if (from == null)
                    {
                        continue;
                    }
                    else
                    {
                        to = new CPSectionProfile(ProfileInfoTo.Guid, ProfileInfoTo.Type, ProfileInfoTo.Name, ProfileInfoTo.MeasurementNumber, ProfileInfoTo.Category);
                        stake.ProfileCollection.AddProfile(to);
                    }
                }
                else
                {
                    // An existing target is cleared even when the source is missing, which leaves
                    // that stake's target profile empty.
                    to.Points.Clear();
                }

                if (from != null)
                {
                    foreach (CPSectionProfilePoint pt in from.Points)
                    {
                        CPSectionProfilePoint ptNew = new CPSectionProfilePoint();
                        ptNew.Distance = pt.Distance;
                        ptNew.Elevation = pt.Elevation + offsetValue;
                        ptNew.Name = pt.Name;
                        ptNew.Description = pt.Description;
                        to.Points.Add(ptNew);
                    }
                }
            }

            return true;
        }
        #endregion Metodos Privados

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private Janus.Windows.EditControls.UIButton buttonOk;
        private Janus.Windows.EditControls.UIButton buttonCancel;
        private Janus.Windows.GridEX.EditControls.EditBox editName;
        private System.Windows.Forms.Label labelType;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.Label labelDesc;
        private Janus.Windows.GridEX.EditControls.EditBox editDesc;
        private System.Windows.Forms.Label labelNumber;
        private System.Windows.Forms.Label labelCategory;
        private Janus.Windows.CalendarCombo.CalendarCombo calendarDate;
        private System.Windows.Forms.Label labelDate;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editNumber;
        /// <summary>
        /// The selected value is a ProfileType, which the handlers unbox directly.
        /// </summary>
        private Janus.Windows.EditControls.UIComboBox comboType;
        /// <summary>
        /// The items are the three geological categories added by FillComboType, in index order.
        /// </summary>
        private Janus.Windows.EditControls.UIComboBox comboCategory;
        /// <summary>
        /// Each item's value is a CPSectionProfileInfo, and selecting one updates ProfileInfo.
        /// </summary>
        private Janus.Windows.EditControls.UIComboBox comboName;
        /// <summary>
        /// Reused as a per-stake or per-point progress bar by the export and copy methods, and
        /// hidden again when the form loads.
        /// </summary>
        private Janus.Windows.EditControls.UIProgressBar progress;
        private Janus.Windows.EditControls.UIComboBox comboTypeTo;
        private System.Windows.Forms.Label labelNumberTo;
        private Janus.Windows.GridEX.EditControls.EditBox editDescTo;
        private Janus.Windows.EditControls.UIComboBox comboNameTo;
        private System.Windows.Forms.Label labelDescTo;
        private System.Windows.Forms.Label labelNameTo;
        private Janus.Windows.EditControls.UIComboBox comboCategoryTo;
        private System.Windows.Forms.Label labelTypeTo;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editNumberTo;
        private System.Windows.Forms.Label labelDateTo;
        private Janus.Windows.CalendarCombo.CalendarCombo calendarDateTo;
        private System.Windows.Forms.Label labelCategoryTo;
        private Janus.Windows.EditControls.UIGroupBox groupFrom;
        /// <summary>
        /// Holds the target-side controls, the offset field and the new-group button. Load hides it
        /// outside Copy mode.
        /// </summary>
        private Janus.Windows.EditControls.UIGroupBox groupTo;
        private System.Windows.Forms.Label labelOffset;
        /// <summary>
        /// Starts with a null value and allows DBNull, which ValidateControlsTo treats as a missing
        /// offset.
        /// </summary>
        private Janus.Windows.GridEX.EditControls.NumericEditBox editOffset;
        private Janus.Windows.EditControls.UIButton btNewGroup;
        private System.Windows.Forms.Label label1;

        /// <summary>
        /// Releases the designer container's components and then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls from resources, wires the SelectedIndexChanged, Click
        /// and Load handlers, and sets buttonOk and buttonCancel as accept and cancel buttons. Only
        /// buttonCancel carries a DialogResult of its own.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgProfileGroup));
            this.buttonCancel = new Janus.Windows.EditControls.UIButton();
            this.progress = new Janus.Windows.EditControls.UIProgressBar();
            this.comboName = new Janus.Windows.EditControls.UIComboBox();
            this.comboCategory = new Janus.Windows.EditControls.UIComboBox();
            this.comboType = new Janus.Windows.EditControls.UIComboBox();
            this.editNumber = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.labelCategory = new System.Windows.Forms.Label();
            this.calendarDate = new Janus.Windows.CalendarCombo.CalendarCombo();
            this.labelDate = new System.Windows.Forms.Label();
            this.editName = new Janus.Windows.GridEX.EditControls.EditBox();
            this.labelType = new System.Windows.Forms.Label();
            this.labelName = new System.Windows.Forms.Label();
            this.labelDesc = new System.Windows.Forms.Label();
            this.editDesc = new Janus.Windows.GridEX.EditControls.EditBox();
            this.labelNumber = new System.Windows.Forms.Label();
            this.buttonOk = new Janus.Windows.EditControls.UIButton();
            this.comboTypeTo = new Janus.Windows.EditControls.UIComboBox();
            this.labelNumberTo = new System.Windows.Forms.Label();
            this.editDescTo = new Janus.Windows.GridEX.EditControls.EditBox();
            this.comboNameTo = new Janus.Windows.EditControls.UIComboBox();
            this.labelDescTo = new System.Windows.Forms.Label();
            this.labelNameTo = new System.Windows.Forms.Label();
            this.comboCategoryTo = new Janus.Windows.EditControls.UIComboBox();
            this.labelTypeTo = new System.Windows.Forms.Label();
            this.editNumberTo = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.labelDateTo = new System.Windows.Forms.Label();
            this.calendarDateTo = new Janus.Windows.CalendarCombo.CalendarCombo();
            this.labelCategoryTo = new System.Windows.Forms.Label();
            this.groupFrom = new Janus.Windows.EditControls.UIGroupBox();
            this.groupTo = new Janus.Windows.EditControls.UIGroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btNewGroup = new Janus.Windows.EditControls.UIButton();
            this.labelOffset = new System.Windows.Forms.Label();
            this.editOffset = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            ((System.ComponentModel.ISupportInitialize)(this.groupFrom)).BeginInit();
            this.groupFrom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupTo)).BeginInit();
            this.groupTo.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.buttonCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            // 
            // progress
            // 
            resources.ApplyResources(this.progress, "progress");
            this.progress.Name = "progress";
            this.progress.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Black;
            this.progress.ShowPercentage = true;
            this.progress.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            // 
            // comboName
            // 
            this.comboName.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboName.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            resources.ApplyResources(this.comboName, "comboName");
            this.comboName.Name = "comboName";
            this.comboName.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.comboName.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.comboName.SelectedIndexChanged += new System.EventHandler(this.comboName_SelectedIndexChanged);
            // 
            // comboCategory
            // 
            this.comboCategory.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboCategory.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            resources.ApplyResources(this.comboCategory, "comboCategory");
            this.comboCategory.Name = "comboCategory";
            this.comboCategory.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.comboCategory.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            // 
            // comboType
            // 
            this.comboType.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboType.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            resources.ApplyResources(this.comboType, "comboType");
            this.comboType.Name = "comboType";
            this.comboType.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.comboType.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.comboType.SelectedIndexChanged += new System.EventHandler(this.comboType_SelectedIndexChanged);
            // 
            // editNumber
            // 
            this.editNumber.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editNumber.DecimalDigits = 0;
            resources.ApplyResources(this.editNumber, "editNumber");
            this.editNumber.Name = "editNumber";
            this.editNumber.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editNumber.Value = new decimal(new int[] { 0, 0, 0, 0 });
            this.editNumber.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
            // 
            // labelCategory
            // 
            resources.ApplyResources(this.labelCategory, "labelCategory");
            this.labelCategory.BackColor = System.Drawing.Color.Transparent;
            this.labelCategory.Name = "labelCategory";
            // 
            // calendarDate
            // 
            this.calendarDate.BorderStyle = Janus.Windows.CalendarCombo.BorderStyle.Flat;
            this.calendarDate.DropDownCalendar.OfficeColorScheme = Janus.Windows.CalendarCombo.OfficeColorScheme.Silver;
            this.calendarDate.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2010;
            resources.ApplyResources(this.calendarDate, "calendarDate");
            this.calendarDate.Name = "calendarDate";
            this.calendarDate.OfficeColorScheme = Janus.Windows.CalendarCombo.OfficeColorScheme.Silver;
            this.calendarDate.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2010;
            // 
            // labelDate
            // 
            resources.ApplyResources(this.labelDate, "labelDate");
            this.labelDate.BackColor = System.Drawing.Color.Transparent;
            this.labelDate.Name = "labelDate";
            // 
            // editName
            // 
            this.editName.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            resources.ApplyResources(this.editName, "editName");
            this.editName.MaxLength = 50;
            this.editName.Name = "editName";
            this.editName.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editName.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
            // 
            // labelType
            // 
            resources.ApplyResources(this.labelType, "labelType");
            this.labelType.BackColor = System.Drawing.Color.Transparent;
            this.labelType.Name = "labelType";
            // 
            // labelName
            // 
            resources.ApplyResources(this.labelName, "labelName");
            this.labelName.BackColor = System.Drawing.Color.Transparent;
            this.labelName.Name = "labelName";
            // 
            // labelDesc
            // 
            resources.ApplyResources(this.labelDesc, "labelDesc");
            this.labelDesc.BackColor = System.Drawing.Color.Transparent;
            this.labelDesc.Name = "labelDesc";
            // 
            // editDesc
            // 
            this.editDesc.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            resources.ApplyResources(this.editDesc, "editDesc");
            this.editDesc.MaxLength = 250;
            this.editDesc.Name = "editDesc";
            this.editDesc.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editDesc.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
            // 
            // labelNumber
            // 
            resources.ApplyResources(this.labelNumber, "labelNumber");
            this.labelNumber.BackColor = System.Drawing.Color.Transparent;
            this.labelNumber.Name = "labelNumber";
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.buttonOk.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // comboTypeTo
            // 
            this.comboTypeTo.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboTypeTo.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            resources.ApplyResources(this.comboTypeTo, "comboTypeTo");
            this.comboTypeTo.Name = "comboTypeTo";
            this.comboTypeTo.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.comboTypeTo.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.comboTypeTo.SelectedIndexChanged += new System.EventHandler(this.comboTypeTo_SelectedIndexChanged);
            // 
            // labelNumberTo
            // 
            resources.ApplyResources(this.labelNumberTo, "labelNumberTo");
            this.labelNumberTo.BackColor = System.Drawing.Color.Transparent;
            this.labelNumberTo.Name = "labelNumberTo";
            // 
            // editDescTo
            // 
            this.editDescTo.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            resources.ApplyResources(this.editDescTo, "editDescTo");
            this.editDescTo.MaxLength = 250;
            this.editDescTo.Name = "editDescTo";
            this.editDescTo.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editDescTo.ReadOnly = true;
            this.editDescTo.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
            // 
            // comboNameTo
            // 
            this.comboNameTo.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboNameTo.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            resources.ApplyResources(this.comboNameTo, "comboNameTo");
            this.comboNameTo.Name = "comboNameTo";
            this.comboNameTo.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.comboNameTo.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.comboNameTo.SelectedIndexChanged += new System.EventHandler(this.comboNameTo_SelectedIndexChanged);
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
            // comboCategoryTo
            // 
            this.comboCategoryTo.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboCategoryTo.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            resources.ApplyResources(this.comboCategoryTo, "comboCategoryTo");
            this.comboCategoryTo.Name = "comboCategoryTo";
            this.comboCategoryTo.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.comboCategoryTo.ReadOnly = true;
            this.comboCategoryTo.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            // 
            // labelTypeTo
            // 
            resources.ApplyResources(this.labelTypeTo, "labelTypeTo");
            this.labelTypeTo.BackColor = System.Drawing.Color.Transparent;
            this.labelTypeTo.Name = "labelTypeTo";
            // 
            // editNumberTo
            // 
            this.editNumberTo.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editNumberTo.DecimalDigits = 0;
            resources.ApplyResources(this.editNumberTo, "editNumberTo");
            this.editNumberTo.Name = "editNumberTo";
            this.editNumberTo.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editNumberTo.ReadOnly = true;
            this.editNumberTo.Value = new decimal(new int[] { 0, 0, 0, 0 });
            this.editNumberTo.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
            // 
            // labelDateTo
            // 
            resources.ApplyResources(this.labelDateTo, "labelDateTo");
            this.labelDateTo.BackColor = System.Drawing.Color.Transparent;
            this.labelDateTo.Name = "labelDateTo";
            // 
            // calendarDateTo
            // 
            this.calendarDateTo.BorderStyle = Janus.Windows.CalendarCombo.BorderStyle.Flat;
            this.calendarDateTo.DropDownCalendar.OfficeColorScheme = Janus.Windows.CalendarCombo.OfficeColorScheme.Silver;
            this.calendarDateTo.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2010;
            resources.ApplyResources(this.calendarDateTo, "calendarDateTo");
            this.calendarDateTo.Name = "calendarDateTo";
            this.calendarDateTo.OfficeColorScheme = Janus.Windows.CalendarCombo.OfficeColorScheme.Silver;
            this.calendarDateTo.ReadOnly = true;
            this.calendarDateTo.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2010;
            // 
            // labelCategoryTo
            // 
            resources.ApplyResources(this.labelCategoryTo, "labelCategoryTo");
            this.labelCategoryTo.BackColor = System.Drawing.Color.Transparent;
            this.labelCategoryTo.Name = "labelCategoryTo";
            // 
            // groupFrom
            // 
            this.groupFrom.Controls.Add(this.comboType);
            this.groupFrom.Controls.Add(this.editName);
            this.groupFrom.Controls.Add(this.labelType);
            this.groupFrom.Controls.Add(this.labelCategory);
            this.groupFrom.Controls.Add(this.labelDesc);
            this.groupFrom.Controls.Add(this.comboCategory);
            this.groupFrom.Controls.Add(this.editNumber);
            this.groupFrom.Controls.Add(this.labelName);
            this.groupFrom.Controls.Add(this.labelNumber);
            this.groupFrom.Controls.Add(this.labelDate);
            this.groupFrom.Controls.Add(this.comboName);
            this.groupFrom.Controls.Add(this.calendarDate);
            this.groupFrom.Controls.Add(this.editDesc);
            resources.ApplyResources(this.groupFrom, "groupFrom");
            this.groupFrom.Name = "groupFrom";
            this.groupFrom.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.groupFrom.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2010;
            // 
            // groupTo
            // 
            this.groupTo.Controls.Add(this.label1);
            this.groupTo.Controls.Add(this.btNewGroup);
            this.groupTo.Controls.Add(this.comboTypeTo);
            this.groupTo.Controls.Add(this.labelOffset);
            this.groupTo.Controls.Add(this.labelNameTo);
            this.groupTo.Controls.Add(this.labelTypeTo);
            this.groupTo.Controls.Add(this.labelDescTo);
            this.groupTo.Controls.Add(this.comboCategoryTo);
            this.groupTo.Controls.Add(this.editOffset);
            this.groupTo.Controls.Add(this.comboNameTo);
            this.groupTo.Controls.Add(this.labelDateTo);
            this.groupTo.Controls.Add(this.labelCategoryTo);
            this.groupTo.Controls.Add(this.editDescTo);
            this.groupTo.Controls.Add(this.calendarDateTo);
            this.groupTo.Controls.Add(this.labelNumberTo);
            this.groupTo.Controls.Add(this.editNumberTo);
            resources.ApplyResources(this.groupTo, "groupTo");
            this.groupTo.Name = "groupTo";
            this.groupTo.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.groupTo.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2010;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Name = "label1";
            // 
            // btNewGroup
            // 
            resources.ApplyResources(this.btNewGroup, "btNewGroup");
            this.btNewGroup.Name = "btNewGroup";
            this.btNewGroup.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.btNewGroup.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.btNewGroup.Click += new System.EventHandler(this.btNewGroup_Click);
            // 
            // labelOffset
            // 
            resources.ApplyResources(this.labelOffset, "labelOffset");
            this.labelOffset.BackColor = System.Drawing.Color.Transparent;
            this.labelOffset.Name = "labelOffset";
            // 
            // editOffset
            // 
            this.editOffset.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editOffset.DecimalDigits = 3;
            resources.ApplyResources(this.editOffset, "editOffset");
            this.editOffset.Name = "editOffset";
            this.editOffset.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editOffset.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editOffset.Value = null;
            this.editOffset.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
            // 
            // DlgProfileGroup
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.buttonCancel;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.groupTo);
            this.Controls.Add(this.groupFrom);
            this.Controls.Add(this.progress);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgProfileGroup";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.DlgCreateProfileGroup_Load);
            ((System.ComponentModel.ISupportInitialize)(this.groupFrom)).EndInit();
            this.groupFrom.ResumeLayout(false);
            this.groupFrom.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupTo)).EndInit();
            this.groupTo.ResumeLayout(false);
            this.groupTo.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
