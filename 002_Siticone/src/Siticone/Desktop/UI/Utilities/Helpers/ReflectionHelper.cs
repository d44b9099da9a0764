/*
 * Wraps .NET reflection so callers can reach fields, properties, methods and events by name,
 * including non-public and static members. Each helper looks the member up on the runtime type of
 * the object it is given, or on a given Type for static fields. It then reads, writes, invokes or
 * attaches a handler. No state is kept between calls, so every call repeats its own lookup.
 */
using System;

namespace Siticone.Desktop.UI.Utilities.Helpers
{
    internal static class ReflectionHelper
    {
        /// <summary>
        /// Extension method called on the handler's owner. It builds a delegate of the event's
        /// handler type, bound to obj and method, and adds it to or removes it from targetObject's
        /// event. Removal works because delegates with the same target and method compare equal.
        /// </summary>
        internal static void AssociateMethodWithEvent
        (this object obj, object targetObject, System.Reflection.MethodInfo method, string eventName, bool add)
        {
            var evnt = targetObject.GetType().GetEvent(eventName);
            if (add)
            {
                evnt.AddEventHandler(targetObject, System.Delegate.CreateDelegate(evnt.EventHandlerType, obj, method));
            }
            else
            {
                evnt.RemoveEventHandler(targetObject, System.Delegate.CreateDelegate(evnt.EventHandlerType, obj, method));
            }
        }

        /// <summary>
        /// Passes null as the target instance, so the field this finds must be static for the read
        /// to succeed.
        /// </summary>
        internal static object Static_Field
        (Type sourceType, string fieldName) => sourceType
            .GetField(fieldName, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.SetField |
            System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public |
            System.Reflection.BindingFlags.Instance).GetValue(null);

        /// <summary>
        /// The lookup runs on the runtime type of sourceObject. Private fields declared only on a
        /// base class are not found this way.
        /// </summary>
        internal static object Read_Field
        (object sourceObject, string fieldName) => sourceObject.GetType().GetField(fieldName,
            System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.SetField |
            System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public |
            System.Reflection.BindingFlags.Instance).GetValue(sourceObject);

        internal static object Read_Write_Field(object sourceObject, string fieldName,
            object valueToWrite)
        {
            var fieldToRead = sourceObject.GetType().GetField(fieldName,
            System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.SetField |
            System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public |
            System.Reflection.BindingFlags.Instance);

            // Writes first and then reads the field back, so the caller gets the value as it is
            // stored in the field.
            fieldToRead.SetValue(sourceObject, valueToWrite);
            return fieldToRead.GetValue(sourceObject);
        }

        internal static object Read_Property
        (object sourceObject, string propertyName) => sourceObject.GetType().GetProperty(propertyName,
            System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public |
            System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(sourceObject, null);

        internal static object Read_Write_Property
        (object sourceObject, string propertyName, object valueToWrite)
        {
            var propertyToRead = sourceObject.GetType().GetProperty(propertyName,
                System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public |
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

            // Writes only when the property exists and has a setter. For a read-only property,
            // nothing is written and its current value is returned.
            if (null != propertyToRead)
            {
                if (propertyToRead.CanWrite)
                {
                    propertyToRead.SetValue(sourceObject, valueToWrite, null);
                }
            }
            return propertyToRead.GetValue(sourceObject, null);
        }            

        /// <summary>
        /// Finds the method by name alone and invokes it with param as the arguments. A null param
        /// suits parameterless methods, and overloads sharing the name make GetMethod throw
        /// AmbiguousMatchException.
        /// </summary>
        internal static object Read_MethodReturnValue
        (object sourceObject, string method, object[] param = null) => sourceObject.GetType().GetMethod(method,
            System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public |
            System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .Invoke(sourceObject, param);
            
    }
}
