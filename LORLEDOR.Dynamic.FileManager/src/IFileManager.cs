using System;
using System.Collections.Generic;
using System.Reflection;

namespace LORLEDOR.Dynamic.FileManager
{
    /// <summary>
    /// Finds plug-in types in the assemblies of a folder.
    /// </summary>
    public interface IFileManager
    {
        /// <summary>
        /// Every class that can be created as T, from the assemblies whose file name matches
        /// filePattern in path (by default the program's folder), paired with its assembly.
        /// </summary>
        IEnumerable<Tuple<Type, Assembly>> GetAssemblyTypes<T>(string filePattern, string path = null);
    }
}
