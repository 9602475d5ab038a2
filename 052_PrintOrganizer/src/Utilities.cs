/*
 * Shared static helpers for the print organizer's dialogs and commands. They cover localized
 * resource strings and user messages sent to the MessageHandler singleton, configuration-variable
 * lookups, print style and printer creation through App.PrintManager, and file and folder checks
 * through FileSpec, FUTools and the active document's FileManager. Drag-and-drop support parses
 * XML nested inside Html or UnicodeText drag data, resolves design-link monikers in the active
 * project link tree, and writes the objects it finds back into the drag data. Print set helpers
 * walk folders to collect print definitions and their closest shared folder, and a stable merge
 * sort works on any one-dimensional Array. Print style managers and printers created here are
 * closed or released before returning, unless the printer is itself the result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using Bentley.Geometry;

using Bentley.Print;
using Bentley.MicroStation;
using Bentley.MicroStation.Print;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Interop;

using Bentley.MicroStation.Windowing;

using Bentley.MicroStation.WinForms;

using Bentley.UI.Controls.WinForms;

using Bentley.DesignLinks;

namespace PrintOrganizer
{
    /// <summary>
    /// Has no fields, so each helper depends only on its arguments and on application singletons
    /// such as App, MessageHandler, AppTreeView, AppListView and DocumentManager.
    /// </summary>
    internal static class Utilities
    {
      /// <summary>
      /// Filter used by GetDataFromXML. It returns true when a node found by tag name should
      /// contribute data; isMicrostationDesignLinksList and IsMicrostationModelsDialogList match on
      /// the node's formatName attribute.
      /// </summary>
      private delegate bool NodeValidator(XmlNode node);

      /// <summary>
      /// Passes the dialog's window handle, the help file from GetChmFile and the helpTag keyword
      /// to HHInterop.HtmlHelp_ALINK_Lookup.
      /// </summary>
      public static void ShowDialogHelp(Form dlg, string helpTag)
      {
        // If any modifier key (Shift, Ctrl or Alt) is held when help is requested, the method
        // returns without showing help.
        if ((System.Windows.Forms.Control.ModifierKeys) != Keys.None)
        {
            return;
        }
        HHInterop.HtmlHelp_ALINK_Lookup(dlg.Handle.ToInt32(), GetChmFile(), helpTag);
      }

      /// <summary>
      /// Swaps two controls visually by position only. The replacer is moved onto the replacee's
      /// location and the visibility of the two is exchanged. Size, parent and tab order are left
      /// untouched, and the hidden control stays in its container. If either argument is null,
      /// nothing changes.
      /// </summary>
      public static void ReplaceControl(Control ctrlReplacee, Control ctrlReplacer)
      {
          if (ctrlReplacee == null || ctrlReplacer == null)
          {
              return;
          }

          // The location is copied before the visibility changes, so the replacer never appears at
          // its old position.
          ctrlReplacer.Location = ctrlReplacee.Location;
          ctrlReplacee.Visible = false;
          ctrlReplacer.Visible = true;
      }

      /// <summary>
      /// Moves keyboard focus to the control. Null is ignored.
      /// </summary>
      public static void SetFocusToControl(Control ctrl)
      {
          if (ctrl == null)
          {
              return;
          }
          // For a TextBox the whole text is selected first, so the next keystroke replaces the
          // existing value instead of adding to it.
          if (ctrl is TextBox)
          {
              (ctrl as TextBox).SelectAll();
          }
          ctrl.Focus();
      }

      /// <summary>
      /// Meant to be paired with SetButtonStateOnMouseLeave. On hover, the standard style shows the
      /// button's normal border and background.
      /// </summary>
      public static void SetButtonStateOnMouseEnter(Button btn)
      {
          if (btn == null)
          {
              return;
          }
          btn.FlatStyle = FlatStyle.Standard;
      }

      /// <summary>
      /// Returns the button to a borderless flat look. Setting BorderSize to 0 before switching to
      /// FlatStyle.Flat keeps the flat border from being drawn.
      /// </summary>
      public static void SetButtonStateOnMouseLeave(Button btn)
      {
          if (btn == null)
          {
              return;
          }
          btn.FlatAppearance.BorderSize = 0;
          btn.FlatStyle = FlatStyle.Flat;
      }

      /// <summary>
      /// Replaces the text box contents and scrolls so the end of the text is visible. A null text
      /// box or null text leaves the box unchanged.
      /// </summary>
      public static void SetTextboxTextAndScroll(TextBox textbox, string text)
      {
          if (textbox == null || text == null)
          {
              return;
          }
          textbox.Text = text;

          // Scroll text to end.
          if (textbox.Text.Length > 0)
          {
              // Placing a zero-length selection after the last character puts the caret at the
              // end, and ScrollToCaret then brings that position into view. Empty text skips this
              // step.
              textbox.Select(textbox.Text.Length, 0);
              textbox.ScrollToCaret();
          }
      }

      // Trim double quotes and spaces from ends of a string.
      public static string TrimQuotes(string str)
      {
          if (string.IsNullOrEmpty(str))
          {
              return str;
          }
          // Removes any run of double-quote characters and spaces from both ends, in any mix. For
          // example, `  "C:\my dir" ` becomes `C:\my dir`. Quotes inside the string are kept, and
          // null or empty input is returned as given.
          return str.Trim(new char[] {'\u0022', ' '});
      }

      /// <summary>
      /// Parses a number with invariant-culture rules, so "1.5" and "-2e3" succeed, while "1,5" and
      /// "1,000" fail because NumberStyles.Float does not allow a group separator. On success,
      /// dblval holds the parsed value.
      /// </summary>
      public static bool IsDouble(string str, out double dblval)
      {
          // Default value as -1
          dblval = -1.0;

          // String is invalid
          if (str == null)
              return false;

          str.Trim();

          //If string is empty
          if (str.Length == 0) return false;

          // double.TryParse sets dblval to 0 when it fails, so the -1 default survives only for
          // null or zero-length input.
          return double.TryParse(str, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out dblval);
      }

      /// <summary>
      ///Accesses the localized resource strings for a specified key.
      /// </summary>
      ///<param name="rsckey">Localized resource string key</param>
      ///<returns>a localized string</returns>
      public static string GetResourceString(string rsckey)
      {
          // Looks up the key in the LocalizableStrings resources for the culture that class
          // currently reports.
          CultureInfo culture = LocalizableStrings.Culture;
          string str = LocalizableStrings.ResourceManager.GetString(rsckey, culture);
          if (string.IsNullOrEmpty(str))
          {
              // A missing or empty resource never yields null or an empty string. It yields a
              // visible marker: key "LABEL_X" becomes "--<LABEL_X>--", so untranslated keys show
              // up in the UI instead of blank text.
              return string.Format("--<{0}>--", rsckey);
          }
          return str;
      }

      /// <summary>
      /// Format a (local) string.
      /// </summary>
      /// <param name="rsckeyFormatString">Format string resource key</param>
      /// <param name="args">List of parameters to use</param>
      /// <returns>Formatted string</returns>
      public static string FormatString(string rsckeyFormatString, params object[] args)
      {
          // GetResourceString never returns an empty string, so the value used for formatting is
          // either the localized pattern or the "--<key>--" marker.
          string formatStr = GetResourceString(rsckeyFormatString);
          if (string.IsNullOrEmpty(formatStr))
          {
              return string.Format("--<{0}>--", rsckeyFormatString);
          }
          // The arguments are substituted into the localized pattern. If the key was missing, the
          // marker has no placeholders, so the arguments are simply dropped from the output.
          return string.Format(formatStr, args);
      }

      /// <summary>
      /// Format a (local) string for window boundary issues.
      /// </summary>
      /// <param name="rsckeyFormatString">format string resource key</param>
      /// <param name="reducableString">string containing path/designfilename which is reducable if required</param>
      /// <param name="nonReducableString">non reducable string such as printsetname</param>
      /// <returns>Formatted string</returns>
      public static string FormatStringForWindowTitle(string rsckeyFormatString, string reducableString, string nonReducableString)
      {
          // Shortens only the reducable argument, and only when the whole title would be too long.
          // The non-reducable argument is always kept complete.
          string formatStr = GetResourceString(rsckeyFormatString);
          if (string.IsNullOrEmpty(formatStr))
          {
              return FormatString(rsckeyFormatString, reducableString, nonReducableString);
          }

          string ellipses = "...";
          // The estimated fixed length is the pattern length minus 6 plus the non-reducable text.
          // Example: a 30-character pattern and a 10-character print set name give 34, so
          // available is 126 - 34 = 92.
          int strlen = formatStr.Length - 6 + nonReducableString.Length;
          int available = 126 - strlen; // 126: Approximately the number of characters which will make the string fit within the window boundary

          // When the reducable string fits within the available count, the title is formatted with
          // both strings unchanged.
          if (reducableString.Length <= available)
          {
              return FormatString(rsckeyFormatString, reducableString, nonReducableString);
          }

          // The reducable string is cut to leave room for the ellipsis. With available = 92, a
          // 150-character path keeps its first 89 characters plus "...", which gives exactly 92
          // characters.
          reducableString = reducableString.Substring(0, available - ellipses.Length) + ellipses;
          return FormatString(rsckeyFormatString, reducableString, nonReducableString);
      }

      /// <summary>
      /// Create a message
      /// </summary>
      /// <param name="text">Message text</param>
      /// <param name="details">Message details</param>
      /// <param name="severity">Message severity level</param>
      /// <param name="isAlert">Is this an alert message</param>
      /// <returns>A message instance</returns>
      public static IUserMessage CreateMessage(string text, string details, UserMessageSeverity severity, bool isAlert)
      {
          // The fourth UserMessage argument is passed as null by every message helper in this
          // class. The message is only built here; the Display methods send it to the
          // MessageHandler.
          IUserMessage message = new UserMessage(severity, text, details, null, isAlert);
          return message;
      }

      /// <summary>
      /// Create an info message.
      /// </summary>
      /// <param name="isAlert">Is this a alert message</param>
      /// <param name="rscKey">Resource key of the message</param>
      /// <param name="args">Message parameters</param>
      /// <returns>IUserMessage object of severity info</returns>
      public static IUserMessage CreateInfoMessage(bool isAlert, string rscKey, params object[] args)
      {
          // The Create*Message helpers differ only in severity. Each formats the localized pattern
          // for rscKey with args through FormatString and puts the result in the message text,
          // with no details.
          string msg = FormatString(rscKey, args);
          IUserMessage message = new UserMessage(UserMessageSeverity.Info, msg, null, null, isAlert);
          return message;
      }

      /// <summary>
      /// Create an warn message.
      /// </summary>
      /// <param name="isAlert">Is this a alert message</param>
      /// <param name="rscKey">Resource key of the message</param>
      /// <param name="args">Message parameters</param>
      /// <returns>IUserMessage object of severity warn</returns>
      public static IUserMessage CreateWarnMessage(bool isAlert, string rscKey, params object[] args)
      {
          string msg = FormatString(rscKey, args);
          IUserMessage message = new UserMessage(UserMessageSeverity.Warning, msg, null, null, isAlert);
          return message;
      }
      /// <summary>
      /// Create an error message.
      /// </summary>
      /// <param name="isAlert">Is this a alert message</param>
      /// <param name="rscKey">Resource key of the message</param>
      /// <param name="args">Message parameters</param>
      /// <returns>IUserMessage object of severity error</returns>
      public static IUserMessage CreateErrorMessage(bool isAlert, string rscKey, params object[] args)
      {
          string msg = FormatString(rscKey, args);
          IUserMessage message = new UserMessage(UserMessageSeverity.Error, msg, null, null, isAlert);
          return message;
      }

      /// <summary>
      /// Create a message describing print style applied
      /// </summary>
      /// <param name="rscKey">Resource key of the message string</param>
      /// <param name="printStyle">The printstyle</param>
      /// <returns>IUserMessage object of severity info</returns>
      public static IUserMessage CreatePrintStyleAppliedMessage(string rscKey, IPrintStyle printStyle)
      {
          // The message text comes from the resource key alone, with no arguments. The details
          // list every style that was merged into printStyle.
          string msg = FormatString(rscKey);
          IUserMessage ret;
          StringBuilder details = new StringBuilder();
          foreach (PrintStyleName name in printStyle.MergeList)
          {
              // Each merged style adds one line in the form "- <name> (<source file>)". For
              // example, two merged styles give two newline-terminated lines.
              details.AppendFormat("- {0} ({1})\n", name.Name, name.SourceFileName);
          }
          // When MergeList is empty, the details are null instead of an empty string, so the
          // message carries no empty details section.
          ret = new UserMessage(UserMessageSeverity.Info, msg, (details.Length==0)?null:details.ToString(), null, false);
          return ret;
      }

      /// <summary>
      /// Convenience overload that displays a non-alert message.
      /// </summary>
      public static void DisplayMessage(string text, string details, UserMessageSeverity severity)
      {
          DisplayMessage(text, details, severity, false);
      }

      /// <summary>
      /// Builds the message with CreateMessage and hands it straight to the MessageHandler
      /// singleton for display.
      /// </summary>
      public static void DisplayMessage(string text, string details, UserMessageSeverity severity, bool isAlert)
      {
          IUserMessage message = CreateMessage(text, details, severity, isAlert);
          MessageHandler.GetInstance().DisplayMessage(message);
      }

      /// <summary>
      /// Display an info message.
      /// </summary>
      /// <param name="isAlert">Is this a alert message</param>
      /// <param name="rscKey">Resource key of the message</param>
      /// <param name="args">Message parameters</param>
      public static void DisplayInfoMessage(bool isAlert, string rscKey, params object[] args)
      {
          // The Display*Message helpers call the matching Create*Message helper and pass the
          // result to MessageHandler.
          IUserMessage message = CreateInfoMessage(isAlert, rscKey, args);
          MessageHandler.GetInstance().DisplayMessage(message);
      }

      /// <summary>
      /// Display an warn message.
      /// </summary>
      /// <param name="isAlert">Is this a alert message</param>
      /// <param name="rscKey">Resource key of the message</param>
      /// <param name="args">Message parameters</param>
      public static void DisplayWarnMessage(bool isAlert, string rscKey, params object[] args)
      {
          IUserMessage message = CreateWarnMessage(isAlert, rscKey, args);
          MessageHandler.GetInstance().DisplayMessage(message);
      }

      /// <summary>
      /// Display an error message.
      /// </summary>
      /// <param name="isAlert">Is this a alert message</param>
      /// <param name="rscKey">Resource key of the message</param>
      /// <param name="args">Message parameters</param>
      public static void DisplayErrorMessage(bool isAlert, string rscKey, params object[] args)
      {
          IUserMessage message = CreateErrorMessage(isAlert, rscKey, args);
          MessageHandler.GetInstance().DisplayMessage(message);
      }

      /// <summary>
      /// Unlike the other display helpers, formatStr is used as a literal format pattern and is not
      /// a resource key, so no localization lookup takes place.
      /// </summary>
      public static void DisplayMessage(UserMessageSeverity severity, bool isAlert, string formatStr, params object[] args)
      {
          string msg = string.Format(formatStr, args);
          IUserMessage message = new UserMessage(severity, msg, null, null, isAlert);
          MessageHandler.GetInstance().DisplayMessage(message);
      }

      // Get the value of the configuration variable substituted for any nested configuration variables.
      public static string GetExpandedConfigVar(string variable)
      {
          // Both wrappers delegate to MdlConfigVar; this one returns the variable's value with
          // nested configuration variables substituted, as noted above.
          return MdlConfigVar.GetExpandedConfigVar(variable);
      }

      public static string ExpandConfigVar(string variable)
      {
          return MdlConfigVar.ExpandConfigVar(variable);
      }

      /// <summary>
      /// Expand specified config variable to bool. Return false if the value is
      /// false, FALSE or 0, true if it is true, TRUE or 1, and the default value
      /// if the variable can't be expanded or has any other value.
      /// </summary>
      /// <param name="variable">Configuration variable  to be expanded.</param>
      /// <returns>True or False</returns>
      public static bool GetConfigVarBoolValue(string variable, bool defaultValue)
      {
          // Expands through Environment.ExpandVariable rather than MdlConfigVar. If the variable
          // is undefined or expands to an empty string, defaultValue is returned.
          string str = Bentley.Internal.MicroStation.Environment.ExpandVariable(variable);
          if (string.IsNullOrEmpty(str))
          {
              return defaultValue;
          }
          // "true" is matched ignoring case, so "TRUE" and "True" both qualify, while "1" must
          // match exactly. A value such as "yes" or " 1" falls through both checks to
          // defaultValue.
          if (string.Compare(str, "true", true) == 0 || string.Compare(str, "1") == 0)
          {
              return true;
          }
          if (string.Compare(str, "false", true) == 0 || string.Compare(str, "0") == 0)
          {
              return false;
          }
          return defaultValue;
      }

      /// <summary>
      /// Returns the text before the first separator. With ';', "C:/a/;C:/b/" gives "C:/a/". Null
      /// or empty input gives null.
      /// </summary>
      public static string GetFirstDirInSearchPath(string searchPath, char searchPathSeparator)
      {
          string ret = null;
          if (!string.IsNullOrEmpty(searchPath))
          {
              int endindex = searchPath.IndexOf(searchPathSeparator);
              // The test is endindex > 0, not >= 0. A path that starts with the separator, such as
              // ";C:/b/", has endindex 0 and is returned whole, as is a path with no separator
              // (-1).
              ret = (endindex>0)? searchPath.Substring(0, endindex) : searchPath;
          }
          return ret;
      }

      /// <summary>
      /// Expands msVariable first. If it is undefined or empty, defaultValue is returned; otherwise
      /// the first directory of the expanded search path is returned.
      /// </summary>
      public static string GetFirstDirInSearchPath(string msVariable, char searchPathSeparator, string defaultValue)
      {
          string searchpath = Bentley.Internal.MicroStation.Environment.ExpandVariable(msVariable);
          string ret;
          if (string.IsNullOrEmpty(searchpath))
          {
              ret=defaultValue;
          }
          else
          {
              ret=GetFirstDirInSearchPath(searchpath, searchPathSeparator);
          }
          return ret;
      }

      /// <summary>
      /// Get the specified printstyle object.
      /// </summary>
      /// <param name="name">Name of the printstyle object</param>
      /// <returns>Printstyle instance with the requested name</returns>
      public static IPrintStyle GetPrintStyleByName(string name)
      {
          if (string.IsNullOrEmpty(name))
          {
              return null;
          }

          // A print style manager is created for each lookup and closed before returning; the
          // style found is returned after its manager has been closed.
          IPrintStyleManager psm = App.PrintManager.CreatePrintStyleManager();
          // The name is wrapped in a PrintStyleName with a null first argument. A null result
          // means no style of that name was found.
          IPrintStyle ret = psm.GetPrintStyleByName(new PrintStyleName(null, name));
          psm.Close();
          return ret;
      }

      /// <summary>
      /// Get the specified printstyle object.
      /// </summary>
      /// <param name="name">Name of the printstyle object</param>
      /// <param name="filterVar">A microstation variable which yields additional library paths to search</param>
      /// <returns>Printstyle instance with the requested name</returns>
      public static IPrintStyle GetPrintStyleByName(string name, string filterVar)
      {
          if (string.IsNullOrEmpty(name))
          {
              return null;
          }

          // Same as the one-argument overload, except that the manager is created with filterVar,
          // the variable whose value supplies extra library paths to search.
          IPrintStyleManager psm = App.PrintManager.CreatePrintStyleManager(filterVar);
          IPrintStyle ret = psm.GetPrintStyleByName(new PrintStyleName(null, name));
          psm.Close();
          return ret;
      }

      /// <summary>
      /// Create the default print style object.
      /// </summary>
      /// <returns>Printstyle instance merged from all default printstyles</returns>
      public static IPrintStyle GetDefaultPrintStyle()
      {
          // The manager is created with MS_PRINTORGANIZER_DEFANDPRTPRINTSTYLE_LIBLIST, the same
          // variable GetPrinterPrintStyle uses, so both draw on the same set of libraries.
          IPrintStyleManager psm = App.PrintManager.CreatePrintStyleManager("MS_PRINTORGANIZER_DEFANDPRTPRINTSTYLE_LIBLIST");

          // Get the user Printstyles and the design file Printstyles and merge the default ones.
          ICollection<IPrintStyle> userStyles= psm.GetPrintStyles(false, true);
          // The two boolean flags select the design-file styles here and the user styles on the
          // line above. Both collections are read before the manager is closed.
          ICollection<IPrintStyle> dgnStyles = psm.GetPrintStyles(true, false);
          IPrintStyle ret = null;
          // User default styles are merged first and design-file default styles after them, so the
          // resulting MergeList follows that order. The result object is created only when the
          // first default style is found.
          foreach (IPrintStyle style in userStyles)
          {
              if (style.IsDefaultStyle == true)
              {
                  if (ret == null)
                  {
                      ret = App.PrintManager.CreatePrintStyle();
                  }
                  ret.Merge(style);
              }
          }
          // Design-file defaults are merged into the same result as the user defaults. Whatever
          // Merge does with conflicting settings decides how overlaps are resolved.
          foreach (IPrintStyle style in dgnStyles)
          {
              if (style.IsDefaultStyle == true)
              {
                  if (ret == null)
                  {
                      ret = App.PrintManager.CreatePrintStyle();
                  }
                  ret.Merge(style);
              }
          }
          psm.Close();
          if (ret != null)
          {
              // If no style is marked as default, null is returned. Otherwise the merged result is
              // marked as RuleSet.
              ret.Type = PrintStyleType.RuleSet;
          }
          return ret;
      }

      // Get the printstyles from a file
      public static void ReadPrintStylesFromFile(FileSpec inputFspec, List<IPrintStyle> printStyleList)
      {
          // Adds to printStyleList every PrintStyle element in the XML file that the print manager
          // can initialize from. The list is not cleared first, and elements that fail to
          // initialize are skipped without notice.
          if ((inputFspec == null) || (printStyleList==null))
          {
              return;
          }
          try
          {
              XmlDocument doc = new XmlDocument();
              // With no resolver, Load does not fetch external DTDs or entities that the file
              // refers to.
              doc.XmlResolver = null;
              doc.Load(inputFspec.Ufs);
              XmlElement root = doc.DocumentElement;
              // Any other root element returns without reading anything and without a message.
              if (string.Compare(root.Name, "PrintStyles", false) != 0 /*case sensitive*/ )
              {
                  return;
              }
              // GetElementsByTagName matches PrintStyle elements at any depth below the root, not
              // only its direct children.
              XmlNodeList allNodes = doc.GetElementsByTagName("PrintStyle");
              foreach (XmlNode childNode in allNodes)
              {
                  string printStyleXmlString = childNode.OuterXml;
                  IPrintStyle printStyle = App.PrintManager.CreatePrintStyle();
                  // Each element is passed as its own XML string to a new print style, and only
                  // styles whose initialization succeeds are kept.
                  if (printStyle.InitializeFromXml(printStyleXmlString))
                  {
                      printStyleList.Add(printStyle);
                  }
              }
          }
          catch (Exception ex)
          {
              // Load or parse errors are shown in a message box instead of being thrown. Styles
              // added before the error remain in the list.
              MessageBox.Show(ex.Message, "Exception thrown: ExportXML ()", MessageBoxButtons.OK, MessageBoxIcon.Error);
          }
      }

      // Write printstyles to a file
      public static void WritePrintStylesToFile(FileSpec outputFspec, List<IPrintStyle> printStyleList)
      {
          // An empty list returns before any file is created, so an existing file is left
          // untouched.
          if ((outputFspec == null) || (printStyleList == null) || printStyleList.Count == 0)
          {
              return;
          }
          try
          {
              XmlDocument doc = new XmlDocument();
              // The document has no element yet, so DocumentElement is null, and InsertBefore with
              // a null reference child appends. The declaration, the comment and then the root
              // therefore end up in that order.
              XmlDeclaration xmlDeclaration = doc.CreateXmlDeclaration("1.0", "utf-8", null);
              doc.InsertBefore(xmlDeclaration, doc.DocumentElement);
              // The header comment names the active design file when the save happens, not where
              // each style came from.
              string comment = String.Format("Print Styles from dgn file {0}", Bentley.Internal.MicroStation.Session.Instance.GetActiveFileName());
              XmlComment xmlComment = doc.CreateComment(comment);
              doc.InsertBefore(xmlComment, doc.DocumentElement);
              XmlElement rootElement = doc.CreateElement("PrintStyles");
              doc.AppendChild(rootElement);
              foreach (IPrintStyle printStyle in printStyleList)
              {
                  // Each style serializes itself to an XML string. That string is parsed into its
                  // own document, and its root is deep-imported, because a node can only be
                  // appended to the document that owns it.
                  string printStyleXmlString = printStyle.WriteToXml();
                  XmlDocument childDoc = new XmlDocument();
                  childDoc.LoadXml(printStyleXmlString);
                  XmlNode childNode = doc.ImportNode(childDoc.DocumentElement, true);
                  doc.DocumentElement.AppendChild(childNode);
              }
              // A successful save reports the file name through an info message and then empties
              // the caller's list, so the same list is not written again. If saving fails, the
              // list is kept.
              doc.Save(outputFspec.Ufs);
              IUserMessage message = Utilities.CreateInfoMessage(false, "MESSAGE_PrintStyleFileSaved", outputFspec.Ufs);
              MessageHandler.GetInstance().DisplayMessage(message);
              printStyleList.Clear();
          }
          catch (Exception ex)
          {
              MessageBox.Show(ex.Message, "Exception thrown: ExportXML ()", MessageBoxButtons.OK, MessageBoxIcon.Error);
          }
      }

      /// <summary>
      /// Get the printstyle from the printer object.
      /// </summary>
      /// <param name="printer">A printer object</param>
      /// <returns>The cloned printstyle associated with the printer object.<br/>
      /// The clone's <b> PrintStyleType </b> is set to Printer.</returns>
      public static IPrintStyle GetPrinterPrintStyle(IPrinter printer)
      {
          // Returns a copy of the print style named by the printer, with its Type set to Printer.
          // Null is returned when the printer is null, names no style, or the name is not found in
          // the configured libraries.
          if (printer==null)
          {
              return null;
          }
          string printStyleName = null;
          IPrintStyle chosen = null;
          IPrintStyle ret = null;

          printStyleName = printer.PrintStyleName;
          if (string.IsNullOrEmpty(printStyleName))
          {
              return null;
          }

          chosen = GetPrintStyleByName( printStyleName, "MS_PRINTORGANIZER_DEFANDPRTPRINTSTYLE_LIBLIST" );
          if (chosen != null)
          {
              // Type is changed on the clone, so the style returned by the lookup keeps its own
              // Type.
              ret = (IPrintStyle) chosen.Clone();
              ret.Type = PrintStyleType.Printer;
          }
          return ret;
      }

      /// <summary>
      /// Creates a printer configured from the given printer configuration file. On failure the
      /// half-made printer is released and null is returned. On success the caller receives the
      /// printer; elsewhere in this class, printers are released with Release after use.
      /// </summary>
      public static IPrinter CreatePrinterFromPltcfgFspec(FileSpec pltcfgFspec)
      {
          if (pltcfgFspec==null)
          {
              return null;
          }
          IPrinter ret = App.PrintManager.CreatePrinter();
          if (!ret.InitializeFromPrncfgFile(pltcfgFspec))
          {
              ret.Release();
              return null;
          }
          return ret;
      }

      /// <summary>
      /// Same pattern as CreatePrinterFromPltcfgFspec, but the printer is initialized from a
      /// built-in configuration type instead of a file.
      /// </summary>
      public static IPrinter CreatePrinterFromPrncfgType(PrinterDriverConfigurationType prncfgType)
      {
          IPrinter ret = App.PrintManager.CreatePrinter();
          if (!ret.InitializeFromPrncfgType(prncfgType))
          {
              ret.Release();
              return null;
          }
          return ret;
      }

      /// <summary>
      /// Get an image corresponding to the icon.
      /// </summary>
      /// <param name="iconName">Microstation Icon name</param>
      /// <returns>An image instance</returns>
      public static Image GetNamedImage(string iconName, Size size)
      {
          // Loads the named PNG icon at the requested size. Size is passed by reference to the
          // icon constructor.
          Bentley.MicroStation.WinForms.Icon icon = 
              new Bentley.MicroStation.WinForms.Icon(
                  iconName,
                  Bentley.MicroStation.IconType.Png,
                  Bentley.MicroStation.IconStyle.Normal,
                  Bentley.MicroStation.ColorIndex.TransparentBlack,
                  ref size);

          Image pbImage = null;
          if (icon != null)
          {
              // The Windows icon form is preferred: it is converted to a bitmap and the temporary
              // icon is disposed. If the icon form is unavailable, the bitmap form is copied.
              System.Drawing.Icon i = icon.GetIcon();
              if (i != null)
              {
                  pbImage = i.ToBitmap();
                  i.Dispose();
              }
              else if (icon.GetBitmap() != null)
              {
                  // Using a bitmap works but background of the picture box has to be set to transparent.
                  Bitmap bm = new Bitmap(icon.GetBitmap());
                  // The bitmap is copied before MakeTransparent, so the icon object's own bitmap
                  // is not modified and the copy can outlive icon.Dispose below.
                  bm.MakeTransparent();
                  pbImage = bm;
              }
              // The returned image is independent of the disposed icon. The result is null when
              // neither form is available.
              icon.Dispose();
          }
          return pbImage;
      }

      public static IconToggle ReplaceButtonWithIconToggle(ComponentResourceManager resourceMgr, Button btn, EventHandler clickHandler)
      {
          // Builds an IconToggle of the same size to take the button's place. The toggle copies
          // the name, image, click handler and tab index, and it does not check itself on click
          // (AutoCheck is false).
          IconToggle newbtn = new Bentley.UI.Controls.WinForms.IconToggle(btn.Size);
          newbtn.Name = btn.Name;
          newbtn.ButtonIcon = btn.Image as Bitmap; // The bitmaps will be resized to size
          newbtn.Click += clickHandler; // Use the button's click event handler
          newbtn.AutoCheck=false;
          newbtn.AutoSize = true;
          newbtn.CheckedPresentationMode = CheckedPresentationMode.IconWithBackground;
          newbtn.BorderDrawOption = BorderDrawOption.Checked;
          newbtn.TabIndex=btn.TabIndex;

          Control ctrlParent = btn.Parent;
          // ApplyResources uses the copied control name to load the localized properties the
          // designer stored for the original button. This must happen after Name is set.
          resourceMgr.ApplyResources(newbtn, newbtn.Name);
          ctrlParent.Controls.Add(newbtn);
          // The location is set after ApplyResources, so the original button's position wins over
          // any position stored in the resources.
          newbtn.Location = btn.Location;
          // The toggle is added before the original button is removed, and the caller receives the
          // toggle to use in place of the button.
          ctrlParent.Controls.Remove(btn);
          return newbtn;
      }

      /// <summary>
      /// Help file used by ShowDialogHelp, taken from the expanded _USTN_HELPNAMESPACE
      /// configuration variable.
      /// </summary>
      public static string GetChmFile()
      {
          return GetExpandedConfigVar("_USTN_HELPNAMESPACE");
      }

      /// <summary>
      /// Treats port names, UNC shares and IP addresses as pseudo files, meaning destinations that
      /// are not plain file paths. The read-only checks below skip these names. Null or empty input
      /// returns false.
      /// </summary>
      public static Boolean IsPseudoFile(string filename)
      {
          if (string.IsNullOrEmpty(filename))
          {
              return false;
          }
          else if (FUTools.IsPortName(filename) ||
              FUTools.IsUncShare(filename) ||
              FUTools.IsIPAddress(filename))
          {
              return true;
          }
          return false;
      }

      /// <summary>
      /// Tests whether a file is a usable printer configuration by fully initializing a temporary
      /// printer from it. The printer is released whatever the outcome, and only the success flag
      /// is returned.
      /// </summary>
      public static Boolean IsPltcfgFile(FileSpec pltcfgFspec)
      {
          if (pltcfgFspec==null || !pltcfgFspec.IsDefinedUfs)
          {
              return false;
          }

          IPrinter printer = App.PrintManager.CreatePrinter();
          
          bool ret=printer.InitializeFromPrncfgFile(pltcfgFspec);
          printer.Release();
          return ret;
      }

      /// <summary>
      /// Is a pltcfg file a PDF filetype config
      /// </summary>
      /// <returns>True is pltcfg filetype is PDF else false</returns>
      public static Boolean IsPdfPltcfgFile(FileSpec pltcfgFspec)
      {
          // Like IsPltcfgFile, but also requires the initialized printer's driver to be PDF. A
          // file that fails to initialize returns false.
          if ((pltcfgFspec == null) || (!pltcfgFspec.IsDefinedUfs))
          {
              return false;
          }

          IPrinter printer = App.PrintManager.CreatePrinter();
  
          bool ret = false;
          if (printer.InitializeFromPrncfgFile(pltcfgFspec))
          {
              ret = printer.Driver == PrinterDriver.Pdf;
          }
          printer.Release();
          return ret;
      }

      /// <summary>
      /// Shows the printer configuration file picker until the user either cancels (result null) or
      /// picks a file that passes the requested validation. Each invalid pick shows an error and
      /// reopens the picker.
      /// </summary>
      public static FileSpec PickPltcfgFile(Form parent, FileSpec initialFilenameFspec, PltcfgTypeFilter pltcfgTypeFilter, bool validatePltcfgFile)
      {
          FileSpec retFspec = null;
          DialogResult ret;
          while (true)
          {
              MSDocumentAccess docAccess;
              // The picker starts in the first directory of the print manager's configuration
              // search path.
              ret = FilePicker.PickSingleFile(parent,
                  "LABEL_DialogTitleSelectDriverFile",
                  "FPFILTER_PrinterConfigFile",
                  null,
                  MstnDefaultFileInfoRscIds.DEFPLTCFGFILE_ID,
                  App.PrintManager.GetMsPltcfgPathFirstDir(),
                  LocalizableStrings.FPEXT_PrinterConfigFile, out retFspec, out docAccess);
              if (ret == DialogResult.OK)
              {
                  // When validation is off, any file the user confirms is accepted as is.
                  if (!validatePltcfgFile)
                  {
                      break;
                  }
                  bool isValidPltcfg=false;
                  string msg = null;
                  if (pltcfgTypeFilter == PltcfgTypeFilter.Universal)
                  {
                      isValidPltcfg = IsPltcfgFile(retFspec);
                      msg="MESSAGE_InvalidPltcfgFile";
                  }
                  else if (pltcfgTypeFilter == PltcfgTypeFilter.Pdf)
                  {
                      isValidPltcfg = IsPdfPltcfgFile(retFspec);
                      msg = "MESSAGE_InvalidPdfPltcfgFile";
                  }
                  if (isValidPltcfg)
                  {
                      break;
                  }
                  // The message key chosen in the branch above names the rejected file. After the
                  // error box is closed, the loop shows the picker again.
                  string formattedMessage = Utilities.FormatString(msg, retFspec.Ufs);
                  MessageBox.Show(formattedMessage, LocalizableStrings.LABEL_AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
              }
              else
              {
                  retFspec = null;
                  break;
              }
          }

          // Only a file that was accepted reaches this point, and its directory is saved under
          // FilePickerMruPrncfgDir in the application's persistent settings.
          if (retFspec != null)
          {
              // Some of the file managers do not store the prncfg picked file
              // as the MRU. So store it.
              string dir = FUTools.GetUfsDevDir(retFspec.Ufs);
              PersistentSettings props = App.GetInstance().PersistentSettings;
              props.SetStringValue("FilePickerMruPrncfgDir", dir);
          }
          return retFspec;
      }

      /// <summary>
      /// Asks the user, with a Yes/No question naming the file, whether to open a read-only file.
      /// Only Yes returns true.
      /// </summary>
      public static bool CanOpenReadOnlyFile(FileSpec filespec)
      {
          string msg = Utilities.FormatString("MESSAGE_FileOpenPromptFileIsReadOnly", filespec.Ufs);
          DialogResult ret = MessageBox.Show(msg, LocalizableStrings.LABEL_AppName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

          if (ret == DialogResult.Yes)
          {
              return true;
          }
          return false;
      }

      /// <summary>
      /// Reports true only for an existing file whose host path is set and whose read-only
      /// attribute is set. An undefined or empty host path, or a missing file, returns false.
      /// </summary>
      public static bool IsFileReadOnly(FileSpec filespec)
      {
          if ((filespec == null) || !filespec.IsDefinedHfs || filespec.Hfs.Length == 0)
          {
              return false;
          }
          FileInfo info = new FileInfo(filespec.Hfs);
          if (info.Exists && info.IsReadOnly)
          {
              return true;
          }
          return false;
      }

      public static bool CanOpenInUseFile(FileSpec filespec)
      {
          string msg = Utilities.FormatString("MESSAGE_FileOpenPromptFileBeingUsed", filespec.Ufs);
          DialogResult ret = MessageBox.Show(msg, LocalizableStrings.LABEL_AppName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

          if (ret == DialogResult.Yes)
          {
              return true;
          }
          return false;
      }

      /// <summary>
      /// Detects use by another process by trying to take a lock. A file that does not exist, or a
      /// spec with no host path, counts as not in use.
      /// </summary>
      public static bool IsFileInUse(FileSpec filespec)
      {
          if ((filespec == null) || !filespec.IsDefinedHfs || filespec.Hfs.Length==0)
          {
              return false;
          }
          FileInfo info = new FileInfo(filespec.Hfs);
          if (!info.Exists)
          {
              return false;
          }

          bool ret = false;
          // A lock that cannot be obtained is taken to mean the file is in use. A lock that
          // succeeds is released at once, so the check leaves no lock behind.
          FileLock fileLock = FileLock.LockFile(filespec);
          if (!fileLock.IsValid)
          {
              ret=true;
          }
          else
          {
              FileLock.UnlockFile(fileLock);
          }
          return ret;
      }

      /// <summary>
      /// Splits a command line on spaces while keeping double-quoted arguments together and
      /// stripping their quotes. For example, `a "b c" d` gives ["a", "b c", "d"]. Empty input, or
      /// a quote with no closing quote, gives an empty array.
      /// </summary>
      public static string[] ParseCmdLine(string str)
      {
          // Return an empty array if string is empty
          if (string.IsNullOrEmpty(str))
          {
              return new string[0];
          }

          // Find the first space.
          int index = str.Trim().IndexOf(" ");

          // There is only one string.
          if (index == -1)
          {
              // With no space after trimming, the whole input is a single argument with its quotes
              // removed.
              return new string[] {TrimQuotes(str)};
          }

          int endIndex = str.Length;

          // Create a list of strings from the specified string.
          ArrayList list = new ArrayList();
          // Each pass removes one argument from the front of str and trims what remains. The loop
          // ends when the remainder holds no space.
          while(endIndex > 0)
          {
              // Find the first "
              if (str[0] == '\u0022')
              {
                  // Start searching from index 1
                  index = str.IndexOf("\u0022", 1, str.Length - 1);
                  // The search for the closing quote starts after the opening quote. If none is
                  // found, the entire parse is abandoned and an empty array is returned.
                  if (index < 1)
                  {
                      return new string[0];
                  }

                  // A quote preceded by a backslash is treated as escaped, and the search
                  // continues for the next quote. For example, in `"a\"b" c` the token is
                  // `"a\"b"`.
                  while (str[index-1] == '\\')
                  {
                      index = str.IndexOf("\u0022", index + 1, str.Length - index - 1);
                      if (index < 1)
                      {
                          return new string[0];
                      }
                  }

                  // Skip over the quote sign
                  index++;
              }

              // For an unquoted argument, index is the position of the first space. For a quoted
              // one, it is just past the closing quote, so the token ends there in both cases. In
              // `"b c" d` the token is `"b c"`.
              string sub_str = str.Substring(0, index);
              int count = endIndex - index;
              // The token is cut from the front and the remainder trimmed. `"b c" d` becomes `d`,
              // and the token is added with its outer quotes removed.
              str = str.Substring(index, count).Trim();
              list.Add(TrimQuotes(sub_str));

              endIndex = str.Length;
              // Once no space remains, the last piece is added unless it was only quotes or
              // spaces.
              index = str.IndexOf(" ");
              if (index == -1)
              {
                  string temp = TrimQuotes(str);
                  if (temp.Length > 0)
                      list.Add(temp);
                  break;
              }
          }
          // The ArrayList holds only strings, so it converts directly to string[].
          return (string[]) list.ToArray(typeof (string));
      }

      /// <summary>
      /// Admits a temporary file path and returns the arguments written in it.
      /// All lines of the file are joined, separated by spaces.
      /// </summary>
      /// <param name="tempFilePath"></param>
      /// <returns>The command line arguments stored in the temporary file</returns>
      private static string GetArgsFromTempFile(string tempFilePath)
      {
          // Result is built up line by line and returned even if reading fails part way. A file
          // that cannot be opened yields an empty string.
          string temp = "";
          char[] delims = new char[] { ' ', '"' };
          // Quotes and spaces around the path are stripped, so `@"C:\args.txt"` works once
          // GetArgsFromCmdLine has removed the @.
          tempFilePath = tempFilePath.Trim(delims);
          FileInfo file = new FileInfo(tempFilePath);
          try
          {
              StreamReader read = file.OpenText();
              if (read != null)
              {
                  string str = "";
                  while ((str = read.ReadLine()) != null)
                  {
                      // Each line is followed by a space, so lines "a" and "b" give "a b " with a
                      // trailing space.
                      temp = temp + str + " ";
                  }
                  read.Close();
              }
          }
          catch (Exception)
          {
          }

          return temp;
      }

      /// <summary>
      /// Supports response files: a command line that starts with @ after trimming is replaced by
      /// the joined contents of the named file. Any other command line is returned trimmed.
      /// </summary>
      public static string GetArgsFromCmdLine(string cmdLineArgs)
      {
          cmdLineArgs = cmdLineArgs.Trim();
          if (cmdLineArgs.StartsWith("@"))
          {
              return GetArgsFromTempFile(cmdLineArgs.Substring(1));
          }
          return cmdLineArgs;
      }

      /// <summary>
      /// Get the named expression from a specified MicroStation printset name
      /// </summary>
      /// <param name="name">Specified Printset name; case-insensitive</param>
      /// <returns>named expression object</returns>
      public static NamedExpression GetNamedExpressionFromName(string name)
      {
          // Load MicroStation print/plot named expressions.
          if (string.IsNullOrEmpty(name))
          {
              return null;
          }

          // Returns the first named expression whose name matches ignoring case and whose keywords
          // include "PrintSet". Expressions of the same name without that keyword are skipped. If
          // nothing matches, null is returned.
          NamedExpression printNamedExpression = null;
          // All named expressions are reloaded on every call, then each is fetched by name in turn
          // until a match is found.
          StringCollection colNamedExpressions = NamedExpressionManager.LoadNamedExpressions(true);

          if (colNamedExpressions != null && colNamedExpressions.Count > 0)
          {
              foreach (string styleName in colNamedExpressions)
              {
                  NamedExpression chosenNamedExpression = NamedExpressionManager.GetExpressionByName(styleName);
                  if (chosenNamedExpression != null)
                  {
                      // Check if the expression has the Keyword "PrintSet" so that the same method can be used 
                      // by the other applications also.
                      StringCollection colKeywords = chosenNamedExpression.Keywords;
                      if (colKeywords.Contains("PrintSet") && string.Compare(name, styleName, true) == 0)
                      {
                          printNamedExpression = chosenNamedExpression;
                          break;
                      }
                  }
              }
          }
          return printNamedExpression;
      }

      /// <summary>
      /// Get the expression object that can be applied directly to destination ( printdef/printer output filename)
      /// given the standard expression text.
      /// </summary>
      /// <param name="name">Text corresponding to the standard expression.</param>
      /// <param name="context">Indicates whether <b>name</b> is a outputfilename or a printdef name corresponding standard expression.</param>
      /// <returns>The expression object corresponding to the standard expression specified.</returns>
      public static BaseExpression GetStandardExpressionFromName(string name, StandardExpressionContext context)
      {
          // Maps the display text of a standard expression, such as "<design name>-<model name>",
          // to an expression object of the type the context needs. Matching is exact apart from
          // case, so extra spaces or other separators give null.
          if (string.IsNullOrEmpty(name))
          {
              return null;
          }

          BaseExpression expression = null;

          // For output file names, one OutputFileNameExpression is prepared up front. It is
          // returned only if one of the texts below matches; otherwise the result stays null.
          if (context == StandardExpressionContext.OutputFileName)
          {
              // Each branch sets both the enum value and its expression text from
              // GetStandardExpression, so the two always agree.
              OutputFileNameExpression oexp = new OutputFileNameExpression();
              oexp.ExpressionType = ExpressionType.StandardExpression;
              oexp.ExpressionName = null;
              if (string.Compare(name, "<date>-<design name>", true) == 0)
              {
                  oexp.StandardExpression = StandardOutputFileNameExpression.Date_Colon_DesignName;
                  oexp.Expression = OutputFileNameExpression.GetStandardExpression(oexp.StandardExpression);
                  expression = oexp;
              }
              else if (string.Compare(name, "<date>-<design name>-<model name>", true) == 0)
              {
                  oexp.StandardExpression = StandardOutputFileNameExpression.Date_Colon_DesignName_Colon_ModelName;
                  oexp.Expression = OutputFileNameExpression.GetStandardExpression(oexp.StandardExpression);
                  expression = oexp;
              }
              else if (string.Compare(name, "<date>-<model name>", true) == 0)
              {
                  oexp.StandardExpression = StandardOutputFileNameExpression.Date_Colon_ModelName;
                  oexp.Expression = OutputFileNameExpression.GetStandardExpression(oexp.StandardExpression);
                  expression = oexp;
              }
              else if (string.Compare(name, "<date>-<sheet name>", true) == 0)
              {
                  oexp.StandardExpression = StandardOutputFileNameExpression.Date_Colon_SheetName;
                  oexp.Expression = OutputFileNameExpression.GetStandardExpression(oexp.StandardExpression);
                  expression = oexp;
              }
              else if (string.Compare(name, "<design name>", true) == 0)
              {
                  oexp.StandardExpression = StandardOutputFileNameExpression.DesignName;
                  oexp.Expression = OutputFileNameExpression.GetStandardExpression(oexp.StandardExpression);
                  expression = oexp;
              }
              else if (string.Compare(name, "<design name>-<model name>", true) == 0)
              {
                  oexp.StandardExpression = StandardOutputFileNameExpression.DesignName_Colon_ModelName;
                  oexp.Expression = OutputFileNameExpression.GetStandardExpression(oexp.StandardExpression);
                  expression = oexp;
              }
              else if (string.Compare(name, "<model name>", true) == 0)
              {
                  oexp.StandardExpression = StandardOutputFileNameExpression.ModelName;
                  oexp.Expression = OutputFileNameExpression.GetStandardExpression(oexp.StandardExpression);
                  expression = oexp;
              }
              else if (string.Compare(name, "<print counter>-<design name>", true) == 0)
              {
                  oexp.StandardExpression = StandardOutputFileNameExpression.PrintCounter_Colon_DesignName;
                  oexp.Expression = OutputFileNameExpression.GetStandardExpression(oexp.StandardExpression);
                  expression = oexp;
              }
              else if (string.Compare(name, "<print counter>-<design name>-<model name>", true) == 0)
              {
                  oexp.StandardExpression = StandardOutputFileNameExpression.PrintCounter_Colon_DesignName_Colon_ModelName;
                  oexp.Expression = OutputFileNameExpression.GetStandardExpression(oexp.StandardExpression);
                  expression = oexp;
              }
              else if (string.Compare(name, "<print counter>-<model name>", true) == 0)
              {
                  oexp.StandardExpression = StandardOutputFileNameExpression.PrintCounter_Colon_ModelName;
                  oexp.Expression = OutputFileNameExpression.GetStandardExpression(oexp.StandardExpression);
                  expression = oexp;
              }
              else if (string.Compare(name, "<print counter>-<print set name>", true) == 0)
              {
                  oexp.StandardExpression = StandardOutputFileNameExpression.PrintCounter_Colon_PrintSetName;
                  oexp.Expression = OutputFileNameExpression.GetStandardExpression(oexp.StandardExpression);
                  expression = oexp;
              }
              else if (string.Compare(name, "<print counter>-<print set name>-<design name>", true) == 0)
              {
                  oexp.StandardExpression = StandardOutputFileNameExpression.PrintCounter_Colon_PrintSetName_Colon_DesignName;
                  oexp.Expression = OutputFileNameExpression.GetStandardExpression(oexp.StandardExpression);
                  expression = oexp;
              }
              else if (string.Compare(name, "<print counter>-<print set name>-<design name>-<model name>", true) == 0)
              {
                  oexp.StandardExpression = StandardOutputFileNameExpression.PrintCounter_Colon_PrintSetName_Colon_DesignName_Colon_ModelName;
                  oexp.Expression = OutputFileNameExpression.GetStandardExpression(oexp.StandardExpression);
                  expression = oexp;
              }
              else if (string.Compare(name, "<print counter>-<print set name>-<model name>", true) == 0)
              {
                  oexp.StandardExpression = StandardOutputFileNameExpression.PrintCounter_Colon_PrintSetName_Colon_ModelName;
                  oexp.Expression = OutputFileNameExpression.GetStandardExpression(oexp.StandardExpression);
                  expression = oexp;
              }
              else if (string.Compare(name, "<print counter>-<print set name>-<sheet name>", true) == 0)
              {
                  oexp.StandardExpression = StandardOutputFileNameExpression.PrintCounter_Colon_PrintSetName_Colon_SheetName;
                  oexp.Expression = OutputFileNameExpression.GetStandardExpression(oexp.StandardExpression);
                  expression = oexp;
              }
              else if (string.Compare(name, "<print counter>-<sheet name>", true) == 0)
              {
                  oexp.StandardExpression = StandardOutputFileNameExpression.PrintCounter_Colon_SheetName;
                  oexp.Expression = OutputFileNameExpression.GetStandardExpression(oexp.StandardExpression);
                  expression = oexp;
              }
              else if (string.Compare(name, "<print definition name>", true) == 0)
              {
                  oexp.StandardExpression = StandardOutputFileNameExpression.PrintDefinitionName;
                  oexp.Expression = OutputFileNameExpression.GetStandardExpression(oexp.StandardExpression);
                  expression = oexp;
              }
              else if (string.Compare(name, "<sheet name>", true) == 0)
              {
                  oexp.StandardExpression = StandardOutputFileNameExpression.SheetName;
                  oexp.Expression = OutputFileNameExpression.GetStandardExpression(oexp.StandardExpression);
                  expression = oexp;
              }
              else if (string.Compare(name, "<sequence>-<design name>", true) == 0)
              {
                  oexp.StandardExpression = StandardOutputFileNameExpression.Sequence_Colon_DesignName;
                  oexp.Expression = OutputFileNameExpression.GetStandardExpression(oexp.StandardExpression);
                  expression = oexp;
              }
              else if (string.Compare(name, "<sequence>-<design name>-<model name>", true) == 0)
              {
                  oexp.StandardExpression = StandardOutputFileNameExpression.Sequence_Colon_DesignName_Colon_ModelName;
                  oexp.Expression = OutputFileNameExpression.GetStandardExpression(oexp.StandardExpression);
                  expression = oexp;
              }
              else if (string.Compare(name, "<sequence>-<print set name>", true) == 0)
              {
                  oexp.StandardExpression = StandardOutputFileNameExpression.Sequence_Colon_PrintSetName;
                  oexp.Expression = OutputFileNameExpression.GetStandardExpression(oexp.StandardExpression);
                  expression = oexp;
              }
          }
          else if (context == StandardExpressionContext.PrintDef)
          {
              // The print-definition context recognizes fewer texts than the output-file context.
              // For example, "<date>-<design name>" and any "<print counter>-<print set name>..."
              // text give null here.
              PrintDefNameExpression pexp = new PrintDefNameExpression();
              pexp.ExpressionType = ExpressionType.StandardExpression;
              pexp.ExpressionName = null;
              if (string.Compare(name, "<design name>", true) == 0)
              {
                  pexp.StandardExpression = StandardPrintDefNameExpression.DesignName;
                  pexp.Expression = PrintDefNameExpression.GetStandardExpression(pexp.StandardExpression);
                  expression = pexp;
              }
              else if (string.Compare(name, "<design name>-<model name>", true) == 0)
              {
                  pexp.StandardExpression = StandardPrintDefNameExpression.DesignName_Colon_ModelName;
                  pexp.Expression = PrintDefNameExpression.GetStandardExpression(pexp.StandardExpression);
                  expression = pexp;
              }
              else if (string.Compare(name, "<model name>", true) == 0)
              {
                  pexp.StandardExpression = StandardPrintDefNameExpression.ModelName;
                  pexp.Expression = PrintDefNameExpression.GetStandardExpression(pexp.StandardExpression);
                  expression = pexp;
              }
              else if (string.Compare(name, "<print counter>-<design name>", true) == 0)
              {
                  pexp.StandardExpression = StandardPrintDefNameExpression.PrintCounter_Colon_DesignName;
                  pexp.Expression = PrintDefNameExpression.GetStandardExpression(pexp.StandardExpression);
                  expression = pexp;
              }
              else if (string.Compare(name, "<print counter>-<design name>-<model name>", true) == 0)
              {
                  pexp.StandardExpression = StandardPrintDefNameExpression.PrintCounter_Colon_DesignName_Colon_ModelName;
                  pexp.Expression = PrintDefNameExpression.GetStandardExpression(pexp.StandardExpression);
                  expression = pexp;
              }
              else if (string.Compare(name, "<print counter>-<model name>", true) == 0)
              {
                  pexp.StandardExpression = StandardPrintDefNameExpression.PrintCounter_Colon_ModelName;
                  pexp.Expression = PrintDefNameExpression.GetStandardExpression(pexp.StandardExpression);
                  expression = pexp;
              }
              else if (string.Compare(name, "<print counter>-<sheet name>", true) == 0)
              {
                  pexp.StandardExpression = StandardPrintDefNameExpression.PrintCounter_Colon_SheetName;
                  pexp.Expression = PrintDefNameExpression.GetStandardExpression(pexp.StandardExpression);
                  expression = pexp;
              }
              else if (string.Compare(name, "<sheet name>", true) == 0)
              {
                  pexp.StandardExpression = StandardPrintDefNameExpression.SheetName;
                  pexp.Expression = PrintDefNameExpression.GetStandardExpression(pexp.StandardExpression);
                  expression = pexp;
              }
          }

          // Null when the name is empty, when no text matched, or when the context is neither
          // OutputFileName nor PrintDef.
          return expression;
      }

      /// <summary>
      /// True only when the drag data carries custom-format data and one of the two MicroStation
      /// formats handled by the Extract methods below is present.
      /// </summary>
      public static bool DataObjectHasValidMicroStationFormats(IDataObject dataObj)
      {
          if (DragDrop.HasCustomFormatData(dataObj))
          {
              if (DragDrop.IsCustomFormatAvailable(dataObj, "MicroStation Design Links List") ||
                  DragDrop.IsCustomFormatAvailable(dataObj, "MicroStation Model List v2"))
              {
                  return true;
              }
          }

          return false;
      }

      // Recursively walks the link tree and collects the dropped printsets, print definitions
      // and design file objects from its leaf nodes.
      private static void RecurseFindDropObjects(ILinkTreeNode node, List<DropObject> dropObjects, 
          List<IPrintDefinition> printDefs, List<string> printSetPaths)
      {
          // A leaf is classified by the first interface its link implements, tested in this order:
          // printset link, print definition link, then file descriptor. A leaf adds to at most one
          // of the three lists. A null node is neither leaf nor branch and is ignored.
          ILinkTreeLeaf leafNode;
          leafNode = node as ILinkTreeLeaf;
          if ( leafNode != null )
          {
              IPrintSetLink printSetLink = leafNode.GetLink() as IPrintSetLink;

              if (printSetLink != null)
              {
                  // Drop printset or printset link
                  string printSetPath = printSetLink.GetPath();
                  printSetPath = printSetPath != null ? printSetPath.Trim() : "";
                  // Trimmed, non-empty paths are added once each. Duplicates across leaves or
                  // monikers are skipped.
                  if ("" != printSetPath && !printSetPaths.Contains(printSetPath))
                  {
                      printSetPaths.Add(printSetPath);
                  }
                  return;
              }

              // Print definition links with no definition fall through and are tested as file
              // links.
              IPrintDefinitionLink printDefLink = leafNode.GetLink() as IPrintDefinitionLink;
              IPrintDefinition PEPrintDef = printDefLink == null ? null : printDefLink.PrintDefinition;
              if (PEPrintDef != null)
              {
                  // Drop printdef link
                  if (!printDefs.Contains(PEPrintDef))
                  {
                      printDefs.Add(PEPrintDef);
                  }
                  return;
              }

              // Leaves without a usable file path contribute nothing.
              IFileDescriptor file = leafNode.GetLink() as IFileDescriptor;
              if ( file == null || null == file.GetPath() || "" == file.GetPath().Trim() )
              {
                  return;
              }

              // Drop file link node
              string filePath = file.GetPath().Trim();

              // The same link may also describe a model and a view region. A model name is taken
              // when present, and a view name only when the region targets a view. Both stay null
              // otherwise.
              IModelDescriptor model = leafNode.GetLink() as IModelDescriptor;
              string modelName = null;
              if (model != null)
              {
                  modelName = model.GetModelName();
                  if (modelName != null)
                  {
                      modelName = modelName.Trim();
                  }
              }

              IRegionDescriptor viewID = leafNode.GetLink() as IRegionDescriptor;
              string viewName = null;
              if (viewID != null && RegionType.View == viewID.GetTargetType())
              {
                  viewName = viewID.GetTargetName();
                  if (viewName != null)
                  {
                      viewName = viewName.Trim();
                  }
              }

              // Duplicates are judged by DropObject's own equality, so the same file, model and
              // view dropped twice is kept once.
              DropObject p = new DropObject(filePath);
              p.ModelName = modelName;
              p.ViewName = viewName;

              if (!dropObjects.Contains(p))
              {
                  dropObjects.Add(p);
              }
              return;
          }

          // A branch passes the same three lists to each child in child order, so results build up
          // across the whole subtree.
          ILinkTreeBranch branchNode = node as ILinkTreeBranch;
          if (branchNode == null)
          {
              return;
          }

          // recursive call for the children
          for (int i = 0, count = branchNode.GetChildCount(); i < count; i++)
          {
              RecurseFindDropObjects(branchNode.GetChild(i), dropObjects, printDefs, printSetPaths);
          }
      }

      /// <summary>
      /// Accepts only XML nodes whose formatName attribute is exactly "MicroStation Design Links
      /// List", compared with case.
      /// </summary>
      private static bool isMicrostationDesignLinksList(XmlNode node)
      {
          if (node == null)
          {
              return false;
          }
          XmlAttribute formatAttrib = node.Attributes["formatName"];
          if (formatAttrib == null)
          {
              return false;
          }
          return (formatAttrib.Value == "MicroStation Design Links List");
      }

      // nodeValidate might be too powerful. It can be used to prune the tree querying one
      // node at a time. Loops skip the branches and get to leaf nodes quicker.
      private static List<String> GetDataFromXML(string xml, string tagName, string attributeName, NodeValidator nodeValidate)
      {
          // Collects data from every element named tagName, at any depth: the named attribute's
          // value, or the element's inner text when attributeName is null. Elements that the
          // validator rejects, or that lack the attribute, are skipped.
          List<string> ret = new List<string>();

          // find all <tagName>...</tagName>
          try
          {
              XmlDocument doc = new XmlDocument();
              // The drag payload comes from another application; with no resolver, parsing does
              // not fetch external resources.
              doc.XmlResolver = null;
              doc.LoadXml(xml);

              XmlNodeList allNodes = doc.GetElementsByTagName(tagName);
              foreach (XmlNode childNode in allNodes)
              {
                  if (nodeValidate == null || nodeValidate(childNode))
                  {
                      if (attributeName != null)
                      {
                          // get value of <attributeName>...</>
                          XmlAttribute dataAttrib = childNode.Attributes[attributeName];
                          if (dataAttrib != null)
                          {
                              ret.Add(dataAttrib.Value);
                          }
                      }
                      else
                      {
                          ret.Add(childNode.InnerText);
                      }
                  }
              }
          }
          catch
          {
              // Any parse error returns null rather than an empty list, so callers must check for
              // null as well as an empty result.
              ret = null;
          }
          return ret;
      }

      // Extracts the design links monikers from the drag data (Html or UnicodeText format),
      // resolves them in the active project link tree and stores the dropped objects in the drag data.
      public static DragDropType ExtractLinkSetDragData(DragEventArgs e, string dataFormatName)
      {
          // Drag data nests XML three levels deep. The data attributes of matching nodes hold XML,
          // whose DgnLinkNode moniker attributes hold more XML, whose LinkTreeFullPath texts are
          // the monikers. Each moniker is then resolved in the active project link tree.
          string xml;
          string child_name;
          if (dataFormatName == DataFormats.Html)
          {
              xml = e.Data.GetData(DataFormats.Html) as string;
              if (string.IsNullOrEmpty(xml))
              {
                  return DragDropType.Unknown;
              }

              child_name = "BSIHTMLTAG"; // Look for child nodes starting with "BSIHTML" e.g: BSIHTMLTAG BSIHTMLBLOCK BSIHTMLSPAN BSIHTMLTAG

              // The Html fragment is not closed; close it so it can be loaded.
              xml += "</html>";
          }
          else if (dataFormatName == DataFormats.UnicodeText)
          {
              xml = e.Data.GetData(DataFormats.UnicodeText) as string;
              if (string.IsNullOrEmpty(xml))
              {
                  return DragDropType.Unknown;
              }

              child_name = "datanode"; // Look for child nodes starting with "datanode"
          }
          else
          {
              return DragDropType.Unknown;
          }

          List<string> monikers = new List<string>();
          // Only nodes whose formatName marks a design links list contribute their data attribute.
          // Each value is itself an XML string.
          List<string> moniker_strs = GetDataFromXML(xml, child_name, "data", isMicrostationDesignLinksList);

          if (moniker_strs == null || moniker_strs.Count <= 0)
          {
              return DragDropType.Unknown;
          }

          // Necessary extracting moniker node
          foreach (string moniker_str in moniker_strs)
          {
              // Second level: the moniker attribute of each DgnLinkNode, again an XML string.
              List<string> link_root_nodes = GetDataFromXML(moniker_str, "DgnLinkNode", "moniker", null);
              if (link_root_nodes != null && link_root_nodes.Count > 0)
              {
                  foreach (string link_root_node in link_root_nodes)
                  {
                      // Third level: the text of each LinkTreeFullPath element is one moniker, the
                      // path of a node in the link tree.
                      monikers.AddRange(GetDataFromXML(link_root_node, "LinkTreeFullPath", null, null));
                  }
              }
          }

          if (monikers.Count <= 0)
          {
              return DragDropType.Unknown;
          }

          ILinkManager linkManager = DesignLinks.GetManager();
          if (linkManager == null)
          {
              return DragDropType.Unknown;
          }

          ILinkTree tree = null;
          // The tree is read once and reused for every moniker. If no tree is available, the drop
          // is rejected.
          linkManager.ReadActiveProjectLinkTree(ref tree, false);

          if (tree == null)
          {
              return DragDropType.Unknown;
          }

          List<DropObject> printSets = new List<DropObject>();
          List<IPrintDefinition> printDefs = new List<IPrintDefinition>();
          List<string> designFilePaths = new List<string>();

          // RecurseFindDropObjects fills its printSetPaths parameter into designFilePaths and its
          // dropObjects parameter (file, model and view links) into printSets.
          foreach (string moniker in monikers)
          {
              RecurseFindDropObjects(tree.FindNode(moniker, true), printSets, printDefs, designFilePaths);
          }

          // A three-way XOR is true when exactly one condition holds, and also when all three
          // hold. Mixed drops of two kinds, or of two or more printset paths with nothing else,
          // return Unknown.
          if ((designFilePaths.Count == 1) ^ (printSets.Count > 0) ^ (printDefs.Count > 0))
          {
              if (designFilePaths.Count == 1)
              {
                  // A single printset link path is offered as an ordinary file drop: it is
                  // converted to a host path with read access and reported as PrintSetDrop.
                  string[] filenames = new string[] { new FileSpec(designFilePaths[0], true) { AccessMode = FileGetMode.Read }.Hfs };
                  e.Data.SetData(DataFormats.FileDrop, filenames);
                  return DragDropType.PrintSetDrop;
              }
              else if (printSets.Count > 0)
              {
                  // File, model and view links are stored under a custom data format for the drop
                  // target to read back.
                  e.Data.SetData("Bentley.MicroStation.Print.ProjectLinksDropObjectList", printSets);
                  return DragDropType.ProjectLinksDrop;
              }
              else if (printDefs.Count > 0)
              {
                  return DragDropType.PrintDefinitionDrop;
              }
          }

          return DragDropType.Unknown;
      }

      /// <summary>
      /// Accepts only XML nodes whose formatName attribute is exactly "MicroStation Model List v2",
      /// compared with case.
      /// </summary>
      private static bool IsMicrostationModelsDialogList(XmlNode node)
      {
          if (node == null)
          {
              return false;
          }
          XmlAttribute formatAttrib = node.Attributes["formatName"];
          if (formatAttrib == null)
          {
              return false;
          }
          return (formatAttrib.Value == "MicroStation Model List v2");
      }

      // Extracts the model list from the drag data (Html or UnicodeText format) of the
      // MicroStation Models dialog and stores the dropped models in the drag data.
      public static DragDropType ExtractMicroStationModelsDialogDragData(DragEventArgs e, string dataFormatName)
      {
          // Reads the Models dialog drag payload into DropObjects. Each object has a file name and
          // model name, and the list is stored both in App.Form.MstnDropData and in the event's
          // data. Returns MicroStationModelsDialogDrop when at least one model is found, otherwise
          // Unknown.
          string xml;
          string child_name;
          if (dataFormatName == DataFormats.Html)
          {
              xml = e.Data.GetData(DataFormats.Html) as string;
              if (string.IsNullOrEmpty(xml))
              {
                  return DragDropType.Unknown;
              }

              child_name = "BSIHTMLTAG"; // Look for child nodes starting with "BSIHTML" e.g: BSIHTMLTAG BSIHTMLBLOCK BSIHTMLSPAN BSIHTMLTAG

              // The Html fragment is not closed; close it so it can be loaded.
              xml += "</html>";
          }
          else if (dataFormatName == DataFormats.UnicodeText)
          {
              xml = e.Data.GetData(DataFormats.UnicodeText) as string;
              if (string.IsNullOrEmpty(xml))
              {
                  return DragDropType.Unknown;
              }

              child_name = "datanode"; // Look for child nodes starting with "datanode"
          }
          else
          {
              return DragDropType.Unknown;
          }

          // Only the data attribute of nodes marked as a model list is used, and each value is an
          // XML string.
          List<string> dataNodes = GetDataFromXML(xml, child_name, "data", IsMicrostationModelsDialogList);

          if (dataNodes == null || dataNodes.Count <= 0)
          {
              return DragDropType.Unknown;
          }

          List<DropObject> designs = new List<DropObject>();

          try
          {
              XmlDocument doc = new XmlDocument();
              doc.XmlResolver = null;
              // Only the first matching node is read; any further model lists in the payload are
              // ignored.
              doc.LoadXml(dataNodes[0]);

              if (string.Compare(doc.DocumentElement.Name, "ModelList", false) == 0 /*case sensitive*/ )
              {
                  XmlNodeList models = doc.GetElementsByTagName("Model");
                  foreach (XmlNode childNode in models)
                  {
                      XmlAttributeCollection attrs = childNode.Attributes;
                      string fileName = null;
                      string modelName = null;
                      // A model is added as soon as both fileName and name, compared ignoring
                      // case, have been seen, whatever their order. The break stops duplicates
                      // from the remaining attributes. A model that lacks either attribute is
                      // skipped.
                      foreach (XmlAttribute attr in attrs)
                      {
                          if (string.Compare(attr.Name, "fileName", true) == 0)
                          {
                              fileName = attr.Value;
                          }
                          if (string.Compare(attr.Name, "name", true) == 0)
                          {
                              modelName = attr.Value;
                          }
                          if (!string.IsNullOrEmpty(fileName) && !string.IsNullOrEmpty(modelName))
                          {
                              DropObject p = new DropObject(fileName);
                              p.ModelName = modelName;

                              designs.Add(p);
                              break;
                          }
                      }
                  }

                  if (designs.Count > 0)
                  {
                      App.Form.MstnDropData = new DataObject(); // Store the drop data in a dataobject for the combobox and textbox so that dragging them to the listview is possible
                      App.Form.MstnDropData.SetData("Bentley.MicroStation.Print.MicroStationModelsDialogDropObjectList", designs);

                      e.Data.SetData("Bentley.MicroStation.Print.MicroStationModelsDialogDropObjectList", designs);
                      return DragDropType.MicroStationModelsDialogDrop;
                  }
              }
          }
          catch
          {
          }

          return DragDropType.Unknown;
      }

      /// <summary>
      /// Copies each dropped print definition into the print set that owns the active tree folder,
      /// adds it to that folder, and creates its tree node. Null definitions, and ones the print
      /// set fails to copy, are skipped.
      /// </summary>
      public static void DoPrintDefDrop(List<IPrintDefinition> PEPrintDefs)
      {
          if (PEPrintDefs==null || PEPrintDefs.Count <= 0)
          {
              return;
          }
          // The active node and folder are captured once, so every copy goes into the folder that
          // was active when the drop started, even if the active folder changes during the loop.
          TreeNode activeTreeNode = AppTreeView.GetInstance().ActiveFolder;
          IFolder parentFolder = AppTreeView.GetInstance().GetNodeData(activeTreeNode).PrintSetItem as IFolder;
          IPrintSet printSet = parentFolder.PrintSet;
          foreach (IPrintDefinition PEPrintDef in PEPrintDefs)
          {
              if (PEPrintDef == null)
              {
                  continue;
              }
              IPrintDefinition newPrintDef = printSet.CreatePrintDefinition(PEPrintDef);
              if (newPrintDef == null)
              {
                  continue;
              }
              parentFolder.Items.Add(newPrintDef);
              // The copy is added to the folder before its name is updated.
              newPrintDef.UpdateName();
              TreeNode printDefNode = AppTreeView.GetInstance().CreatePrintSetItemNode(newPrintDef.Name, newPrintDef);
              // A new node is selected only while its folder is still the active one, so adding
              // nodes does not pull the selection away if the user has moved on.
              bool bSelectNode = activeTreeNode.Equals(AppTreeView.GetInstance().ActiveFolder);
              AppTreeView.GetInstance().AddPrintSetItemNode(printDefNode, activeTreeNode, false, bSelectNode, false);
          }
          // The list view is repopulated once at the end, and only if it still shows the folder
          // that received the drop.
          if (activeTreeNode.Equals(AppTreeView.GetInstance().ActiveFolder))
          {
              AppListView.GetInstance().PopulateList();
          }
      }

      /// <summary>
      /// A print set drop is handled by opening the dropped file as a document through the
      /// DocumentManager singleton; the false argument is passed as is.
      /// </summary>
      public static void DoPrintSetDrop(string filePath)
      {
          DocumentManager.GetInstance().OpenDocument(new FileSpec(filePath), false);
      }

      /// <summary>
      /// Appends every print definition under the folder, depth first in item order, so nested
      /// definitions follow the items that come before their folder.
      /// </summary>
      private static void recurseGetPrintDefinitions(IFolder folder, List<IPrintDefinition> printDefs)
      {
          IPrintDefinition printDef;
          IFolder itemFolder;
          foreach (IPrintSetItem item in folder.Items)
          {
              printDef = item as IPrintDefinition;
              itemFolder = item as IFolder;

              if (printDef!=null)
              {
                  printDefs.Add(printDef);
              }
              else if (itemFolder != null)
              {
                  recurseGetPrintDefinitions(itemFolder, printDefs);
              }
          }
      }

      /// <summary>
      /// Preorder search by key: each item is compared before descending into it, and the first
      /// match found in item order is returned. Null means the key is absent from the whole
      /// subtree.
      /// </summary>
      private static IPrintSetItem recurseFindPrintSetItem(IFolder folder, Guid guid)
      {
          IFolder childFolder;
          IPrintSetItem foundOne;

          foreach (IPrintSetItem item in folder.Items)
          {
              if (item.Key == guid)
              {
                  return item;
              }

              childFolder = item as IFolder;
              if (childFolder != null)
              {
                  foundOne = recurseFindPrintSetItem(childFolder, guid);
                  if (foundOne != null)
                  {
                      return foundOne;
                  }
              }
          }
          return null;
      }

      /// <summary>
      /// Adds printDef once and narrows commAncestors to the folder path that all added definitions
      /// share. A definition already in the list leaves both unchanged.
      /// </summary>
      private static void AddPrintDefAndFindCommonAncestors(IPrintDefinition printDef,
          List<IPrintDefinition> printDefs, ref List<IFolder> commAncestors)
      {
          if (printDefs.Contains(printDef))
          {
              return;
          }

          printDefs.Add(printDef);
          // Find all the ancestors of printDef.
          IPrintSetItem itemA = printDef;
          IPrintSetItem itemB;
          List<IFolder> ancestors = new List<IFolder>();
          // Walks the ParentFolder chain up to the top, then reverses it so index 0 is the
          // outermost folder. A definition under P > A > B gives [P, A, B].
          while (null != (itemB = itemA.ParentFolder))
          {
              ancestors.Add(itemB as IFolder);
              itemA = itemB;
          }
          ancestors.Reverse();

          // The first definition's full path becomes the starting common path, and commAncestors
          // is created here.
          if (commAncestors == null)
          {
              // If this is the first print definition to be added
              commAncestors = ancestors;
              return;
          }

          // The walk runs to the longer of the two paths; past the end of a path its entry counts
          // as null. The first mismatch cuts the common path there. [P, A, B] against [P, A, C]
          // leaves [P, A], and [P, A, B] against [P, A] also leaves [P, A].
          for (int i=0; i<commAncestors.Count || i<ancestors.Count; i++)
          {
              IFolder a = (i<commAncestors.Count)?commAncestors[i]:null;
              IFolder b = (i<ancestors.Count)?ancestors[i]:null;
              if (a!=b)
              {
                  // remove all ancestors from common ancestors from "index i" to
                  // the end
                  commAncestors.RemoveRange(i, commAncestors.Count-i);
                  return;
              }
          }
      }

      /// <summary>
      /// Gets all the print definitions under the list of printsetitems. 
      /// </summary>
      /// <remarks>If the printsetitems include printdefinitions they are added to the list. If a folder is encountered then all
      /// the (nested) printdefinitions in it are added to the list.</remarks>
      /// <param name="printSet">The printset containint the printsetitems</param>
      /// <param name="guids">Keys of the printsetitems</param>
      /// <param name="printDefs">List of printdefinitions from the printsetitems</param>
      /// <returns>The closest folder common to all the printdefinitions or null.</returns>
      public static IFolder GetPrintDefsFromGuids(IPrintSet printSet, Guid[] guids, List<IPrintDefinition> printDefs)
      {
          // Keys may name definitions or folders; a folder contributes all of its nested
          // definitions. The returned folder is the deepest one that contains every collected
          // definition. It is null if nothing was found or an argument was null.
          if ((printSet==null) || (guids==null) || (printDefs==null) )
          {
              return null;
          }

          List<IFolder> commAncestors = null;
          IPrintSetItem item;
          IPrintDefinition printDef;
          IFolder folder;
          List<IPrintDefinition> printDefItems;
          foreach (Guid guid in guids)
          {
              // The print set is searched as the root folder. Keys that match nothing, or items
              // that are neither definitions nor folders, are ignored.
              item = recurseFindPrintSetItem(printSet, guid);
              printDef = item as IPrintDefinition;
              folder = item as IFolder;
              if (printDef != null)
              {
                  AddPrintDefAndFindCommonAncestors(printDef, printDefs, ref commAncestors);
              }
              else if (folder != null)
              {
                  // Find all print definitions in this folder.
                  printDefItems = new List<IPrintDefinition>();
                  recurseGetPrintDefinitions(folder, printDefItems);
                  foreach (IPrintDefinition PDef in printDefItems)
                  {
                      AddPrintDefAndFindCommonAncestors(PDef, printDefs, ref commAncestors);
                  }
              }
          }

          // Null means no print definition was added, either because the keys matched none or
          // because the folders found were empty.
          if (commAncestors == null)
          {
              return null;
          }

          // The closest common ancestor is always the last item
          return commAncestors[commAncestors.Count -1];
      }

      /// <summary>
      /// Depth-first search for the tree node whose item is exactly the given folder instance,
      /// starting at node itself. Only children whose item is a folder are searched further, so
      /// subtrees below other item types are skipped.
      /// </summary>
      public static TreeNode recurseFindTreeNode(AppTreeView treeView, TreeNode node, IFolder folder)
      {
          IFolder folderB = treeView.GetNodeData(node).PrintSetItem as IFolder;
          if (folder == folderB) // Compare object references
          {
              return node;
          }

          // Children are visited in order, and a direct child match is returned before that
          // child's own subtree is searched.
          for (TreeNode childNode = node.FirstNode; childNode != null; childNode = childNode.NextNode)
          {
              folderB = treeView.GetNodeData(childNode).PrintSetItem as IFolder;
              if (folderB!=null)
              {
                  if (folder == folderB)
                  {
                      return childNode;
                  }

                  TreeNode retnode = recurseFindTreeNode(treeView, childNode, folder);
                  if (retnode != null)
                  {
                      return retnode;
                  }
              }
          }
          return null;
      }

      /// <summary>
      /// Shows text in the combo box even when it is not one of the items.
      /// </summary>
      public static void SetComboboxText(ComboBox combobox, string text)
      {
          // Clearing the selection first keeps a previously selected item from remaining selected
          // while free text is shown.
          if (!combobox.Items.Contains(text))
          {
              combobox.SelectedIndex = -1; 
          }
          combobox.Text = text;
      }

      /// <summary>
      /// Check if a user filename exists.
      /// </summary>
      /// <returns>True if ufs file exists, false otherwise</returns>
      public static bool FileExists(string ufs, string searchPath)
      {
          // Searches for the user file name along searchPath using the active document's file
          // manager. Null or empty names return false.
          if (ufs == null || string.IsNullOrEmpty(ufs))
          {
              return false;
          }

          // AccessMode None asks only whether the file can be located, not for read or write
          // access.
          FileSpec inputFileSpec = new FileSpec(ufs, false);
          inputFileSpec.AccessMode = FileGetMode.None;

          return App.DocumentManager.GetDocument().FileManager.SearchForHfs(inputFileSpec, searchPath);
      }

      public static bool FileExists(FileSpec inputFileSpec, string searchPath)
      {
          if (inputFileSpec == null || string.IsNullOrEmpty(inputFileSpec.Ufs))
          {
              return false;
          }

          // The caller's FileSpec is cloned, so changing AccessMode here does not alter it.
          FileSpec fs = inputFileSpec.Clone();
          fs.AccessMode = FileGetMode.None;
          return App.DocumentManager.GetDocument().FileManager.SearchForHfs(fs, searchPath);
      }

      /// <summary>
      /// Check if the user file is read only.
      /// </summary>
      /// <returns>True if file is user read only else false.</returns>
      public static bool IsFileReadOnly(string filenameUfs, string searchPath)
      {
          // Resolves the user file name, along searchPath when one is given, and reports whether
          // the resulting file exists and is read-only. Pseudo files such as ports or shares, and
          // DMS documents, always report false.
          if (string.IsNullOrEmpty(filenameUfs))
          {
              return false;
          }

          if (Utilities.IsPseudoFile(filenameUfs) ||
              FUTools.IsDmsDocument(filenameUfs))
          {
              return false;
          }

          string filename;
          if (string.IsNullOrEmpty(searchPath))
          {
              filename=filenameUfs;
          }
          else
          {
              // If the search finds nothing, the name as given is checked instead. If it finds a
              // file, the full host path is derived from the result.
              filename = Bentley.Print.FUTools.SearchUfs(filenameUfs, searchPath, null, null);
              if (string.IsNullOrEmpty(filename))
              {
                  filename = filenameUfs;
              }
              else
              {
                  filename = Bentley.Print.FUTools.FindFullHfs(filename);
              }
          }

          // A file that cannot be found on disk is reported as not read-only.
          if (File.Exists(filename))
          {
              FileInfo fi = new FileInfo(filename);
              return fi.IsReadOnly;
          }
          return false;
      }

      /// <summary>
      /// True only for an existing local directory whose read-only attribute is set. Pseudo names,
      /// DMS documents and missing directories give false.
      /// </summary>
      public static bool IsFolderReadOnly(string folderUfs)
      {
          if (string.IsNullOrEmpty(folderUfs))
          {
              return false;
          }
          if (Utilities.IsPseudoFile(folderUfs) ||
              FUTools.IsDmsDocument(folderUfs))
          {
              return false;
          }
          if (Directory.Exists(folderUfs))
          {
              DirectoryInfo dir = new DirectoryInfo(folderUfs);
              if ((dir.Attributes & FileAttributes.ReadOnly) != FileAttributes.ReadOnly)
              {
                  return false;
              }
              return true;
          }
          return false;
      }

      /// <summary>
      /// Checks the read-only attribute of the folder that contains the file, not of the file
      /// itself. The file does not need to exist.
      /// </summary>
      public static bool IsFileFolderReadOnly(string filenameUfs)
      {
          if (string.IsNullOrEmpty(filenameUfs))
          {
              return false;
          }
          if (Utilities.IsPseudoFile(filenameUfs) ||
              FUTools.IsDmsDocument(filenameUfs))
          {
              return false;
          }

          bool ret = false;
          // An exception occurs for file names that are not file system paths
          try
          {
              FileInfo info = new FileInfo(filenameUfs);
              // If the path cannot be handled as a file system path, the exception is swallowed
              // and false is returned.
              ret = (info.Directory.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;
          }
          catch
          {
          }
          return ret;
      }

      /// <summary>
      /// The validity checks in this group delegate to the current document's file manager, so
      /// results follow its rules for names and locations.
      /// </summary>
      public static bool IsValidFolderSpecification(string folderUfs)
      {
          return App.DocumentManager.GetDocument().FileManager.IsValidFolderSpecification(folderUfs);
      }

      public static bool IsValidFolderSpecification(FolderSpec folderspec)
      {
          return App.DocumentManager.GetDocument().FileManager.IsValidFolderSpecification(folderspec);
      }

      public static bool IsValidFileSpecification(string fileUfs)
      {
          return App.DocumentManager.GetDocument().FileManager.IsValidFileSpecification(fileUfs);
      }

      public static bool IsValidFileSpecification(FileSpec filespec)
      {
          return App.DocumentManager.GetDocument().FileManager.IsValidFileSpecification(filespec);
      }

      /// <summary>
      /// Sorts the object array in place using the merge sort. 
      /// </summary>
      /// <param name="array">Object array</param>
      /// <param name="startIndex">Start index of the array, inclusive</param>
      /// <param name="endIndex">End index of the array, inclusive</param>
      /// <param name="comparer">The comparer to use for comparing the elements</param>
      public static void MergeSort(Array array, int startIndex, int endIndex, IComparer comparer)
      {
          // Stable merge sort of the inclusive range [startIndex, endIndex] on a one-dimensional
          // Array. A null, empty or multi-dimensional array, a null comparer, or a one-element
          // range is left untouched.
          if(array==null || array.Length<=0 || array.Rank !=1 || startIndex==endIndex || comparer==null)
          {
              return;
          }

          // N is the number of elements in the range, and mid ends the left half. For the range
          // 0..2, N = 3 and mid = 1, giving halves 0..1 and 2..2.
          int N = endIndex - startIndex + 1;
          int mid = (startIndex + endIndex)/2;

          MergeSort(array, startIndex, mid, comparer);
          MergeSort(array, mid + 1, endIndex, comparer);

          // Both halves, already sorted, are copied into one temporary buffer, and the merge
          // writes back into the original array. Value-type elements are boxed as object in this
          // buffer.
          object[] tempArray = new object[N];

          Array.Copy(array, startIndex, tempArray, 0, N);

          // Indexes are relative to the buffer: the left half runs from 0 to mid - startIndex, and
          // the right half starts at mid - startIndex + 1.
          int leftIndex = 0;
          int rightIndex = mid - startIndex + 1;

          for (int i = 0; i < N; i++)
          {
              // endIndex - startIndex is the last buffer index. Once the right half is used up,
              // the else branch at the bottom copies the rest of the left half.
              if (rightIndex <= endIndex - startIndex)
              {
                  if (leftIndex <= mid - startIndex)
                  {
                      // The right element is taken only when the left one is strictly greater, so
                      // equal elements keep their original order. Merging [1, 3] with [2] writes
                      // 1, then 2 (since 3 > 2), then 3.
                      if (comparer.Compare(tempArray[leftIndex], tempArray[rightIndex]) > 0)
                      {
                          array.SetValue(tempArray[rightIndex++], startIndex + i);
                      }
                      else
                      {
                          array.SetValue(tempArray[leftIndex++], startIndex + i);
                      }
                  }
                  else
                  {
                      array.SetValue(tempArray[rightIndex++], startIndex + i);
                  }
              }
              else
              {
                  // Only left elements remain here. Any remaining right elements are already in
                  // place, and the branch above copies them when the left half runs out first.
                  array.SetValue(tempArray[leftIndex++], startIndex + i);
              }
          }          
      }
  }
}
