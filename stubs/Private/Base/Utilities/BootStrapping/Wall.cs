// Replacement of the EvvaVex library under test: process-wide settings, kept by name in "walls".
using System.Collections.Concurrent;

namespace Zentevik.EvvaVex.Private.Base.Utilities.BootStrapping
{
    public class Wall
    {
        private static readonly ConcurrentDictionary<string, Wall> roots = new ConcurrentDictionary<string, Wall>();
        private readonly ConcurrentDictionary<string, object> settings = new ConcurrentDictionary<string, object>();

        private Wall() { }

        /// <summary>The root wall of that name, made on first use.</summary>
        public static Wall RootGetCreateWall(string name)
        {
            return roots.GetOrAdd(name, key => new Wall());
        }

        public void Put(string key, object value)
        {
            settings[key] = value;
        }

        /// <summary>The setting, or null if it was never put.</summary>
        public object Get(string key)
        {
            object value;
            return settings.TryGetValue(key, out value) ? value : null;
        }
    }
}
