/*
 * Shows a survey session in a property grid with name, description, operator, date, equipment and
 * theodolite entries on the session object. The theodolite entry is kept in a field so that its
 * visibility can follow the chosen equipment. It is shown only when that equipment is external.
 * This is checked once after the grid is built and again whenever the Equipment property changes.
 */
using System;
using SysaNix;
using TortaTix.Surveying;
using System.Windows.Forms;
using CPGraphic.Document.Settings;

namespace Bentley.topoGRAPH.Dialogs.Surveying
{
    public class PGSurveySession : Bentley.topoGRAPH.PropertyGrids.CPMetaPropertyGrid
    {
        /// <summary>
        /// This is the choice list handed to both the equipment and the theodolite properties.
        /// </summary>
        CPEquipmentCollection equipments;
        VisualHint.SmartPropertyGrid.PropertyEnumerator theodoliteProperty;

        CPSurveySession SurveySession { get { return this.DefaultObject as CPSurveySession; } }

        public PGSurveySession(CPSettings settings, CPSurveySession surveySession, CPEquipmentCollection equipments) 
            : base(settings, surveySession)
        {
            this.equipments = equipments;
            this.Initialize();
        }

        private void Initialize()
        {
            // The category must be built first because it sets theodoliteProperty, which the
            // visibility call below depends on.
            this.BuildInfoCategory();

            // adds a filter so combo boxes work properly
            Application.AddMessageFilter(new Bentley.topoGRAPH.PropertyGrids.CPMetaPropertyGrid.ComboBoxWorkAroundFilter(Controls[0]));

            this.ExpandAllProperties(true);

            // Runs after expanding, so the theodolite entry's initial visibility matches the
            // equipment the session already holds.
            this.ShowProperty(theodoliteProperty, (this.SurveySession.Equipment.EquipmentType == EquipmentType.ExternalEquipment));
        }

        private void BuildInfoCategory()
        {
            VisualHint.SmartPropertyGrid.PropertyEnumerator sessionCategory = this.CreateCategory(PGSurveySessionStrings.Session, PGSurveySessionStrings.Session_Properties);
            this.AddStringProperty(sessionCategory, this.SurveySession, PGSurveySessionStrings.Name, "Name", PGSurveySessionStrings.String4, false);
            this.AddStringProperty(sessionCategory, this.SurveySession, PGSurveySessionStrings.Description, "Description", PGSurveySessionStrings.String4, false);            
            this.AddStringProperty(sessionCategory, this.SurveySession, PGSurveySessionStrings.Operator, "OperatorName", PGSurveySessionStrings.String6, false);
            this.AddDateProperty(sessionCategory, this.SurveySession, PGSurveySessionStrings.Date, "Date", PGSurveySessionStrings.String8, false);
            // The equipment entry passes EquipmentType.Unknown and the theodolite entry passes
            // EquipmentType.Theodolite to the same helper; only the theodolite's returned entry is
            // kept.
            this.AddEquipmentGuidProperty(sessionCategory, this.SurveySession, PGSurveySessionStrings.Equipment, "Equipment", PGSurveySessionStrings.String10, false, this.equipments, false, false, EquipmentType.Unknown);
            this.theodoliteProperty = this.AddEquipmentGuidProperty(sessionCategory, this.SurveySession, PGSurveySessionStrings.Theodolite, "Theodolite", PGSurveySessionStrings.String10, false, this.equipments, true, true, EquipmentType.Theodolite);
        }

        protected override void OnPropertyChanged(VisualHint.SmartPropertyGrid.PropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            // The tag is cast directly; a property whose tag is null is skipped by the check
            // below.
            Bentley.topoGRAPH.PropertyGrids.PropertyTypes.CPPropertyType propType = (Bentley.topoGRAPH.PropertyGrids.PropertyTypes.CPPropertyType)e.PropertyEnum.Property.Tag;
            if (propType != null)
            {
                // Only a GuidList property whose PropertyName is "Equipment" triggers the
                // re-check. For example, picking external equipment shows the theodolite entry,
                // and picking any other type hides it.
                if (propType.Type == Bentley.topoGRAPH.PropertyGrids.PropertyTypes.PropertyType.GuidList
                    && ((Bentley.topoGRAPH.PropertyGrids.PropertyTypes.CPPropertyGuidList)propType).PropertyName == "Equipment")
                {   // Equipment property has changed
                    this.ShowProperty(theodoliteProperty, (this.SurveySession.Equipment.EquipmentType == EquipmentType.ExternalEquipment));
                }
            }
        }
    }
}
