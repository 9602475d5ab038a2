using System;
using System.Collections.Generic;
using Bentley.MicroStation;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;

namespace Bentley.MicroStation.Templates.Support
    {
    /// <summary>
    /// Interface to extend the Style template framework to produce style templates capable of being used inside a range and always able to
    /// provide a configured style regardless of the range. 
    /// </summary>
    /// <remarks>To function this interface requires the following:
    /// 1) a class instance to provide style setup and replacement mechanisms
    /// 2) a schema &amp; class in C# that can be compiled and ready to host in a plugin DLL and that the DLL be stamped into your range template schemas.
    /// 3) a schema, class, and instance containing C# styling information (using the schema defined in #2 above)
    /// 4) One or more Style templates for the range template to expose that rely on the defined style and host your DLL code.
    /// </remarks>
    public interface IStyleTemplateExtender
        {
        #region properties
        /// <summary>
        /// Obtains the class name to use
        /// </summary>
        String ClassName
            {
            // This property has the same shape as ICustomizeExtender.ClassName, but this interface
            // does not inherit it, so a type implementing both supplies both.
            get;
            }

        /// <summary>
        /// Obtains the ECSchema that contains the style CS script
        /// </summary>
        IECSchema Schema
            {
            // This schema holds the C# style script and is declared apart from
            // ICustomizeExtender.Schema.
            get;
            }

        /// <summary>
        /// returns a list of extenders for addons to the style selector framework extenders
        /// </summary>
        List<IAddonStyleExtender> AddonStyleExtenders
            {
            // Addons are kept in this list; RegisterAddonStyleExtender adds to it and
            // GetAddonStyleExtender looks entries up by class name.
            get;
            }
        #endregion

        #region template plugin handling routines

        /// <summary>
        /// Handle the DesignFileOpened event
        /// </summary>
        void HandleNewDesignFileEvent(AddIn.NewDesignFileEventArgs eventArgs);

        /// <summary>
        /// gets the indicated addon extender
        /// </summary>
        /// <param name="className"></param>
        IAddonStyleExtender GetAddonStyleExtender(String className);

        /// <summary>
        /// Registers an addon extender in this styling engine
        /// </summary>
        void RegisterAddonStyleExtender(IAddonStyleExtender addonStyleExtender);
        #endregion
        }
    }
