using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;   // For UITypeEditor

using VisualHint.SmartPropertyGrid;

using Bentley.topoGRAPH.PropertyGrids;

using CPGraphic.Document;
using TortaTix;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Roads.Super;
using CPGraphic.Document.Settings; 

namespace Bentley.topoGRAPH.Dialogs.Roads.Superelevation_and_widening
{
    /// <summary>
    /// Class inherited from CPMetaPropertyGrid.<br/>
    /// It overrides the virtual methods of PropertyGrid class so that it could customize 
    /// the user's interface using CPMetaPropertyGrid.<br/>
    /// Is used in an infoPHI object of poloaxis and super categories
    /// </summary>
    public class PGInfoPHI : CPMetaPropertyGrid
    {
        #region Private Properties

        /// <summary>
        /// Dictionary of possible infophi types.<br/>
        /// Contatins the pihType and its description
        /// </summary>
        private Dictionary<PihType, string> pihTypeDictionary;

        /// <summary>
        /// The pih type id
        /// </summary>
        private int pihTypeId = -1; 

        #endregion

        /// <summary>
        /// Gets or sets the info phi object used.
        /// </summary>
        /// <value>The info phi.</value>
        public CPInfoPHISuper InfoPhi { get; set; }

        /// <summary>
        /// Gets or sets the parent dlg.
        /// </summary>
        /// <value>The parent dlg.</value>
        public EditSuperelevationControl ParentDlg { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="PGInfoPHI"/> class.
        /// </summary>
        /// <param name="settings">The settings.</param>
        public PGInfoPHI(CPSettings settings, EditSuperelevationControl parentDlg = null) : base(settings)
        {
            // The grid edits its own properties, so it is its own default object.
            this.DefaultObject = this;
            this.ParentDlg = parentDlg;

            // Initialize runs before InfoPhi can be assigned, so here it only hooks the events;
            // ShowPropertyGrid builds the categories later.
            this.Initialize();

            // Create the dictionary with the possible pih types allowed
            pihTypeDictionary = CPPhi.GetPhiNames();

            if (this.ParentDlg != null)
            {
                // The alignment's parent is assumed to be a road document; any other parent makes
                // this cast throw.
                CPGraphDocRoad doc = (CPGraphDocRoad) this.ParentDlg.HAlignment.Parent;
                // This only reassigns the parameter; the base constructor has already received the
                // original settings.
                settings = doc.Settings;
            }
        }

        #region Protected Methods

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        protected void Initialize()
        {
            // Register event handlers.
            this.PropertyChanged += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyChangedEventHandler(this.PGInfoPHI_PropertyChanged);
            this.PropertyButtonClicked +=
            new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyButtonClickedEventHandler(this.PGInfoPHI_PropertyButtonClicked);

            // Without an info object there is nothing to show, but the event handlers stay
            // registered.
            if (InfoPhi == null) return;

            Int32 propId = 1;
            PropertyEnumerator category = this.CreateCategory(PGInfoPHIStrings.Intersection_point, PGInfoPHIStrings.Intersection_point_properties);
            this.IntersectionTypeCategory(ref propId, category);

            // A point with no intersection has no curve, so radius and superelevation categories
            // are left out.
            if (InfoPhi.PhiType != PihType.NoIntersection)
            {
                PropertyEnumerator category2 = this.CreateCategory(PGInfoPHIStrings.Curve_Radius, PGInfoPHIStrings.Curve_radius_properties);
                this.RadiusPropertiesCategory(ref propId, category2);

                PropertyEnumerator category3 = this.CreateCategory(PGInfoPHIStrings.Superelevation, PGInfoPHIStrings.Superelevation_properties);
                this.SuperelevationCategory(ref propId, category3);             
            }            
        }

        /// <summary>
        /// Shows the PropertyGrid.
        /// </summary>
        public void ShowPropertyGrid()
        {
            // Each call registers the event handlers again, so a repeated call raises each handler
            // once per registration.
            this.Initialize();
        }

        /// <summary>
        /// Raises the <see cref="E:DisplayedValuesNeeded"/> event.
        /// </summary>
        /// <param name="e">The <see cref="VisualHint.SmartPropertyGrid.DisplayedValuesNeededEventArgs"/> instance containing the event data.</param>
        protected override void OnDisplayedValuesNeeded(DisplayedValuesNeededEventArgs e)
        {
            // The list is laid out as pairs, value then display text, so it is twice the
            // dictionary size; three types give six entries.
            int dnIndex = 0;

            // Create custom values displayed into the combobox for the pihType based in the pihTypeDictionairy
            if (e.PropertyEnum.Property.Id == this.pihTypeId)
            {
                object[] displayedValues = new object[2 * pihTypeDictionary.Count];

                foreach (KeyValuePair<PihType, string> kvp in pihTypeDictionary)
                {
                    displayedValues[dnIndex++] = kvp.Key;
                    displayedValues[dnIndex++] = kvp.Value;
                }

                e.DisplayedValuePairs = displayedValues;
            }

            base.OnDisplayedValuesNeeded(e);
        }

        /// <summary>
        /// Types the category.
        /// </summary>
        /// <param name="propId">The property id.</param>
        /// <param name="category">The category.</param>
        private void IntersectionTypeCategory(ref Int32 propId, PropertyEnumerator category)
        {
            AddStringProperty(category, InfoPhi, PGInfoPHIStrings.Name, "PihName", PGInfoPHIStrings.Name_description, false);
            // Kind of Intersection
            this.AddListProperty(category, this.InfoPhi, PGInfoPHIStrings.Type, "PhiType", PGInfoPHIStrings.Type_description,
                SysaNix.CPEnumHelper<PihType>.DictionaryToObjects(CPPhi.GetPhiNames()));
        }

        /// <summary>
        /// Radiuses the properties category.
        /// </summary>
        /// <param name="propId">The prop id.</param>
        /// <param name="category">The category.</param>
        private void RadiusPropertiesCategory(ref Int32 propId, PropertyEnumerator category)
        {
            // These types carry two radii; all others show a single radius held in Radius1.
            if (InfoPhi.PhiType == PihType.SpecialHelix || 
                this.InfoPhi.PhiType == PihType.CompoundCurveSemiTangent1 ||
                this.InfoPhi.PhiType == PihType.CompoundCurveSemiTangent2)
            {
                this.AddDoubleProperty(category, this.InfoPhi, PGInfoPHIStrings.Radius_1, "Radius1", PGInfoPHIStrings.Radius_1_description);
                this.AddDoubleProperty(category, this.InfoPhi, PGInfoPHIStrings.Radius_2, "Radius2", PGInfoPHIStrings.Radius_2_description);
            }
            else
            {
                this.AddDoubleProperty(category, this.InfoPhi, PGInfoPHIStrings.Radius, "Radius1", PGInfoPHIStrings.Radius_description);
            }            
        }

        /// <summary>
        /// Properties category.
        /// </summary>
        /// <param name="propId">The prop id.</param>
        /// <param name="category">The category.</param>
        private void SuperelevationCategory(ref Int32 propId, PropertyEnumerator category)
        {
            // SuperElevation
            this.AddDoubleProperty(category, this.InfoPhi, PGInfoPHIStrings.Value, "SuperElevation",
                                   PGInfoPHIStrings.Value_description);

            // The run-out length is offered only when the info object says it is needed.
            if (this.InfoPhi.TangentRunOutNeeded)
            {
                this.AddDoubleProperty(category, this.InfoPhi, PGInfoPHIStrings.Tangent, "TangentRunOut", 
                    PGInfoPHIStrings.Tangent_description);
            }
        }

        /// <summary>
        /// Processes a change in the grid.
        /// </summary>
        /// <param name="sender">
        /// Sender object.
        /// </param>
        /// <param name="e">
        /// Event data.
        /// </param>
        protected void PGInfoPHI_PropertyChanged(Object sender, VisualHint.SmartPropertyGrid.PropertyChangedEventArgs e)
        {
            // The grid can exist without a parent dialog, so the dirty flag is set only when one
            // is present.
            if (this.ParentDlg != null)
            {
                this.ParentDlg.bParametersEdited = true;
            }
        }

        /// <summary>
        /// Processes a change in the grid.
        /// </summary>
        /// <param name="sender">
        /// Sender object.
        /// </param>
        /// <param name="e">
        /// Event data.
        /// </param>
        private void PGInfoPHI_PropertyButtonClicked(Object sender, PropertyButtonClickedEventArgs e)
        {
        } 

        #endregion        
    }
}
