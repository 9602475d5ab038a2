using System.Collections.Generic;
using TortaTix.Point;
using TortaTix.Surveying;
using CPGraphic.Document;

namespace Bentley.topoGRAPH.Tg98Converter {

	/// <summary>
	/// Class SurveyInfo
	/// Definition of class that contains information about CPSurveySessions.
	/// </summary>
	public class SurveyInfo<T> : CoordinateInfo {
		/// <summary>
		/// Equipment list and current equipment are carried with the field book so the conversion
		/// can keep them together.
		/// </summary>
		public CPEquipmentCollection EquipmentAvaliable;
		public CPEquipment CurrentEquipment;
		public string FileOwner;
		public CPGraphDocSurveyFieldBook FieldBook;
		public T AssociatedElement;
	}
	
	/// <summary>
	/// Class FieldBookInfo.
	/// Definition of class that contains information about CPGraphDocSurveyFieldBook.
	/// </summary>
	public class FieldBookInfo: SurveyInfo<CPSurveySessionCollection>
	{
		/// <summary>
		/// Traverses and radial shots are kept apart from the session collection held in
		/// AssociatedElement.
		/// </summary>
		public List<CPSurveyTraverse>  Traverses;
		public List<CPSurveyRadialShots>  RadialShots;
	}
}
