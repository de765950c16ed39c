// Replacement of the EvvaVex library under test: named bundles of settings, found by their full type name.
using System;
using System.Collections.Generic;
using Zentevik.EvvaVex.Public.Exceptions;

namespace Zentevik.EvvaVex.Private.Base.Utilities.Collections
{
    public abstract class PropertyBundle
    {
        private static readonly Dictionary<string, PropertyBundle> bundles = new Dictionary<string, PropertyBundle>();
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        protected PropertyBundle() { }

        public abstract void InitializeContents();

        public object this[string key]
        {
            get { object value; return properties.TryGetValue(key, out value) ? value : null; }
            set { properties[key] = value; }
        }

        /// <summary>Creates, fills and caches the bundle of that type; the bundle may live in any loaded assembly.</summary>
        public static PropertyBundle GetBundle(string fullTypeName)
        {
            lock (bundles)
            {
                PropertyBundle bundle;
                if (!bundles.TryGetValue(fullTypeName, out bundle))
                {
                    foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                    {
                        System.Type type = assembly.GetType(fullTypeName);
                        if (type != null && typeof(PropertyBundle).IsAssignableFrom(type))
                        {
                            bundle = (PropertyBundle)Activator.CreateInstance(type, true);
                            break;
                        }
                    }
                    if (bundle == null)
                        throw new InitializationException("No property bundle " + fullTypeName);
                    bundle.InitializeContents();
                    bundles[fullTypeName] = bundle;
                }
                return bundle;
            }
        }
    }
}
