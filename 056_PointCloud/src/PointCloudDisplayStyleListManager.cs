// The add-in's native half: the point cloud display styles of a model (each kept on its own element) with their
// intensity, elevation and classification settings, as the managed code reads and writes them.
using System.Collections.Generic;
using Bentley.Internal.MicroStation;

namespace Bentley.Ustn.PointCloud
{
    using Element = Bentley.Internal.MicroStation.Elements.Element;

    public class PointCloudDisplayStyleListManager
    {
        public enum SortType
        {
            ClassificationValueAndColorAsc = 0,
            ClassificationValueAsc = 1,
            ClassificationValueDesc = 2,
            ClassificationNameAsc = 3,
            ClassificationNameDesc = 4,
        }

        private static readonly Dictionary<ModelReference, List<PointCloudDisplayStyle>> s_styles = new Dictionary<ModelReference, List<PointCloudDisplayStyle>> ();

        /// <summary>The display styles of the model, in the order they were made.</summary>
        public static List<PointCloudDisplayStyle> GetStyles (ModelReference model)
        {
            List<PointCloudDisplayStyle> styles;
            if (!s_styles.TryGetValue (model, out styles))
                s_styles[model] = styles = new List<PointCloudDisplayStyle> ();
            styles.RemoveAll (s => !model.Elements.Contains (s.Element));
            return styles;
        }

        /// <summary>The style kept on the element; null when it holds none.</summary>
        public static PointCloudDisplayStyle FromElement (Element element)
        {
            ModelReference model = null == element ? null : element.GetModelReference ();
            List<PointCloudDisplayStyle> styles;
            if (null == model || !model.Elements.Contains (element) || !s_styles.TryGetValue (model, out styles))
                return null;
            return styles.Find (s => s.Element == element);
        }

        /// <summary>A new style of the model with the standard classes (0 to 31), named after the first free "Style n".</summary>
        public static PointCloudDisplayStyle Create (ModelReference model, string name)
        {
            List<PointCloudDisplayStyle> styles = GetStyles (model);
            if (null == name)
            {
                int n = styles.Count + 1;
                while (styles.Exists (s => s.Name == "Style " + n))
                    n++;
                name = "Style " + n;
            }
            PointCloudDisplayStyle style = new PointCloudDisplayStyle (new Element (model, Element.ElementType.PointCloudDisplayStyle), name);
            for (int id = 0; id < 32; id++)
                style.Classes.Add (new PointCloudClassification (id, "Class " + id, id, true));
            styles.Add (style);
            return style;
        }

        public static void Delete (PointCloudDisplayStyle style)
        {
            ModelReference model = style.Element.GetModelReference ();
            model.Elements.Remove (style.Element);
            GetStyles (model).Remove (style);
        }
    }

    public class PointCloudDisplayStyle
    {
        public PointCloudDisplayStyle (Element element, string name)
        {
            Element = element;
            Name = name;
            element.Text = name;
        }

        public Element Element { get; private set; }
        public string Name { get { return Element.Text; } set { Element.Text = value; } }
        public bool ClassifActivation { get; set; }
        public bool RGBActivation { get; set; } = true;
        public bool IntensityActivation { get; set; }
        public int IntensityRange { get; set; } = 100;
        public int IntensityOffset { get; set; }
        public int IntensityColorization { get; set; }
        public bool ElevationActivation { get; set; }
        public double ElevationDepth { get; set; } = 10.0;
        public double ElevationStart { get; set; }
        public int ElevationAxis { get; set; } = 2;
        public int ElevationColorization { get; set; }
        public bool ElevationClamped { get; set; }
        public List<PointCloudClassification> Classes { get; } = new List<PointCloudClassification> ();

        /// <summary>A copy of the style's settings and classes under another name, on its own element.</summary>
        public PointCloudDisplayStyle Duplicate (string name)
        {
            PointCloudDisplayStyle copy = PointCloudDisplayStyleListManager.Create (Element.GetModelReference (), name);
            copy.ClassifActivation = ClassifActivation; copy.RGBActivation = RGBActivation;
            copy.IntensityActivation = IntensityActivation; copy.IntensityRange = IntensityRange; copy.IntensityOffset = IntensityOffset; copy.IntensityColorization = IntensityColorization;
            copy.ElevationActivation = ElevationActivation; copy.ElevationDepth = ElevationDepth; copy.ElevationStart = ElevationStart; copy.ElevationAxis = ElevationAxis;
            copy.ElevationColorization = ElevationColorization; copy.ElevationClamped = ElevationClamped;
            copy.Classes.Clear ();
            foreach (PointCloudClassification c in Classes)
                copy.Classes.Add (new PointCloudClassification (c.Id, c.Name, c.Color, c.Checked));
            return copy;
        }
    }

    /// <summary>The point cloud presentation of a view: its intensity ramp, brightness and contrast, the axis and ramp
    /// points are coloured by location with (their offset and range in meters), and its classes.</summary>
    public class PointCloudViewSettings
    {
        private static readonly PointCloudViewSettings[] s_views = new PointCloudViewSettings[8];

        /// <summary>The settings of the view (0 to 7).</summary>
        public static PointCloudViewSettings Get (int viewIndex)
        {
            lock (s_views)
            {
                if (null == s_views[viewIndex])
                {
                    s_views[viewIndex] = new PointCloudViewSettings ();
                    for (int id = 0; id < 32; id++)
                        s_views[viewIndex].Classes.Add (new PointCloudClassification (id, "Class " + id, id, true));
                }
                return s_views[viewIndex];
            }
        }

        public int IntensityRamp { get; set; }
        public int Brightness { get; set; } = 50;
        public int Contrast { get; set; } = 50;
        public int LocationAxis { get; set; } = 2;
        public int LocationRamp { get; set; }
        public double LocationOffset { get; set; }
        public double LocationRange { get; set; } = 10.0;
        public List<PointCloudClassification> Classes { get; } = new List<PointCloudClassification> ();
    }

    /// <summary>A class of points in a display style: its value, name, colour index and whether it is shown.</summary>
    public class PointCloudClassification
    {
        public PointCloudClassification (int id, string name, int color, bool isChecked)
        {
            Id = id;
            Name = name;
            Color = color;
            Checked = isChecked;
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public int Color { get; set; }
        public bool Checked { get; set; }
    }
}
