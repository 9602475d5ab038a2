// Stand-in for the EC object framework: the rule for class and property names: a letter or '_' first, then
// letters, digits and '_'.
namespace Bentley.ECObjects
{
    public static class ECNameValidation
    {
        /// <summary>Throws when the name is not a valid EC name.</summary>
        public static void Validate (string name)
        {
            if (!IsValid (name))
                throw new Bentley.ECObjects.Instance.ECObjectsException.ArgumentError ("InvalidECName", name);
        }

        public static bool IsValid (string name)
        {
            if (string.IsNullOrEmpty (name) || !(char.IsLetter (name[0]) || '_' == name[0]))
                return false;
            foreach (char c in name)
                if (!(char.IsLetterOrDigit (c) || '_' == c))
                    return false;
            return true;
        }
    }
}
