using System;

namespace Bentley.MicroStation.Templates.Support
    {
    /// <summary>
    /// Interface of an addon to the style selector framework, registered with an <see cref="IStyleTemplateExtender"/>.
    /// </summary>
    public interface IAddonStyleExtender
        {
        /// <summary>
        /// The class name the addon is looked up by.
        /// </summary>
        String ClassName
            {
            get;
            }
        }
    }
