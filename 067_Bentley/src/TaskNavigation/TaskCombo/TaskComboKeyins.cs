namespace Bentley.TaskNavigation.TaskCombo
    {
    /// <summary>
    /// The handlers of the TASKCOMBO keyins (Bentley.TaskNavigation.TaskCombo.commands.xml).
    /// </summary>
    public static class TaskComboKeyins
        {
        /// <summary>TASKCOMBO OPEN: opens the task combo bar.</summary>
        public static void Open (string unparsed)
            {
            TaskComboDialog.OpenForm();
            }

        /// <summary>TASKCOMBO CLOSE: closes the task combo bar.</summary>
        public static void Close (string unparsed)
            {
            TaskComboDialog.CloseForm();
            }

        /// <summary>TASKCOMBO AUTOOPEN: the bar's reopening keyin at start; opens it.</summary>
        public static void AutoOpen (string unparsed)
            {
            TaskComboDialog.OpenForm();
            }
        }
    }
