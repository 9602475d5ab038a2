/*
 * Returns localized strings from the assembly's TableGenerator resources, creating the
 * ResourceManager lazily on the first call and reusing it afterwards.
 */
using System.Text;
using System.Resources;
using System.Reflection;

namespace Bentley.TableGenerator
{
  public sealed class ECTableGeneratorResourceManager
  {
    private static System.Resources.ResourceManager s_resources;

    private ECTableGeneratorResourceManager() { }

    public static string GetLocalizedString(string key)
    {
      string s = null;
      if (null == s_resources)
      {
        s_resources = new ResourceManager("TableGenerator", Assembly.GetExecutingAssembly());
      }

      // If the key was not specified return null
      if (null == key)
      {
        return null;
      }

      if (null != s_resources)
      {
        s = s_resources.GetString(key);
      }

      // A key with no resource yields a visible marker rather than null, e.g. key Prompt gives
      // XX-<Prompt>-XX.
      return (null != s ? s : "XX-<" + key + ">-XX");
    }
  }
}
