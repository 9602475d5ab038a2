using System.Windows.Forms;

namespace Bentley.WmsClient
   {
   class WmsMapTreeView : Bentley.UI.Controls.WinForms.MultiSelectTreeView
      {
      protected override CreateParams CreateParams
         {
         get 
            {
            CreateParams cp = base.CreateParams;

            // Clear TVS_NOTOOLTIPS so that node tooltips are shown.
            cp.Style &= ~0x00000080;

            return cp;
            }
         }
      }

   class WmsMapComboBox : System.Windows.Forms.ComboBox
      {
      // Keep the RETURN key from reaching the form's default button.
      protected override bool ProcessDialogKey(Keys keyData)                                        
         {
         // Returning false stops Return from being handled as a dialog key, so it does not press
         // the form's default button.
         if(Keys.Return == keyData)
            return false;
         return base.ProcessDialogKey (keyData);
         }
      };

   }
