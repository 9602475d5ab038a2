using System.Windows.Forms;

using Bentley.ViewAttributesDialog.Core;
using System;
using System.Text.RegularExpressions;
using Bentley.Ustn;

namespace Bentley.ViewAttributesDialog.DynamicViewSettings
{
    internal partial struct DynamicViewSettingsProcessor
    {
        public static void ProcessKeyin(string keyin)
        {
            /*
                Usage: SECTIONATTRIBUTE {Window # | Infer} {Forward | Back | Cut | Outside} {Terrain, Elements, Active, Inactive, FrontCrop,
                                         BackCrop, LeftCrop, RightCrop, BottomCrop, TopCrop} <{On | Off}>
            */

            const string options = @"^(\d|INFER)\s+(\w+)\s+(\w+)(\s+(.+))?$";
            RegexOptions regexOptions = RegexOptions.IgnoreCase;
            Regex regex = new Regex(options, regexOptions);
            Match match = regex.Match(keyin);
            if (match.Success)
            {
                // IgnoreCase lets the regex accept "infer", and the comparison below also
                // ignores case, so any casing of "INFER" skips the index check.
                string viewIdenStr = match.Groups[1].Value;

                ClipVolumeDirection sectionDirection;
                ClipVolumeAttributeName attributeName;
                string  attributeModeStr, attributeModeTypeStr;

                // We know the second group matched is actually the direction ("Forward", "Backward",
                // "Cut", or "Outside") since this is the way we match.
                string directionStr = match.Groups[2].Value;

                // We know the third group matched is actually the sub-direction ("Terrain", "Elements",
                // "Active", "Inactive", "FrontCrop", "BackCrop", "LeftCrop", "RightCrop", "BottomCrop", or
                // "TopCrop") since this is the way we match.  Also make sure that we convert these when computing the
                // actual bit-flag.
                attributeModeTypeStr = match.Groups[3].Value;
                // The optional trailing group is expected to hold either one of:
                //   empty space
                //      -or-
                //   "Off"
                //      -or-
                //   "On"
                attributeModeStr = match.Groups[5].Value;

                // It stays -1 when INFER is given; otherwise a digit that is not a valid view
                // index drops the key-in without any effect.
                int windowIdentifier = -1;

                // If valid, update and then send along.
                if (string.Equals("INFER", viewIdenStr, StringComparison.OrdinalIgnoreCase) || (int.TryParse(viewIdenStr, out windowIdentifier)
                                                 && (0 != Bentley.Ustn.Native.mdlView_isValidIndex(windowIdentifier))))
                {
                    try
                    {
                        // An unknown direction or attribute name makes the key-in do nothing, with
                        // no message.
                        sectionDirection = (ClipVolumeDirection)Enum.Parse(typeof(ClipVolumeDirection), directionStr, true /*ignoreCase*/);
                    }
                    catch (ArgumentException)
                    {
                        return;
                    }

                    try
                    {
                        attributeName = (ClipVolumeAttributeName)Enum.Parse(typeof(ClipVolumeAttributeName), attributeModeTypeStr, true /*ignoreCase*/);
                    }
                    catch (ArgumentException)
                    {
                        return;
                    }

                    // attributeModeStr may be empty when no On/Off value follows.
                    SetSectionAttribute(windowIdentifier, sectionDirection, attributeName, attributeModeStr);
                }
            }
        }
    }
}
