/*
 * Filter choices from All to SectionStakeout. All comes first, so it is the default zero value.
 */
namespace SysaNix
{
	public enum ObjectTypeFilter
	{
		All,
		PointsCloud,
		HorizontalAlignment,
		Stakeout,  
		VerticalAlignment,
		Grade,
		Profile,
		Section,
		Photo,
		FieldBook,
		Traverse,
		RadialShots,
		Volumes,
		Topographic,
		Outside,
		SoilBase,
		LandBidingProject,
		LandBidingView,
		OnlyLayers,
		Local,
		SectionStakeout
	}
}
