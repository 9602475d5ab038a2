using Bentley.Internal.MicroStation;

namespace Bentley.TaskNavigation
{
	/// <summary>
	/// This class contains constants used by the task navigation classes.
	/// </summary>
	internal static class TaskNavigationConstants
	{
		public static int PositionMappingEmblemWidth
		{
			get
			{
				// Width in pixels of the key badge drawn beside the text; text layout and the
				// emblem origin depend on it.
				return 15;
			}
		}
		
		/// <summary>
		/// The default text size for the position mapping indicator.
		/// </summary>
		public static float PositionMappingTextSize
		{ 
			get 
			{
				// Point size of the font used for the key text.
				return 8.0F;
			}
		}
		
		#region Constants

		public static TaskLayoutMode DefaultTaskLayoutMode { get { return TaskLayoutMode.Panel; } }
		public static TaskLayoutMode DefaultMainTaskLayoutMode { get { return TaskLayoutMode.Icon; } }

		#endregion //Constants
	}
}
