using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Bentley.ECObjects;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Property;
using Bentley.ECObjects.UI;
using Bentley.MicroStation.Templates.Support;
using Bentley.MicroStation.WinForms.ECPropertyPane;
using Bentley.Internal.MicroStation;
using Bentley.Interop.MicroStationDGN;

using MicroStationExt = Bentley.MicroStation.Templates.Support.TemplateExtensionManager;
using Bentley.Ustn.Raster;
using Bentley.UI;
using Bentley.UI.Controls.WinForms;

using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.MicroStation.WinForms.ECPropertyPane;
using Bentley.MicroStation.InteractiveTools;
using App = Bentley.Interop.MicroStationDGN.Application;
using Bentley.Properties;
using Bentley.Properties.Raster;
using Bentley.RasterManager;

/// <summary>
/// Handles the display and selection of the spiecified geo coordinate system in Save As dialog
/// </summary>
public class SaveAsGCSNameEditor : GCSNameEditor
    {
    /// <summary>
    /// Get the geo coordinate system from the selected save as settings
    /// </summary>
    /// <param name="enumerator">Specified property value enumerator</param>
    /// <returns>MRASTER GeoCoordinateSystem</returns>
    protected override MRasterMstnGCS GetGeoCoordinateSystem (IEnumerator enumerator)
        {
        // Get the geo corrdinate system name from the selected item
        IECPropertyValue propValue = (IECPropertyValue) enumerator.Current;
        // With no value, null is returned and the editor has no current system to show.
        if (null == propValue || propValue.IsNull)
            return null;

        return new MRasterMstnGCS (propValue.StringValue);
        }

    /// <summary>
    /// Set the geo coordinat system for the selected Property
    /// </summary>
    /// <param name="baseGCSName">Selected geo corrdinate system.</param>
    /// <param name="enumerator">Specified property value enumerator</param>
    protected override void SetGeoCoordinateSystem (MRasterMstnGCS baseGCSName, IEnumerator enumerator)
        {
        // do/while handles Current before MoveNext, so the enumerator must already be on the first
        // item.
        do
            {
            IECPropertyValue propValue = (IECPropertyValue) enumerator.Current;
            if (null != propValue && !propValue.IsNull)
                {
                // The reference object is assumed to be MRasterSaveAsSettings; any other type
                // makes the cast null and the next line throws.
                MRasterSaveAsSettings saveAsSettings = propValue.Instance.ReferenceObject as MRasterSaveAsSettings;
                // Both the native settings and the property value get the same name, so the grid
                // and the save stay in step.
                saveAsSettings.RasterFileGCSName = baseGCSName.GetName();

                // set the configure value
                propValue.StringValue = baseGCSName.GetName();
                }
            } while (enumerator.MoveNext());
        }

    /// <summary>
    /// Return only display geotiff supported geographic name list.
    /// </summary>
    /// <param name="enumerator">Selected property value enumerator</param>
    /// <returns>Always true: only geotiff supported Gcs are displayed in the geo list.</returns>
    [return: MarshalAs(UnmanagedType.U1)]
    protected override bool IsOnlyDisplayGeotiffSupportedGCS (IEnumerator enumerator)
        {
        // Restricts the list to systems that GeoTIFF supports.
        return true;
        }
    }


/// <summary>
/// Handles the display and selection of the View Flags.
/// </summary>
public class AttachViewFlagsTypeEditor : ViewFlagsTypeEditor
    {
    /// <summary>
    /// Gets the values of all view attributes
    /// </summary>
    /// <param name="pViewFlags">The array object to collect all the attributes' values</param>
    /// <param name="enumerator">Selected property collection</param>
    protected override void GetViewFlags (bool[] pViewFlags, IEnumerator enumerator)
        {
        // Reads only the current item, so with several selected only the first one's flags are
        // shown.
        IECPropertyValue propValue = (IECPropertyValue) enumerator.Current;
        if (null == propValue || propValue.IsNull)
            return;

        // get the attachment options interface.
        IAttachOptions attachOptions = propValue.Instance.ReferenceObject as IAttachOptions;

        // Copies exactly eight flags; pViewFlags must hold at least eight entries.
        for (int index = 0; index < 8; ++index)
            {
            // attachOptions is null if the reference object does not implement IAttachOptions, and
            // the indexer then throws.
            pViewFlags[index] = attachOptions [index];
            }
        return;
        }
    }


/// <summary>
/// Handles the display and editing of level name.
/// </summary>
public class LevelNameEditor : ECPropertyUITypeEditor
    {
    /// <summary>
    /// Kept in a field so the list event handlers can close the drop-down.
    /// </summary>
    IWindowsFormsEditorService m_edSvc;
    string m_selectedLevelName;
    /// <summary>
    /// Static, so a level name not found in one edit is shared by all instances and kept for later
    /// edits.
    /// </summary>
    static string s_NotFoundLevelName;

    #region Display Valid Level List Methods
    /// <summary>
    /// Generate Level Name list in terms of input parameter:valueIn
    /// </summary>
    /// <param name="valueIn">ProxyLevel Name in the back up settings level</param>
    /// <returns>ArrayList of if the level can be found. or return ArrayList with input name(valueIn) if the level is not found</returns>
    private ArrayList GetLevelArray(string valueIn)
        {
        // Despite the name, true means the name was not found among the model's levels.
        bool bContainsValueIn = true;
        LevelEnumerator en;
        // Enumerates levels of the active model only, not of the attached file.
        en = new LevelEnumerator (Bentley.Internal.MicroStation.ModelReference.Active, true);

        // Locates the selected level in MicroStation level table. 

        // If cannot find the back up level name in the existing layer in the new attached file, 
        // return ArrayList implement with the back up level name.
        string selectedlevelName = valueIn;

        ArrayList list;

        // Get a list of levels within the active model table.
        list = new ArrayList ();
        if (en.MoveNext())
            {
            do
                {
                Bentley.Internal.MicroStation.Level level = en.Current;
                list.Add (level.DisplayName);
                if (level.DisplayName == selectedlevelName)
                    bContainsValueIn = false;

                } while (en.MoveNext());
            }

        // A name not found is kept and added so the current value still shows in the list.
        if (bContainsValueIn)
            {
            // If not running with reference file or can not find the back up level name in the existing levels, add both existing level name and the back up name.
            s_NotFoundLevelName = selectedlevelName;
            // The missing name is added once, as it was not found in the loop.
            list.Add (selectedlevelName);
            }
        else if (s_NotFoundLevelName != null && selectedlevelName != s_NotFoundLevelName)
            {
            // Re-adds an earlier missing name so it can still be chosen; the check for a differing
            // name avoids a duplicate.
            list.Add (s_NotFoundLevelName);
            }

        // Sort the level name list in alphabetical order.
        list.Sort (new System.Collections.CaseInsensitiveComparer ());

        // Not reached if enumeration throws, since no finally block protects it.
        if (en != null)
            en.Dispose();

        return list;
        }

    /// <summary>
    /// This is the shared code for processing the selected item in the list.
    /// It could have been selected with the mouse, the keyboard, or by pressing enter.
    /// </summary>
    private void ProcessSelectedListItem (ListBox listBox)
        {
        // Nothing is selected on a click outside an item; the drop-down then stays open.
        if (null == listBox.SelectedItem)
            return;

        ImageListBoxItem selectedItem = (ImageListBoxItem)listBox.SelectedItem;
        // Read by EditValue after DropDownControl returns.
        this.m_selectedLevelName = selectedItem.Text;
        m_edSvc.CloseDropDown();
        }

    /// <summary>
    /// Mouse Up event listener method. Processes selected item.
    /// </summary>
    private void OnMouseUpInList(object sender, MouseEventArgs eventArgs)
        {
        ProcessSelectedListItem ((ListBox)sender);
        }

    /// <summary>
    /// Enter key pressed event listener method. Processes selected item.
    /// </summary>
    private void OnEnterPressedInList(object sender, EventArgs eventArgs)
        {
        ProcessSelectedListItem ((ListBox)sender);
        }

    #endregion Display Valid Level List Methods

    #region ECUITypeEditor Methods
    /// <summary>
    /// Overrides ECUITypeEditor method.
    /// </summary>
    /// <param name="context">The context object that is used to determine the appropriate editor value</param>
    /// <returns>The UI editor style for this type editor's DisplayName type; gets the editor style as a UITypeEditorEditStyle type.</returns>
    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
        return UITypeEditorEditStyle.DropDown;
        }


    /// <summary>
    /// Provides the ability to display a user interface that allows the user
    /// to modify the DisplayName property.
    /// </summary>
    /// <param name="context">The context object that is used to determine the appropriate editor value.</param>
    /// <param name="provider">Instance of an object that can be used to obtain a reference to edit service at runtime.</param>
    /// <param name="value">The object that represents the category type to use with this editor.</param>
    /// <param name="propertyValue">The ECPropertyValue to edit.</param>
    /// <param name="propertyDescriptor">The ECPropertyDescriptor representing the ECProperty.</param>
    /// <returns>A new value if this method changes the value; otherwise, the original value</returns>
    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
        {
        // Without an instance the value is returned unchanged and no list opens.
        if (null != propertyValue.Instance)
            {
            IWindowsFormsEditorService edSvc = provider.GetService (typeof (IWindowsFormsEditorService)) as IWindowsFormsEditorService;

            m_edSvc = edSvc;

            if (null != edSvc)
                {
                // Get the current level name
                string levelName = (string)value;

                // Save the current Layer name so the correct element in the layer list will be selected
                m_selectedLevelName = levelName;
                ArrayList list;

                // One entry means the only choice is the current level, so the list is not shown.
                list = GetLevelArray(levelName);

                // In the case of the editing level being disabled and unable to drill into it,
                // it would appear there is nothing to change to. If we don't short circuit out
                // of here it would cause our dialog to have no elements in it with 0 height.
                if (1 == list.Count)
                    return value;

                EnterKeyImageListBox styleSetList = new EnterKeyImageListBox ();

                // Populate the LevelName box
                foreach (string item in list)
                    {
                    ImageListBoxItem listItem = new ImageListBoxItem(item);
                    styleSetList.Items.Add(listItem);
                    if (item == m_selectedLevelName)
                        styleSetList.SelectedItem = listItem;
                    }
                
                styleSetList.MouseUp += new MouseEventHandler(OnMouseUpInList);
                styleSetList.EnterPressed += new EventHandler(OnEnterPressedInList);

                // Height is 15 pixels per entry, capped at 200; 10 levels give 150, 20 levels give
                // 200.
                int height = list.Count*15;
                if (height > 200)
                    height = 200;

                styleSetList.Height = height;
                // Blocks until a handler calls CloseDropDown or the drop-down is dismissed.
                edSvc.DropDownControl(styleSetList);
                // A changed name is returned; otherwise the original object is returned unchanged.
                if (m_selectedLevelName != (string)value)
                    value = m_selectedLevelName;
                }
            }
        return value;
    }

    /// <summary>
    /// Overrides ECUITypeEditor method.
    /// </summary>
    /// <param name="context">The context object used to determine the appropriate value.</param>
    /// <param name="propertyValue">The ECPropertyValue of the ECProperty.</param>
    /// <param name="propertyDescriptor">The ECPropertyDescriptor representing the ECProperty.</param>
    /// <returns>GetPaintValueSupported always return false because PaintValue does nothing</returns>
    [return: MarshalAs(UnmanagedType.U1)]
    public override bool GetPaintValueSupported (ITypeDescriptorContext context, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
        {
        // PaintValue draws nothing, so painting is reported as not supported.
        return false;
        }

    /// <summary>
    /// Overrides PaintValue method. PaintValue doesn't do anything, but it is required to be overridden.
    /// </summary>
    /// <param name="args">PaintValueEventArgs</param>
    /// <param name="propertyValue">The ECPropertyValue of the ECProperty.</param>
    /// <param name="propertyDescriptor">The ECPropertyDescriptor representing the ECProperty.</param>
    public override void PaintValue(PaintValueEventArgs args, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
        {
        }
    #endregion ECUITypeEditor Methods
    }
