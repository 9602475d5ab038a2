/*
 * Lets the user choose which sheets a batch works on: all of them, the current selection, or a
 * typed list such as "1,2,5,7-10". Radio-button changes set the selection mode, and each text edit
 * is parsed into a set of zero-based sheet numbers. Both kinds of change are reported through the
 * two events. Listeners receive the control's own live set, not a copy, so later edits change the
 * set they already hold.
 */
using System;
using System.Linq;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using DialogResult = System.Windows.Forms.DialogResult;

namespace Bentley.topoGRAPH.Forms
{
	public partial class BatchCreateSheetModelUserControl : UserControl
	{
		public enum SheetSelectionMode
		{
			All,
			CurrentSelection,
			BySheetNumber,
		}

		public event Support.GenericOneArgumentDelegate<SheetSelectionMode> CurrentSheetSelectionModeChanged;
		public event Support.GenericOneArgumentDelegate<IEnumerable<int>> CurrentSheetNumbersChanged;

		private SheetSelectionMode _currentSheetSelectionMode;
		private HashSet<int> _currentSheetNumbers = new HashSet<int>();

		private BatchCreateSheetModelUserControl()
		{
			InitializeComponent();

			CurrentSheetSelectionMode = SheetSelectionMode.All;
		}

		/// <summary>
		/// Seeds the current set with the given numbers as they stand, without the one-down shift
		/// that typed numbers get. The chained constructor has already set the mode to All.
		/// </summary>
		public BatchCreateSheetModelUserControl(HashSet<int> existingSheetNumbers) : this()
		{
			ExistingSheetNumbers = existingSheetNumbers;
			
			InternalCurrentSheetNumbers.UnionWith(existingSheetNumbers);
		}

		public SheetSelectionMode CurrentSheetSelectionMode
		{
			get
			{
				return _currentSheetSelectionMode;
			}
			// Raises CurrentSheetSelectionModeChanged on every set, even when the value is
			// unchanged.
			set
			{
				_currentSheetSelectionMode = value;
				OnCurrentSheetSelectionModeChanged(value);
			}
		}

		public IEnumerable<int> CurrentSheetNumbers
		{
			get { return _currentSheetNumbers; }
		}

		private HashSet<int> ExistingSheetNumbers { get; set; }

		/// <summary>
		/// How many sheets there are; a typed range stops at the last of them.
		/// </summary>
		public int SheetCount { get; set; } = int.MaxValue;

		private HashSet<int> InternalCurrentSheetNumbers
		{
			get { return _currentSheetNumbers; }
		}

		/// <summary>
		/// Shared by all three radio buttons and chosen by control name; only the sheet-number mode
		/// enables the text box.
		/// </summary>
		private void radioButton_CheckedChanged(object sender, EventArgs e)
		{
			switch ((sender as RadioButton).Name)
			{
				case "radioButtonAll":
					CurrentSheetSelectionMode = SheetSelectionMode.All;
					textBoxSheetNumbers.Enabled = false;
					break;
				case "radioButtonCurrentSelection":
					CurrentSheetSelectionMode = SheetSelectionMode.CurrentSelection;
					textBoxSheetNumbers.Enabled = false;
					break;
				case "radioButtonBySheetNumber":
					CurrentSheetSelectionMode = SheetSelectionMode.BySheetNumber;
					textBoxSheetNumbers.Enabled = true;
					break;
			}
		}

		private void textBoxSheetNumbers_Validating(object sender, CancelEventArgs e)
		{
		}

		private void textBoxSheetNumbers_Validated(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// A successful parse raises CurrentSheetNumbersChanged itself. On a failed parse the set
		/// is emptied and listeners are told, so a bad entry never leaves stale numbers behind.
		/// </summary>
		private void textBoxSheetNumbers_TextChanged(object sender, EventArgs e)
		{
			if (!TryUpdateCurrentSheetNumbers((sender as TextBox).Text))
			{
				InternalCurrentSheetNumbers.Clear();
				OnCurrentSheetNumbersChanged();
			}
		}

		private void OnCurrentSheetSelectionModeChanged(SheetSelectionMode newMode)
		{
			var handler = CurrentSheetSelectionModeChanged;
			if (handler != null)
			{
				handler(newMode);
			}
		}

		private void OnCurrentSheetNumbersChanged()
		{
			var handler = CurrentSheetNumbersChanged;
			if (handler != null)
			{
				handler(CurrentSheetNumbers);
			}
		}

		// Format should be something like "1,2,5,7-10"
		private bool TryUpdateCurrentSheetNumbers(string rangeString)
		{
			// Only spaces are stripped. Any empty group, as from an empty box, a trailing comma or
			// a leading minus ("-3" splits into "" and "3"), fails int.TryParse and makes the
			// whole entry invalid.
			rangeString = rangeString.Replace(" ", "");
			var strGroups = Regex.Split(rangeString, ",", RegexOptions.CultureInvariant);
			if (strGroups == null || strGroups.Length == 0)
			{
				InternalCurrentSheetNumbers.Clear();
				OnCurrentSheetNumbersChanged();
				return true;
			}

			var nonValidFormat = false;
			var sheetNumbers = new HashSet<int>();
			foreach (var strGroup in strGroups)
			{
				var strRange = Regex.Split(strGroup, "-", RegexOptions.CultureInvariant);
				if (strRange == null || strRange.Length == 0)
				{
					nonValidFormat = true;
					break;
				}
				else if (strRange.Length == 1)
				{
					int retNum;
					if (!(int.TryParse(strRange[0], out retNum)))
					{
						nonValidFormat = true;
						break;
					}
					else
					{
						sheetNumbers.Add(retNum);
					}
				}
				else if (strRange.Length == 2)
				{
					int retNum0;
					int retNum1;
					if (!(int.TryParse(strRange[0], out retNum0) && int.TryParse(strRange[1], out retNum1)))
					{
						nonValidFormat = true;
						break;
					}
					else
					{
						// Ranges run in either order, and only the upper end is capped at
						// SheetCount: with SheetCount 8, both "7-10" and "10-7" give 7 and 8.
						// Single numbers are not capped.
						if (retNum0 <= retNum1)
						{
							for (int i = retNum0; i <= Math.Min(retNum1, SheetCount); i++)
							{
								sheetNumbers.Add(i);
							}
						}
						else
						{
							for (int i = Math.Min(retNum0, SheetCount); i >= retNum1; i--)
							{
								sheetNumbers.Add(i);
							}
						}
					}
				}
				else
				{
					nonValidFormat = true;
					break;
				}
			}

			if (nonValidFormat)
			{
				return false;
			}
			else
			{
				InternalCurrentSheetNumbers.Clear();
				// Typed numbers are one-based and stored zero-based, so "1,2,5,7-10" becomes
				// {0,1,4,6,7,8,9}. The set is replaced only after the whole entry has parsed.
				InternalCurrentSheetNumbers.UnionWith(sheetNumbers.Select(num => num - 1));
				OnCurrentSheetNumbersChanged();
				return true;
			}
		}
	}
}
