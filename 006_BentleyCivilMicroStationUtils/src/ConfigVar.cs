/*
 * Declares ConfigVar, a public class that has no members.
 */
using Bentley.Civil;

namespace Bentley.Civil.MicroStation.Utils
{
    public class ConfigVar
    {
    }
}
