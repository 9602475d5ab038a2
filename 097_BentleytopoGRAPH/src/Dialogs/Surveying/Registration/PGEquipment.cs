/*
 * Lets the user edit one surveying equipment record in a property grid, with rows for
 * identification, angular settings, telescope height and standard deviations. Name and serial
 * number edits are checked against the equipment collection before they are accepted, and a
 * failing check shows an error and cancels the edit. When the equipment type changes, deviations
 * that do not apply to the new type are backed up and set to null, and the values backed up for
 * the old type are restored. After the change, categories are shown or hidden to match the new
 * type.
 */
using System;
using System.Windows.Forms;
using Bentley.topoGRAPH.PropertyGrids;
using SysaNix;
using TortaTix.Surveying;
using CPGraphic.Document.Settings;
using VisualHint.SmartPropertyGrid;

namespace Bentley.topoGRAPH.Dialogs.Surveying.Registration
{
    class PGEquipment : CPMetaPropertyGrid
    {
        /// <summary>
        /// Collection used only to check that a new name or serial number is acceptable; the edited
        /// equipment is passed with the value to each check.
        /// </summary>
        private CPEquipmentCollection equipments;

        private PropertyEnumerator angularCategory;
        private PropertyEnumerator telescopeHeightCategory;

        private PropertyEnumerator angularDeviationSubCategory;
        private PropertyEnumerator distanceDeviationSubCategory;

        /// <summary>
        /// Last known deviation values, kept so that switching the type away and back can restore
        /// them. They stay null until BackupValues first runs, so a restore before any backup
        /// writes null.
        /// </summary>
        private double? bakHorizontalAngleSD = null;
        private double? bakVerticalAngleSD = null;
        private double? bakDistanceSDMm = null;
        private double? bakDistanceSDPpm = null;

        #region Properties

        /// <summary>
        /// Null when DefaultObject is not a CPEquipment.
        /// </summary>
        private CPEquipment Equipment
        {
            get
            {
                return DefaultObject as CPEquipment;
            }
        }

        #endregion

        #region Constructor

        public PGEquipment(CPSettings settings, CPEquipment equipment, CPEquipmentCollection equipments)
            : base(settings, equipment)
        {
            this.equipments = equipments;
            // Builds the rows from DefaultObject; no deviation backup is taken here, unlike
            // SetEquipment.
            Initialize();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Replaces the edited object, rebuilds the rows bound to it and takes a fresh backup of all
        /// four deviations, so restores never bring in values from the previous equipment.
        /// </summary>
        public void SetEquipment(CPEquipment eqp)
        {
            // The rows are bound to DefaultObject, so the grid is cleared and rebuilt after it is
            // replaced.
            DefaultObject = eqp;
            Clear();
            Initialize();
            BackupValues(true, true);
        }

        /// <summary>
        /// Copies the current angular pair, the distance pair or both from the equipment into the
        /// backup fields, leaving the other pair's backup untouched.
        /// </summary>
        private void BackupValues(bool saveAngular, bool saveDistance)
        {
            if (saveAngular)
            {
                this.bakHorizontalAngleSD = Equipment.HorizontalAngleSD;
                this.bakVerticalAngleSD = Equipment.VerticalAngleSD;
            }
            if (saveDistance)
            {
                this.bakDistanceSDMm = Equipment.DistanceSDMm;
                this.bakDistanceSDPpm = Equipment.DistanceSDPpm;
            }
        }

        #region Initialization

        protected void Initialize()
        {
            // With no object to edit, the grid stays empty.
            if (this.DefaultObject != null)
            {
                //Categories
                IdentificationCategory();
                AngularPropertiesCategory();
                TelescopeHeightCategory();
                // The category methods must run before EnableDisableProperty, which reads the
                // category fields they assign.
                StandardDeviationCategory();

                //Expand
                ExpandAllProperties(true);

                //Enable/Disable properties
                EnableDisableProperty();
            }
        }

        /// <summary>
        /// Catégorie Identification
        /// </summary>
        private void IdentificationCategory()
        {
            PropertyEnumerator category = CreateCategory(PGEquipmentStrings.Identification, PGEquipmentStrings.Identification);

            //Nom
            AddStringProperty(category, this.DefaultObject, PGEquipmentStrings.Name, "Name", PGEquipmentStrings.SetEquipmentName, false);

            //Description
            AddStringProperty(category, this.DefaultObject, DlgEquipmentSrings.Description, "Description", PGEquipmentStrings.Set_equipment_description, false);

            //Numéro de série
            AddStringProperty(category, this.DefaultObject, PGEquipmentStrings.SerialNumber, "SerialNumber", PGEquipmentStrings.SetEquipmentSerialNumber, false);

            //Type d'instrument
            AddListProperty(category, this.DefaultObject, PGEquipmentStrings.Type, "EquipmentType", PGEquipmentStrings.SetEquipmentType, CPEnumHelper<EquipmentType>.DictionaryToObjects(CPSurveyingEnum.FillTypeOfEquipmentList()), false);
        }

        /// <summary>
        /// Catégorie Angulaire
        /// </summary>
        private void AngularPropertiesCategory()
        {
            // Kept in a field so EnableDisableProperty can show or hide the whole category.
            this.angularCategory = CreateCategory(PGEquipmentStrings.AngularProperties, PGEquipmentStrings.AngularProperties);

            //Unité angulaire
            AddListProperty(this.angularCategory, this.DefaultObject, PGEquipmentStrings.Unit, "ReadingUnit", PGEquipmentStrings.SetAngularReading, CPEnumHelper<AngularUnit>.DictionaryToObjects(CPConfigEnum.FillAngularUnitList()), false);

            //Origine angulaire verticale
            AddListProperty(this.angularCategory, DefaultObject, PGEquipmentStrings.VerticalAngleOrigin, "VerticalAngleOrigin", PGEquipmentStrings.SetVerticalOrigin, CPEnumHelper<VerticalAngleOrigin>.DictionaryToObjects(CPSurveyingEnum.FillVerticalAngleOriginList()), false);
        }

        /// <summary>
        /// Catégorie Hauteur de l'objectif
        /// </summary>
        private void TelescopeHeightCategory()
        {
            this.telescopeHeightCategory = CreateCategory(PGEquipmentStrings.TelescopeHeight, PGEquipmentStrings.SetHeight);

            //Heightm 
            AddDoubleProperty(this.telescopeHeightCategory, this.DefaultObject, PGEquipmentStrings.Heightm, "TelescopeHeight", PGEquipmentStrings.SetHeight, false);
        }

        /// <summary>
        /// Catégorie Erreur standard
        /// </summary>
        private void StandardDeviationCategory()
        {
            // Two subcategories are stored in fields so that the angular pair and the distance
            // pair can be hidden separately.
            PropertyEnumerator category = CreateCategory(PGEquipmentStrings.StandardDeviation, PGEquipmentStrings.StandardDeviation);

            //Angles
            this.angularDeviationSubCategory = CreateSubCategory(category, PGEquipmentStrings.Angles);

            //Horizontale 
            AddDoubleProperty(this.angularDeviationSubCategory, this.DefaultObject, PGEquipmentStrings.HorizontalSecGon, "HorizontalAngleSD", PGEquipmentStrings.SetHorizontalAngle, false);

            //Verticale 
            AddDoubleProperty(this.angularDeviationSubCategory, this.DefaultObject, PGEquipmentStrings.VerticalSecGon, "VerticalAngleSD", PGEquipmentStrings.SetVerticalAngle, false);

            //Distance
            this.distanceDeviationSubCategory = CreateSubCategory(category, PGEquipmentStrings.Distance);

            //Erreur
            AddDoubleProperty(this.distanceDeviationSubCategory, this.DefaultObject, PGEquipmentStrings.ErrorMm, "DistanceSDMm", PGEquipmentStrings.SetDistanceError, false);

            //Ppm
            AddDoubleProperty(this.distanceDeviationSubCategory, this.DefaultObject, PGEquipmentStrings.Ppm, "DistanceSDPpm", PGEquipmentStrings.SetPpmError, false);
        }

        #endregion

        #region Enable/Disable

        private void EnableDisableProperty()
        {
            // A DistanceMeter hides the angular rows and angular deviations and is the only type
            // that shows telescope height. A Theodolite hides the distance deviations. Any other
            // type shows angular rows and both deviation groups but hides telescope height.
            this.ShowCategory(this.angularCategory, Equipment.EquipmentType != EquipmentType.DistanceMeter);
            this.ShowCategory(this.angularDeviationSubCategory, Equipment.EquipmentType != EquipmentType.DistanceMeter);
            this.ShowCategory(this.distanceDeviationSubCategory, Equipment.EquipmentType != EquipmentType.Theodolite);
            this.ShowCategory(this.telescopeHeightCategory, Equipment.EquipmentType == EquipmentType.DistanceMeter);
        }

        /// <summary>
        /// The property is about to be changed
        /// </summary>
        /// <param name="e">Property data</param>
        protected override void OnPropertyChanging(PropertyChangingEventArgs e)
        {
            // The strings compared here are the property names passed when the rows were added, so
            // they must stay in sync.
            if (e.PropertyEnum.Property.Name == "Name")
            {
                String value = (String)e.NewValue;

                // On failure the edit is cancelled, so the equipment keeps its old name.
                if (!this.equipments.IsNameValid(Equipment, value))
                {
                    CPUserMessage.ShowError(PGEquipmentStrings.EquipmentNameInvalid);
                    e.Cancel = true;
                }
            }

            else if (e.PropertyEnum.Property.Name == "SerialNumber")
            {
                String value = (String)e.NewValue;

                if (!this.equipments.IsSerialNumberValid(Equipment, value))
                {
                    CPUserMessage.ShowError(PGEquipmentStrings.EquipmentSerialNumberInvalid);
                    e.Cancel = true;
                }
            }

            #region Type

            else if (e.PropertyEnum.Property.Name == "EquipmentType")
            {
                // Equipment.EquipmentType still holds the old type here, because the change has
                // not been applied yet; choosing the same type does nothing.
                if (Equipment.EquipmentType != (EquipmentType)e.NewValue)
                {
                    EquipmentType newType = (EquipmentType)e.NewValue;

                    // Back up the pair that is about to be cleared first, or the values would be
                    // lost when they are set to null.
                    if (newType == EquipmentType.DistanceMeter)
                    {
                        BackupValues(true, false);
                        Equipment.HorizontalAngleSD = null;
                        Equipment.VerticalAngleSD = null;
                    }

                    else if (newType == EquipmentType.Theodolite)
                    {
                        BackupValues(false, true);
                        Equipment.DistanceSDMm = null;
                        Equipment.DistanceSDPpm = null;
                    }

                    // Restore the pair the old type had cleared. For example, going from
                    // Theodolite to DistanceMeter backs up and nulls the angular pair, then puts
                    // back the distance values saved when the equipment became a Theodolite. A
                    // type other than these two neither clears nor restores at this step.
                    if (Equipment.EquipmentType == EquipmentType.DistanceMeter)
                    {
                        Equipment.HorizontalAngleSD = this.bakHorizontalAngleSD;
                        Equipment.VerticalAngleSD = this.bakVerticalAngleSD;
                    }
                    else if (Equipment.EquipmentType == EquipmentType.Theodolite)
                    {
                        Equipment.DistanceSDMm = this.bakDistanceSDMm;
                        Equipment.DistanceSDPpm = this.bakDistanceSDPpm;
                    }
                }
            }

            #endregion

            // Reached for every property, whether or not e.Cancel was set above.
            base.OnPropertyChanging(e);
        }

        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // Visibility is updated here rather than in OnPropertyChanging, because
            // Equipment.EquipmentType only holds the new type after the change.
            if (e.PropertyEnum.Property.Name == "EquipmentType")
                EnableDisableProperty();

            base.OnPropertyChanged(e);
        }

        #endregion

        #endregion
    }
}
