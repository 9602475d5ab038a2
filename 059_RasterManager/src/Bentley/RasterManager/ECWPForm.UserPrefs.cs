using System;

namespace Bentley.RasterManager
{
public partial class ECWPForm
    {
    /// <summary>Fills the address list from the raster user preferences.</summary>
    private unsafe void LoadUserPrefs()
        {
        RasterUserprefs* prefs = Module1.mdlRasterUserprefs_get();
        ComboBoxValuesFromSemicolonSeparatedString(new string(prefs->ecwpServers));
        if (urlComboBox.Items.Count > 0)
            urlComboBox.Text = urlComboBox.Items[0].ToString();
        }

    /// <summary>Keeps the address list (typed address first) in the raster user preferences and saves them.</summary>
    private unsafe void SaveUserPrefs()
        {
        string entries = ComboBoxValuesToSemicolonSeparatedString();
        RasterUserprefs* prefs = Module1.mdlRasterUserprefs_get();
        int count = Math.Min(entries.Length, 799);
        for (int i = 0; i < count; i++)
            prefs->ecwpServers[i] = entries[i];
        prefs->ecwpServers[count] = '\0';
        Module1.mdlRasterUserprefs_save(0);
        }
    }
}
