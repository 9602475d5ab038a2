using System.Collections.Generic;

namespace Bentley.MicroStation.XmlInstanceApi
{
  /// <summary>
  /// This is a simple class which would be used to map and cache eash other's instanceId of dgn element and user instance.
  /// </summary>
  /// <note>
  /// static class is unable to utilized as base class of XmlInstanceApi class. thus regular class is used.
  /// </note>
  public class XmlInstanceIdCache
  {
    /// <summary>
    /// Keyed by user instance id with the dgn instance id as the value, so lookups by user id are
    /// fast and lookups by dgn id scan every entry.
    /// </summary>
    private Dictionary<string, string> _instanceIdCache = new Dictionary<string, string>();

    /// <summary>
    /// constructor of XmlInstanceId class
    /// </summary>
    public XmlInstanceIdCache()
    {
    }

    /// <summary>
    /// Add cache entry
    /// </summary>
    /// <param name="userInstanceId">InstanceId of native user ECInstance creation</param>
    /// <param name="dgnInstanceId">InstanceId of ECXAttributes generated for a created DgnModel ECInstance</param>
    public void AddEntry(string userInstanceId, string dgnInstanceId)
    {
      // The first mapping for a user id wins: a second add with the same user id is ignored and
      // does not replace the stored dgn id. Dictionary keys cannot be null, so a null user id
      // throws ArgumentNullException.
      if (!_instanceIdCache.ContainsKey(userInstanceId))
        _instanceIdCache.Add(userInstanceId, dgnInstanceId);
    }

    /// <summary>
    /// find dgn instance id of a user instance
    /// </summary>
    /// <param name="userInstanceId">instanceId of a user instance</param>
    /// <returns>dgn instanceId of the user instance. if the mapping does not exist, it will return null</returns>
    public string FindDgnInstanceId(string userInstanceId)
    {
      // TryGetValue overwrites this whether it finds the key or not, so the starting value is
      // never returned.
      string dgnInstanceId = string.Empty;
      if (_instanceIdCache.TryGetValue(userInstanceId, out dgnInstanceId))
      {
        return dgnInstanceId;
      }
      else
      {
        // Returns null rather than an empty string so that callers can tell a missing entry apart
        // from a stored empty id.
        return null;
      }

    }

    /// <summary>
    /// Check whether the dgn instanceId is already cached.
    /// </summary>
    /// <param name="dgnInstanceId">dgn instance with two ECXAttributes generated.</param>
    /// <returns>true if the dgn instance with ECXAttributes already existed. false if the dgn instance does not exist.</returns>
    public bool ContainsDgnInstanceId(string dgnInstanceId)
    {
      // Linear scan over all values, O(n). Several user ids may map to the same dgn id, so a true
      // result does not mean there is only one such entry.
      return _instanceIdCache.ContainsValue(dgnInstanceId);
    }

    /// <summary>
    /// Check whether the user instanceId is already cached
    /// </summary>
    /// <param name="userInstanceId">instanceId of a user's ECInstance creation.</param>
    /// <returns>true if the user instance already existed. else false</returns>
    public bool ContainsUserInstanceId(string userInstanceId)
    {
      return _instanceIdCache.ContainsKey(userInstanceId);
    }

    /// <summary>
    /// Remove cache entry. Note: nothing will be removed if userInstanceId is not existed.
    /// </summary>
    /// <param name="userInstanceId">instanceId of a user instance</param>
    public void RemoveEntry(string userInstanceId)
    {
      // Remove already returns false for a missing key, so this check only avoids that second
      // call; a null id still throws.
      if (_instanceIdCache.ContainsKey(userInstanceId))
        _instanceIdCache.Remove(userInstanceId);
    }

    /// <summary>
    /// Clear all cache entries
    /// </summary>
    public void Clear()
    {
      _instanceIdCache.Clear();
    }
  }
}
