/*
 * Event data for project document notifications: an event code fixed at construction, a settable
 * description, and two untyped payloads that default to null when not passed.
 */
using System;

namespace CPGraphic.Document
{
    public class ProjectDocEventArg : EventArgs
    {
        public Object AdditionalInfo { get; set; }
        /// <summary>
        /// Private setter means handlers can read but never change the code the constructor
        /// assigned.
        /// </summary>
        public ProjectDocEventCode EventCode { get; private set; }
        public String OperationDescription { get; set; }
        public Object AdditionalObject { get; set; }
        public ProjectDocEventArg(ProjectDocEventCode eventCode, String description, Object additionalInfo = null, Object additionalObject = null)
        {
            EventCode = eventCode;
            AdditionalInfo = additionalInfo;
            OperationDescription = description;
            AdditionalObject = additionalObject;
        }
    }
}
