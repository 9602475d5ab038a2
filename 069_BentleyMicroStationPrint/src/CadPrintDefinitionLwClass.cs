/*
 * Builds the lightweight EC class "CadPrintDefinition" on top of a caller-supplied base class, in
 * one of two shapes chosen by isPublicSchema. Both shapes share a core of layout properties:
 * design area mode, units, form name, scales, size, origin, rotation, and the raster and mirror
 * flags. Both shapes also add level-override and reference-override classes to the schema. The
 * public shape adds sheet identification fields, localized display labels, value-list attributes
 * and pane priorities. The other shape adds many unlabeled properties, including binary blobs,
 * FileSpec-typed properties and the two override arrays; the finished class is returned but not
 * added to the schema here.
 */
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Lightweight;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.UI;
using Bentley.Properties;

namespace Bentley.MicroStation.Print
    {
    /// <summary>
    /// Holds no state of its own; its one static factory builds a brand-new class object on every
    /// call.
    /// </summary>
    public sealed class CadPrintDefinitionLwClass
        {
        /// <summary>
        /// Returns null only when isPublicSchema is false and the schema has no "FileSpec" class.
        /// Otherwise it returns the new class, and each such call also adds two override classes to
        /// the schema. Properties are added in a fixed order: the public-only sheet fields first,
        /// then the shared core, then the branch-specific tail.
        /// </summary>
        public static LightweightClass CreateLwClass (bool isPublicSchema, IECSchema schema, LightweightClass basePrintDefinitionClass)
            {
            // Stays null on the public path; it is read only inside the non-public branch, where
            // the check below has already guaranteed it is non-null.
            LightweightClass fileSpecClass = null;

            if (!isPublicSchema)
                {
                // The explicit cast throws InvalidCastException if the schema returns a class of
                // some other implementation, while a null result passes through to the check
                // below.
                fileSpecClass = (LightweightClass)schema.GetClass ("FileSpec");
                // Returning here, before any AddClass call, leaves the schema untouched when
                // FileSpec is missing.
                if (null == fileSpecClass)
                    return null;
                }

            // Inherited properties come from basePrintDefinitionClass, so this method only adds
            // the CadPrintDefinition-specific ones.
            LightweightClass lwClass = new LightweightClass ("CadPrintDefinition", basePrintDefinitionClass);
            // Each type object is created once and shared by every property of that kind added
            // below.
            LightweightBooleanType         boolType    = PrintSetItemLwClass.CreateLwBooleanType();
            LightweightInt32Type           intType     = PrintSetItemLwClass.CreateLwIntegerType();
            PrintSetItemLwClass.   CreateLwInt64Type();
            LightweightDoubleType          doubleType  = PrintSetItemLwClass.CreateLwDoubleType();
            LightweightStringType          stringType  = PrintSetItemLwClass.CreateLwStringType();
            LightweightBinaryType          binaryType  = PrintSetItemLwClass.CreateLwBinaryType();

            // The override class is built from the schema and then registered in it. This happens
            // in both shapes, even though only the non-public shape uses the array type built from
            // it.
            LightweightClass levelOverrideSettingsClass = Module1.CreateLevelOverrideClass(schema);
            schema.AddClass(levelOverrideSettingsClass);
            // Element class for the LevelOverrides array property added near the end of the
            // non-public branch.
            LightweightArrayType levelOverridesType = PrintSetItemLwClass.CreateLwArrayType(levelOverrideSettingsClass);

            LightweightClass referenceOverrideSettingsClass = Module1.CreateReferenceOverrideClass(schema);
            schema.AddClass(referenceOverrideSettingsClass);
            LightweightArrayType referenceOverridesType = PrintSetItemLwClass.CreateLwArrayType(referenceOverrideSettingsClass);

            // Both attributes stay null unless isPublicSchema is true, and they are applied only
            // inside isPublicSchema blocks, so a null is never passed to SetCustomAttribute.
            IECInstance         valueViewAttr = null;
            IECInstance         valueUnitAttr = null;

            if (isPublicSchema)
                {
                // Values pair with descriptions by position: 0 pairs with the EnumDesignAreaMode0
                // text, 1 with EnumDesignAreaMode1 and 2 with EnumDesignAreaMode2. Both arrays
                // must keep the same length and order.
                int[] valuesInt = new int[] {0,1,2};
                string[] valuesDesc = new string[]
                    {
                    PrintFoundationResources.GetLocalizedString ("EnumDesignAreaMode0"),
                    PrintFoundationResources.GetLocalizedString ("EnumDesignAreaMode1"),
                    PrintFoundationResources.GetLocalizedString ("EnumDesignAreaMode2"),
                    };
                valueViewAttr = ECPropertyPane.CreateStandardIntValuesAttribute (true, valuesDesc, valuesInt);

                // The unit values start at 1, not 0. Six entries map 1 to the EnumUnits1 text
                // through 6 to the EnumUnits6 text, so a stored 3 is shown with the EnumUnits3
                // description.
                valuesInt = new int[] {1,2,3,4,5,6} ;
                valuesDesc = new string[]
                    { PrintFoundationResources.GetLocalizedString("EnumUnits1"),
                    PrintFoundationResources.GetLocalizedString("EnumUnits2"),
                    PrintFoundationResources.GetLocalizedString("EnumUnits3"),
                    PrintFoundationResources.GetLocalizedString("EnumUnits4"),
                    PrintFoundationResources.GetLocalizedString("EnumUnits5"),
                    PrintFoundationResources.GetLocalizedString("EnumUnits6")
                    };
                valueUnitAttr = ECPropertyPane.CreateStandardIntValuesAttribute(true, valuesDesc, valuesInt);


                // The four sheet identification properties exist only in the public shape. Their
                // offsets (+5, +3, +2, +1) are the only ones above the base priority, which places
                // them ahead of all other properties in the pane's ordering.
                string propName = "MasterModelName";
                LightweightProperty     lightweightProperty = new LightweightProperty (propName, stringType,  propName);
                // The label is looked up in the resources under the same key as the property name,
                // so renaming a property also needs a matching resource entry.
                lightweightProperty.DisplayLabel = PrintFoundationResources.GetDisplayLabel (propName);
                ECPropertyPane.SetPriority(lightweightProperty, PrintFoundationResources.BrowsablePriorityPaperDefinition + 5);
                lwClass.Add (lightweightProperty);

                propName   = "SheetName";
                lightweightProperty = new LightweightProperty (propName, stringType,  propName);
                lightweightProperty.DisplayLabel = PrintFoundationResources.GetDisplayLabel (propName);
                ECPropertyPane.SetPriority(lightweightProperty, PrintFoundationResources.BrowsablePriorityPaperDefinition + 3);
                lwClass.Add (lightweightProperty);

                propName   = "SheetNumber";
                lightweightProperty = new LightweightProperty (propName, intType,     propName);
                lightweightProperty.DisplayLabel = PrintFoundationResources.GetDisplayLabel (propName);
                ECPropertyPane.SetPriority(lightweightProperty, PrintFoundationResources.BrowsablePriorityPaperDefinition + 2);
                lwClass.Add (lightweightProperty);

                propName   = "DgnRevision";
                lightweightProperty = new LightweightProperty (propName, stringType,  propName);
                lightweightProperty.DisplayLabel = PrintFoundationResources.GetDisplayLabel (propName);
                ECPropertyPane.SetPriority(lightweightProperty, PrintFoundationResources.BrowsablePriorityPaperDefinition + 1);
                lwClass.Add (lightweightProperty);
                }

            // DesignAreaMode exists in both shapes. In the public shape it carries the three-value
            // attribute built above, so the pane offers the three localized choices.
            string name = "DesignAreaMode";
            LightweightProperty lwProp = new LightweightProperty (name, intType,     name);
            if (isPublicSchema)
                {
                lwProp.DisplayLabel = PrintFoundationResources.GetDisplayLabel (name);
                lwProp.SetCustomAttribute (valueViewAttr);
                // The offsets are relative to one base value, so their spacing fixes the order.
                // For example, with a base of 100, MasterModelName gets 105, DesignAreaMode 100,
                // Units 95, OriginY 60 and DesignScriptFile 39.
                ECPropertyPane.SetPriority(lwProp, PrintFoundationResources.BrowsablePriorityPaperDefinition);
                }

            lwClass.Add (lwProp);

            name   = "Units";
            lwProp = new LightweightProperty (name, intType,     name);
            if (isPublicSchema)
                {
                lwProp.DisplayLabel = PrintFoundationResources.GetDisplayLabel (name);
                // Attaches the six-entry unit list built above; the stored value is still a plain
                // Int32.
                lwProp.SetCustomAttribute (valueUnitAttr);
                ECPropertyPane.SetPriority(lwProp, PrintFoundationResources.BrowsablePriorityPaperDefinition-5);
                }

            lwClass.Add (lwProp);

           // FormName is shared by both shapes. The non-public shape adds FormActualName and the
           // other Form* fields further down.
           name   = "FormName";
            lwProp = new LightweightProperty (name, stringType,  name);
            if (isPublicSchema)
                {
                lwProp.DisplayLabel = PrintFoundationResources.GetDisplayLabel (name);
                ECPropertyPane.SetPriority(lwProp, PrintFoundationResources.BrowsablePriorityPaperDefinition - 10);
                }

            lwClass.Add (lwProp);

            // ScaleMU and ScalePU are stored as two separate doubles with consecutive offsets (-15
            // and -20) in the public pane.
            name   = "ScaleMU";
            lwProp = new LightweightProperty (name, doubleType,  name);
            if (isPublicSchema)
                {
                lwProp.DisplayLabel = PrintFoundationResources.GetDisplayLabel (name);
                ECPropertyPane.SetPriority(lwProp, PrintFoundationResources.BrowsablePriorityPaperDefinition - 15);
                }

            lwClass.Add (lwProp);

            name   = "ScalePU";
            lwProp = new LightweightProperty (name, doubleType,  name);
            if (isPublicSchema)
                {
                lwProp.DisplayLabel = PrintFoundationResources.GetDisplayLabel (name);
                ECPropertyPane.SetPriority(lwProp, PrintFoundationResources.BrowsablePriorityPaperDefinition - 20);
                }

            lwClass.Add (lwProp);

            // The size and origin pairs continue the step of 5 in priority offsets, from -25 down
            // to -40.
            name   = "SizeX";
            lwProp = new LightweightProperty (name, doubleType,  name);
            if (isPublicSchema)
                {
                lwProp.DisplayLabel = PrintFoundationResources.GetDisplayLabel (name);
                ECPropertyPane.SetPriority(lwProp, PrintFoundationResources.BrowsablePriorityPaperDefinition - 25);
                }
            lwClass.Add (lwProp);

            name   = "SizeY";
            lwProp = new LightweightProperty (name, doubleType,  name);
            if (isPublicSchema)
                {
                lwProp.DisplayLabel = PrintFoundationResources.GetDisplayLabel (name);
                ECPropertyPane.SetPriority(lwProp, PrintFoundationResources.BrowsablePriorityPaperDefinition - 30);
                }

            lwClass.Add (lwProp);

            name   = "OriginX";
            lwProp = new LightweightProperty (name, doubleType,  name);
            if (isPublicSchema)
                {
                lwProp.DisplayLabel = PrintFoundationResources.GetDisplayLabel (name);
                ECPropertyPane.SetPriority(lwProp, PrintFoundationResources.BrowsablePriorityPaperDefinition - 35);
                }

            lwClass.Add (lwProp);

            name   = "OriginY";
            lwProp = new LightweightProperty (name, doubleType,  name);
            if (isPublicSchema)
                {
                lwProp.DisplayLabel = PrintFoundationResources.GetDisplayLabel (name);
                ECPropertyPane.SetPriority(lwProp, PrintFoundationResources.BrowsablePriorityPaperDefinition - 40);
                }

            lwClass.Add (lwProp);

            // The rotation property has a different name in each shape: "RotationDeg" in the
            // public class and "Rotation" in the other. Code that reads instances must use the
            // name that matches the shape it was given.
            if (isPublicSchema)
                {
                name = "RotationDeg";
                lwProp = new LightweightProperty (name, doubleType,  name);
                lwProp.DisplayLabel = PrintFoundationResources.GetDisplayLabel (name);
                ECPropertyPane.SetPriority(lwProp, PrintFoundationResources.BrowsablePriorityPaperDefinition - 45);
                lwClass.Add (lwProp);
                }
            else
                {
                name = "Rotation";
                lwProp = new LightweightProperty (name, doubleType,  name);
                lwClass.Add (lwProp);
                }

            // The offset -48 places IsRasterized between RotationDeg (-45) and IsMirrorAboutX
            // (-50), so offsets do not have to be multiples of 5.
            name = "IsRasterized";
            lwProp = new LightweightProperty (name, boolType, name);
            if (isPublicSchema)
                {
                lwProp.DisplayLabel = PrintFoundationResources.GetDisplayLabel (name);
                ECPropertyPane.SetPriority(lwProp, PrintFoundationResources.BrowsablePriorityPaperDefinition - 48);
                }
            lwClass.Add (lwProp);

            name = "IsMirrorAboutX";
            lwProp = new LightweightProperty (name, boolType, name);
            if (isPublicSchema)
                {
                lwProp.DisplayLabel = PrintFoundationResources.GetDisplayLabel (name);
                ECPropertyPane.SetPriority(lwProp, PrintFoundationResources.BrowsablePriorityPaperDefinition - 50);
                }
            lwClass.Add (lwProp);

            name = "IsMirrorAboutY";
            lwProp = new LightweightProperty (name, boolType, name);
            if (isPublicSchema)
                {
                lwProp.DisplayLabel = PrintFoundationResources.GetDisplayLabel (name);
                ECPropertyPane.SetPriority(lwProp, PrintFoundationResources.BrowsablePriorityPaperDefinition - 55);
                }
            lwClass.Add (lwProp);

            // The public shape exposes the pen table and design script as plain strings tagged
            // with the file-name extended type. The non-public shape instead holds PenTableFspec
            // and DesignScriptFspec, typed by the FileSpec class.
            if (isPublicSchema)
                {
                name   = "PenTableFile";
                lwProp = new LightweightProperty (name, stringType,  name);
                lwProp.DisplayLabel = PrintFoundationResources.GetDisplayLabel (name);
                ECPropertyPane.SetPriority(lwProp, PrintFoundationResources.BrowsablePriorityPaperDefinition - 60);
                ECPropertyPane.SetExtendedType(lwProp, FileNameConverter.FileNameExtendedType);
                lwClass.Add (lwProp);

                name   = "DesignScriptFile";
                lwProp = new LightweightProperty (name, stringType,  name);
                lwProp.DisplayLabel = PrintFoundationResources.GetDisplayLabel (name);
                ECPropertyPane.SetPriority(lwProp, PrintFoundationResources.BrowsablePriorityPaperDefinition - 61);
                // DesignScriptFile uses offset -61, one below PenTableFile, so the two file
                // properties sit next to each other in the pane ordering.
                ECPropertyPane.SetExtendedType (lwProp, FileNameConverter.FileNameExtendedType);
                lwClass.Add (lwProp);
                }
            else
                {
                // From here on, properties carry no display label or priority. DgnState is an
                // opaque binary value, followed by the boolean DgnState* flags.
                name = "DgnState";
                lwProp = new LightweightProperty (name, binaryType, name);
                lwClass.Add (lwProp);

                name = "DgnStateStoreLevels";
                lwProp = new LightweightProperty (name, boolType, name);
                lwClass.Add (lwProp);

                name = "DgnStateStoreFullLevels";
                lwProp = new LightweightProperty (name, boolType, name);
                lwClass.Add (lwProp);

                name = "DgnStateReferences";
                lwProp = new LightweightProperty (name, boolType, name);
                lwClass.Add (lwProp);

                name = "DgnStateRasterReferences";
                lwProp = new LightweightProperty (name, boolType, name);
                lwClass.Add (lwProp);

                name = "DgnStateNamedViews";
                lwProp = new LightweightProperty (name, boolType, name);
                lwClass.Add (lwProp);

                name = "DgnStateInactiveData";
                lwProp = new LightweightProperty (name, boolType, name);
                lwClass.Add (lwProp);

                name = "DgnStateColorTable";
                lwProp = new LightweightProperty (name, boolType, name);
                lwClass.Add (lwProp);

                // FencePoints is stored as raw binary; its layout is not described by the schema.
                name = "FencePoints";
                lwProp = new LightweightProperty (name, binaryType, name);
                lwClass.Add (lwProp);

                // The Form* group records form details alongside FormName: the actual name, units,
                // total and printable sizes, offsets, number and scales.
                name = "FormActualName";
                lwProp = new LightweightProperty (name, stringType, name);
                lwClass.Add (lwProp);

                name = "FormUnits";
                lwProp = new LightweightProperty (name, intType, name);
                lwClass.Add (lwProp);

                name = "FormTotalSizeX";
                lwProp = new LightweightProperty (name, doubleType, name);
                lwClass.Add (lwProp);

                name = "FormTotalSizeY";
                lwProp = new LightweightProperty (name, doubleType, name);
                lwClass.Add (lwProp);

                name = "FormPrintableSizeX";
                lwProp = new LightweightProperty (name, doubleType, name);
                lwClass.Add (lwProp);

                name = "FormPrintableSizeY";
                lwProp = new LightweightProperty (name, doubleType, name);
                lwClass.Add (lwProp);

                name = "FormPrintableOffsetX";
                lwProp = new LightweightProperty (name, doubleType, name);
                lwClass.Add (lwProp);

                name = "FormPrintableOffsetY";
                lwProp = new LightweightProperty (name, doubleType, name);
                lwClass.Add (lwProp);

                name = "FormNumber";
                lwProp = new LightweightProperty (name, intType, name);
                lwClass.Add (lwProp);

                name = "FormDefaultScale";
                lwProp = new LightweightProperty (name, doubleType, name);
                lwClass.Add (lwProp);

                name = "FormLineWeightScale";
                lwProp = new LightweightProperty (name, doubleType, name);
                lwClass.Add (lwProp);

                name = "FormLineStyleScale";
                lwProp = new LightweightProperty (name, doubleType, name);
                lwClass.Add (lwProp);

                // FormAutoRotate is an Int32 rather than a boolean, so it can hold more than two
                // states.
                name = "FormAutoRotate";
                lwProp = new LightweightProperty (name, intType, name);
                lwClass.Add (lwProp);

                name = "IsClippedToFit";
                lwProp = new LightweightProperty (name, boolType, name);
                lwClass.Add (lwProp);

                name = "IsRendered";
                lwProp = new LightweightProperty (name, boolType, name);
                lwClass.Add (lwProp);

                // Both polygons are stored as binary blobs, like FencePoints.
                name = "DesignViewPolygon";
                lwProp = new LightweightProperty (name, binaryType, name);
                lwClass.Add (lwProp);

                name = "WorkingFencePolygon";
                lwProp = new LightweightProperty (name, binaryType, name);
                lwClass.Add (lwProp);

                name = "RescaleX";
                lwProp = new LightweightProperty (name, doubleType, name);
                lwClass.Add (lwProp);

                name = "RescaleY";
                lwProp = new LightweightProperty (name, doubleType, name);
                lwClass.Add (lwProp);

                name = "ViewIndex";
                lwProp = new LightweightProperty (name, intType, name);
                lwClass.Add (lwProp);

                name = "ViewName";
                lwProp = new LightweightProperty (name, stringType, name);
                lwClass.Add (lwProp);

                // AutoFenceAlignMode and ColorMode are plain Int32 values here, with no value-list
                // attribute attached in this shape.
                name = "AutoFenceAlignMode";
                lwProp = new LightweightProperty (name, intType, name);
                lwClass.Add (lwProp);

                name = "BorderComment";
                lwProp = new LightweightProperty (name, stringType, name);
                lwClass.Add (lwProp);

                name = "ColorMode";
                lwProp = new LightweightProperty (name, intType, name);
                lwClass.Add (lwProp);

                // Uses the class fetched at the top of the method as a property type. This line is
                // reached only after the null check, so the type is never null here.
                name = "DesignScriptFspec";
                lwProp = new LightweightProperty (name, fileSpecClass, name);
                lwClass.Add (lwProp);

                name = "PenTableFspec";
                lwProp = new LightweightProperty (name, fileSpecClass, name);
                lwClass.Add (lwProp);

                name = "IsAutoCenter";
                lwProp = new LightweightProperty (name, boolType, name);
                lwClass.Add (lwProp);

                name = "IsFullSheet";
                lwProp = new LightweightProperty (name, boolType, name);
                lwClass.Add (lwProp);

                name = "IsPrintTo3D";
                lwProp = new LightweightProperty (name, boolType, name);
                lwClass.Add (lwProp);

                // Orientation is an Int32, and PaperSource is a string.
                name = "Orientation";
                lwProp = new LightweightProperty (name, intType, name);
                lwClass.Add (lwProp);

                name = "PaperSource";
                lwProp = new LightweightProperty (name, stringType, name);
                lwClass.Add (lwProp);

                name = "PrintBorder";
                lwProp = new LightweightProperty (name, boolType, name);
                lwClass.Add (lwProp);

                name = "PrintBrokenAssociationSymbology";
                lwProp = new LightweightProperty (name, boolType, name);
                lwClass.Add (lwProp);

                name = "UseViewBackgroundColorForRender";
                lwProp = new LightweightProperty (name, boolType, name);
                lwClass.Add (lwProp);

                name = "ApplyColorModeToRaster";
                lwProp = new LightweightProperty (name, boolType, name);
                lwClass.Add (lwProp);

                name = "PrintPoints";
                lwProp = new LightweightProperty (name, boolType, name);
                lwClass.Add (lwProp);

                name = "PrintFenceBoundary";
                lwProp = new LightweightProperty (name, boolType, name);
                lwClass.Add (lwProp);

                name = "PrintRaster";
                lwProp = new LightweightProperty (name, boolType, name);
                lwClass.Add (lwProp);

                name = "PrintRasterAsGrayscale";
                lwProp = new LightweightProperty (name, boolType, name);
                lwClass.Add (lwProp);

                name = "PrintBinaryRasterAsIs";
                lwProp = new LightweightProperty (name, boolType, name);
                lwClass.Add (lwProp);

                // The three raster adjustment values are doubles with no range attached by this
                // schema.
                name = "RasterQuality";
                lwProp = new LightweightProperty (name, doubleType, name);
                lwClass.Add (lwProp);

                name = "RasterContrast";
                lwProp = new LightweightProperty (name, doubleType, name);
                lwClass.Add (lwProp);

                name = "RasterBrightness";
                lwProp = new LightweightProperty (name, doubleType, name);
                lwClass.Add (lwProp);

                // The override arrays use the array types built from the two classes that were
                // added to the schema earlier in the method.
                name = "LevelOverrides";
                lwProp = new LightweightProperty (name, levelOverridesType, name);
                lwClass.Add (lwProp);

                name = "ReferenceOverrides";
                lwProp = new LightweightProperty (name, referenceOverridesType, name);
                lwClass.Add (lwProp);
                }

            // The returned class has not been added to the schema by this method, unlike the two
            // override classes.
            return lwClass;
            }
        }
    }
