using System;
using Bentley.Civil.Geometry.Linear;
namespace Bentley.Civil.CadSystem
    {
    ///-------------------------------------------------------------------------------------
    ///<summary>
    /// Addin Manager interface.
    ///</summary>
    ///-------------------------------------------------------------------------------------
    public interface IAddInManager
        {
        /// <summary>
        /// Gets the assemblies given the config file variable used by the CivilCore. then inspects those
        /// assemblies(through reflection) to find those with the attribute. Once those attributes are found,
        /// loads them. THIS METHOD CANONICALLY SHOULD ONLY BE CALLED BY CIVIL CORE!
        /// </summary>
        void LoadAssemblyListByConfigVar(string cfgVarName, Type attributeType, bool throwOnNotFound);

        /// <summary>
        /// Gets the assemblies given the config file variable used by the CivilCore. then inspects those
        /// assemblies(through reflection) to find those with the attribute. Once those attributes are found,
        /// loads them. Only loads the assemblies that have the property provided. THIS METHOD CANONICALLY 
        /// SHOULD ONLY BE CALLED BY CIVIL CORE!
        /// </summary>
        void LoadAssemblyListByConfigVar(string cfgVarName, Type attributeType, bool throwOnNotFound, string attributePropertyName, string attributePropertyValue);

        /// <summary>
        /// Gets the assembly given the assembly name. If not found and throwOnNotFound is true, throws an exception;
        /// otherwise does nothing. Then inspects the assembly(through reflection) to find the attribute. Once the attribute is found,
        /// loads the assembly. THIS METHOD CANONICALLY SHOULD ONLY BE CALLED BY CIVIL CORE!
        /// </summary>
        void LoadAssembly(string assemblyName, Type attributeType, bool throwOnNotFound);

        /// <summary>
        /// Gets the assemblies given the config file variable used by the CivilCore and filemask by the CivilCore. then inspects those
        /// assemblies(through reflection) to find those with the attribute. Once those attributes are found,
        /// loads them. Only loads the assemblies that have the config file variable given. SHOULD ONLY be 
        /// CALLED BY CIVIL CORE! THROWS EXCEPTION IF NOT FOUND OR NO PATH ATTRIBUTE ON ASSEMBLY
        /// </summary>
        void LoadAssemblyFromConfigPath(string cfgPathVar, string fileMask, Type attributeType, string attributePropertyName, string attributePropertyValue);

        /// <summary>
        /// Gets one class with the attribute given the assembly name. and the attribute throws an exception if not found.
        /// </summary>
        object LoadClassFromAssembly(string assemblyName, Type attributeType, bool throwOnNotFound, string attributePropertyName, string attributePropertyValue);

        /// <summary>
        /// Gets the path given the config file variable used by the CivilCore. and the file mask by the CivilCore. then inspects those
        /// assemblies(through reflection) to find those with the attribute. Once those attributes are found,
        /// loads them. Then goes through all the items decorated with a particular attribute and instantiates one of each, 
        /// will contain exactly as many items as there were assemblies. Only load the assemblies 
        /// that have the path property provided.
        /// </summary>
        object[] LoadClassesFromAssemblies(string cfgPathVar, string fileMask, Type attributeType, string attributePropertyName, string attributePropertyValue);

        /// <summary>
        /// Gets the path given the config file variable used by the CivilCore. and the file mask by the CivilCore. then inspects those
        /// assemblies(through reflection) to find those with the attribute. Once those attributes are found,
        /// loads them. Then goes through all the items decorated with a particular attribute and collects all types
        /// and instantiates one, will contain exactly as many items as there were assemblies. Only 
        /// load the assemblies that have the path property provided.
        /// </summary>
        Type[] LoadTypesFromAssembliesConfigPath(string cfgPathVar, string fileMask, Type attributeType);
        }
    }
