/*
 * Edits one CPDatum in a property grid with three categories: identification (Name, Description),
 * ellipsoid (SemiMajorAxis, Flatness) and transformation (DeltaX, DeltaY, DeltaZ). Each property
 * is bound by name to the datum passed as the default object. Reserved datums are shown disabled,
 * and the transformation category is hidden for the datum whose Guid equals
 * CPDatum.GuidSIRGAS2000. A new Name is checked against the owning collection before it is
 * applied, and a rejected name is cancelled with an error message.
 */
using System;
using VisualHint.SmartPropertyGrid;
using SysaNix;
using TortaTix.Surveying;
using TortaTix.Surveying.GeoDatum;

namespace Bentley.topoGRAPH.Dialogs.Surveying.Registration
{
    class PGDatum : PropertyGrids.CPMetaPropertyGrid
    {
        /// <summary>
        /// Collection that owns the datum; it is used only to validate a new Name.
        /// </summary>
        private CPDatumCollection datumCollection;

        public PGDatum(
            CPGraphic.Document.Settings.CPSettings settings, CPDatum datum, CPDatumCollection datumCollection )
            : base( settings, datum )
        {
            this.datumCollection = datumCollection;
            Initialize();
        }

        private CPDatum Datum
        {
            // Typed view of the edited object; null if DefaultObject is not a CPDatum.
            get { return this.DefaultObject as CPDatum; }
        }


        protected void Initialize()
        {
            // The categories must be built first, because ShowCategory below needs
            // categoryTransformation, which TransformationCategory sets.
            IdentificationCategory();
            EllipsoidPropertiesCategory();
            TransformationCategory();

            if ( Datum.Reserved )
            {
                // Disabling the whole grid blocks input to every property of a reserved datum.
                this.Enabled = false;
            }

            if ( Datum.Guid == TortaTix.Surveying.GeoDatum.CPDatum.GuidSIRGAS2000 )
            {
                this.ShowCategory( categoryTransformation, false );
            }
        }

        private void IdentificationCategory()
        {
            PropertyEnumerator category = this.CreateCategory( PGDatumStrings.Identification,
                PGDatumStrings.IdentificationProperties );
            this.AddStringProperty( category, DefaultObject, PGDatumStrings.Name, "Name",
                PGDatumStrings.SetName, false );
            this.AddStringProperty( category, DefaultObject, PGDatumStrings.Description, "Description",
                PGDatumStrings.SetDescription, false );
        }

        private void EllipsoidPropertiesCategory()
        {
            PropertyEnumerator category = this.CreateCategory(
                PGDatumStrings.EllipsoidData, PGDatumStrings.EllipsoidDataProperties );
            this.AddDoubleProperty( category, DefaultObject, PGDatumStrings.SemiMajorAxis,
                "SemiMajorAxis", PGDatumStrings.SetSemiMajorAxis, false );
            this.AddDoubleProperty( category, DefaultObject, PGDatumStrings.Flatness,
                "Flatness", PGDatumStrings.SetFlatness, false );
        }

        /// <summary>
        /// Kept in a field, unlike the other categories, so Initialize can hide it.
        /// </summary>
        private PropertyEnumerator categoryTransformation;
        private void TransformationCategory()
        {
            categoryTransformation = this.CreateCategory( PGDatumStrings.TransformationParameters,
                PGDatumStrings.TransformationParameters );
            this.AddDoubleProperty( categoryTransformation, DefaultObject, PGDatumStrings.DeltaX,
                "DeltaX", PGDatumStrings.SetDeltaX, false );
            this.AddDoubleProperty( categoryTransformation, DefaultObject, PGDatumStrings.DeltaY,
                "DeltaY", PGDatumStrings.SetDeltaY, false );
            this.AddDoubleProperty( categoryTransformation, DefaultObject, PGDatumStrings.DeltaZ,
                "DeltaZ", PGDatumStrings.SetDeltaZ, false );
        }

        protected override void OnPropertyChanging( PropertyChangingEventArgs e )
        {
            // Only Name changes are checked; all other properties go straight to the base handler.
            if ( e.PropertyEnum.Property.Name == "Name" )
            {
                string newValue = (string)e.NewValue;
                // The datum being edited and the proposed name are both passed in. On failure the
                // change is cancelled and the datum keeps its old name.
                if ( !datumCollection.IsNameValid( Datum, newValue ) )
                {
                    CPUserMessage.ShowError( PGDatumStrings.DatumNameInvalid, "" );
                    e.Cancel = true;
                }
            }
            // The base handler runs even after a cancel, so it sees e.Cancel already set.
            base.OnPropertyChanging( e );
        }
    }
}
