/*
 * Adds a property presentation filter to the PropertyManager's filter list once. Every request
 * goes to PropertyEnablerHelper, which returns Unknown, so properties keep their default
 * presentation.
 */
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;
using Bentley.Properties;
namespace Bentley.Civil.CivilEH
{
	public class PropertyEnablerHelper
	{
		/// <summary>
		/// Unknown leaves the pane's default presentation of the property unchanged.
		/// </summary>
		public static PresentationFilterReturnValue FilterProperty(string requestor, string controlType, string propertyEnabler, string category, string stateFileName, IECPropertyValue propertyValue, ECInstanceListSet instanceListSet)
		{
			return PresentationFilterReturnValue.Unknown;
		}
	}
	[InstanceOnLoad]
	internal class PropertyEnabler : IECPresentationFilter
	{
		private static PropertyEnabler s_instance;
		public static PropertyEnabler Instance
		{
			get
			{
				if (s_instance == null)
				{
					s_instance = new PropertyEnabler();
				}
				return s_instance;
			}
		}
		public PropertyEnabler()
		{
			// Only the first instance is added to PropertyFilters and stored; later instances are
			// neither registered nor kept.
			if (null == s_instance)
			{
				PropertyManager.Instance.PropertyFilters.Add(this);
				s_instance = this;
			}
		}
		public virtual PresentationFilterReturnValue FilterProperty(string requestor, string controlType, string propertyEnabler, string category, string stateFileName, IECPropertyValue propertyValue, ECInstanceListSet instanceListSet)
		{
			// Forwards every argument unchanged, so the filter's result is decided entirely in the
			// helper.
			return PropertyEnablerHelper.FilterProperty(requestor, controlType, propertyEnabler, category, stateFileName, propertyValue, instanceListSet);
		}
	}
}
