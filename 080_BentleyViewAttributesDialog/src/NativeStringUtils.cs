namespace Bentley.ViewAttributesDialog
{
    /// <summary>
    /// Turns the native strings the host hands out into managed ones.
    /// </summary>
    internal static unsafe class NativeStringUtils
    {
        /// <summary>The zero-ended UTF-16 text; null for a null pointer.</summary>
        public static string GetString(char* text)
        {
            return null == text ? null : new string(text);
        }
    }
}
