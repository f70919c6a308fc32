using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace LORLEDOR.Dynamic.FileManager
{
    public class FileManager : IFileManager
    {
        public IEnumerable<Tuple<Type, Assembly>> GetAssemblyTypes<T>(string filePattern, string path = null)
        {
            if (string.IsNullOrEmpty(path))
                path = AppDomain.CurrentDomain.BaseDirectory;

            var result = new List<Tuple<Type, Assembly>>();
            foreach (var file in Directory.GetFiles(path, filePattern).OrderBy(f => f, StringComparer.OrdinalIgnoreCase))
            {
                Assembly assembly;
                Type[] types;
                try
                {
                    // A file that is not a .NET assembly, or cannot be loaded, is skipped.
                    assembly = Assembly.LoadFrom(file);
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    assembly = e.Types.FirstOrDefault(t => t != null)?.Assembly;
                    types = e.Types.Where(t => t != null).ToArray();
                }
                catch (Exception)
                {
                    continue;
                }

                result.AddRange(types
                    .Where(t => t.IsClass && !t.IsAbstract && typeof(T).IsAssignableFrom(t))
                    .Select(t => Tuple.Create(t, assembly)));
            }

            return result;
        }
    }
}
