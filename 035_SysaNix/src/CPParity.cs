namespace SysaNix
{
	/// <summary>
    /// Valid values for Parity used on serial communication
    /// </summary>
	public enum CPParity
	{
        /// <summary>
        /// Parity setting stored for serial communication; None means no parity bit.
        /// </summary>
        Even,
		Odd,
		None,
	}
}
