// Replacement of the EvvaVex library under test: opens a resource file that lies beside an assembly.
using System.IO;
using System.Reflection;

namespace Zentevik.EvvaVex.Private.Base.Utilities.Stream
{
    public static class ResourceUtil
    {
        /// <summary>The bytes of the file at <paramref name="name"/> relative to the assembly's folder, or null if there is none.</summary>
        public static System.IO.Stream GetResourceAsStream(string name, Assembly assembly)
        {
            string path = Path.Combine(Path.GetDirectoryName(assembly.Location), name.Replace('\\', '/'));
            return File.Exists(path) ? new MemoryStream(File.ReadAllBytes(path)) : null;
        }
    }
}
