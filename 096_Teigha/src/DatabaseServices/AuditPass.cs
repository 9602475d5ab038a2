using Teigha.Runtime;


namespace Teigha.DatabaseServices
{
  // Enums for OdDbAuditInfo

  /// <summary>
  /// Enumeration for AuditPass
  /// </summary>
	[Wrapper("OdDbAuditInfo::AuditPass")]
public enum AuditPass : int
  {
	/// <summary>
	///Indicates the first pass of auditing (the file is not fully loaded).
	/// </summary>
	Pass1 = 1,

	/// <summary>
	///Indicates the second pass of auditing (the file is fully loaded).
	/// </summary>
	Pass2 = 2,
  }
}
