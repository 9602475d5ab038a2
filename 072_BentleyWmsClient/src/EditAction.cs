/*
 * Holds one editing record as four strings: an action, the layer it applies to, and a new and an
 * old value, each reached through a property that reads or writes its field with no checks.
 */
using System;
using Bentley.MicroStation;

namespace Bentley.WmsClient
    {
    internal class EditAction
        {
        /// <summary>
        /// All four fields start out null, so any property that has not been set reads back as
        /// null.
        /// </summary>
        private String action = null;
        private String layerName = null;
        private String newValue = null;
        private String oldValue = null;

        internal String Action
            {
            get { return action; }
            set { action = value; }
            }

        internal String LayerName
            {
            get { return layerName; }
            set { layerName = value; }
            }

        internal String NewValue
            {
            get { return this.newValue; }
            set { this.newValue = value; }
            }

        internal String OldValue
            {
            get { return this.oldValue; }
            set { this.oldValue = value; }
            }
        }
    }
