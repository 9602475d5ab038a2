#region UsingDirectives

using Bentley.Collections;
#endregion

namespace Bentley.ECPlugin.Common
    {
        /// <summary>
        /// The name and type for the DependencyChangeStatusAccessor accessor
        /// </summary>
        public class DependencyChangeStatusAccessor : NamedValueAccessor<DependencyChangeStatusAccessor, DependencyChangeStatus>
        {
        }
    }
