namespace FontUtilities
	{
	using Bentley.MicroStation.Elements.Text;

	/// <summary>
	/// This class is just a helper for any hard task.
	/// </summary>
	class Helper
		{
		}
	}
