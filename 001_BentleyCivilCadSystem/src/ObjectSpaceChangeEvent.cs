using System;

namespace Bentley.Civil.CadSystem
{
    /// <summary>
        /// 	A Delegate to notify whenever application objectspace changed, this event will
        /// be fired so that the Symbol component can refresh its objectspace and refree all invalid 
        /// <see cref="Symbol"/>. appDB object handle.
        /// </summary>
        /// <param name="sender"> object that dispatched the event, could be <see cref="ApplicationObjectSpace"/>s</param>
        /// <param name="e"><see cref="ObjectSpaceChangeEventsArgs"/></param>
        public delegate void ObjectSpaceChangeEventHandler(object sender, 
            ObjectSpaceChangeEventsArgs e);
}
