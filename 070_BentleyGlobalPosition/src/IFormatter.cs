/*
 * Declares the text conversions the position panel uses for angles, directions, elevation,
 * velocity, time and coordinates. FormatGeoCoordinates returns three strings through out
 * parameters, so an implementation must assign all three.
 */
using System;

namespace Bentley.GlobalPosition
    {
    public interface IFormatter
        {
        string  FormatAngle             (double angle);
        string  FormatDirectionAngle    (double angle);
        string  FormatElevation         (double elevation);
        string  FormatVelocity          (double velocity);
        string  FormatTime              (DateTime time);

        void    FormatGeoCoordinates    (out string xString, out string yString, out string zString, double longitude, double latitude, double elevation);
        string  FormatCoordinate        (double coordinate);
        string  FormatCoordinate        (double coordinate, bool useMaster);
        }
    }
