/*
 * Mouse event data that also carries the task node under the pointer, and whose coordinates can be
 * replaced by a point in another control's client space.
 */
using System.Windows.Forms;

namespace Bentley.TaskNavigation
    {
    internal sealed class TaskContentMouseEventArgs : MouseEventArgs
        {
        TaskDataWrapperNode m_taskData;

        public TaskDataWrapperNode TaskData
            {
            get { return m_taskData; }
            }

        /// <summary>
        /// Button, clicks and delta come from originalArgs; X and Y come from overridePoint when it
        /// has a value.
        /// </summary>
        public TaskContentMouseEventArgs (MouseEventArgs originalArgs, TaskDataWrapperNode taskData, System.Nullable<System.Drawing.Point> overridePoint)
        : base (originalArgs.Button, originalArgs.Clicks, overridePoint.HasValue ? overridePoint.Value.X : originalArgs.X, overridePoint.HasValue ? overridePoint.Value.Y : originalArgs.Y, originalArgs.Delta)
            { m_taskData = taskData; }
        }
    }
