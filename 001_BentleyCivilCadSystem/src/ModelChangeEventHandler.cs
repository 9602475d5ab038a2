using System;

namespace Bentley.Civil.CadSystem
{
    /// <summary>
        /// 	Delegate to receive model change notifications.
        /// </summary>
        /// <param name="sender">Send must be null.</param>
        /// <param name="args"><see cref=" ModelChangedEventArg"/></param>
        public delegate void ModelChangeEventHandler(
        Object sender,
        ModelChangedEventArg args );
}
