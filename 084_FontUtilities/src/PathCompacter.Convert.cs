using System;
using System.Globalization;
using System.IO;

partial class PathCompacter
    {
    /// <summary>
    /// Shortens a path to at most the length given as parameter (40 without one) by putting "..." in place
    /// of its middle folders; the file name stays whole.
    /// </summary>
    public virtual Object Convert (Object value, Type targetType, Object parameter, CultureInfo culture)
        {
        string path = value as string;
        int maxLength = (null == parameter) ? 40 : System.Convert.ToInt32 (parameter, CultureInfo.InvariantCulture);
        if (null == path || path.Length <= maxLength)
            return path;

        string fileName = Path.GetFileName (path);
        int headLength = maxLength - fileName.Length - 4;
        if (headLength <= 0)
            return "..." + path.Substring (path.Length - Math.Max (0, maxLength - 3));

        return path.Substring (0, headLength) + "..." + path[path.Length - fileName.Length - 1] + fileName;
        }
    }
