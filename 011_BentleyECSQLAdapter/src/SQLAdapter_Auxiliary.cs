using System.Collections.Generic;
using Bentley.EC.SchemaMapping;
using Bentley.EC.DBStructure;

namespace Bentley.EC.SQLAdapter
    { 
    /// <summary>
    /// Delegate used for the change of ECInstance just before instance commit
    /// </summary>
    /// <param name="instance"></param>
    public delegate void ModifyInstanceBeforeCommit(SQLInstance instance);

    /// <summary>
    /// Delegate used for the change of ECInstance just after data read
    /// </summary>
    /// <param name="instance"></param>
    public delegate void ModifyInstanceAfterSelect(SQLInstance instance);

    /// <summary>
    /// Delegate used to take choice within the several suitable mappings
    /// </summary>
    /// <param name="suitableClassMappings"></param>
    [System.CLSCompliant(false)]
    public delegate ECClassMap MappingConflictResolution(List<ECClassMap> suitableClassMappings);

    
    }
