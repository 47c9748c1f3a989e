/*
 * Reflection helpers that read attributes from enum values and types and find types across the
 * assemblies loaded in the current app domain, plus a string-cropping helper and an odd-number
 * test. Each method stands alone, and none of them shares state.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;

namespace BrasaNia
{
    public static class CommonExtensions
    {
        public static T GetAttributeOfType<T>(this Enum enumVal) where T : System.Attribute
        {
            var type = enumVal.GetType();
            // The member is looked up by the value's ToString name, and only the first match is
            // used. The method returns null when that member carries no T.
            var memInfo = type.GetMember(enumVal.ToString());
            var attributes = memInfo[0].GetCustomAttributes(typeof(T), false);
            return (attributes.Length > 0) ? (T)attributes[0] : null;
        }

        public static T GetAttributeOfType<T>(this Type type) where T : System.Attribute
        {
            Attribute[] attributes = Attribute.GetCustomAttributes(type);
            // Attribute.GetCustomAttributes(Type) also returns inherited attributes. The first one
            // that is a T is returned, or null when none is.
            return (T)attributes.Where(a => a is T).FirstOrDefault();
        }

        public static T[] GetAttributesOfType<T>(this Type type) where T : System.Attribute
        {
            Attribute[] attributes = Attribute.GetCustomAttributes(type);
            return attributes.Where(a => a is T).Select(a=> (T)a).ToArray();
        }

        public static Type GetType(this AppDomain domain, string type)
        {
            Type t = null;
            // Assemblies are searched in GetAssemblies order, and the first assembly that knows
            // the full name wins; the result is null if none does.
            foreach(var currentAssembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                t = currentAssembly.GetType(type);
                if (t != null)
                {
                    break;
                }
            }
            return t;
        }

        public static IEnumerable<Type> GetTypesWith<TAttribute>(bool inherit = false) where TAttribute : Attribute
        {
            // Every type in every loaded assembly is tested, and inherit is passed through to
            // IsDefined.
            return from a in AppDomain.CurrentDomain.GetAssemblies()
                   from t in a.GetTypes()
                   where t.IsDefined(typeof(TAttribute), inherit)
                   select t;
        }
        
        public static string CropByPattern(this string source, string pattern, char marker)
        {
            // The pattern must contain the marker, so that there are at least two parts; only the
            // first two are used. Each part is removed wherever it occurs, not only at the ends:
            // "[abc]" with pattern "[*]" and marker '*' gives "abc".
            var patternParts = pattern.Split(marker);
            var result = string.Copy(source);
            if (patternParts[0].Length > 0)
                result = result.Replace(patternParts[0], string.Empty);
            if (patternParts[1].Length > 0)
                result = result.Replace(patternParts[1], string.Empty);
            return result;
        }
        
        //Math
        public static bool IsOdd(this int value)
        {
            // C# keeps the sign on %, so -3 % 2 is -1; that is still non-zero and counts as odd.
            return value % 2 != 0;
        }
    }
}
