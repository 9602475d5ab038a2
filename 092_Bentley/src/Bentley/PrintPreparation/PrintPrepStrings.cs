using System.Resources;

namespace Bentley.PrintPreparation
    {
    /*---------------------------------------------------------------------------------**//**
    * The add-in's string lists: a string is found by its list and its number ("set.id").
    +---------------+---------------+---------------+---------------+---------------+------*/
    internal static class PrintPrepStrings
        {
        static readonly ResourceManager s_resources = new ResourceManager ("Bentley.PrintPreparation.PrintPrepStrings", typeof (PrintPrepStrings).Assembly);

        internal static string Get (int set, int id)
            {
            string key = set + "." + id;
            return s_resources.GetString (key) ?? key;
            }
        }
    }
