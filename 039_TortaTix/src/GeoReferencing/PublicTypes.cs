/*
 * Value sets for georeferencing. Three of the four enumerations start with a NotDefined or None
 * member at 0, so an unset field reads as that member. StartPointLocationType instead defaults to
 * ChoosePoint.
 */
namespace TortaTix.GeoReferencing
{
    public enum SituationOfArea
    {
        NotDefined,
        Registered,
        OwnedNotRegistered,
        NotOwned
    }

    public enum StartPointLocationType
    {
        ChoosePoint,
        NorthernMost,
        EasternMost,
        SouthernMost,
        WesternMost
    }

    public enum TypeOfEntity
    {
        NotDefined,
        Legal,
        Individual
    }

    public enum WhatSide
    {
        None,
        Inside,
        OutSide
    }
}
