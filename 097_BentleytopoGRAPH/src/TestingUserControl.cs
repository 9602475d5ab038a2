/*
 * Shows trace output in a list box inside a WinForms user control. The constructor builds the list
 * box, then registers a nested TraceListener that sends every Write and WriteLine message to
 * AddMessage. The Disposed handler removes that listener again. AddMessage appends each message
 * and, once the list is taller than the box, scrolls so the newest page is visible.
 */
using System;
using System.Windows.Forms;

using System.Diagnostics;

namespace Bentley.topoGRAPH
{
  public class TestingUserControl : UserControl
  {
    /// <summary>
    /// Owned by this control: created in the constructor, then removed from Trace.Listeners,
    /// disposed and set to null when the control is disposed.
    /// </summary>
    private MstnTraceListener m_traceListener;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.ListBox messageListBox;

    public TestingUserControl ()
    {
      this.InitializeComponent ();
      m_traceListener = new MstnTraceListener (this);
      Trace.Listeners.Add (m_traceListener);
      // Trace.Listeners is global, so without this handler the listener would stay registered and
      // keep sending messages to a disposed control.
      Disposed += TestingUserControl_Disposed;
    }

    void TestingUserControl_Disposed (object sender, EventArgs e)
    {
      // The null reset below makes any later run of this handler do nothing.
      if (m_traceListener == null)
        return;
      Trace.Listeners.Remove (m_traceListener);
      m_traceListener.Dispose ();
      m_traceListener = null;
    }
    
    public void AddMessage (string msg)
    {
      ListBox listBox = messageListBox;

      listBox.Items.Add (msg);

      // if the preferred height is more than the current height of the listbox
      // then show the last item
      // else show from top of list box
      if (listBox.PreferredHeight >= listBox.Height)
      {
        // Index 0 always exists here because an item was just added. Example: Height 147 and item
        // height 13 give 11 lines per page, so with 20 items TopIndex becomes 9 and items 9 to 19
        // are shown.
        int itemHeight = listBox.GetItemHeight (0);
        int linesPerPage = listBox.Height / itemHeight;
        int firstItemIndex = listBox.Items.Count - linesPerPage;

        // Test for <0 if the userControl were being used as designed, this would never happen.
        // If this code were to be used externally, an error may get thrown.
        if (firstItemIndex < 0)
          return;

        listBox.TopIndex = firstItemIndex;
      }
    }

    protected override void Dispose (bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose ();
      }
      base.Dispose (disposing);
    }

    private void InitializeComponent ()
    {
      messageListBox = new System.Windows.Forms.ListBox ();
      this.SuspendLayout ();
      // 
      // messageListBox
      // 
      messageListBox.Dock = System.Windows.Forms.DockStyle.Fill;
      messageListBox.FormattingEnabled = true;
      messageListBox.Location = new System.Drawing.Point (0, 0);
      messageListBox.Name = "messageListBox";
      messageListBox.Size = new System.Drawing.Size (150, 147);
      messageListBox.TabIndex = 0;
      messageListBox.SelectionMode = SelectionMode.One;
      // 
      // TestingUserControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF (6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add (messageListBox);
      this.Name = "TestingUserControl";
      this.ResumeLayout (false);

    }

    #region Trace Listener
    public class MstnTraceListener : TraceListener
    {
      TestingUserControl m_mstnTranscriptForm;
      public MstnTraceListener (TestingUserControl mstnTranscriptForm)
      {
        m_mstnTranscriptForm = mstnTranscriptForm;
      }
      /// <summary>
      /// Write and WriteLine both add a separate entry, so a Write followed by a WriteLine produces
      /// two list lines, not one joined line.
      /// </summary>
      public override void Write (string message)
      {
        m_mstnTranscriptForm.AddMessage (message);
      }
      public override void WriteLine (string message)
      {
        m_mstnTranscriptForm.AddMessage (message);
      }
    }
    #endregion
  }
}
