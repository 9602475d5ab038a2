/*
 * Drives a native completion-bar dialog through Module1 calls, tracking a step count against a
 * fixed range and turning it into a percentage. Show opens the dialog and resets the counters.
 * Step, SetProgress and SetMessage all lead into SetProgressPercent, which stores the latest
 * message and pushes an update only while the dialog is open. Done closes the dialog and resets
 * state, and Dispose calls Done, so updates made before Show or after Done change the counters but
 * display nothing. String overloads marshal text to ANSI pointers and hand off to the sbyte*
 * overloads.
 */
using System;
using System.Runtime.InteropServices;

using SysaNix;

namespace Bentley.topoGRAPH.Core
{
    public unsafe class TGProgressBar : ITGProgressBar, IDisposable
    {
        private string _message;
        private guidialog* _ProgressDialogBox;
        private uint _CurrentStep;
        private uint _CurrentPercent;
        private uint _Range; // total number of steps
        private bool _ProgressShown; // flag indicating that the progress bar is visible
        /// <summary>
        /// The range is the step count that maps to 100 percent; no dialog is opened until Show is
        /// called.
        /// </summary>
        public TGProgressBar(uint range)
        {
            this._ProgressDialogBox = null;
            this._CurrentPercent = 0;
            this._CurrentStep = 0;
            this._ProgressShown = false;
            this._Range = range;
        }
        public virtual bool Show(sbyte* message)
        {
            this._ProgressDialogBox = Module1.mdlDialog_completionBarOpen(message);
            this._CurrentPercent = 0;
            this._CurrentStep = 0;
            this.StoreMessage(message);
            // A null dialog pointer from the open call counts as failure: Show returns false and
            // _ProgressShown stays false, so later updates only change the counters.
            if (!(this._ProgressDialogBox==null))
            {
                this._ProgressShown = true;
                return true;
            }
            else
            {
                return false;
            }
        }
        public virtual bool Show(string message)
        {
            IntPtr messagePtr = Marshal.StringToCoTaskMemAnsi(message);
            return this.Show((sbyte*)messagePtr.ToPointer());
        }
        public virtual void Done()
        {
            guidialog* dialog;
            dialog = this._ProgressDialogBox;
            if (!(dialog == null))
            {
                Module1.mdlDialog_completionBarClose(dialog);
                this._ProgressDialogBox = null;
            }
            this._CurrentPercent = 0;
            this._CurrentStep = 0;
            this._ProgressShown = false;
        }
        public virtual void SetMessage(string message)
        {
            IntPtr messagePtr = Marshal.StringToCoTaskMemAnsi(message);
            this.SetMessage((sbyte*)messagePtr.ToPointer());
        }
        public virtual void SetMessage(sbyte* newMessage)
        {
            // Re-sends the current percentage so that only the displayed text changes.
            this.SetProgressPercent((int)this._CurrentPercent, newMessage);
        }
        public virtual void Step(string message)
        {
            IntPtr messagePtr = Marshal.StringToCoTaskMemAnsi(message);
            this.Step((sbyte*)messagePtr.ToPointer());
        }
        public virtual void Step(sbyte* newMessage)
        {
            uint nextStep;
            uint currentStep = this._CurrentStep;
            // Once the step count reaches _Range, further Step calls are ignored, which keeps the
            // bar at 100 percent.
            if (currentStep != this._Range)
            {
                nextStep = currentStep+1;
                this._CurrentStep = nextStep;
                this.SetProgress((int)nextStep, newMessage);
            }
        }
        public virtual void Step()
        {
            this.Step(_message);
        }
        public virtual void SetProgress(int newStep, sbyte* newMessage)
        {
            // The percentage uses unsigned integer arithmetic and is truncated, e.g. step 3 with a
            // range of 8 gives 300 / 8 = 37.
            this.SetProgressPercent((int)((uint)newStep * 100 / this._Range), newMessage);
        }
        public virtual void SetProgress(int newStep, string newMessage)
        {
            IntPtr messagePtr = Marshal.StringToCoTaskMemAnsi(newMessage);
            this.SetProgress(newStep, (sbyte*)messagePtr.ToPointer());
        }
        public virtual void SetProgress(int newStep)
        {
            // Reuses the message stored by the last Show or update.
            this.SetProgress(newStep, this._message);
        }
        private unsafe void StoreMessage(sbyte* newMessage)    // private storage across class functions
        {
            this._message = new string(newMessage);	// get a copy of the message that was passed
        }
        private void SetProgressPercent(int progressPercent, sbyte* newMessage)
        {
            StoreMessage(newMessage);
            // The cast to uint turns a negative percentage into a very large value, so negatives
            // and anything above 100 are both skipped, though the message has already been stored.
            if ((uint)progressPercent <= 100u)
            {
                _CurrentPercent = (uint)progressPercent;
                if (_ProgressShown && _ProgressDialogBox != null)
                {
                    IntPtr aIntPtr = Marshal.StringToCoTaskMemAnsi(this._message);
                    Module1.mdlDialog_completionBarUpdate(_ProgressDialogBox, (sbyte*)aIntPtr.ToPointer(), progressPercent);
                }
            }
        }
        private void SetProgressPercent(int progressPercent, string newMessage)
        {
            IntPtr aIntPtr = Marshal.StringToCoTaskMemAnsi(newMessage);
            this.SetProgressPercent(progressPercent, (sbyte*)aIntPtr.ToPointer());
        }
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The dialog is closed only on the explicit disposing path.
                Done();
            }
        }
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
