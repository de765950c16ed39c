// Replacement of the EvvaVex library under test: finds a type by its full name in any loaded assembly.
using System;

namespace Zentevik.EvvaVex.Private.Base.Utilities.Brokering
{
    public static class AssemblyUtil
    {
        /// <summary>TypeLoadException if no loaded assembly has the type.</summary>
        public static Type GetType(string fullName)
        {
            Type type = Type.GetType(fullName);
            foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                type = type ?? assembly.GetType(fullName);
            if (type == null)
                throw new TypeLoadException("No type " + fullName);
            return type;
        }
    }
}
