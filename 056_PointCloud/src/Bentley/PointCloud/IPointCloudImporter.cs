using System.Runtime.InteropServices;

namespace Bentley.PointCloud
{
    /// <summary>
    /// An import file format; a plain text file of X Y Z columns is the format every importer reads.
    /// </summary>
    public class IPointCloudImportFormat
    {
        public enum Type
        {
            Text = 0,
        }

        public Type FormatType;

        public IPointCloudImportFormat(Type type)
        {
            FormatType = type;
        }
    }

    /// <summary>
    /// The importer's settings, read and written through its static accessors as the options
    /// class does.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct IPointCloudImporter
    {
        public enum RSP_DataSource
        {
            Default = 0,
        }

        public enum RSP_IntensitySource
        {
            Default = 0,
        }

        private ushort m_x, m_y, m_z, m_rgb, m_intensity, m_normalX;
        private float m_minRGB, m_maxRGB, m_minIntensity, m_maxIntensity;
        private float m_compression;
        private bool m_defaultCompression, m_split, m_rgbOn, m_intensityOn, m_normalsOn, m_classifOn, m_normalize, m_generateNormals;
        private float m_spatialFiltering;
        private RSP_DataSource m_dataSource;
        private RSP_IntensitySource m_intensitySource;
        private double m_reflectanceScale;
        private uint m_numFiles;

        /// <summary>Text import has no automatic compression (flag 2) to offer.</summary>
        public static int GetImportFormatFlags(IPointCloudImportFormat.Type type) { return 0; }

        public static void SetXColumn(IPointCloudImporter* p, ushort c) { p->m_x = c; }
        public static void SetYColumn(IPointCloudImporter* p, ushort c) { p->m_y = c; }
        public static void SetZColumn(IPointCloudImporter* p, ushort c) { p->m_z = c; }
        public static void SetRGBColumns(IPointCloudImporter* p, ushort c, float min, float max) { p->m_rgb = c; p->m_minRGB = min; p->m_maxRGB = max; }
        public static void SetIntensityColumn(IPointCloudImporter* p, ushort c, float min, float max) { p->m_intensity = c; p->m_minIntensity = min; p->m_maxIntensity = max; }
        public static void SetNormalXColumns(IPointCloudImporter* p, ushort c) { p->m_normalX = c; }

        public static bool IsCompressionDefault(IPointCloudImporter* p) { return p->m_defaultCompression; }
        public static void SetDefaultCompression(IPointCloudImporter* p, bool on) { p->m_defaultCompression = on; }
        public static float GetCompressionFactor(IPointCloudImporter* p) { return p->m_compression; }
        public static void SetCompressionFactor(IPointCloudImporter* p, float f) { p->m_compression = f; }

        public static bool GetSplitOutput(IPointCloudImporter* p) { return p->m_split; }
        public static void SetSplitOutput(IPointCloudImporter* p, bool on) { p->m_split = on; }
        public static bool IncludesRGB(IPointCloudImporter* p) { return p->m_rgbOn; }
        public static void SetIncludesRGB(IPointCloudImporter* p, bool on) { p->m_rgbOn = on; }
        public static bool IncludesIntensity(IPointCloudImporter* p) { return p->m_intensityOn; }
        public static void SetIncludesIntensity(IPointCloudImporter* p, bool on) { p->m_intensityOn = on; }
        public static bool IncludesNormals(IPointCloudImporter* p) { return p->m_normalsOn; }
        public static void SetIncludesNormals(IPointCloudImporter* p, bool on) { p->m_normalsOn = on; }
        public static bool IncludesClassification(IPointCloudImporter* p) { return p->m_classifOn; }
        public static void SetIncludesClassification(IPointCloudImporter* p, bool on) { p->m_classifOn = on; }
        public static bool GetNormalizeIntensities(IPointCloudImporter* p) { return p->m_normalize; }
        public static void SetNormalizeIntensities(IPointCloudImporter* p, bool on) { p->m_normalize = on; }
        public static bool GetGenerateNormals(IPointCloudImporter* p) { return p->m_generateNormals; }
        public static void SetGenerateNormals(IPointCloudImporter* p, bool on) { p->m_generateNormals = on; }

        /// <summary>-1 means no spatial filtering.</summary>
        public static float GetSpatialFiltering(IPointCloudImporter* p) { return p->m_spatialFiltering; }
        public static void SetSpatialFiltering(IPointCloudImporter* p, float f) { p->m_spatialFiltering = f; }

        public static RSP_DataSource GetRSPDataSource(IPointCloudImporter* p) { return p->m_dataSource; }
        public static void SetRSPDataSource(IPointCloudImporter* p, RSP_DataSource s) { p->m_dataSource = s; }
        public static RSP_IntensitySource GetRSPIntensitySource(IPointCloudImporter* p) { return p->m_intensitySource; }
        public static void SetRSPIntensitySource(IPointCloudImporter* p, RSP_IntensitySource s) { p->m_intensitySource = s; }
        public static double GetRSPReflectanceScale(IPointCloudImporter* p) { return p->m_reflectanceScale; }
        public static void SetRSPReflectanceScale(IPointCloudImporter* p, double s) { p->m_reflectanceScale = s; }
        public static uint GetNumImportFiles(IPointCloudImporter* p) { return p->m_numFiles; }
    }
}
