/*
 * Builds a shared catalogue of report entries from resource keys, then fills copies of it with
 * property values read from one item and groups them into report detail sections. Each key is
 * split on underscores into geo type, property name, order, column and an optional parameter, and
 * the resource value becomes the caption. LoadPhiMapList or GetPhiMapList(ResourceSet) has to run
 * first, because the parameterless getters return the static list, which is null until it is
 * loaded. ExtractValues works on shallow copies, so the shared entries keep their own Value and
 * IsValid. FormatDeflectionAndCurveDegree then rewrites angle texts in such a filled list.
 */
namespace Bentley.topoGRAPH.Reporting
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Resources;
    using SysaNix;
    using Telerik.Reporting.Drawing;

    /// <summary>
    /// One entry says how one property of an item of a given geo type appears in a report; Value
    /// and IsValid hold the result for the last item extracted.
    /// </summary>
    public class CPPhiMap
    {
        /// <summary>
        /// Name of the property read from the item and compared with Paramter when the entry has a
        /// parameter.
        /// </summary>
        private const string paramterProperty = "ParameterType";
        /// <summary>
        /// Replaced with a new list on every LoadPhiMapList call.
        /// </summary>
        private static List<CPPhiMap> phiMapBaseList;

        public string PhiGeoType { get; private set; }

        public string Value { get; set; }

        public string Caption { get; private set; }

        public string Paramter { get; private set; }

        public string ResourceProperty { get; set; }

        /// <summary>
        /// Each "zz" in ResourceProperty becomes a dot, so "StartzzX" gives "Start.X"; null or
        /// empty gives an empty string.
        /// </summary>
        public string Property
        {
            get
            {
                return !string.IsNullOrEmpty(this.ResourceProperty) ? this.ResourceProperty.Replace("zz", ".") : string.Empty;
            }
        }

        public bool HasParamter { get; private set; }

        public int Order { get; private set; }

        public int Column { get; private set; }

        public bool IsValid { get; private set; }

        /// <summary>
        /// Loads only when nothing is cached; later calls ignore resourceSet and return the cached
        /// list.
        /// </summary>
        public static List<CPPhiMap> GetPhiMapList(ResourceSet resourceSet)
        {
            if (phiMapBaseList == null)
            {
                LoadPhiMapList(resourceSet);
            }

            return phiMapBaseList;
        }

        public static List<CPPhiMap> GetPhiMapList()
        {
            return phiMapBaseList;
        }

        /// <summary>
        /// One map per resource entry, in the set's enumeration order; a key that LoadFromEntry
        /// cannot parse throws and leaves the list partly filled.
        /// </summary>
        public static void LoadPhiMapList(ResourceSet resourceSet)
        {
            phiMapBaseList = new List<CPPhiMap>();

            foreach (DictionaryEntry entry in resourceSet)
            {
                var baseEntry = new CPPhiMap();
                baseEntry.LoadFromEntry(entry);
                phiMapBaseList.Add(baseEntry);
            }
        }

        /// <summary>
        /// Example: key "Line_Length_3_1_Sta" gives PhiGeoType "Line", ResourceProperty "Length",
        /// Order 3, Column 1 and Paramter "Sta". Fewer than four parts throw
        /// IndexOutOfRangeException, non-integer order or column throw FormatException, and parts
        /// after the fifth are ignored.
        /// </summary>
        private void LoadFromEntry(DictionaryEntry entry)
        {
            var key = entry.Key.ToString();
            var split = key.Split('_');
            this.PhiGeoType = split[0];
            this.ResourceProperty = split[1];
            this.Order = int.Parse(split[2]);
            this.Column = int.Parse(split[3]);

            if (split.Length > 4)
            {
                this.HasParamter = true;
                this.Paramter = split[4];
            }
            else
            {
                this.HasParamter = false;
                this.Paramter = string.Empty;
            }

            this.Caption = entry.Value.ToString();
        }

        /// <summary>
        /// With a parameter, the item's ParameterType must equal Paramter as text, with a null
        /// property counting as empty; otherwise the entry is marked invalid and its value cleared.
        /// </summary>
        private void ExtractValue<T>(T objetct)
        {
            if (this.HasParamter)
            {
                var paramt = objetct.GetPropValue(paramterProperty);
                var paramterCheck = paramt != null ? paramt.ToString() : string.Empty;

                if (paramterCheck != this.Paramter)
                {
                    this.IsValid = false;
                    this.Value = string.Empty;
                    return;
                }
            }

            var value = objetct.GetPropValue(this.Property);
            this.IsValid = VerifyValue(value);

            if (this.IsValid)
            {
                // Doubles use the current graph document's linear format and other types use
                // ToString; when the value is invalid, Value keeps whatever the copied entry
                // already held.
                if (value.GetType() == typeof(double))
                {
                    var doc = AppCfg.Instance.CurrentProjectDoc.CurrentGraphDoc;
                    this.Value = ((double)value).ToString(CPReportCreator.GetLinearFormat(doc));
                }
                else
                {
                    this.Value = value.ToString();
                }
            }
        }

        /// <summary>
        /// Only null, NaN and infinite doubles fail; empty strings and other values pass.
        /// </summary>
        private bool VerifyValue(object value)
        {
            if (value == null)
            {
                return false;
            }

            if (value.GetType() == typeof(double) &&
                (double.IsNaN((double)value) || double.IsInfinity((double)value)))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Drops entries that do not apply to the item.
        /// </summary>
        public static List<CPPhiMap> ExtractValues<T>(List<CPPhiMap> list, T item)
        {
            return ExtractValues(list, item, true);
        }

        public static List<CPPhiMap> ExtractValues<T>(List<CPPhiMap> list, T item, bool removeInvalidEntries)
        {
            // MemberwiseClone makes shallow copies, so setting Value and IsValid on them leaves
            // the entries of the passed list unchanged.
            var temp = new List<CPPhiMap>();
            foreach (var map in list.ToList())
            {
                temp.Add((CPPhiMap)map.MemberwiseClone());
            }

            for (var i = 0; i < temp.Count; i++)
            {
                temp[i].ExtractValue(item);
                if (removeInvalidEntries && !temp[i].IsValid)
                {
                    temp.RemoveAt(i);
                    // Stepping i back after RemoveAt keeps the entry that moved into slot i from
                    // being skipped.
                    i--;
                }
            }

            return temp;
        }

        public static List<CPPhiMap> GetMapsFromBaseList(string typeName)
        {
            // Matches PhiGeoType exactly and sorts by Order; OrderBy is stable, so equal orders
            // keep list order, and an unknown type yields an empty list.
            var maps = GetPhiMapList().Where(p => p.PhiGeoType == typeName);
            if (maps == null)
            {
                return null;
            }

            maps = maps.OrderBy(m => m.Order);
            return maps.ToList();
        }

        public static List<CPPhiMap> GetMapsFromBaseList(string typeName, List<string> propertiesToIgnore)
        {
            // Exclusion compares against the dotted Property, not the raw ResourceProperty.
            var maps = GetPhiMapList().Where(p => p.PhiGeoType == typeName && !propertiesToIgnore.Any(x => x == p.Property));
            if (maps == null)
            {
                return null;
            }

            maps = maps.OrderBy(m => m.Order);
            return maps.ToList();
        }

        public static CPPhiMap GetMapByProperty(string property)
        {
            return GetMapByProperty(property, GetPhiMapList());
        }

        /// <summary>
        /// Substring match that returns the first hit in list order or null, so "Degree" would also
        /// find "CurveDegree"; IndexOf(string) here is case sensitive.
        /// </summary>
        public static CPPhiMap GetMapByProperty(string property, List<CPPhiMap> map)
        {
            var entry = map.Where(p => p.Property.IndexOf(property) > -1).FirstOrDefault();
            return entry;
        }

        public static List<CPReportDetails> ConvertCPPhiMapToDetails(List<CPPhiMap> maps, int maxRows, string linearFormat)
        {
            return ConvertCPPhiMapToDetails(maps, maxRows, linearFormat, true);
        }

        public static List<CPReportDetails> ConvertCPPhiMapToDetails(List<CPPhiMap> maps, int maxRows, string linearFormat, bool splitByColoum)
        {
            // index counts rows in the current group and previousRows is the position of the
            // current group in mapList.
            var index = -1;
            var previousColoum = -1;
            var previousRows = -1;

            var baseColumns = new List<CPReportColumn>();
            var mapList = new List<List<CPPhiMap>>();
            var details = new List<CPReportDetails>();

            var descriptionStyle = CPReportColumn.GetDefaultCellStyle();
            descriptionStyle.TextAlign = HorizontalAlign.Right;

            var description = new CPReportColumn
            {
                PropertyValue = "Caption",
                CaptionValue = CPReportBaseStrings.Property
            };

            var value = new CPReportColumn
            {
                PropertyValue = "Value",
                CaptionValue = CPReportBaseStrings.Value,
                CellStyle = descriptionStyle,
                CellFormat = linearFormat
            };

            description.Caption.Visible = false;
            value.Caption.Visible = false;
            value.CommonSize = new Telerik.Reporting.Drawing.SizeU(Unit.Mm(18), value.Cell.Size.Height);
            description.CommonSize = new Telerik.Reporting.Drawing.SizeU(Unit.Mm(22), value.Cell.Size.Height);
            baseColumns.Add(description);
            baseColumns.Add(value);

            for (var i = 0; i < maps.Count; i++)
            {
                index++;
                // A new group starts at the first map, every maxRows rows, or on a change of
                // Column when splitByColoum is set. Example: maxRows 3 and columns 1,1,1,1,2 give
                // groups [1,1,1], [1], [2]. maxRows must be non-zero, since the modulo runs from
                // the second map on.
                if (index == 0 || index % maxRows == 0 || (splitByColoum && previousColoum != maps[i].Column))
                {
                    mapList.Add(new List<CPPhiMap>());
                    previousColoum = maps[i].Column;
                    previousRows++;
                    index = 0;
                }

                mapList[previousRows].Add(maps[i]);
            }

            // Every detail gets its own array, but CopyTo copies references, so all details share
            // the same two column objects.
            var currentBaseColumns = new CPReportColumn[2];
            foreach (var map in mapList)
            {
                var detail = new CPReportDetails();
                baseColumns.CopyTo(currentBaseColumns);
                detail.ReportColumns.AddRange(currentBaseColumns);
                detail.SetDataSource(map);
                details.Add(detail);
                currentBaseColumns = new CPReportColumn[2];
            }

            return details;
        }

        /// <summary>
        /// Replaces radian texts in place with degrees when the project uses degrees and with
        /// gradians for any other unit, at eight decimals; entries that are missing, empty or not
        /// parseable are left unchanged.
        /// </summary>
        public static void FormatDeflectionAndCurveDegree(List<CPPhiMap> map)
        {
            var deflection = GetMapByProperty("DeflectionPerMeterAngleRadian", map);
            var curveDegree = GetMapByProperty("CurveDegree", map);

            var currentAngularUnit = AppCfg.Instance.CurrentProjectDoc.Settings.AngularUnits;
            var decimalPlace = 8;
            var deflectionAngleValue = 0d;
            var curveDegreeValue = 0d;

            if (deflection != null && !string.IsNullOrEmpty(deflection.Value) && double.TryParse(deflection.Value, out deflectionAngleValue))
            {
                if (currentAngularUnit == AngularUnit.Degree)
                {
                    deflection.Value = CPFormatter.FormatValue(CPReportCreator.ConvertToDegrees(deflectionAngleValue), decimalPlace);
                }
                else
                {
                    deflection.Value = CPFormatter.FormatValue(CPReportCreator.ConvertToGradian(deflectionAngleValue), decimalPlace);
                }
            }

            if (curveDegree != null && !string.IsNullOrEmpty(curveDegree.Value) && double.TryParse(curveDegree.Value, out curveDegreeValue))
            {
                if (currentAngularUnit == AngularUnit.Degree)
                {
                    curveDegree.Value = CPFormatter.FormatValue(CPReportCreator.ConvertToDegrees(curveDegreeValue), decimalPlace);
                }
                else
                {
                    curveDegree.Value = CPFormatter.FormatValue(CPReportCreator.ConvertToGradian(curveDegreeValue), decimalPlace);
                }
            }
        }
    }
}
