// Stand-in for the print API: class SettingsAutoArea.
using System;
using System.Collections.Generic;

namespace Bentley.MicroStation.Print
{
    public class SettingsAutoArea
    {
    }
}
