/*
 * Copies an object graph by writing it to memory with DataContractSerializer and reading it back;
 * null is returned unchanged.
 */
using System.IO;
using System.Runtime.Serialization;

namespace QuaveTix.ViewModels
{
    public static class Extensions
    {
        public static T DeepClone<T>(this T obj)
        {
            if (obj == null) return obj;

            using (var ms = new MemoryStream())
            {
                // Using the runtime type keeps derived members, and PreserveObjectReferences keeps
                // shared references and cycles.
                var serializer = new DataContractSerializer(obj.GetType(), new DataContractSerializerSettings { PreserveObjectReferences = true });
                serializer.WriteObject(ms, obj);
                ms.Position = 0;

                return (T)serializer.ReadObject(ms);
            }
        }
    }
}
