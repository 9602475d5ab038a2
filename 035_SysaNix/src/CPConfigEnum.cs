/*
 * Builds lookup tables that pair each value of a settings enum with its display text, mostly taken
 * from SysaNixStrings. They are used with CPEnumHelper, which flattens a table into key/text pairs
 * or finds a key from its text. Every call returns a new dictionary, so callers may change it
 * freely. Dictionary.Add throws on a repeated key, so each enum value can appear only once per
 * table.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SysaNix
{
    public static class CPConfigEnum
    {
        public static Dictionary<AngularUnit, string> FillAngularUnitList()
        {
            Dictionary<AngularUnit, string> dict = new Dictionary<AngularUnit, string>(); 
            dict.Add(AngularUnit.Degree, SysaNixStrings.Degree);
            dict.Add(AngularUnit.Grade, SysaNixStrings.Grade);

            // Only this list checks its size against its enum: if AngularUnit gained a third
            // value, 3 != 2 and the call throws, so a missing text is caught at once.
            if (Enum.GetValues(typeof(AngularUnit)).Length != dict.Count)
                throw new Exception("A string is missing in the dictionary");

            return dict;
        }

        /// <summary>
        /// The English text here is the same SysaNixStrings.English used by FillLanguageList; each
        /// table is searched on its own, so the two do not clash.
        /// </summary>
        public static Dictionary<MeasurementSystem, string> FillMeasurementSystemList()
        {
            Dictionary<MeasurementSystem, string> dict = new Dictionary<MeasurementSystem, string>();
            dict.Add(MeasurementSystem.Metric, SysaNixStrings.Metric);
            dict.Add(MeasurementSystem.English, SysaNixStrings.English);

            return dict;
        }

        /// <summary>
        /// NEC takes its text from SysaNixStrings, while XYZ uses a fixed literal label.
        /// </summary>
        public static Dictionary<AxisNotation, string> FillAxisNotationList()
        {
            Dictionary<AxisNotation, string> dict = new Dictionary<AxisNotation, string>();
            dict.Add(AxisNotation.NEC, SysaNixStrings.NorthEastElevation);
            dict.Add(AxisNotation.XYZ, "X/Y/Z");

            return dict;
        }

        public static Dictionary<StakingNotation, string> FillStakingNotationList()
        {
            Dictionary<StakingNotation, string> dict = new Dictionary<StakingNotation, string>();
            dict.Add(StakingNotation.Stake, SysaNixStrings.Stake);
            // The three Km labels are literals that differ only in punctuation, so a text lookup
            // still tells them apart.
            dict.Add(StakingNotation.Km1, "Km 9+999");
            dict.Add(StakingNotation.Km2, "Km 9,9+99");
            dict.Add(StakingNotation.Km3, "Km 9.999");

            return dict;
        }

        public static Dictionary<ShowPlatform, string> FillPlatformList()
        {
            Dictionary<ShowPlatform, string> dict = new Dictionary<ShowPlatform, string>();
            dict.Add(ShowPlatform.Line, SysaNixStrings.Line);
            dict.Add(ShowPlatform.Basic, SysaNixStrings.Basic);
            dict.Add(ShowPlatform.Design, SysaNixStrings.Design);

            return dict;
        }

        public static Dictionary<AxisId, string> FillAxisIdList()
        {
            Dictionary<AxisId, string> dict = new Dictionary<AxisId, string>();
            dict.Add(AxisId.xAxis, SysaNixStrings.xAxis);
            dict.Add(AxisId.yAxis, SysaNixStrings.yAxis);
            dict.Add(AxisId.zAxis, SysaNixStrings.zAxis);

            return dict;
        }

        public static Dictionary<LineDimensionDisplay, string> FillLineDimensionDisplayList()
        {
            Dictionary<LineDimensionDisplay, string> dict = new Dictionary<LineDimensionDisplay, string>();
            dict.Add(LineDimensionDisplay.AzimuthDistance, SysaNixStrings.AzimuthAndDistance);
            dict.Add(LineDimensionDisplay.Azimuth, SysaNixStrings.Azimuth);
            dict.Add(LineDimensionDisplay.Distance, SysaNixStrings.Distance);

            return dict;
        }

        /// <summary>
        /// The combined option comes first, followed by its two parts; all three texts differ, so
        /// GetKey maps each one back to a single key.
        /// </summary>
        public static Dictionary<CurveDimensionDisplay, string> FillCurveDimensionDisplayList()
        {
            Dictionary<CurveDimensionDisplay, string> dict = new Dictionary<CurveDimensionDisplay, string>();
            dict.Add(CurveDimensionDisplay.DevelopmentRadius, SysaNixStrings.DevelopmentAndRadius);
            dict.Add(CurveDimensionDisplay.Development, SysaNixStrings.Development);
            dict.Add(CurveDimensionDisplay.Radius, SysaNixStrings.Radius);

            return dict;
        }

        public static Dictionary<AngularId, string> FillAngularIdList()
        {
            Dictionary<AngularId, string> dict = new Dictionary<AngularId, string>();
            dict.Add(AngularId.Variable, SysaNixStrings.Variable);
            dict.Add(AngularId.Fixed, SysaNixStrings.Fixed);

            return dict;
        }

        public static Dictionary<AngularSystem, string> FillAngularSystemList()
        {
            Dictionary<AngularSystem, string> dict = new Dictionary<AngularSystem, string>();
            // SysaNixStrings.Azimuth also labels the line dimension table; GetKey only needs texts
            // to be unique within one table, which they are here.
            dict.Add(AngularSystem.Azimuth, SysaNixStrings.Azimuth);
            dict.Add(AngularSystem.Polar, SysaNixStrings.Polar);

            return dict;
        }

        public static Dictionary<AreaNotation, string> FillAreaNotationList()
        {
            Dictionary<AreaNotation, string> dict = new Dictionary<AreaNotation, string>();
            // Each area key has its own display text, so a lookup by text with
            // CPEnumHelper.GetKey finds it.
            dict.Add(AreaNotation.SquareMeters, SysaNixStrings.SquareM);
            dict.Add(AreaNotation.SquareKms, SysaNixStrings.SquareKm);
            dict.Add(AreaNotation.Acres, SysaNixStrings.Acre);

            return dict;
        }       

        /// <summary>
        /// Adding a Language value needs a new line here too, because this table has no count check
        /// like FillAngularUnitList.
        /// </summary>
        public static Dictionary<Language, string> FillLanguageList()
        {
            Dictionary<Language, string> dict = new Dictionary<Language, string>();
            dict.Add(Language.English, SysaNixStrings.English);
            dict.Add(Language.Portugues, SysaNixStrings.Portuguese);
            dict.Add(Language.Espanol, SysaNixStrings.Spanish);

            return dict;
        }

		public static Dictionary<CursorColor, string> FillCursorColorList()
        {
			Dictionary<CursorColor, string> dict = new Dictionary<CursorColor, string>();
			// Default is its own key with its own text, separate from the four shades that follow.
			dict.Add(CursorColor.Default, SysaNixStrings.Default);
			dict.Add(CursorColor.White, SysaNixStrings.White);
			dict.Add(CursorColor.LightGray, SysaNixStrings.LightGray);
			dict.Add(CursorColor.DarkGray, SysaNixStrings.DarkGray);
			dict.Add(CursorColor.Black, SysaNixStrings.Black);

            return dict;
        }
    }
}
