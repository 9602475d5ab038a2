using System;
using System.Linq;
using static Bentley.topoGRAPH.Tg98Converter.Common;
using TortaTix.Surveying;
using TortaTix.Surveying.GeoDatum;

namespace Bentley.topoGRAPH.Tg98Converter
{
	public static class ConversionUtil
	{
		/// <summary>
		/// Compares two datums by their parameters.
		/// </summary>
		/// <returns>True if the datums are equivalent</returns>
		private static bool CompareDatums(CPDatum datum1, CPDatum datum2)
		{
            // SIRGAS2000 datums match on ellipsoid shape alone, so differing DeltaX, DeltaY and
            // DeltaZ do not force a renamed copy.
            if (NamePrefix(datum1.Name) == NamePrefix(datum2.Name) &&
                    NamePrefix(datum1.Name) == "SIRGAS2000")
            {
                if (datum1.Flatness == datum2.Flatness &&
                        datum1.SemiMajorAxis == datum2.SemiMajorAxis)
                    return true;
            }
            else
            {
                // Other datums must also agree on all three shifts, compared with exact
                // floating-point equality.
                if (datum1.DeltaX == datum2.DeltaX &&
                    datum1.DeltaY == datum2.DeltaY &&
                    datum1.DeltaZ == datum2.DeltaZ &&
                    datum1.Flatness == datum2.Flatness &&
                    datum1.SemiMajorAxis == datum2.SemiMajorAxis)
                    return true;
            }
            return false;
		}

		/// <summary>
		/// Gets the upper-case first ten characters of a datum name.
		/// </summary>
		private static string NamePrefix(string name)
		{
			// Names shorter than ten characters are used whole, so "Sirgas" gives "SIRGAS".
			return name.Substring(0, Math.Min(10, name.Length)).ToUpper();
		}

		/// <summary>
		/// Verifies if the Datum already exists in the datum collection.
		/// </summary>
		/// <returns>Datum that will be used</returns>
		public static CPDatum VerifyDatum(CPDatumCollection data, CPDatum datum)
		{
			CPDatum d = null;
			// FindByName only runs for a name the collection contains, so d stays null for a new
			// name.
			if (data.Contains(datum.Name))
				data.FindByName(datum.Name, out d);

			if (d != null)
			{
				if (CompareDatums(d, datum))
					return d;
				// A name clash with different values keeps the stored entry and adds the incoming
				// datum under a new name with its own shifts.
				datum.Name = GetNextName(data, datum.Name);
				d = null;
			}
			data.Add(datum);
            return datum;
		}

		/// <summary>
		/// Verifies if the Datum already exists in the datum configuration file.
		/// </summary>
		/// <returns>Always true</returns>
		public static bool VerifyLegacyDatum(ConvertionResult<CoordinateInfo> res)  
		{
            // The configuration is saved even when an existing datum is reused and nothing was
            // added.
            CPDatumCollection data = CPDatumCollection.Load(AppCfg.Instance.DatumFilePath);
            res.AditionalInfo.CurrentDatum = VerifyDatum(data, res.AditionalInfo.CurrentDatum);

			// Any conversion type other than GeographicToGeodesic is assumed to carry a coordinate
			// document.
			if (res.Type == ConvertionType.Geodetic)
				(res.GraphDoc as CPGraphic.Document.CPGraphDocGeodetic).Georreference.Datum = res.AditionalInfo.CurrentDatum;
			else
				(res.GraphDoc as CPGraphic.Document.CPGraphDocCoordinates).Georreference.Datum = res.AditionalInfo.CurrentDatum;
            data.Save(AppCfg.Instance.DatumFilePath);
			return true;
		}
		
        /// <summary>
		/// Gets the next datum name.
		/// </summary>		
		private static string GetNextName(CPDatumCollection data, string originalName)
		{
			string ret = string.Format("{0} {1}",originalName, Tg98ConvertStrings.OldDatumSufix);
			int i = 1;
			// Tries "name suffix", then "name suffix (1)", "(2)" and so on until the name is free.
			while (data.Contains(ret))
			{
                ret = string.Format("{0} {1} ({2})", originalName, Tg98ConvertStrings.OldDatumSufix, i++);
			}
			return ret;
		}

		/// <summary>
		/// Verifies if the Equipment already exists in the equipment configuration file.
		/// </summary>
		/// <param name="equipment">Equipment to be added.</param>
		/// <returns>Equipment that will be used</returns>
		public static CPEquipment VerifyLegacyEquipment(CPEquipment equipment)
		{
            CPEquipmentCollection data = CPEquipmentCollection.Load(AppCfg.Instance.EquipmentFilePath);
            // Names match ignoring case, and the first match wins.
            CPEquipment result = (from e in data
                                  where e.Name.ToLower() == equipment.Name.ToLower()
                                  select e).FirstOrDefault<CPEquipment>();
			if (result != null)
			{
                // Same name with a different serial number counts as a different instrument.
                if (result.SerialNumber == equipment.SerialNumber)
                    return result;
				equipment.Name = GetNextName(data, equipment.Name);
			}

			data.Add(equipment);
            data.Save(AppCfg.Instance.EquipmentFilePath);
			return equipment;
		}

		/// <summary>
		/// Gets the next Equipment name.
		/// </summary>
		/// <param name="equipments">Equipment collection.</param>
		/// <param name="originalName">Original name.</param>
		/// <returns></returns>
		private static string GetNextName(CPEquipmentCollection equipments, string originalName)
		{
			string ret = string.Format("{0} {1}", originalName, Tg98ConvertStrings.OldDatumSufix);
			int i = 1;
			while (equipments.Contains(ret))
			{
				ret = string.Format("{0} {1} ({2})", originalName, Tg98ConvertStrings.OldDatumSufix, i++);
			}
			return ret;
		}
	}
}
