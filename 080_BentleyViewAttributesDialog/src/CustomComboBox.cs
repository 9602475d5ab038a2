/*
 * A combo box that clears any selected text after each resize, once base handling has run.
 */
using System;
using System.Windows.Forms;

internal class CustomComboBox : System.Windows.Forms.ComboBox
    {
    protected override void OnResize(System.EventArgs args)
        {
        base.OnResize(args);
        this.SelectionLength = 0;
        }
    }
