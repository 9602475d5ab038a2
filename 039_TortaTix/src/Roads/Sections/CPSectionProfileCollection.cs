/*
 * Holds the profiles of one section in a list and finds them by type, geological name or category,
 * measurement number or generic name. Each lookup returns the first match in list order or null.
 * When persisted, each profile is preceded by its type so that reading can create the matching
 * class, a CPSectionProfileProject for project profiles, before that profile reads itself.
 */
using SysaNix;
using System;
using System.Collections.Generic;
using System.IO;

namespace TortaTix.Roads.Sections
{
  public class CPSectionProfileCollection : CPObject
  {
    public List<CPSectionProfile> Profiles { get; set; }

    public CPSectionProfileCollection() : base(ObjectType.Undefined, 1)
    {
      Profiles = new List<CPSectionProfile>();
    }

    public CPSectionProfile GetProfile(ProfileType type)
    {
      foreach (var prf in Profiles)
      {
        if (prf.ProfileType == type)
          return prf;
      }

      return null;
    }

    /// <summary>
    /// Matching is case-insensitive by upper-casing both names, unlike GetGenericProfile, which
    /// needs an exact match.
    /// </summary>
    public CPSectionProfile GetGeologicalProfile(String name)
    {
      foreach (var prf in Profiles)
      {
        if (prf.ProfileType == ProfileType.GeologicalLevel &&
            string.Compare(prf.Name.ToUpper(), name.ToUpper()) == 0)
          return prf;
      }

      return null;
    }

    public CPSectionProfile GetGeologicalProfile(GeologicalCategory category)
    {
      foreach (var prf in Profiles)
      {
        if (prf.ProfileType == ProfileType.GeologicalLevel && prf.Category == category)
          return prf;
      }

      return null;
    }

    public CPSectionProfile GetMeasurementProfile(int number)
    {
      foreach (CPSectionProfile prf in Profiles)
      {
        if (prf.ProfileType == ProfileType.Measurement && prf.Measurement == number)
          return prf;
      }

      return null;
    }

    public CPSectionProfile GetGenericProfile(String name)
    {
      foreach (CPSectionProfile prf in Profiles)
      {
        if (prf.ProfileType == ProfileType.Generic && prf.Name == name)
          return prf;
      }

      return null;
    }

    public bool CheckIfExists(ProfileType type)
    {
      foreach (CPSectionProfile prf in Profiles)
      {
        if (prf.ProfileType == type)
          return true;
      }

      return false;
    }

    /// <summary>
    /// No check is made for an existing profile of the same type or name, so lookups find whichever
    /// was added first.
    /// </summary>
    public void AddProfile(CPSectionProfile profile)
    {
      Profiles.Add(profile);
    }
    #region Persistence

    public override void SerializeIn(BinaryReader binStream)
    {
      base.SerializeIn(binStream);

      // Profiles are only read when the base header reports version 1; otherwise the list read
      // earlier is kept.
      if (Version == 1)
      {
        int len = binStream.ReadInt32();

        Profiles = new List<CPSectionProfile>();

        for (int i = 0; i < len; i++)
        {
          ProfileType type = (ProfileType)binStream.ReadInt32();

          if (type == ProfileType.Project)
          {
            CPSectionProfileProject profile = new CPSectionProfileProject();
            profile.SerializeIn(binStream);
            Profiles.Add(profile);
          }
          else
          {
            // The placeholder type is overwritten when the profile reads its own stored type.
            CPSectionProfile profile = new CPSectionProfile(ProfileType.Undefined);
            profile.SerializeIn(binStream);
            Profiles.Add(profile);
          }
        }
      }
    }

    public override void SerializeOut(BinaryWriter binStream)
    {
      base.SerializeOut(binStream);

      binStream.Write(Profiles.Count);

      foreach (CPSectionProfile pl in Profiles)
      {
        binStream.Write((int)pl.ProfileType);
        pl.SerializeOut(binStream);
      }
    }
    #endregion //persistence
  }
}
