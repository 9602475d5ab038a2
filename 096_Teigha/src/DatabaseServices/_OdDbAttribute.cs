using System;
using Teigha.Runtime;


namespace Teigha.DatabaseServices
{
  // Enums for OdDbAttribute

  /// <summary>
  /// Values for attachment point
  /// </summary>
public enum AttachmentPoint : int
  {
	/// <summary>
	/// First value, Top Left.
	/// </summary>
	TopLeft = 1,
	/// <summary>
	/// Second value, Top Center.
	/// </summary>
	TopCenter = 2,
	/// <summary>
	/// Third value, Top Right.
	/// </summary>
	TopRight = 3,
	/// <summary>
	/// Fourth value, Middle Left.
	/// </summary>
	MiddleLeft = 4,
	/// <summary>
	/// Fifth value, Middle Center.
	/// </summary>
	MiddleCenter = 5,
	/// <summary>
	/// Sixth value, Middle Right.
	/// </summary>
	MiddleRight = 6,
	/// <summary>
	/// Seventh value, Bottom Left.
	/// </summary>
	BottomLeft = 7,
	/// <summary>
	/// Eighth value, Bottom Center.
	/// </summary>
	BottomCenter = 8,
	/// <summary>
	/// Ninth value, Bottom Right.
	/// </summary>
	BottomRight = 9,
	/// <summary>
	/// Tenth value, Base Left.
	/// </summary>
	BaseLeft = 10,
	/// <summary>
	/// Eleventh value, Base Center.
	/// </summary>
	BaseCenter = 11,
	/// <summary>
	/// Twelfth value, Base Right.
	/// </summary>
	BaseRight = 12,
	/// <summary>
	/// Thirteenth value, Base Align.
	/// </summary>
	BaseAlign = 13,
	/// <summary>
	/// Fourteenth value, Bottom Align.
	/// </summary>
	BottomAlign = 14,
	/// <summary>
	/// Fifteenth value, Middle Align.
	/// </summary>
	MiddleAlign = 15,
	/// <summary>
	/// Sixteenth value, Top Align.
	/// </summary>
	TopAlign = 16,
	/// <summary>
	/// Seventeenth value, Base Fit.
	/// </summary>
	BaseFit = 17,
	/// <summary>
	/// Eighteenth value, Bottom Fit.
	/// </summary>
	BottomFit = 18,
	/// <summary>
	/// Nineteenth value, Middle Fit.
	/// </summary>
	MiddleFit = 19,
	/// <summary>
	/// Twentieth value, Top Fit.
	/// </summary>
	TopFit = 20,
	/// <summary>
	/// Twenty first value, Base mid.
	/// </summary>
	BaseMid = 21,
	/// <summary>
	/// Twenty second value, Bottom Mid.
	/// </summary>
	BottomMid = 22,
	/// <summary>
	/// Twenty third value, Middle Mid.
	/// </summary>
	MiddleMid = 23,
	/// <summary>
	/// Twenty fourth value, Top Mid.
	/// </summary>
	TopMid = 24,
  }

  // Enums for OdDbCellStyle

  /// <summary>
  /// Possible values for Data Type
  /// </summary>
public enum DataType : int
  {
	/// <summary>
	/// Initialize use for standard AutoCAD.
	/// </summary>
	Unknown = 0,
	/// <summary>
	/// Integer Long.
	/// </summary>
	Long = 1,
	/// <summary>
	/// Double float number.
	/// </summary>
	Double = 2,
	/// <summary>
	/// Text String.
	/// </summary>
	String = 4,
	/// <summary>
	/// Date time value, encoded UTC.
	/// </summary>
	Date = 8,
	/// <summary>
	/// Two or three dimensional point.
	/// </summary>
	Point = 16,
	/// <summary>
	/// Actually 3 doubles, not yet supported by OdDbField::value().
	/// </summary>
	Point3d = 32,
	/// <summary>
	/// Object id value. Apart from Unknown (0), every DataType value is a single bit from 1 to 512,
	/// so values can be tested by mask even without [Flags].
	/// </summary>
	ObjectId = 64,
	/// <summary>
	/// Buffer size.
	/// </summary>
	Buffer = 128,
	/// <summary>
	/// Possibly used for 2D entity or points (PointXYZuv).
	/// </summary>
	Resbuf = 256,
	/// <summary>
	/// Typed variant such as Blob or datamodel.
	/// </summary>
	General = 512,
  }

	/// <summary>
	/// Each status is a separate bit, so several can be reported at once. There is no zero member,
	/// so an unset value matches no named status.
	/// </summary>
	[Flags]
public enum FieldEvaluationStatus : int
  {
	/// <summary>
	/// This field has not been evaluated.
	/// </summary>
	NotYetEvaluated = 1,
	/// <summary>
	/// The field was evaluated successfully.
	/// </summary>
	Success = 2,
	/// <summary>
	/// The field could not be evaluated because the evaluator was not found.
	/// </summary>
	EvaluatorNotFound = 4,
	/// <summary>
	/// The field could not be evaluated because the field code contained a syntax error.
	/// </summary>
	SyntaxError = 8,
	/// <summary>
	/// The field could not be evaluated because the field code was not valid.
	/// </summary>
	InvalidCode = 16,
	/// <summary>
	/// The field could not be evaluated because the evaluation context was not valid.
	/// </summary>
	InvalidContext = 32,
	/// <summary>
	/// The field could not be evaluated for an unknown reason.
	/// </summary>
	OtherError = 64,
  }

	/// <summary>
	/// NoFlags (0) is the enum's default value, even though Recursive is described as the default
	/// behaviour.
	/// </summary>
	[Flags]
public enum EvalFields : int
  {
	/// <summary>
	/// No flags.
	/// </summary>
	NoFlags = 0,
	/// <summary>
	/// Recursively evaluates this field and any fields this field depends on. Default value.
	/// </summary>
	Recursive = 1,
  }

	/// <summary>
	/// Automatic (0x3F) is OnOpen | OnSave | OnPlot | OnEtransmit | OnRegen | OnDemand, that is
	/// 1|2|4|8|0x10|0x20. Test single events with (value &amp; flag) != 0. Because Disable is 0,
	/// HasFlag(Disable) is always true.
	/// </summary>
	[Flags]
public enum FieldEvaluationOptions : int
  {
	/// <summary>
	/// Fields should not be evaluated at all.
	/// </summary>
	Disable = 0,
	/// <summary>
	/// Field content should be evaluated when the document is opened, saved, regenerated, plotted, e-plotted, or copied to the clipboard. Default value.
	/// </summary>
	Automatic = 0x3F,
	/// <summary>
	/// Field content should be evaluated when the document is opened.
	/// </summary>
	OnOpen = 1,
	/// <summary>
	/// Field content should be evaluated when the document is saved.
	/// </summary>
	OnSave = 2,
	/// <summary>
	/// Field content should be evaluated when the document is plotted.
	/// </summary>
	OnPlot = 4,
	/// <summary>
	/// Field content should be evaluated when the document is regenerated.
	/// </summary>
	OnRegen = 0x10,
	/// <summary>
	/// Field content should be evaluated when the document is e-plotted.
	/// </summary>
	OnEtransmit = 8,
	/// <summary>
	/// Field content should be evaluated on demand.
	/// </summary>
	OnDemand = 0x20,
  }

	/// <summary>
	/// Field code flags for GetFieldCode.
	/// </summary>
	[Flags]
public enum FieldCodeFlags : int
  {
	/// <summary>
	/// Obtains the field code.
	/// </summary>
	FieldCode = 0x01,
	/// <summary>
	/// Obtains the text of the value.
	/// </summary>
	EvaluatedText = 0x02,
	/// <summary>
	/// Obtains the object ID of the child field, if any.
	/// </summary>
	EvaluatedChildren = 0x04,
	/// <summary>
	/// Places an object reference for objects in the field code.
	/// </summary>
	ObjectReference = 0x08,
	/// <summary>
	/// Places start and end markers in the text.
	/// </summary>
	AddMarkers = 0x10,
	/// <summary>
	/// Converts backslashes (double for MTEXT) to escaped backslashes.
	/// </summary>
	EscapeBackslash = 0x20,
	/// <summary>
	/// Strips codes such as \\C1 from the field code.
	/// </summary>
	StripOptions = 0x40,
	/// <summary>
	/// Preserves the field code.
	/// </summary>
	PreserveFields = 0x80,
	/// <summary>
	/// Obtains the text of the Value.
	/// </summary>
	TextField = 0x100,
  }
  
	/// <summary>
	/// Values for evaluation context.
	/// </summary>
	[Flags]
	public enum FieldEvaluationContext : int
	{
		/// <summary>
		/// Evaluation context open.
		/// </summary>
		Open = 0x01,
		/// <summary>
		/// Evaluation Context save.
		/// </summary>
		Save = 0x02,
		/// <summary>
		/// Evaluation context plot.
		/// </summary>
		Plot = 0x04,
		/// <summary>
		/// Evaluation context e-transmit. Bits 0x01 to 0x20 match the FieldEvaluationOptions event
		/// bits one for one. Preview (0x40) has no option counterpart.
		/// </summary>
		Etransmit = 0x08,
		/// <summary>
		/// Evaluation context regen.
		/// </summary>
		Regen = 0x10,
		/// <summary>
		/// Evaluation context demand.
		/// </summary>
		Demand = 0x20,
		/// <summary>
		/// Evaluation context preview.
		/// </summary>
		Preview = 0x40,
	}

	/// <summary>
	/// There is no zero member. A value without this bit does not ask for the result to be skipped.
	/// </summary>
	[Flags]
	public enum FieldFilingOptions : int
	{
		/// <summary>
		/// The result of evaluating the field is not filed with the OdDbField object.
		/// </summary>
		SkipFilingResult = 0x01,
	}

}
