/*
 * Provides shared helpers for the dialog: fixed-size icon lookup, localized string lookup with a
 * visible fallback, an integer maximum, and an empty nullable int factory.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Reflection;
using Bentley.UI.Controls.WinForms.GroupPanel;

namespace Bentley.ViewAttributesDialog
{
    internal struct Constants
    {
        public static Size ToggleButtonIconSize
        {
            get { return new Size (16, 16); }
        }
    }

    internal sealed partial class Utils
    {
        /// <summary>
        /// The icon size comes from the group panel renderer's header size, not from the fixed
        /// toggle size.
        /// </summary>
        public static Bitmap GetHeaderIcon (string key, GroupPanel group)
        {
            Size iconSize = group.Renderer.HeaderIconSize;
            return GetIconByName ((key), ref iconSize);
        }

        public static Bitmap GetToggleIcon (string key)
        {
            Size iconSize = Constants.ToggleButtonIconSize;
            return GetIconByName (key, ref iconSize);
        }

        public static string GetLocalizedString (string key)
        {
            // The resource manager is created lazily on first use and then reused for every later
            // lookup.
            if (null == s_localizableStringResMgr)
                {
                Assembly assembly = Assembly.GetExecutingAssembly ();
                s_localizableStringResMgr = new ResourceManager ("LocalizableStrings", assembly);
                }

            string localizedString = s_localizableStringResMgr.GetString (key);
            // A missing key returns a marked placeholder. For example, a missing "TOOLTIP_Snap"
            // returns "XX-TOOLTIP_Snap-XX".
            return localizedString ?? (string.Format ("XX-{0}-XX", key));
        }

        public static int Max (params int[] @params)
        {
            // With no arguments the loop never runs, and the result is -Int32.MaxValue.
            int val = -Int32.MaxValue;

            for (int ii = 0; ii < @params.Length; ii++)
                {
                if (@params [ii] > val)
                    val = @params [ii];
                }

            return val;
        }


        public static int? CreateBlankInt ()
        {
            // Returns an int? without a value, that is, null.
            return new int? ();
        }

        private static ResourceManager s_localizableStringResMgr = null;
    }
}
