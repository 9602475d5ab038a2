using System.Windows.Forms;
using Bentley.MicroStation.WinForms.Controls;
using System.Resources;
using System.Reflection;
using System.Globalization;

namespace Bentley.DTM.Commands
{
  // This class handles the loading of string resources according to the culture info.
  // GetLocalizedString returns a string associated with a resource id.  If no string is found
  // than a string is returned indicating that it could not be found.
  class StringLocalizer
  {
    private ResourceManager _resourceManager;
    private CultureInfo _cultureInfo;

    // Singleton interface

    private static StringLocalizer m_stringLocalizer;
    /// <summary>
    /// Created on first use and reused for every later call.
    /// </summary>
    public static StringLocalizer Instance
      {
      get
        {
        if (m_stringLocalizer == null)
          m_stringLocalizer = new StringLocalizer();
        return m_stringLocalizer;
        }
      }

    // Load the resource manager.
    private StringLocalizer()
      {
      _resourceManager = new ResourceManager("LocalizableStrings", Assembly.GetExecutingAssembly());
      // The UI culture is captured once here, so a later change to CurrentUICulture is not picked
      // up by this instance.
      _cultureInfo = new CultureInfo(CultureInfo.CurrentUICulture.Name);
      }

    // Returns a string associated with the given resourceID.
    public string GetLocalizedString(string resourceID)
      {
      string resourceString = null;
      if (_resourceManager != null && _cultureInfo != null)
        resourceString = _resourceManager.GetString(resourceID, _cultureInfo);
      // A missing id comes back wrapped rather than as null, so "LABEL_Import" with no resource
      // shows as "<- LABEL_Import ->".
      if (resourceString == null)
        resourceString = "<- " + resourceID + " ->";
      return resourceString;
      }
    }
}
