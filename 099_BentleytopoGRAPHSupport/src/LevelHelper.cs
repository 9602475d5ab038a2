/*
 * Reads and edits the level table of a DesignFile: listing levels, finding the active one, finding
 * by name or ID, creating and deleting. Lookups walk designFile.Levels and return null when
 * nothing matches. Each create or delete that changes the table is followed by RewriteLevels.
 */
using System;
using System.Collections.Generic;
using Bentley.Interop.MicroStationDGN;
namespace Bentley.topoGRAPH.Support
{
	public static class LevelHelper
    {
      public static Level[] GetLevels(DesignFile designFile)
        {
        var result = new List<Level>(designFile.Levels.Count);
        foreach (Level level in designFile.Levels)
            {
            result.Add(level);
            }
        return result.ToArray();
        }
	  public static Level GetActiveLevel(DesignFile designFile)
	    {
	    // Returns the first level with IsActive set, or null if no level has it.
	    Level result = null;
        foreach (Level level in designFile.Levels)
            {
            if (level.IsActive)
                {
                result = level;
                break;
                }
        }
	    return result;
        }
	  public static Level GetLevel(DesignFile designFile, string name)
        {
        foreach (Level level in designFile.Levels)
            {
            // The true argument makes the match case-insensitive, so "Road" finds a level stored
            // as "ROAD". The first match wins.
            if (String.Compare(level.Name, name, true) == 0)
                {
                return level;
                }
            }
        return null;
        }
	  public static Level GetLevel(DesignFile designFile, int id)
        {
        foreach (Level level in designFile.Levels)
            {
            if (level.ID == id)
                {
                return level;
                }
            }
        return null;
        }
	  public static Level CreateLevel(DesignFile designFile, string name)
        {
            // Each listed character becomes an underscore before the lookup, so "A.B/C" is
            // searched for and created as "A_B_C". A null name throws here.
            name = name.Replace(',', '_');
            name = name.Replace('.', '_');
            name = name.Replace('<', '_');
            name = name.Replace('>', '_');
            name = name.Replace('\\', '_');
            name = name.Replace('/', '_');
            name = name.Replace('"', '_');
            name = name.Replace('?', '_');
            name = name.Replace('|', '_');
            name = name.Replace('=', '_');
            name = name.Replace('\'', '_');
            name = name.Replace('&', '_');
        Level result = designFile.Levels.Find(name, null);
        // A level is added, and RewriteLevels called, only when no level with the cleaned name
        // exists yet.
        if (result == null)
            {
            result = designFile.AddNewLevel(name);
            designFile.RewriteLevels();
            }
        return result;
        }
      public static bool DeleteLevel(DesignFile designFile, string name)
        {
        // The name is not cleaned here, so it must be passed as stored. The match is
        // case-insensitive, and false means no level was found.
        Level level = GetLevel(designFile, name);
        if (level == null)
            {
            return false;
            }
        designFile.DeleteLevel(level);
        designFile.RewriteLevels();
        return true;
        }
      public static bool DeleteLevel(DesignFile designFile, int id)
        {
        Level level = GetLevel(designFile, id);
        if (level == null)
            {
            return false;
            }
        designFile.DeleteLevel(level);
        designFile.RewriteLevels();
        return true;
        }
	  }
}
