namespace SysaNix
{
    /// <summary>
    /// Measurement system used: Metric (SI) and English
    /// </summary>
	public enum MeasurementSystem
	{

		/// <summary>
		/// Unit system used for displayed linear values, either Metric or English.
		/// </summary>
		Metric,                               
		English
	}
}
