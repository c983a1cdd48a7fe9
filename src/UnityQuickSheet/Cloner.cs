using System;
using System.Reflection;

namespace UnityQuickSheet
{
    public class Cloner
    {
        public Cloner()
        {
        }

        /// <summary>
        /// Clones object recursively.
        /// Recursion ensures that all the fields within the object
        /// is also cloned. Internally it utilizes Reflection
        /// to query the fields of an object to be cloned.
        /// Some noted obstacle is when cloning strings.
        /// When trying to create a copy of the string via
        /// clone method, because of some logic it always
        /// returns a reference. So the string is handled specifically.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static T DeepCopy<T>(T obj)
        {
            // The outer call rejects null, while nested nulls are allowed and come back as null.
            if (obj == null)
                throw new ArgumentNullException("Object cannot be null");
            return (T)Process(obj);
        }

        static object Process(object obj)
        {
            if (obj == null)
                return null;
            Type type = obj.GetType();
            // value type or string are handled
            if (type.IsValueType || type == typeof(string))
            {
                // Value types are boxed copies and strings are immutable, so returning the same
                // object is enough; mutable reference fields inside a struct stay shared.
                return obj;
            }
            else if (type.IsArray)
            {
                // if the object to be cloned is an array
                // for each value in that particular array, 
                // call clone method recursively
                Type elementType = type.GetElementType();
                var array = obj as Array;
                // The new array has the same element type and length, and each element is copied
                // recursively.
                Array copied = Array.CreateInstance(elementType, array.Length);
                for (int i = 0;
                     i < array.Length; i++)
                {
                    // for values
                    // process it separately
                    copied.SetValue(Process(array.GetValue(i)), i);
                }
                // The copy already has the source's array type, so this conversion only satisfies
                // the object return type.
                return Convert.ChangeType(copied, obj.GetType());
            }
            else if (type.IsClass)
            {
                // create new instance of the object
                object clonedObj =
                  Activator.CreateInstance(obj.GetType());
                // loop through all the fields of the object and of its base classes, whose private
                // fields only their own type lists
                for (Type t = type; t != null; t = t.BaseType)
                foreach (FieldInfo fieldInfo in t.GetFields(BindingFlags.Public |
                   BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    // for each field - recursively call
                    object propertyValue = fieldInfo.GetValue(obj);
                    // Null fields are skipped, which leaves whatever the constructor set.
                    if (propertyValue == null)
                        continue;
                    // There is no cycle tracking, so an object graph that refers back to itself
                    // recurses without end.
                    fieldInfo.SetValue(clonedObj,
                        Process(propertyValue));
                }
                return clonedObj;
            }
            else
                throw new ArgumentException("Unknown type");
        }
    }
}
