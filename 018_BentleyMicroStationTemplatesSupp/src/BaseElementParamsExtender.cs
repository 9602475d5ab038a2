/*
 * Builds the element-parameter class and registers it in m_schema for the property pane. It first
 * creates a base struct class holding a Criteria string, a few single-Value helper struct classes,
 * and a set of extended types, each bound to a type converter and shared across several
 * properties. Each parameter kind then follows one recipe: a struct class derived from the base,
 * its members, an array property of that struct in a category, and extended types attached at
 * three levels (the whole array, each struct member, and the inner Value). Two color types are
 * looked up in the ECObjects installed-type registry and registered only if absent. The finished
 * class is added to m_schema last, after every array property has been attached.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Bentley.UI;
using Bentley.ECObjects;
using Bentley.ECObjects.XML;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;
using Bentley.ECObjects.UI.Win32;

using Bentley.MicroStation.WinForms.ECPropertyPane;
using Bentley.MicroStation.WinForms.Core;
using Bentley.Interop.MicroStationDGN;


namespace Bentley.MicroStation.Templates.Support
{
    using ECObjects = Bentley.ECObjects.ECObjects;

    public partial class BaseElementParamsExtender : IElementParamsExtender, IApplyElementParamsToHandle, IStandardCheckProperties
    {
        /// <summary>
        /// Runs top to bottom in one pass with no early exit. Order matters only where a section
        /// reads objects made earlier: the shared extended types from the start, the stringClass
        /// and scaleClass bases, and the PatternDelta array and member types, which two properties
        /// use. Apart from the shared objects, each section starts by creating a fresh struct
        /// class. It reuses the scratch locals declared below, so a section can be moved only
        /// together with whatever it depends on.
        /// </summary>
        private void LoadSchema()
        {
            // ================================================================================
            // Create Helper Classes
            // ================================================================================

            // This "core" class (Criteria) is used to define the base class for all criteria struct types, 
            // only providing a display name.
            IECClass criteriaClass = new ECClass("CriteriaStruct" /* NOT LOCALIZABLE */, true);
            // The Criteria string is declared once on the base. Every struct class derived from
            // criteriaClass, directly or through stringClass or scaleClass, therefore carries it
            // next to its own members. The number is GenerateProperty's third argument; members in
            // this method get 99000 or lower, and the top-level arrays get 93000 to 100000.
            criteriaClass.Add(GenerateProperty("Criteria" /* NOT LOCALIZABLE */, ECObjects.StringType, 97000));

            // Each helper class pairs the inherited Criteria string with a single Value of one
            // primitive type. Of these helpers, stringClass serves below as the base of CellName
            // and Material, and scaleClass as the base of PatternScale.
            ECClass integerClass = new ECClass("IntegerParam", criteriaClass, true);
            integerClass.Add(GenerateProperty("Value" /* NOT LOCALIZABLE */, ECObjects.IntegerType, 99000));

            // Classes derived from this one (CellName, Material) get a string Value without
            // declaring it, so their sections add no Value property of their own.
            ECClass stringClass = new ECClass("StringParam" /* NOT LOCALIZABLE */, criteriaClass, true);
            stringClass.Add(GenerateProperty("Value" /* NOT LOCALIZABLE */, ECObjects.StringType, 99000));

            ECClass booleanClass = new ECClass("BoolParam" /* NOT LOCALIZABLE */, criteriaClass, true);
            booleanClass.Add(GenerateProperty("Value" /* NOT LOCALIZABLE */, ECObjects.BooleanType, 99000));

            // PointType Value, the same primitive the Scale criterion below declares directly
            // rather than inheriting.
            ECClass pointClass = new ECClass("PointParam" /* NOT LOCALIZABLE */, criteriaClass, true);
            pointClass.Add(GenerateProperty("Value" /* NOT LOCALIZABLE */, ECObjects.PointType, 99000));

            // A plain double Value with no lower bound and no extended type. Compare ScaleParam
            // and AngleParam, which add one of each.
            ECClass doubleClass = new ECClass("DoubleParam" /* NOT LOCALIZABLE */, criteriaClass, true);
            doubleClass.Add(GenerateProperty("Value" /* NOT LOCALIZABLE */, ECObjects.DoubleType, 99000));

            ECClass scaleClass = new ECClass("ScaleParam" /* NOT LOCALIZABLE */, criteriaClass, true);
            // The property is kept in a local so MinimumValue can be set after it is added to
            // scaleClass. The same local is reassigned in the Scale section later; that does not
            // affect the property already held by scaleClass.
            ECProperty scaleProperty = GenerateProperty("Value" /* NOT LOCALIZABLE */, ECObjects.DoubleType, 99000);
            scaleClass.Add(scaleProperty);
            // The lower bound comes from s_minScaleValue, the same bound used for the line-style
            // scales and TerminatorScale. PatternScale inherits this bounded Value by deriving
            // from scaleClass.
            scaleProperty.MinimumValue = s_minScaleValue;

            ECClass angleClass = new ECClass("AngleParam" /* NOT LOCALIZABLE */, criteriaClass, true);
            ECProperty angleProperty = GenerateProperty("Value" /* NOT LOCALIZABLE */, ECObjects.DoubleType, 99000);
            angleClass.Add(angleProperty);
            // Marks the double as an angle through the pane's built-in Angle extended type instead
            // of a custom converter. TextSlant and the PatternAngle members get the same marking
            // in one call through GenerateExtendedTypeProperty.
            ECPropertyPane.SetExtendedType(angleProperty, ECPropertyPane.PropertyExtendedType.Angle);

            // ================================================================================
            // Create Main Class
            // ================================================================================
            ECClass schema = new ECClass(ClassName, true);

            // Scratch slots that every section overwrites. Each section assigns them before
            // reading them, so nothing carries from one criterion to the next. The split between
            // IECProperty and ECProperty only decides which variable a section uses to hold the
            // inner Value and which holds the array property.
            IECType ecType;
            IECProperty property;
            ECProperty typedProperty;
            ECClass structClass;

            // ================================================================================
            // Set Extended Types
            // ================================================================================
            IECInstance extendedType;

            // One extended-type instance is attached to many array properties below: Levels,
            // Colors, Transparencies, Priorities, FillModes, FillColors, the cell, pattern and
            // style arrays, and more. ValueArrayTypeConverter therefore governs the whole-array
            // display of all of them. A property that needs different array text gets one of the
            // specialised instances that follow.
            IECInstance valueArrayType = ECPropertyPane.CreateExtendedType("ShowArrayAsString" /* NOT LOCALIZABLE */);
            ECPropertyPane.SetExtendedTypeTypeConverter(valueArrayType, typeof(ValueArrayTypeConverter));

            // Despite the generic variable name, this instance is attached only to LineStyles.
            // intArrayType likewise serves only Weights, and classArrayType serves only
            // ElementClasses.
            IECInstance stringArrayType = ECPropertyPane.CreateExtendedType("ShowLineStyleArrayAsString" /* NOT LOCALIZABLE */);
            ECPropertyPane.SetExtendedTypeTypeConverter(stringArrayType, typeof(LineStyleValueArrayTypeConverter));

            IECInstance intArrayType = ECPropertyPane.CreateExtendedType("ShowLineWeightArrayAsString" /* NOT LOCALIZABLE */);
            ECPropertyPane.SetExtendedTypeTypeConverter(intArrayType, typeof(LineWeightValueArrayTypeConverter));

            IECInstance classArrayType = ECPropertyPane.CreateExtendedType("ShowClassArrayAsString" /* NOT LOCALIZABLE */);
            ECPropertyPane.SetExtendedTypeTypeConverter(classArrayType, typeof(ClassValueArrayTypeConverter));

            // Unlike its neighbours, this one is not used on an array property. It becomes the
            // member extended type of Scales, so NonZeroPointStructTypeConverter handles each
            // point struct in that array.
            IECInstance pointValueType = ECPropertyPane.CreateExtendedType("NonZeroPointStructType" /* NOT LOCALIZABLE */);
            ECPropertyPane.SetExtendedTypeTypeConverter(pointValueType, typeof(NonZeroPointStructTypeConverter));

            // Used for both AreaPatternDeltas and PatternDeltas. Those two arrays share one struct
            // array type, so one delta display serves both.
            IECInstance deltaArrayType = ECPropertyPane.CreateExtendedType("ShowDeltaXYArrayAsString" /* NOT LOCALIZABLE */);
            ECPropertyPane.SetExtendedTypeTypeConverter(deltaArrayType, typeof(DeltaXYArrayTypeConverter));

            // Used only on AreaPatternAngles. PatternAngles builds its own array extended type,
            // because its struct holds two angles instead of one Value.
            IECInstance angleArrayType = ECPropertyPane.CreateExtendedType("ShowAngleArrayAsString");
            ECPropertyPane.SetExtendedTypeTypeConverter(angleArrayType, typeof(AngleArrayTypeConverter));

            // Applied to single double members rather than arrays: StartWidth, EndWidth and
            // ShiftDistance of LineStyleParam, plus LineSpacing and CharacterSpacing of
            // TextStyleOverride.
            IECInstance dblType = ECPropertyPane.CreateExtendedType("ShowDistanceValueAsString" /* NOT LOCALIZABLE */);
            ECPropertyPane.SetExtendedTypeTypeConverter(dblType, typeof(SimpleDistanceTypeConverter));

            // Reserved for TextHeight and TextWidth. Those two members go through
            // NonZeroDistanceTypeConverter instead of the SimpleDistanceTypeConverter used by the
            // other distance doubles.
            IECInstance nonZeroDblType = ECPropertyPane.CreateExtendedType("ShowNonZeroDistanceValueAsString" /* NOT LOCALIZABLE */);
            ECPropertyPane.SetExtendedTypeTypeConverter(nonZeroDblType, typeof(NonZeroDistanceTypeConverter));

            // ================================================================================
            // Level
            // ================================================================================

            // The type for level is a special ECClass called Level. This is the format for all Criteria type classes
            // where there will be one base class sharing the name of the type of data contained.

            structClass = new ECClass("Level", criteriaClass, true);

            // The inner Value of each Level struct. It is flagged with SetRequiresRefresh, as are
            // the Value members of most criteria that follow; TextStyle, ActivePoint,
            // LineStyleParam and TextStyleOverride are the exceptions.
            property = GenerateProperty("Value" /* NOT LOCALIZABLE */, ECObjects.StringType, 99000);
            structClass.Add(property);
            ECPropertyPane.SetRequiresRefresh(property);

            // First of three extended-type layers: this one sits on the inner Value, so
            // LevelTypeConverter converts a single level name. The next two layers sit on the
            // array as a whole and on each struct element.
            extendedType = ECPropertyPane.CreateExtendedType("ElementParams_LevelName");
            ECPropertyPane.SetExtendedType(property, extendedType);
            ECPropertyPane.SetExtendedTypeTypeConverter(extendedType, typeof(LevelTypeConverter));

            // When the property contains an array of structs, the system enforces a certain format.

            ECArrayType levelType = new ECArrayType(structClass);
            // Levels opens m_GeneralCategory with 100000. The other general arrays follow with
            // descending numbers: Colors 99000, LineStyles 98000, Weights 97000, ElementClasses
            // 96000, Transparencies 95000, Priorities 94000 and LineStyleParams 93500.
            typedProperty = GeneratePropertyInCategory("Levels" /* NOT LOCALIZABLE */, levelType, m_GeneralCategory, 100000);

            // Second layer: the whole Levels array is shown through the shared valueArrayType, so
            // its display converter is the same one used by the many other arrays that share that
            // instance.
            ECPropertyPane.SetExtendedType(typedProperty, valueArrayType);

            extendedType = ECPropertyPane.CreateExtendedType("ElementParams_LevelStruct");
            // Third layer: the member extended type covers each Level struct in the array and
            // carries the struct-level converter and LevelStructEditor. This is separate from the
            // Value-level LevelTypeConverter attached above.
            ECPropertyPane.SetMemberExtendedType(typedProperty, extendedType);
            ECPropertyPane.SetExtendedTypeTypeConverter(extendedType, typeof(LevelStructTypeConverter));
            ECPropertyPane.SetExtendedTypeWinFormUIEditor(extendedType, typeof(LevelStructEditor));

            // Only the array property is added to the main class. The Level struct class is not
            // passed to m_schema on its own here; it is referenced through levelType.
            schema.Add(typedProperty);

            // ================================================================================
            // Color
            // ================================================================================
            ecType = ECObjects.GetInstalledType("ECElementColor");

            // GetInstalledType returns null when nothing is registered under the name. Only in
            // that case is the singleton created and registered, so a later run reuses the
            // registered type instead of registering it again. FillColor below follows the same
            // lookup-then-register pattern with its own type.
            if (null == ecType)
            {
                ecType = ECElementColorType.Instance;
                ECObjects.AddInstalledType("ECElementColor" /* NOT LOCALIZABLE */, ecType);
            }

            structClass = new ECClass("Color" /* NOT LOCALIZABLE */, criteriaClass, true);

            // The Value is typed with the registered color type instead of a primitive. The color
            // struct therefore depends on ecType being resolved in the lines just above.
            property = GenerateProperty("Value" /* NOT LOCALIZABLE */, ecType, 99000);
            structClass.Add(property);
            ECPropertyPane.SetRequiresRefresh(property);

            ECArrayType colorType = new ECArrayType(structClass);
            // The array property replaces the Value in the property variable. The Value is already
            // held by structClass and already flagged for refresh, so nothing else needs it.
            property = GeneratePropertyInCategory("Colors" /* NOT LOCALIZABLE */, colorType, m_GeneralCategory, 99000);

            ECPropertyPane.SetExtendedType(property, valueArrayType);

            extendedType = ECPropertyPane.CreateExtendedType("ElementParams_ColorStruct");
            ECPropertyPane.SetMemberExtendedType(property, extendedType);
            // ColorStructEditor paired with ReadOnlyCriteriaStructTypeConverter. FillColors reuses
            // this exact pair. Transparencies and Priorities use the same read-only converter with
            // their own editors.
            ECPropertyPane.SetExtendedTypeWinFormUIEditor(extendedType, typeof(ColorStructEditor));
            ECPropertyPane.SetExtendedTypeTypeConverter(extendedType, typeof(ReadOnlyCriteriaStructTypeConverter));

            schema.Add(property);

            // ================================================================================
            // LineStyle
            // ================================================================================

            structClass = new ECClass("LineStyle" /* NOT LOCALIZABLE */, criteriaClass, true);

            typedProperty = GenerateProperty("Value" /* NOT LOCALIZABLE */, ECObjects.StringType, 99000);
            structClass.Add(typedProperty);
            ECPropertyPane.SetRequiresRefresh(typedProperty);

            ECArrayType lineStyleType = new ECArrayType(structClass);
            property = GeneratePropertyInCategory("LineStyles" /* NOT LOCALIZABLE */, lineStyleType, m_GeneralCategory, 98000);

            // LineStyles is the only array that uses stringArrayType, so its whole-array text
            // comes from LineStyleValueArrayTypeConverter rather than the shared value-array
            // converter.
            ECPropertyPane.SetExtendedType(property, stringArrayType);

            extendedType = ECPropertyPane.CreateExtendedType("ElementParams_LineStyleName");
            ECPropertyPane.SetExtendedType(typedProperty, extendedType);
            ECPropertyPane.SetExtendedTypeTypeConverter(extendedType, typeof(LineStyleNameTypeConverter));

            extendedType = ECPropertyPane.CreateExtendedType("ElementParams_LineStyleStruct");
            ECPropertyPane.SetMemberExtendedType(property, extendedType);
            ECPropertyPane.SetExtendedTypeWinFormUIEditor(extendedType, typeof(LineStyleStructEditor));
            ECPropertyPane.SetExtendedTypeTypeConverter(extendedType, typeof(LineStyleCriteriaStructTypeConverter));

            schema.Add(property);

            // ================================================================================
            // Weight
            // ================================================================================
            structClass = new ECClass("Weight" /* NOT LOCALIZABLE */, criteriaClass, true);

            // Weight values are integers. The Value-level WeightTypeConverter and the
            // weight-specific array display give them their text form.
            typedProperty = GenerateProperty("Value" /* NOT LOCALIZABLE */, ECObjects.IntegerType, 99000);
            structClass.Add(typedProperty);
            ECPropertyPane.SetRequiresRefresh(typedProperty);

            ECArrayType weightType = new ECArrayType(structClass);
            property = GeneratePropertyInCategory("Weights" /* NOT LOCALIZABLE */, weightType, m_GeneralCategory, 97000);

            ECPropertyPane.SetExtendedType(property, intArrayType);

            extendedType = ECPropertyPane.CreateExtendedType("ElementParams_Weight");
            ECPropertyPane.SetExtendedType(typedProperty, extendedType);
            // The fully qualified name selects the WeightTypeConverter from the
            // Bentley.MicroStation.WinForms.ECPropertyPane namespace.
            ECPropertyPane.SetExtendedTypeTypeConverter(extendedType, typeof(Bentley.MicroStation.WinForms.ECPropertyPane.WeightTypeConverter));

            extendedType = ECPropertyPane.CreateExtendedType("ElementParams_WeightStruct");
            ECPropertyPane.SetMemberExtendedType(property, extendedType);
            ECPropertyPane.SetExtendedTypeWinFormUIEditor(extendedType, typeof(WeightStructEditor));
            ECPropertyPane.SetExtendedTypeTypeConverter(extendedType, typeof(WeightCriteriaStructTypeConverter));

            schema.Add(property);

            // ================================================================================
            // ElementClass
            // ================================================================================
            structClass = new ECClass("ElementClass" /* NOT LOCALIZABLE */, criteriaClass, true);

            // ElementClass values are integers, converted one by one through
            // ElementClassTypeConverter. The array as a whole goes through classArrayType.
            typedProperty = GenerateProperty("Value" /* NOT LOCALIZABLE */, ECObjects.IntegerType, 99000);
            structClass.Add(typedProperty);
            ECPropertyPane.SetRequiresRefresh(typedProperty);

            ECArrayType classType = new ECArrayType(structClass);
            property = GeneratePropertyInCategory("ElementClasses" /* NOT LOCALIZABLE */, classType, m_GeneralCategory, 96000);

            ECPropertyPane.SetExtendedType(property, classArrayType);

            extendedType = ECPropertyPane.CreateExtendedType("ElementParams_Class");
            ECPropertyPane.SetExtendedType(typedProperty, extendedType);
            ECPropertyPane.SetExtendedTypeTypeConverter(extendedType, typeof(ElementClassTypeConverter));

            extendedType = ECPropertyPane.CreateExtendedType("ElementParams_ClassStruct");
            ECPropertyPane.SetMemberExtendedType(property, extendedType);
            ECPropertyPane.SetExtendedTypeWinFormUIEditor(extendedType, typeof(ElementClassStructEditor));
            ECPropertyPane.SetExtendedTypeTypeConverter(extendedType, typeof(ElementClassStructTypeConverter));

            schema.Add(property);

            // ================================================================================
            // Transparency
            // ================================================================================
            structClass = new ECClass("Transparency" /* NOT LOCALIZABLE */, criteriaClass, true);

            // Transparency is a double. No Value-level extended type is attached, so only the
            // array display and the member converter and editor apply.
            typedProperty = GenerateProperty("Value" /* NOT LOCALIZABLE */, ECObjects.DoubleType, 99000);
            structClass.Add(typedProperty);
            ECPropertyPane.SetRequiresRefresh(typedProperty);

            ECArrayType transparencyType = new ECArrayType(structClass);
            // Transparencies and Priorities follow the same recipe and differ only in the Value
            // type (double or integer), the editor and the category number.
            property = GeneratePropertyInCategory("Transparencies" /* NOT LOCALIZABLE */, transparencyType, m_GeneralCategory, 95000);

            ECPropertyPane.SetExtendedType(property, valueArrayType);

            extendedType = ECPropertyPane.CreateExtendedType("ElementParams_TransparencyStruct");
            ECPropertyPane.SetMemberExtendedType(property, extendedType);
            ECPropertyPane.SetExtendedTypeWinFormUIEditor(extendedType, typeof(TransparencyStructEditor));
            ECPropertyPane.SetExtendedTypeTypeConverter(extendedType, typeof(ReadOnlyCriteriaStructTypeConverter));

            schema.Add(property);

            // ================================================================================
            // Priority
            // ================================================================================
            structClass = new ECClass("Priority" /* NOT LOCALIZABLE */, criteriaClass, true);

            // Priority is an integer Value. Like Transparency, it gets no Value-level converter.
            typedProperty = GenerateProperty("Value" /* NOT LOCALIZABLE */, ECObjects.IntegerType, 99000);
            structClass.Add(typedProperty);
            ECPropertyPane.SetRequiresRefresh(typedProperty);

            ECArrayType priorityType = new ECArrayType(structClass);
            property = GeneratePropertyInCategory("Priorities" /* NOT LOCALIZABLE */, priorityType, m_GeneralCategory, 94000);

            ECPropertyPane.SetExtendedType(property, valueArrayType);

            extendedType = ECPropertyPane.CreateExtendedType("ElementParams_PriorityStruct");
            ECPropertyPane.SetMemberExtendedType(property, extendedType);
            ECPropertyPane.SetExtendedTypeWinFormUIEditor(extendedType, typeof(PriorityStructEditor));
            ECPropertyPane.SetExtendedTypeTypeConverter(extendedType, typeof(ReadOnlyCriteriaStructTypeConverter));

            schema.Add(property);

            // ================================================================================
            // LineStyleParam
            // ================================================================================

            structClass = new ECClass("LineStyleParam" /* NOT LOCALIZABLE */, criteriaClass, true);

            // LineStyleParam has no Value. It holds seven independent fields instead, ordered by
            // the descending numbers 100000 through 94000. The three scale factors share the
            // s_minScaleValue lower bound used by ScaleParam.
            property = GenerateProperty("LSScale" /* NOT LOCALIZABLE */, ECObjects.DoubleType, 100000);
            structClass.Add(property);
            property.MinimumValue = s_minScaleValue;

            property = GenerateProperty("DashScale" /* NOT LOCALIZABLE */, ECObjects.DoubleType, 99000);
            structClass.Add(property);
            property.MinimumValue = s_minScaleValue;

            property = GenerateProperty("GapScale" /* NOT LOCALIZABLE */, ECObjects.DoubleType, 98000);
            structClass.Add(property);
            property.MinimumValue = s_minScaleValue;

            // The widths are bounded at 0.0 rather than s_minScaleValue and are shown through the
            // distance converter. A width of exactly zero is therefore within the allowed range.
            property = GenerateProperty("StartWidth" /* NOT LOCALIZABLE */, ECObjects.DoubleType, 97000);
            structClass.Add(property);
            property.MinimumValue = 0.0;
            ECPropertyPane.SetExtendedType(property, dblType);

            property = GenerateProperty("EndWidth" /* NOT LOCALIZABLE */, ECObjects.DoubleType, 96000);
            structClass.Add(property);
            property.MinimumValue = 0.0;
            ECPropertyPane.SetExtendedType(property, dblType);

            // ShiftDistance gets the distance display but no minimum, so the pane can accept
            // negative values here.
            property = GenerateProperty("ShiftDistance" /* NOT LOCALIZABLE */, ECObjects.DoubleType, 95000);
            structClass.Add(property);
            ECPropertyPane.SetExtendedType(property, dblType);

            // ShiftFraction is a plain double with no bound and no extended type. It is the only
            // member of this struct without either.
            property = GenerateProperty("ShiftFraction" /* NOT LOCALIZABLE */, ECObjects.DoubleType, 94000);
            structClass.Add(property);

            ECArrayType lineStyleParamArrayType = new ECArrayType(structClass);
            // Added straight to the main class with no array-level or member extended type and no
            // editor. Its 93500 slots it after Priorities in m_GeneralCategory.
            schema.Add(GeneratePropertyInCategory("LineStyleParams" /* NOT LOCALIZABLE */, lineStyleParamArrayType, m_GeneralCategory, 93500));

            // ================================================================================
            // AreaMode
            // ================================================================================
            structClass = new ECClass("AreaMode" /* NOT LOCALIZABLE */, criteriaClass, true);

            property = GenerateProperty("Value" /* NOT LOCALIZABLE */, ECObjects.IntegerType, 99000);
            structClass.Add(property);
            ECPropertyPane.SetRequiresRefresh(property);

            ECArrayType areaModeType = new ECArrayType(structClass);
            // AreaModes opens m_LinearCategory with 100000, followed by FillModes (99000) and
            // FillColors (98000). This section attaches only the Value-level and member-level
            // extended types, with no array-level one.
            typedProperty = GeneratePropertyInCategory("AreaModes" /* NOT LOCALIZABLE */, areaModeType, m_LinearCategory, 100000);

            extendedType = ECPropertyPane.CreateExtendedType("ElementParams_AreaMode");
            ECPropertyPane.SetExtendedType(property, extendedType);
            ECPropertyPane.SetExtendedTypeTypeConverter(extendedType, typeof(AreaModeTypeConverter));

            extendedType = ECPropertyPane.CreateExtendedType("ElementParams_AreaModeStruct");
            ECPropertyPane.SetMemberExtendedType(typedProperty, extendedType);
            ECPropertyPane.SetExtendedTypeWinFormUIEditor(extendedType, typeof(AreaModeStructEditor));
            ECPropertyPane.SetExtendedTypeTypeConverter(extendedType, typeof(AreaModeStructTypeConverter));

            schema.Add(typedProperty);

            // ================================================================================
            // FillMode
            // ================================================================================
            structClass = new ECClass("FillMode" /* NOT LOCALIZABLE */, criteriaClass, true);

            // FillMode is an integer Value, converted through AreaFillTypeConverter and edited per
            // struct with AreaFillStructEditor.
            property = GenerateProperty("Value" /* NOT LOCALIZABLE */, ECObjects.IntegerType, 99000);
            structClass.Add(property);
            ECPropertyPane.SetRequiresRefresh(property);

            ECArrayType fillModeType = new ECArrayType(structClass);
            typedProperty = GeneratePropertyInCategory("FillModes" /* NOT LOCALIZABLE */, fillModeType, m_LinearCategory, 99000);

            ECPropertyPane.SetExtendedType(typedProperty, valueArrayType);

            extendedType = ECPropertyPane.CreateExtendedType("ElementParams_AreaFill");
            ECPropertyPane.SetExtendedTypeTypeConverter(extendedType, typeof(AreaFillTypeConverter));
            ECPropertyPane.SetExtendedType(property, extendedType);

            extendedType = ECPropertyPane.CreateExtendedType("ElementParams_AreaFillStruct");
            ECPropertyPane.SetMemberExtendedType(typedProperty, extendedType);
            ECPropertyPane.SetExtendedTypeWinFormUIEditor(extendedType, typeof(AreaFillStructEditor));
            ECPropertyPane.SetExtendedTypeTypeConverter(extendedType, typeof(AreaFillStructTypeConverter));

            schema.Add(typedProperty);

            // ================================================================================
            // FillColor
            // ================================================================================
            ecType = ECObjects.GetInstalledType("ECElementFillColor");

            // Same lookup-then-register step as for the element color, under a separate name and
            // singleton, so the fill color has its own installed type.
            if (null == ecType)
            {
                ecType = ECElementFillColorType.Instance;
                ECObjects.AddInstalledType("ECElementFillColor" /* NOT LOCALIZABLE */, ecType);
            }

            structClass = new ECClass("FillColor" /* NOT LOCALIZABLE */, criteriaClass, true);

            // The Value uses the fill color type resolved just above, not the element color type
            // used by Colors.
            typedProperty = GenerateProperty("Value" /* NOT LOCALIZABLE */, ecType, 99000);
            structClass.Add(typedProperty);
            ECPropertyPane.SetRequiresRefresh(typedProperty);

            ECArrayType fillColorType = new ECArrayType(structClass);
            // typedProperty is reused for the array. The Value was already added to structClass at
            // 381 and flagged for refresh, so losing the local reference is harmless.
            typedProperty = GeneratePropertyInCategory("FillColors" /* NOT LOCALIZABLE */, fillColorType, m_LinearCategory, 98000);

            ECPropertyPane.SetExtendedType(typedProperty, valueArrayType);

            extendedType = ECPropertyPane.CreateExtendedType("ElementParams_FillColorStruct");
            ECPropertyPane.SetMemberExtendedType(typedProperty, extendedType);
            // The same ColorStructEditor and read-only converter as Colors, so element color and
            // fill color structs are edited the same way.
            ECPropertyPane.SetExtendedTypeWinFormUIEditor(extendedType, typeof(ColorStructEditor));
            ECPropertyPane.SetExtendedTypeTypeConverter(extendedType, typeof(ReadOnlyCriteriaStructTypeConverter));

            schema.Add(typedProperty);

            // ================================================================================
            // CellName
            // ================================================================================

            structClass = new ECClass("CellName" /* NOT LOCALIZABLE */, stringClass, true);
            // CellName derives from stringClass and declares nothing of its own. Each element
            // therefore consists of the inherited Criteria and Value strings.
            ECArrayType cellNameType = new ECArrayType(structClass);
            // CellNames opens m_CellCategory with 100000, followed by Scales (99500), Terminators
            // (98000) and TerminatorScales (97000).
            typedProperty = GeneratePropertyInCategory("CellNames" /* NOT LOCALIZABLE */, cellNameType, m_CellCategory, 100000);
            ECPropertyPane.SetExtendedType(typedProperty, valueArrayType);

            extendedType = ECPropertyPane.CreateExtendedType("ElementParams_CellNameStruct");
            ECPropertyPane.SetMemberExtendedType(typedProperty, extendedType);
            // CriteriaStructTypeConverter is the editable counterpart to the read-only converter
            // used for colors. It is paired with CellNameStructEditor, and the Terminators and
            // PatternCells sections repeat the same pair.
            ECPropertyPane.SetExtendedTypeTypeConverter(extendedType, typeof(CriteriaStructTypeConverter));
            ECPropertyPane.SetExtendedTypeWinFormUIEditor(extendedType, typeof(CellNameStructEditor));

            schema.Add(typedProperty);
            
            // ================================================================================
            // Scale
            // ================================================================================

            structClass = new ECClass("Scale" /* NOT LOCALIZABLE */, criteriaClass, true);

            // The Scale criterion holds a point Value rather than a double, so the scale is stored
            // as a point. The scaleProperty local is reused here with a new property.
            scaleProperty = GenerateProperty("Value" /* NOT LOCALIZABLE */, ECObjects.PointType, 99000);
            structClass.Add(scaleProperty);
            ECPropertyPane.SetRequiresRefresh(scaleProperty);
            ECArrayType scaleType = new ECArrayType(structClass);
            typedProperty = GeneratePropertyInCategory("Scales" /* NOT LOCALIZABLE */, scaleType, m_CellCategory, 99500);
            ECPropertyPane.SetExtendedType(typedProperty, valueArrayType);
            extendedType = ECPropertyPane.CreateExtendedType("ElementParams_ScaleStruct");
            // The member extended type is the shared pointValueType created at the top, not the
            // ScaleStruct instance made on the line above. NonZeroPointStructTypeConverter
            // therefore converts each Scale struct.
            ECPropertyPane.SetMemberExtendedType(typedProperty, pointValueType);

            schema.Add(typedProperty);

            // ================================================================================
            // Terminator
            // ================================================================================

            structClass = new ECClass("Terminator" /* NOT LOCALIZABLE */, criteriaClass, true);

            // A string Value flagged for refresh, following the same layout as LineStyle.
            property = GenerateProperty("Value" /* NOT LOCALIZABLE */, ECObjects.StringType, 99000);
            structClass.Add(property);
            ECPropertyPane.SetRequiresRefresh(property);

            ECArrayType terminatorType = new ECArrayType(structClass);
            typedProperty = GeneratePropertyInCategory("Terminators" /* NOT LOCALIZABLE */, cellNameType, m_CellCategory, 98000);

            // Terminators uses the shared value-array display. Below it takes the same
            // CriteriaStructTypeConverter and CellNameStructEditor pair as CellNames.
            ECPropertyPane.SetExtendedType(typedProperty, valueArrayType);

            extendedType = ECPropertyPane.CreateExtendedType("ElementParams_TerminatorStruct");
            ECPropertyPane.SetMemberExtendedType(typedProperty, extendedType);
            ECPropertyPane.SetExtendedTypeTypeConverter(extendedType, typeof(CriteriaStructTypeConverter));
            ECPropertyPane.SetExtendedTypeWinFormUIEditor(extendedType, typeof(CellNameStructEditor));

            schema.Add(typedProperty);

            // ================================================================================
            // TerminatorScale
            // ================================================================================

            structClass = new ECClass("TerminatorScale" /* NOT LOCALIZABLE */, criteriaClass, true);

            // TerminatorScale is a single double bounded below by s_minScaleValue, the same bound
            // ScaleParam and the line-style scales use.
            property = GenerateProperty("Value" /* NOT LOCALIZABLE */, ECObjects.DoubleType, 99000);
            structClass.Add(property);
            ECPropertyPane.SetRequiresRefresh(property);
            property.MinimumValue = s_minScaleValue;

            ECArrayType termScaleType = new ECArrayType(structClass);
            typedProperty = GeneratePropertyInCategory("TerminatorScales" /* NOT LOCALIZABLE */, termScaleType, m_CellCategory, 97000);

            ECPropertyPane.SetExtendedType(typedProperty, valueArrayType);

            extendedType = ECPropertyPane.CreateExtendedType("ElementParams_TerminatorScaleStruct");
            ECPropertyPane.SetMemberExtendedType(typedProperty, extendedType);
            // Only a struct converter is attached here, with no WinForm editor, unlike the
            // neighbouring cell-category arrays.
            ECPropertyPane.SetExtendedTypeTypeConverter(extendedType, typeof(CriteriaStructTypeConverter));

            schema.Add(typedProperty);

            // ================================================================================
            // ActivePoint
            // ================================================================================

            structClass = new ECClass("ActivePoint" /* NOT LOCALIZABLE */, criteriaClass, true);

            property = GenerateProperty("Type" /* NOT LOCALIZABLE */, ECObjects.IntegerType, 99000);
            structClass.Add(property);

            property = GenerateProperty("Value" /* NOT LOCALIZABLE */, ECObjects.StringType, 98000);
            structClass.Add(property);

            ECArrayType activePointType = new ECArrayType(structClass);
            // ActivePoints is the array created in m_ActivePointCategory, with 99000.
            typedProperty = GeneratePropertyInCategory("ActivePoints" /* NOT LOCALIZABLE */, activePointType, m_ActivePointCategory, 99000);

            // This array-level extended type is created inline and used only here.
            // ActivePointArrayTypeConverter builds the text for the whole array instead of the
            // shared value-array converter.
            extendedType = ECPropertyPane.CreateExtendedType("ShowActivePointArrayAsString" /* NOT LOCALIZABLE */);
            ECPropertyPane.SetExtendedType(typedProperty, extendedType);
            ECPropertyPane.SetExtendedTypeTypeConverter(extendedType, typeof(ActivePointArrayTypeConverter));

            extendedType = ECPropertyPane.CreateExtendedType("ElementParams_ActivePointValue");
            ECPropertyPane.SetExtendedType(property, extendedType);
            ECPropertyPane.SetExtendedTypeTypeConverter(extendedType, typeof(ActivePointValueTypeConverter));

            extendedType = ECPropertyPane.CreateExtendedType("ElementParams_ActivePointStruct");
            ECPropertyPane.SetMemberExtendedType(typedProperty, extendedType);
            ECPropertyPane.SetExtendedTypeTypeConverter(extendedType, typeof(ActivePointStructTypeConverter));
            // The struct editor is ActivePointSpecificationEditor, paired with
            // ActivePointStructTypeConverter on each array element.
            ECPropertyPane.SetExtendedTypeWinFormUIEditor(extendedType, typeof(ActivePointSpecificationEditor));

            schema.Add(typedProperty);

            // ================================================================================
            // TextStyle
            // ================================================================================

            structClass = new ECClass("TextStyle" /* NOT LOCALIZABLE */, criteriaClass, true);

            // The TextStyle Value is not flagged with SetRequiresRefresh, unlike the other
            // style-name criteria in this method.
            property = GenerateProperty("Value" /* NOT LOCALIZABLE */, ECObjects.StringType, 99000);
            structClass.Add(property);

            extendedType = ECPropertyPane.CreateExtendedType("ElementParams_TextStyle");
            ECPropertyPane.SetExtendedType(property, extendedType);
            ECPropertyPane.SetExtendedTypeTypeConverter(extendedType, typeof(TextStyleTypeConverter));

            ECArrayType textStyleType = new ECArrayType(structClass);
            // Held in its own typed local rather than the shared scratch variables. TextStyles
            // opens m_TextCategory with 100000, and TextStyleOverrides follows at 99000.
            ECProperty textStyleProperty = GeneratePropertyInCategory("TextStyles" /* NOT LOCALIZABLE */, textStyleType, m_TextCategory, 100000);

            ECPropertyPane.SetExtendedType(textStyleProperty, valueArrayType);

            extendedType = ECPropertyPane.CreateExtendedType("ElementParams_TextStylesStruct");
            ECPropertyPane.SetMemberExtendedType(textStyleProperty, extendedType);
            ECPropertyPane.SetExtendedTypeTypeConverter(extendedType, typeof(TextStyleStructTypeConverter));
            ECPropertyPane.SetExtendedTypeWinFormUIEditor(extendedType, typeof(TextStyleStructEditor));

            schema.Add(textStyleProperty);

            // ================================================================================
            // TextStyleOverride
            // ================================================================================

            structClass = new ECClass("TextStyleOverride" /* NOT LOCALIZABLE */, criteriaClass, true);

            // TextStyleOverride is a multi-field struct with no Value. Its members take descending
            // numbers from 99000 down to 88000 in the order they are added.
            property = GenerateProperty("TextHeight" /* NOT LOCALIZABLE */, ECObjects.DoubleType, 99000);
            structClass.Add(property);
            // TextHeight and TextWidth share nonZeroDblType, so both go through
            // NonZeroDistanceTypeConverter.
            ECPropertyPane.SetExtendedType(property, nonZeroDblType);

            property = GenerateProperty("TextWidth" /* NOT LOCALIZABLE */, ECObjects.DoubleType, 98000);
            structClass.Add(property);
            ECPropertyPane.SetExtendedType(property, nonZeroDblType);

            property = GenerateProperty("Font" /* NOT LOCALIZABLE */, ECObjects.StringType, 97000);
            structClass.Add(property);

            // The Font string gets its own extended type with FontNameTypeConverter. As in
            // FillMode, the converter is bound before the type is attached to the property.
            extendedType = ECPropertyPane.CreateExtendedType("ElementParams_FontName");
            ECPropertyPane.SetExtendedTypeTypeConverter(extendedType, typeof(FontNameTypeConverter));
            ECPropertyPane.SetExtendedType(property, extendedType);

            // GenerateExtendedTypeProperty creates the double and marks it as an Angle in one
            // call, instead of a GenerateProperty call followed by SetExtendedType as done for
            // AngleParam.
            structClass.Add(GenerateExtendedTypeProperty("TextSlant" /* NOT LOCALIZABLE */, ECObjects.DoubleType, ECPropertyPane.PropertyExtendedType.Angle, 96000));

            // Both justification fields are integers, each with its own converter:
            // TextJustificationTypeConverter and TextNodeJustificationTypeConverter.
            property = GenerateProperty("TextJustification" /* NOT LOCALIZABLE */, ECObjects.IntegerType, 95000);
            structClass.Add(property);

            extendedType = ECPropertyPane.CreateExtendedType("ElementParams_TextJustification");
            ECPropertyPane.SetExtendedTypeTypeConverter(extendedType, typeof(TextJustificationTypeConverter));
            ECPropertyPane.SetExtendedType(property, extendedType);

            property = GenerateProperty("NodeJustification" /* NOT LOCALIZABLE */, ECObjects.IntegerType, 94000);
            structClass.Add(property);

            extendedType = ECPropertyPane.CreateExtendedType("ElementParams_TextNodeJustification");
            ECPropertyPane.SetExtendedTypeTypeConverter(extendedType, typeof(TextNodeJustificationTypeConverter));
            ECPropertyPane.SetExtendedType(property, extendedType);

            // LineLength is a plain integer with no extended type.
            structClass.Add(GenerateProperty("LineLength" /* NOT LOCALIZABLE */, ECObjects.IntegerType, 93000));

            // The two spacing values use the shared distance converter (dblType) but, unlike the
            // line-style widths, have no minimum.
            property = GenerateProperty("LineSpacing" /* NOT LOCALIZABLE */, ECObjects.DoubleType, 92000);
            structClass.Add(property);
            ECPropertyPane.SetExtendedType(property, dblType);

            property = GenerateProperty("CharacterSpacing" /* NOT LOCALIZABLE */, ECObjects.DoubleType, 91000);
            structClass.Add(property);
            ECPropertyPane.SetExtendedType(property, dblType);

            // Three boolean flags with no extended types, numbered 90000, 89000 and 88000.
            structClass.Add(GenerateProperty("UseFractions" /* NOT LOCALIZABLE */, ECObjects.BooleanType, 90000));
            structClass.Add(GenerateProperty("UseVerticalText" /* NOT LOCALIZABLE */, ECObjects.BooleanType, 89000));
            structClass.Add(GenerateProperty("UnderlineText" /* NOT LOCALIZABLE */, ECObjects.BooleanType, 88000));

            ECArrayType styleOverridesType = new ECArrayType(structClass);
            // Added with no array-level or member extended type and no editor. Each override
            // struct is shown through its individual member properties.
            schema.Add(GeneratePropertyInCategory("TextStyleOverrides" /* NOT LOCALIZABLE */, styleOverridesType, m_TextCategory, 99000));

            // ================================================================================
            // PatternCell
            // ================================================================================

            structClass = new ECClass("PatternCell" /* NOT LOCALIZABLE */, criteriaClass, true);

            // PatternCell holds a string Value flagged for refresh. PatternCells opens
            // m_PatternCategory with 99000.
            property = GenerateProperty("Value" /* NOT LOCALIZABLE */, ECObjects.StringType, 99000);
            structClass.Add(property);
            ECPropertyPane.SetRequiresRefresh(property);

            ECArrayType patCellArrayType = new ECArrayType(structClass);
            typedProperty = GeneratePropertyInCategory("PatternCells" /* NOT LOCALIZABLE */, cellNameType, m_PatternCategory, 99000);

            ECPropertyPane.SetExtendedType(typedProperty, valueArrayType);

            extendedType = ECPropertyPane.CreateExtendedType("ElementParams_PatternCellStruct");
            ECPropertyPane.SetMemberExtendedType(typedProperty, extendedType);
            // Same editable converter and CellNameStructEditor pair as CellNames and Terminators.
            ECPropertyPane.SetExtendedTypeTypeConverter(extendedType, typeof(CriteriaStructTypeConverter));
            ECPropertyPane.SetExtendedTypeWinFormUIEditor(extendedType, typeof(CellNameStructEditor));

            schema.Add(typedProperty);

            // ================================================================================
            // PatternScale
            // ================================================================================

            structClass = new ECClass("PatternScale" /* NOT LOCALIZABLE */, scaleClass, true);

            // PatternScale derives from scaleClass and adds nothing. Each element therefore has a
            // double Value bounded below by s_minScaleValue, inherited from the ScaleParam helper.
            ECArrayType patScaleArrayType = new ECArrayType(structClass);
            typedProperty = GeneratePropertyInCategory("PatternScales" /* NOT LOCALIZABLE */, patScaleArrayType, m_PatternCategory, 98000);

            ECPropertyPane.SetExtendedType(typedProperty, valueArrayType);

            extendedType = ECPropertyPane.CreateExtendedType("ElementParams_PatternScaleStruct");
            ECPropertyPane.SetMemberExtendedType(typedProperty, extendedType);
            // Only a struct converter is attached, with no WinForm editor.
            ECPropertyPane.SetExtendedTypeTypeConverter(extendedType, typeof(CriteriaStructTypeConverter));

            schema.Add(typedProperty);

            // ================================================================================
            // PatternDelta
            // ================================================================================

            structClass = new ECClass("PatternDelta" /* NOT LOCALIZABLE */, criteriaClass, true);

            // X and Y are distance doubles created in one call each. Both are flagged for refresh
            // only after being added to the struct.
            ECProperty patternDeltaXProperty = GenerateExtendedTypeProperty("X" /* NOT LOCALIZABLE */, ECObjects.DoubleType, ECPropertyPane.PropertyExtendedType.DistanceDouble, 99000);
            structClass.Add(patternDeltaXProperty);

            ECProperty patternDeltaYProperty = GenerateExtendedTypeProperty("Y" /* NOT LOCALIZABLE */, ECObjects.DoubleType, ECPropertyPane.PropertyExtendedType.DistanceDouble, 98000);
            structClass.Add(patternDeltaYProperty);
            ECPropertyPane.SetRequiresRefresh(patternDeltaXProperty);
            ECPropertyPane.SetRequiresRefresh(patternDeltaYProperty);

            // This array type is built once and used for two properties, AreaPatternDeltas and
            // PatternDeltas. That gives both the same element layout, and it must exist before the
            // PatternDeltas line further down.
            ECArrayType patternDeltaStructArrayType = new ECArrayType(structClass);
            
            // Also shared by the two delta arrays. PatternDeltaStructTypeConverter handles each
            // X/Y struct in either array.
            IECInstance patternDeltaStructType = ECPropertyPane.CreateExtendedType("ElementParams_PatternDeltaStruct");
            ECPropertyPane.SetExtendedTypeTypeConverter(patternDeltaStructType, typeof(PatternDeltaStructTypeConverter));

            // AreaPatternDeltas is numbered 97000 in m_PatternCategory, and its whole-array
            // display goes through DeltaXYArrayTypeConverter.
            property = GeneratePropertyInCategory("AreaPatternDeltas" /* NOT LOCALIZABLE */, patternDeltaStructArrayType, m_PatternCategory, 97000);

            ECPropertyPane.SetExtendedType(property, deltaArrayType);
            ECPropertyPane.SetMemberExtendedType(property, patternDeltaStructType);    

            schema.Add(property);

            // ================================================================================
            // AreaPatternAngle
            // ================================================================================

            structClass = new ECClass("AreaPatternAngle" /* NOT LOCALIZABLE */, criteriaClass, true);

            // The angle Value is numbered 97000 rather than the 99000 given to most Value members.
            // It is marked with the built-in Angle type and flagged for refresh.
            ECProperty patternAreaAngleProperty = GenerateProperty("Value" /* NOT LOCALIZABLE */, ECObjects.DoubleType, 97000);
            structClass.Add(patternAreaAngleProperty);
            ECPropertyPane.SetExtendedType(patternAreaAngleProperty, ECPropertyPane.PropertyExtendedType.Angle);
            ECPropertyPane.SetRequiresRefresh(patternAreaAngleProperty);

            ECArrayType patternAreaAngleArrayType = new ECArrayType(structClass);
            property = GeneratePropertyInCategory("AreaPatternAngles" /* NOT LOCALIZABLE */, patternAreaAngleArrayType, m_PatternCategory, 96000);

            // AreaPatternAngles is the only array shown through angleArrayType, numbered 96000.
            ECPropertyPane.SetExtendedType(property, angleArrayType);

            extendedType = ECPropertyPane.CreateExtendedType("ElementParams_AreaPatAngleStruct");
            ECPropertyPane.SetMemberExtendedType(property, extendedType);
            // AngleStructTypeConverter handles each angle struct; no editor is attached.
            ECPropertyPane.SetExtendedTypeTypeConverter(extendedType, typeof(AngleStructTypeConverter));

            schema.Add(property);

            // PatternDeltas reuses the delta array type and member extended type built in the
            // previous section. It differs from AreaPatternDeltas only in name and number (94000),
            // placing it between AreaPatternAngles and PatternAngles.
            property = GeneratePropertyInCategory("PatternDeltas" /* NOT LOCALIZABLE */, patternDeltaStructArrayType, m_PatternCategory, 94000);

            ECPropertyPane.SetExtendedType(property, deltaArrayType);
            ECPropertyPane.SetMemberExtendedType(property, patternDeltaStructType);

            schema.Add(property);

            // ================================================================================
            // PatternAngle
            // ================================================================================

            structClass = new ECClass("PatternAngle" /* NOT LOCALIZABLE */, criteriaClass, true);

            // PatternAngle carries two Angle-typed doubles with no Value. Both are flagged for
            // refresh after they are added.
            ECProperty patternAngle1Property = GenerateExtendedTypeProperty("Angle1" /* NOT LOCALIZABLE */, ECObjects.DoubleType, ECPropertyPane.PropertyExtendedType.Angle, 99000);
            structClass.Add(patternAngle1Property);

            ECProperty patternAngle2Property = GenerateExtendedTypeProperty("Angle2" /* NOT LOCALIZABLE */, ECObjects.DoubleType, ECPropertyPane.PropertyExtendedType.Angle, 98000);
            structClass.Add(patternAngle2Property);

            ECPropertyPane.SetRequiresRefresh(patternAngle1Property);
            ECPropertyPane.SetRequiresRefresh(patternAngle2Property);

            ECArrayType patternAngleArrayType = new ECArrayType(structClass);
            // PatternAngles is numbered 93000, the lowest in m_PatternCategory. The pattern arrays
            // run 99000, 98000, 97000, 96000, 94000, 93000.
            property = GeneratePropertyInCategory("PatternAngles" /* NOT LOCALIZABLE */, patternAngleArrayType, m_PatternCategory, 93000);

            // A dedicated array-level type, because the shared angle array converter expects a
            // single-angle struct while this struct carries two angles.
            extendedType = ECPropertyPane.CreateExtendedType("ShowPatternAngleArrayAsString" /* NOT LOCALIZABLE */);
            ECPropertyPane.SetExtendedTypeTypeConverter(extendedType, typeof(PatternAngleArrayTypeConverter));
            ECPropertyPane.SetExtendedType(property, extendedType);

            extendedType = ECPropertyPane.CreateExtendedType("ElementParams_PatternAngleStruct");
            ECPropertyPane.SetMemberExtendedType(property, extendedType);
            ECPropertyPane.SetExtendedTypeTypeConverter(extendedType, typeof(PatternAngleStructTypeConverter));

            schema.Add(property);

            // ================================================================================
            // MlineStyle
            // ================================================================================
            structClass = new ECClass("MlineStyle" /* NOT LOCALIZABLE */, criteriaClass, true);

            // MlineStyle uses the usual style-name layout: a string Value with its own converter,
            // the shared value-array display and a struct converter plus editor.
            typedProperty = GenerateProperty("Value" /* NOT LOCALIZABLE */, ECObjects.StringType, 99000);
            structClass.Add(typedProperty);
            ECPropertyPane.SetRequiresRefresh(typedProperty);

            extendedType = ECPropertyPane.CreateExtendedType("ElementParams_MlineStyle");
            ECPropertyPane.SetExtendedType(typedProperty, extendedType);
            ECPropertyPane.SetExtendedTypeTypeConverter(extendedType, typeof(MlineStyleTypeConverter));

            ECArrayType mlineType = new ECArrayType(structClass);
            // MlineStyles is the only array in m_MultilineCategory, numbered 100000.
            property = GeneratePropertyInCategory("MlineStyles" /* NOT LOCALIZABLE */, mlineType, m_MultilineCategory, 100000);

            ECPropertyPane.SetExtendedType(property, valueArrayType);

            // Here the converter and editor are bound to the extended type before it is attached
            // as the member type, the reverse of the order used for Levels and Colors.
            extendedType = ECPropertyPane.CreateExtendedType("ElementParams_MlineStyleStruct");
            ECPropertyPane.SetExtendedTypeTypeConverter(extendedType, typeof(MlineStyleStructTypeConverter));
            ECPropertyPane.SetExtendedTypeWinFormUIEditor(extendedType, typeof(MlineStyleStructEditor));
            ECPropertyPane.SetMemberExtendedType(property, extendedType);

            schema.Add(property);
           
            // ================================================================================
            // DimensionStyle
            // ================================================================================
            structClass = new ECClass("DimensionStyle" /* NOT LOCALIZABLE */, criteriaClass, true);

            // DimensionStyle repeats the MlineStyle layout with dimension-specific converters and
            // editor.
            typedProperty = GenerateProperty("Value" /* NOT LOCALIZABLE */, ECObjects.StringType, 99000);
            structClass.Add(typedProperty);
            ECPropertyPane.SetRequiresRefresh(typedProperty);

            extendedType = ECPropertyPane.CreateExtendedType("ElementParams_DimensionStyle");
            ECPropertyPane.SetExtendedType(typedProperty, extendedType);
            ECPropertyPane.SetExtendedTypeTypeConverter(extendedType, typeof(DimensionStyleTypeConverter));

            ECArrayType dimStyleType = new ECArrayType(structClass);
            // DimensionStyles is the only array in m_DimensionCategory, numbered 100000.
            property = GeneratePropertyInCategory("DimensionStyles" /* NOT LOCALIZABLE */, dimStyleType, m_DimensionCategory, 100000);

            ECPropertyPane.SetExtendedType(property, valueArrayType);

            extendedType = ECPropertyPane.CreateExtendedType("ElementParams_DimensionStyleStruct");
            ECPropertyPane.SetExtendedTypeTypeConverter(extendedType, typeof(DimensionStyleStructTypeConverter));
            ECPropertyPane.SetExtendedTypeWinFormUIEditor(extendedType, typeof(DimensionStyleStructEditor));
            ECPropertyPane.SetMemberExtendedType(property, extendedType);

            schema.Add(property);

            // ================================================================================
            // Materials
            // ================================================================================
            structClass = new ECClass("Material" /* NOT LOCALIZABLE */, stringClass, true);

            // Material derives from stringClass, so each element has Criteria, the inherited Value
            // and this extra Type string. Only Type is flagged for refresh here.
            typedProperty = GenerateProperty("Type" /* NOT LOCALIZABLE */, ECObjects.StringType, 99000);
            structClass.Add(typedProperty);
            ECPropertyPane.SetRequiresRefresh(typedProperty);

            ECArrayType materialType = new ECArrayType(structClass);
            // Materials is the only array in m_MaterialCategory, numbered 100000.
            property = GeneratePropertyInCategory("Materials" /* NOT LOCALIZABLE */, materialType, m_MaterialCategory, 100000);

            ECPropertyPane.SetExtendedType(property, valueArrayType);

            extendedType = ECPropertyPane.CreateExtendedType("ElementParams_MaterialStruct");
            ECPropertyPane.SetMemberExtendedType(property, extendedType);
            ECPropertyPane.SetExtendedTypeWinFormUIEditor(extendedType, typeof(MaterialStructSpecificationEditor));
            ECPropertyPane.SetExtendedTypeTypeConverter(extendedType, typeof(MaterialStructTypeConverter));

            if (!Bentley.PowerPlatform.FeatureAspects.IsAllowed(Bentley.PowerPlatform.AspectID.PowerRender))
            {
                ECPropertyPane.HideProperty(property);
            }

            schema.Add(property);

            // ================================================================================
            // TitleText
            // ================================================================================
            structClass = new ECClass("TitleTextStyle" /* NOT LOCALIZABLE */, criteriaClass, true);

            // First of five detailing-symbol criteria. Each has a string Value with its own
            // converter, the shared value-array display, and a struct converter plus editor.
            typedProperty = GenerateProperty("Value" /* NOT LOCALIZABLE */, ECObjects.StringType, 99000);
            structClass.Add(typedProperty);
            ECPropertyPane.SetRequiresRefresh(typedProperty);

            extendedType = ECPropertyPane.CreateExtendedType("ElementParams_DSTitleText");
            ECPropertyPane.SetExtendedType(typedProperty, extendedType);
            ECPropertyPane.SetExtendedTypeTypeConverter(extendedType, typeof(TitleTextTypeConverter));

            ECArrayType tsEType = new ECArrayType(structClass);
            // All five detailing-symbol arrays go into m_DetailingSymbolsCategory with the same
            // number, 100000, so these numbers do not order them among themselves.
            property = GeneratePropertyInCategory("TitleTextStyles" /* NOT LOCALIZABLE */, tsEType, m_DetailingSymbolsCategory, 100000);

            ECPropertyPane.SetExtendedType(property, valueArrayType);

            extendedType = ECPropertyPane.CreateExtendedType("ElementParams_TitleTextStyleStruct");
            ECPropertyPane.SetExtendedTypeTypeConverter(extendedType, typeof(TitleTextStructTypeConverter));
            ECPropertyPane.SetExtendedTypeWinFormUIEditor(extendedType, typeof(TitleTextStructEditor));
            ECPropertyPane.SetMemberExtendedType(property, extendedType);

            schema.Add(property);

            // ================================================================================
            // DrawingTitle
            // ================================================================================
            structClass = new ECClass("DrawingTitleStyle" /* NOT LOCALIZABLE */, criteriaClass, true);

            // Same layout as TitleTextStyle, with DrawingTitleTypeConverter on the Value and the
            // drawing-title struct converter and editor on each element.
            typedProperty = GenerateProperty("Value" /* NOT LOCALIZABLE */, ECObjects.StringType, 99000);
            structClass.Add(typedProperty);
            ECPropertyPane.SetRequiresRefresh(typedProperty);

            extendedType = ECPropertyPane.CreateExtendedType("ElementParams_DSDrawingTitle");
            ECPropertyPane.SetExtendedType(typedProperty, extendedType);
            ECPropertyPane.SetExtendedTypeTypeConverter(extendedType, typeof(DrawingTitleTypeConverter));

            ECArrayType dtSEType = new ECArrayType(structClass);
            property = GeneratePropertyInCategory("DrawingTitleStyles" /* NOT LOCALIZABLE */, dtSEType, m_DetailingSymbolsCategory, 100000);

            ECPropertyPane.SetExtendedType(property, valueArrayType);

            extendedType = ECPropertyPane.CreateExtendedType("ElementParams_DrawingTitleStyleStruct");
            ECPropertyPane.SetExtendedTypeTypeConverter(extendedType, typeof(DrawingTitleStructTypeConverter));
            ECPropertyPane.SetExtendedTypeWinFormUIEditor(extendedType, typeof(DrawingTitleStructEditor));
            ECPropertyPane.SetMemberExtendedType(property, extendedType);

            schema.Add(property);

            // ================================================================================
            // DetailCallout
            // ================================================================================
            structClass = new ECClass("DetailCalloutStyle" /* NOT LOCALIZABLE */, criteriaClass, true);

            // Same layout again, with DetailCalloutTypeConverter on the Value and the
            // detail-callout struct converter and editor.
            typedProperty = GenerateProperty("Value" /* NOT LOCALIZABLE */, ECObjects.StringType, 99000);
            structClass.Add(typedProperty);
            ECPropertyPane.SetRequiresRefresh(typedProperty);

            extendedType = ECPropertyPane.CreateExtendedType("ElementParams_DSDetailCallout");
            ECPropertyPane.SetExtendedType(typedProperty, extendedType);
            ECPropertyPane.SetExtendedTypeTypeConverter(extendedType, typeof(DetailCalloutTypeConverter));

            ECArrayType dcEType = new ECArrayType(structClass);
            property = GeneratePropertyInCategory("DetailCalloutStyles" /* NOT LOCALIZABLE */, dcEType, m_DetailingSymbolsCategory, 100000);

            ECPropertyPane.SetExtendedType(property, valueArrayType);

            extendedType = ECPropertyPane.CreateExtendedType("ElementParams_DetailCalloutStyleStruct");
            ECPropertyPane.SetExtendedTypeTypeConverter(extendedType, typeof(DetailCalloutStructTypeConverter));
            ECPropertyPane.SetExtendedTypeWinFormUIEditor(extendedType, typeof(DetailCalloutStructEditor));
            ECPropertyPane.SetMemberExtendedType(property, extendedType);

            schema.Add(property);

            // ================================================================================
            // ElevationCallout
            // ================================================================================
            structClass = new ECClass("ElevationCalloutStyle" /* NOT LOCALIZABLE */, criteriaClass, true);

            // Same layout, with ElevationCalloutTypeConverter on the Value and the
            // elevation-callout struct converter and editor.
            typedProperty = GenerateProperty("Value" /* NOT LOCALIZABLE */, ECObjects.StringType, 99000);
            structClass.Add(typedProperty);
            ECPropertyPane.SetRequiresRefresh(typedProperty);

            extendedType = ECPropertyPane.CreateExtendedType("ElementParams_DSElevationCallout");
            ECPropertyPane.SetExtendedType(typedProperty, extendedType);
            ECPropertyPane.SetExtendedTypeTypeConverter(extendedType, typeof(ElevationCalloutTypeConverter));

            ECArrayType ecEType = new ECArrayType(structClass);
            property = GeneratePropertyInCategory("ElevationCalloutStyles" /* NOT LOCALIZABLE */, ecEType, m_DetailingSymbolsCategory, 100000);

            ECPropertyPane.SetExtendedType(property, valueArrayType);

            extendedType = ECPropertyPane.CreateExtendedType("ElementParams_ElevationCalloutStyleStruct");
            ECPropertyPane.SetExtendedTypeTypeConverter(extendedType, typeof(ElevationCalloutStructTypeConverter));
            ECPropertyPane.SetExtendedTypeWinFormUIEditor(extendedType, typeof(ElevationCalloutStructEditor));
            ECPropertyPane.SetMemberExtendedType(property, extendedType);

            schema.Add(property);

            // ================================================================================
            // SectionCallout
            // ================================================================================
            structClass = new ECClass("SectionCalloutStyle" /* NOT LOCALIZABLE */, criteriaClass, true);

            // Last detailing-symbol criterion: SectionCalloutTypeConverter on the Value and the
            // section-callout struct converter and editor.
            typedProperty = GenerateProperty("Value" /* NOT LOCALIZABLE */, ECObjects.StringType, 99000);
            structClass.Add(typedProperty);
            ECPropertyPane.SetRequiresRefresh(typedProperty);

            extendedType = ECPropertyPane.CreateExtendedType("ElementParams_DSSectionCallout");
            ECPropertyPane.SetExtendedType(typedProperty, extendedType);
            ECPropertyPane.SetExtendedTypeTypeConverter(extendedType, typeof(SectionCalloutTypeConverter));

            ECArrayType seEType = new ECArrayType(structClass);
            property = GeneratePropertyInCategory("SectionCalloutStyles" /* NOT LOCALIZABLE */, seEType, m_DetailingSymbolsCategory, 100000);

            ECPropertyPane.SetExtendedType(property, valueArrayType);

            extendedType = ECPropertyPane.CreateExtendedType("ElementParams_SectionCalloutStyleStruct");
            ECPropertyPane.SetExtendedTypeTypeConverter(extendedType, typeof(SectionCalloutStructTypeConverter));
            ECPropertyPane.SetExtendedTypeWinFormUIEditor(extendedType, typeof(SectionCalloutStructEditor));
            ECPropertyPane.SetMemberExtendedType(property, extendedType);

            // This is the final property added to the main class. The next step registers the
            // completed class in m_schema, so any new criterion section must be added before that
            // call.
            schema.Add(property);

            // ================================================================================
            // Add Class to Schema
            // ================================================================================
            m_schema.AddClass(schema);
        }
    }
}
