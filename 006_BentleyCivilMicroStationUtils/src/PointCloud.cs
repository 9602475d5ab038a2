using System;
using System.Globalization;
using System.IO;
using Bentley.Civil;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;

namespace Bentley.Civil.MicroStation.Utils
{
    /// <summary>
    /// This type supports Geopak 2004.
    /// </summary>
    public class PointCloud
    {
        private static readonly char[] s_separators = { ' ', '\t', ',', ';' };

        /// <summary>
        /// Writes the points of the active model's point clouds to an XYZ file, one "x y z" line each, and returns
        /// how many were written. A point is a line of a cloud's file whose first three values are numbers.
        /// </summary>
        public static int GetPointCloudXYZ(string fileName)
        {
            ModelReference model = ModelReference.Active;
            if (null == model)
                return 0;

            int count = 0;
            using (StreamWriter writer = new StreamWriter(fileName))
            {
                foreach (Element element in model.Elements)
                {
                    PointCloudElement cloud = element as PointCloudElement;
                    if (null == cloud || !File.Exists(cloud.FileName))
                        continue;

                    foreach (string line in File.ReadLines(cloud.FileName))
                    {
                        string[] fields = line.Split(s_separators, StringSplitOptions.RemoveEmptyEntries);
                        double x, y, z;
                        if (fields.Length < 3 || !Number(fields[0], out x) || !Number(fields[1], out y) || !Number(fields[2], out z))
                            continue;
                        writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", x, y, z));
                        count++;
                    }
                }
            }
            return count;
        }

        private static bool Number(string text, out double value)
        {
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }
    }
}
