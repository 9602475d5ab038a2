/*
 * An abstract base for LightweightClass types whose subclasses must supply their own way to create
 * instances.
 */
using System;
using Bentley.ECObjects.Lightweight;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;

namespace Bentley.OgrCommon
    {
    public abstract class GeneratedLightweightClass : LightweightClass
        {
        /// <summary>
        /// Each concrete subclass decides how its IECInstance is built.
        /// </summary>
        public abstract IECInstance CreateLightweightInstance ();

        public GeneratedLightweightClass (String className, IECClass baseClass)
            : base (className, baseClass)
            {
            }
        }
    }
