using System;
using System.Reflection;

namespace Tests
{
    /// <summary>
    /// Reaches the (private) members the tests drive as the program's own handlers would.
    /// </summary>
    public static class Reflect
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// Calls the instance method of that name and parameter count, the nearest type first.
        /// </summary>
        public static object Call(object o, string name, params object[] args)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Any | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == args.Length) return m.Invoke(o, args);
                }
            }
            throw new MissingMethodException(o.GetType().Name, name);
        }

        /// <summary>
        /// The value of the instance field of that name, the nearest type first.
        /// </summary>
        public static T Field<T>(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, Any);
                if (f != null) return (T)f.GetValue(o);
            }
            throw new MissingFieldException(o.GetType().Name, name);
        }
    }
}
