using System.Linq;
using System.Text;
using Bentley.ECObjects.Instance;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Bentley.MicroStation.Templates.Support;
using Bentley.Ustn.Element;
using Ele = Bentley.Internal.MicroStation.Elements.Element;
using RgbColorValue = Bentley.topoGRAPH.Support.RgbColorValue;

namespace Bentley.topoGRAPH.Core
{
    /// <summary>
    /// Templates by full path in the element template tree of the active file: applied to an element (its level,
    /// colour, weight and line style) with the path kept on the element, removed again, or made active.
    /// </summary>
    public partial class TGTemplateHelper
    {
        /// <summary>XAttribute handler id under which an element keeps the path of the template attached to it.</summary>
        private const uint TemplateReferenceHandlerId = 22858u << 16;

        private static ECXDataTreeNode FindTemplate(string path)
        {
            ECXDataTree tree = TemplateExtensionManager.ElementTemplateDataTree;
            return tree.CurrentFile == null ? null : tree.FindNodeByPath(path, tree.CurrentFile);
        }

        /// <summary>
        /// Applies the template to the element and keeps its path there; false when there is no such template, the
        /// element is in no model, or the template sets nothing.
        /// </summary>
        public static unsafe bool AttachAndApplyAnyToElement(string path, Ele element)
        {
            ECXDataTreeNode template = FindTemplate(path);
            if (template == null || element == null)
                return false;
            EditElemHandle handle = new EditElemHandle { ElementId = element.ElementId, ModelRef = element.ModelRef };
            if (!TemplateExtensionManager.ElementParamsExtender.ApplyElementParams(&handle, template, null, false))
                return false;
            RemoveAnyFromElement(null, element);
            element.XAttributes.Add(new XAttribute(TemplateReferenceHandlerId, 0, Encoding.Unicode.GetBytes(template.FullPath)));
            return true;
        }

        /// <summary>
        /// An element of the COM-style object model takes the template once it is in a model.
        /// </summary>
        public static bool AttachAndApplyAnyToElement(string path, Bentley.Interop.MicroStationDGN.Element element)
        {
            return element != null && AttachAndApplyAnyToElement(path, Ele.FromElementId(element.ID));
        }

        /// <summary>
        /// Removes the template of that path (any template for a null path) from the element; false when it had none.
        /// </summary>
        public static bool RemoveAnyFromElement(string path, Ele element)
        {
            if (element == null)
                return false;
            ECXDataTreeNode template = path == null ? null : FindTemplate(path);
            string fullPath = template == null ? path : template.FullPath;
            var attached = element.XAttributes.Where(x => x.HandlerId == TemplateReferenceHandlerId
                && (fullPath == null || Encoding.Unicode.GetString(x.ReadRawData()) == fullPath)).ToList();
            foreach (XAttribute reference in attached)
                element.XAttributes.Remove(reference);
            return attached.Count > 0;
        }

        /// <summary>
        /// Makes the template's settings the active ones; false when there is no such template.
        /// </summary>
        public static bool ActivateAny(string path)
        {
            ECXDataTreeNode template = FindTemplate(path);
            if (template == null)
                return false;
            TemplateExtensionManager.ElementParamsExtender.ActivateElementParams(template);
            return true;
        }
            /// <summary>
        /// Applies the template of that name to the element itself, whatever its type (a cell's parts keep theirs).
        /// </summary>
        public static bool AttachAndApplyToIndividualElement(string name, Ele element)
        {
            return AttachAndApplyToElement(name, element);
        }

        /// <summary>Whether the element template tree holds a template of that name.</summary>
        public static bool Exists(string name)
        {
            return FindTemplate(pathFromTGName(name)) != null;
        }

        /// <summary>
        /// Adds a template of that name to the active file's template tree with the settings given (a null one sets
        /// nothing; a colour becomes the nearest index of the colour table); false when it exists or no file is open.
        /// </summary>
        public static bool CreateTGElementTemplate(string name, RgbColorValue? color, LineStyle style, Weight weight, Level level)
        {
            DgnFileEntry file = TemplateExtensionManager.ElementTemplateDataTree.CurrentFile;
            if (file == null || string.IsNullOrEmpty(name) || Exists(name))
                return false;
            ECXDataTreeNode folder = file.Nodes[DEFAULTPATH];
            if (folder == null)
                file.Nodes.Add(folder = new ECXDataTreeNode(DEFAULTPATH, null));
            ECXDataTreeNode template = new ECXDataTreeNode(name, null);
            folder.Nodes.Add(template);
            TemplateExtensionManager.ElementParamsExtender.CreateNewInstanceData(template);
            IECInstance settings = template.GetECInstanceByClassName(BaseElementParamsExtender.ElementParamsClassName);
            if (level != null)
                settings["Levels[0].Value"].StringValue = level.Name;
            if (color.HasValue)
                settings["Colors[0].Value"].IntValue = Enumerable.Range(0, 256).OrderBy(i => ColorDistance(new ElementColor(i).RGB, color.Value)).First();
            if (style != null)
                settings["LineStyles[0].Value"].StringValue = style.Name;
            settings["Weights[0].Value"].IntValue = (int)weight;
            return true;
        }

        /// <summary>
        /// The colour (RGB) and weight the template of that name gives an element of the model; where it sets none,
        /// or sets them by level, those of the level given. False when there is no such template.
        /// </summary>
        public static bool GetTGElementTemplateParams(string name, ModelReference model, out RgbColorValue color, LineStyle lineStyle, out Weight weight, Level level)
        {
            color = new RgbColorValue();
            weight = level == null ? Weight.WeightByLevel : (Weight)level.ElementWeight;
            ECXDataTreeNode template = FindTemplate(pathFromTGName(name));
            IECInstance settings = template == null ? null : template.GetECInstanceByClassName(BaseElementParamsExtender.ElementParamsClassName);
            if (settings == null)
                return false;
            IECPropertyValue value = settings.GetPropertyValue("Weights[0].Value");
            if (value != null && !value.IsNull && value.IntValue >= 0)
                weight = (Weight)value.IntValue;
            value = settings.GetPropertyValue("Colors[0].Value");
            color = ToRgb(value == null || value.IsNull ? null : new ElementColor(value.IntValue), level);
            return true;
        }

        /// <summary>
        /// The RGB of a colour index of the model's colour table; an index past the table (by level, by cell) takes
        /// the colour of the model's level of that number.
        /// </summary>
        public static RgbColorValue _GetColorValueFromInt(uint colorIndex, uint levelNumber, ITGModel model)
        {
            Level level = model == null ? null : new Level(model.GetModelReference(), (LevelID)levelNumber);
            return ToRgb(colorIndex > 255 ? null : new ElementColor((int)colorIndex), level);
        }

        private static RgbColorValue ToRgb(ElementColor color, Level level)
        {
            System.Drawing.Color rgb = (color ?? (level == null ? new ElementColor(0) : level.ElementColor)).RGB;
            return new RgbColorValue { Red = rgb.R, Green = rgb.G, Blue = rgb.B };
        }

        private static int ColorDistance(System.Drawing.Color rgb, RgbColorValue color)
        {
            return (rgb.R - color.Red) * (rgb.R - color.Red) + (rgb.G - color.Green) * (rgb.G - color.Green) + (rgb.B - color.Blue) * (rgb.B - color.Blue);
        }
    }
}
