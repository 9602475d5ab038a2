using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Bentley.Geometry;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;

namespace Bentley.PointCloud
{
    /// <summary>An import format the import dialog offers: its name, type and file extensions.</summary>
    public class PointCloudFormat
    {
        public PointCloudFormat(string name, IPointCloudImportFormat.Type type, string extensions)
        {
            Name = name;
            Type = type;
            Extensions = extensions;
        }

        public string Name { get; private set; }
        public IPointCloudImportFormat.Type Type { get; private set; }
        public string Extensions { get; private set; }
    }

    /// <summary>The column (0 first, -1 none) each point value of an import is read from; X, Y and Z come first.</summary>
    public class PointCloudPropertyContainer
    {
        private static readonly string[] s_names = { "X", "Y", "Z", "Red", "Green", "Blue", "Intensity", "Classification" };

        public PointCloudPropertyContainer()
        {
            foreach (string name in s_names)
                Columns[name] = -1;
            for (int i = 0; i < 3; i++)
                Reset(s_names[i]);
        }

        public Dictionary<string, int> Columns { get; } = new Dictionary<string, int>();

        /// <summary>X, Y and Z default to the first three columns; the other values to none.</summary>
        public void Reset(string name)
        {
            int index = Array.IndexOf(s_names, name);
            Columns[name] = index < 3 ? index : -1;
        }
    }

    /// <summary>
    /// Imports point files into point cloud attachments. The format every importer reads is plain text: one point a
    /// line, its values separated by spaces, tabs, commas or semicolons.
    /// </summary>
    public static class PointCloudImporter
    {
        private static readonly char[] s_separators = { ' ', '\t', ',', ';' };

        /// <summary>The files imported in this session, latest first.</summary>
        public static readonly List<string> RecentFiles = new List<string>();

        public static IPointCloudImportFormat GetDefaultFormat()
        {
            return new IPointCloudImportFormat(IPointCloudImportFormat.Type.Text);
        }

        public static List<PointCloudFormat> GetFormats()
        {
            return new List<PointCloudFormat> { new PointCloudFormat(Utilities.GetLocalizedString("Text"), IPointCloudImportFormat.Type.Text, "*.txt;*.xyz;*.pts;*.csv") };
        }

        public static void AddRecentFile(string fileName)
        {
            RecentFiles.Remove(fileName);
            RecentFiles.Insert(0, fileName);
        }

        /// <summary>The fields of the file's line (0 first); none past its end.</summary>
        public static string[] ReadFields(string fileName, int line)
        {
            int index = 0;
            foreach (string text in File.ReadLines(fileName))
                if (index++ == line)
                    return text.Split(s_separators, StringSplitOptions.RemoveEmptyEntries);
            return new string[0];
        }

        /// <summary>
        /// Reads the points from the first line on, each value from its column, and attaches them to the active model:
        /// point count, extent and the channels found. A line whose X, Y or Z is not a number is skipped; null when no
        /// point was read.
        /// </summary>
        public static PointCloudElement Import(string fileName, PointCloudPropertyContainer columns, int firstLine)
        {
            if (!File.Exists(fileName))
                return null;
            PointCloudElement cloud = new PointCloudElement(ModelReference.Active, Path.GetFullPath(fileName));
            if (0 == Read(cloud, columns, firstLine))
            {
                ModelReference.Active.Elements.Remove(cloud);
                return null;
            }
            cloud.HasRGB = columns.Columns["Red"] >= 0;
            cloud.HasIntensity = columns.Columns["Intensity"] >= 0;
            cloud.HasClassification = columns.Columns["Classification"] >= 0;
            cloud.Metadata["ChannelsImported"] = string.Join(",", new List<string>(columns.Columns.Keys).FindAll(k => columns.Columns[k] >= 0).ToArray());
            return cloud;
        }

        /// <summary>The attachment's point count and extent from its file's points; returns the count.</summary>
        public static long Read(PointCloudElement cloud, PointCloudPropertyContainer columns, int firstLine)
        {
            long count = 0;
            DPoint3d low = new DPoint3d(double.MaxValue, double.MaxValue, double.MaxValue), high = new DPoint3d(-double.MaxValue, -double.MaxValue, -double.MaxValue);
            int index = 0;
            foreach (string line in File.ReadLines(cloud.FileName))
            {
                if (index++ < firstLine)
                    continue;
                string[] fields = line.Split(s_separators, StringSplitOptions.RemoveEmptyEntries);
                double x, y, z;
                if (!Value(fields, columns.Columns["X"], out x) || !Value(fields, columns.Columns["Y"], out y) || !Value(fields, columns.Columns["Z"], out z))
                    continue;
                low = new DPoint3d(Math.Min(low.X, x), Math.Min(low.Y, y), Math.Min(low.Z, z));
                high = new DPoint3d(Math.Max(high.X, x), Math.Max(high.Y, y), Math.Max(high.Z, z));
                count++;
            }
            if (0 != count)
            {
                cloud.NumPoints = count;
                cloud.LowerExtent = low;
                cloud.UpperExtent = high;
            }
            return count;
        }

        private static bool Value(string[] fields, int column, out double value)
        {
            value = 0;
            return column >= 0 && column < fields.Length && double.TryParse(fields[column], NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }
    }
}
