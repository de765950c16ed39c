// Replacement of the EvvaVex library under test: finds the library's configuration files beside the program.
using System;
using System.IO;
using Zentevik.EvvaVex.Public.Exceptions;

namespace Zentevik.EvvaVex.Private.Base.Utilities.FileSystemUtilities
{
    public static class FileLocator
    {
        /// <summary>The first file that exists of base/name, base/dir/name and base/InformationModels/name,
        /// base being the program's folder; '\' in the names stands for '/'.</summary>
        public static string Find(string dir, string name)
        {
            string baseDir = AppContext.BaseDirectory;
            name = name.Replace('\\', '/');
            foreach (string path in new[] { Path.Combine(baseDir, name), Path.Combine(baseDir, (dir ?? "").Replace('\\', '/'), name), Path.Combine(baseDir, "InformationModels", name) })
            {
                if (File.Exists(path))
                    return path;
            }
            throw new InitializationException("File not found: " + name);
        }
    }
}
