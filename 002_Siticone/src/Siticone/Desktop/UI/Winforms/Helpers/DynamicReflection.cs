/*
 * Reads and writes fields and properties, and calls methods, on objects by member name through
 * reflection. Each lookup searches public and non-public members, instance or static, on the
 * object's runtime type. Each helper does one lookup and one access, with nothing cached between
 * calls.
 */
using System;
using System.Reflection;

namespace Siticone.Desktop.UI.WinForms.Helpers
{
    internal sealed class DynamicReflection
    {
        /// <summary>
        /// Looks the field up on the given type and reads it with a null target, so only a static
        /// field yields a value.
        /// </summary>
        internal static object GetStaticField(Type type, string name)
        {
            return type
                .GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.SetField)
                .GetValue(null);
        }
        internal static object GetField(object obj, string name)
        {
            return obj
                .GetType()
                .GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.SetField)
                .GetValue(obj);
        }
        /// <summary>
        /// Writes the value, then reads the field again so the caller gets back what is now stored.
        /// </summary>
        internal static object SetField(object obj, string name, object val)
        {
            var field = obj
                .GetType()
                .GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.SetField);
            field.SetValue(obj, val);
            return field.GetValue(obj);
        }
        internal static object GetProperty(object obj, string name)
        {
            return obj
                .GetType()
                .GetProperty(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
                .GetValue(obj, null);
        }
        /// <summary>
        /// The write is skipped when the property has no setter, and the property's current value
        /// is returned.
        /// </summary>
        internal static object SetProperty(object obj, string name, object val)
        {
            var pi = obj
                .GetType()
                .GetProperty(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);
            if (pi != null && pi.CanWrite)
                pi.SetValue(obj, val, null);
            return pi.GetValue(obj, null);
        }
        /// <summary>
        /// The invoked method's return value is dropped. A null args array calls a method that
        /// takes no parameters, and a name shared by overloads makes GetMethod throw
        /// AmbiguousMatchException.
        /// </summary>
        internal static void CallMethod(object obj, string name, object[] args = null)
        {
            obj.GetType()
                .GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
                .Invoke(obj, args);
        }
    }
}
