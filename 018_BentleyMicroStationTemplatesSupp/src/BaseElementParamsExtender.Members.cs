using System;
using System.Collections.Generic;
using System.Globalization;

using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.UI;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Bentley.Ustn.Element;

namespace Bentley.MicroStation.Templates.Support
{
    using ECObjects = Bentley.ECObjects.ECObjects;

    /// <summary>
    /// The element template extender: the schema of element settings (LoadSchema), activating a template's
    /// settings as the active ones, and writing them on an element.
    /// </summary>
    public partial class BaseElementParamsExtender
    {
        /// <summary>Name of the template class the schema holds.</summary>
        public const string ElementParamsClassName = "ElementParams";
        private const string SchemaName = "ElementTemplate";

        /// <summary>Smallest scale a scale property accepts.</summary>
        private static double s_minScaleValue = 1.0e-6;

        private readonly IECSchema m_schema;
        private readonly IECInstance m_GeneralCategory;
        private readonly IECInstance m_LinearCategory;
        private readonly IECInstance m_CellCategory;
        private readonly IECInstance m_ActivePointCategory;
        private readonly IECInstance m_TextCategory;
        private readonly IECInstance m_PatternCategory;
        private readonly IECInstance m_MultilineCategory;
        private readonly IECInstance m_DimensionCategory;
        private readonly IECInstance m_MaterialCategory;
        private readonly IECInstance m_DetailingSymbolsCategory;

        public BaseElementParamsExtender()
        {
            m_schema = new ECSchema(SchemaName);
            m_GeneralCategory = CreateCategory("General", 10);
            m_LinearCategory = CreateCategory("Linear", 9);
            m_CellCategory = CreateCategory("Cell", 8);
            m_ActivePointCategory = CreateCategory("ActivePoint", 7);
            m_TextCategory = CreateCategory("Text", 6);
            m_PatternCategory = CreateCategory("Pattern", 5);
            m_MultilineCategory = CreateCategory("Multiline", 4);
            m_DimensionCategory = CreateCategory("Dimension", 3);
            m_MaterialCategory = CreateCategory("Material", 2);
            m_DetailingSymbolsCategory = CreateCategory("DetailingSymbols", 1);
            LoadSchema();
        }

        private static IECInstance CreateCategory(string name, int priority)
        {
            return ECPropertyPane.CreateCategory(name, TemplateExtensionManager.GetLocalizedString(name), null, priority, true);
        }

        #region ICustomizeExtender
        public string ClassName
        {
            get { return ElementParamsClassName; }
        }

        public IECSchema Schema
        {
            get { return m_schema; }
        }

        /// <summary>Gives a new template an instance of the template class with no settings.</summary>
        public void CreateNewInstanceData(ECXDataTreeNode newTemplateInstance)
        {
            if (null == newTemplateInstance.GetECInstanceByClassName(ClassName))
                newTemplateInstance.OriginalECInstanceList.Add(m_schema[ClassName].CreateInstance());
        }

        public void SessionStart()
        {
        }

        public void SessionShutdown()
        {
        }

        public void HandleNewDesignFileEvent(AddIn.NewDesignFileEventArgs eventArgs)
        {
        }
        #endregion

        #region IElementParamsExtender
        /// <summary>Makes the template's level, colour, weight and line style the active ones.</summary>
        public void ActivateElementParams(ECXDataTreeNode templateToActivate)
        {
            IECInstance instance = null == templateToActivate ? null : templateToActivate.GetECInstanceByClassName(ClassName);
            if (null == instance)
                return;
            ModelReference model = ModelReference.Active;
            Level level = FindLevel(instance, model);
            if (null != level)
                model.ActiveLevel = level.Number;
            IECPropertyValue value;
            if (null != (value = GetFirstValue(instance, "Colors")))
                model.ActiveColor = new ElementColor(value.IntValue);
            if (null != (value = GetFirstValue(instance, "Weights")))
                model.ActiveWeight = value.IntValue;
            LineStyleID style;
            if (FindLineStyle(instance, model, out style))
                model.ActiveLineStyle = style;
        }

        public void CopyTemplateToFile(ECXDataTreeNode copiedTemplate, ECXDataTreeNode dgnLibTemplate)
        {
        }

        /// <summary>Writes the template's level, colour, weight and line style on the element; false when it has none.</summary>
        public unsafe bool ApplyElementParams(EditElemHandle* element, ECXDataTreeNode templateToActivate, ECInstanceList originalECInstanceList, bool mustReferenceMatchingTemplate)
        {
            Element target = null == element ? null : Element.FromElementId(element->ElementId);
            IECInstance instance = ECXDataTreeNode.GetECInstanceByClassName(originalECInstanceList ?? (null == templateToActivate ? null : templateToActivate.OriginalECInstanceList), ClassName);
            if (null == target || null == instance)
                return false;
            ModelReference model = target.GetModelReference();
            bool changed = false;
            Level level = FindLevel(instance, model);
            if (null != level)
            {
                target.LevelID = level.Number;
                changed = true;
            }
            IECPropertyValue value;
            if (null != (value = GetFirstValue(instance, "Colors")))
            {
                target.Color = new ElementColor(value.IntValue);
                changed = true;
            }
            if (null != (value = GetFirstValue(instance, "Weights")))
            {
                target.Weight = value.IntValue;
                changed = true;
            }
            LineStyleID style;
            if (FindLineStyle(instance, model, out style))
            {
                target.LineStyle = style;
                changed = true;
            }
            return changed;
        }

        public unsafe bool AttachRequiredElementLinkages(EditElemHandle* element, ECXDataTreeNode templateDataNode)
        {
            return false;
        }

        public unsafe bool ApplyElementParamsToHandle(EditElemHandle* element, ECXDataTreeNode templateNode)
        {
            return ApplyElementParams(element, templateNode, null, false);
        }
        #endregion

        #region IStandardCheckProperties
        public string GetCheckTypes()
        {
            return "Levels;Colors;Weights;LineStyles";
        }

        /// <summary>Lists each checked setting whose first value differs between the file's and the library's template.</summary>
        public bool CompareInstanceData(ECXDataTreeNode localNode, ECXDataTreeNode dgnlibNode, ref string differenceXmlText, string checkTypes, out bool fixableError)
        {
            fixableError = false;
            IECInstance local = localNode.GetECInstanceByClassName(ClassName);
            IECInstance library = dgnlibNode.GetECInstanceByClassName(ClassName);
            if (null == local || null == library)
                return false;
            bool different = false;
            foreach (string checkType in (checkTypes ?? GetCheckTypes()).Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                IECPropertyValue localValue = GetFirstValue(local, checkType);
                IECPropertyValue libraryValue = GetFirstValue(library, checkType);
                string localText = null == localValue ? null : localValue.StringValue;
                string libraryText = null == libraryValue ? null : libraryValue.StringValue;
                if (localText == libraryText)
                    continue;
                different = fixableError = true;
                differenceXmlText += String.Format(CultureInfo.InvariantCulture, "<Difference Property=\"{0}\" Local=\"{1}\" Library=\"{2}\"/>", checkType, localText, libraryText);
            }
            return different;
        }

        public unsafe bool CompareElementData(ElemHandle* graphicElement, ECXDataTreeNode templateNode, ref string differenceXmlText, string checkTypes, out bool fixableError)
        {
            fixableError = false;
            return false;
        }
        #endregion

        #region helpers
        private ECProperty GenerateProperty(string name, IECType type, int priority)
        {
            ECProperty property = new ECProperty(name, type);
            property.DisplayLabel = TemplateExtensionManager.GetLocalizedString(name);
            ECPropertyPane.SetPriority(property, priority);
            return property;
        }

        private ECProperty GeneratePropertyInCategory(string name, IECType type, IECInstance category, int priority)
        {
            ECProperty property = GenerateProperty(name, type, priority);
            ECPropertyPane.SetCategory(property, category);
            return property;
        }

        private ECProperty GenerateExtendedTypeProperty(string name, IECType type, ECPropertyPane.PropertyExtendedType extendedType, int priority)
        {
            ECProperty property = GenerateProperty(name, type, priority);
            ECPropertyPane.SetExtendedType(property, extendedType);
            return property;
        }

        /// <summary>The Value member of the first entry of the array, or null when the array is empty.</summary>
        private static IECPropertyValue GetFirstValue(IECInstance instance, string arrayName)
        {
            IECPropertyValue value = instance.GetPropertyValue(arrayName + "[0].Value");
            return null == value || value.IsNull ? null : value;
        }

        private static Level FindLevel(IECInstance instance, ModelReference model)
        {
            IECPropertyValue value = GetFirstValue(instance, "Levels");
            return null == value ? null : model.FindLevel(value.StringValue);
        }

        private static bool FindLineStyle(IECInstance instance, ModelReference model, out LineStyleID style)
        {
            style = LineStyleID.InvalidStyle;
            IECPropertyValue value = GetFirstValue(instance, "LineStyles");
            if (null == value)
                return false;
            style = new LineStyle(model, value.StringValue).GetNumber(true);
            return LineStyleID.InvalidStyle != style;
        }
        #endregion
    }
}
