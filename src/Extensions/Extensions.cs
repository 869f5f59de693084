/*
 * Supplies shared extension helpers: null-tolerant disposal, XML child lookup with a fallback,
 * character stripping, a space/underscore key mapping that lets setting and tool names become XML
 * element names, reflection shortcuts for interfaces and attributes, and tray-icon balloon
 * dismissal.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Linq;

namespace MelvaNor.TurboXPTools.Extensions
{
    public static class Extensions
    {
        public static void SafelyDispose(this IDisposable iDisposable)
        {
            if (iDisposable != null)
            {
                iDisposable.Dispose();
            }
        }

        /// <summary>
        /// Returns defaultValue only when no child element with that name exists; a child that
        /// exists but is empty yields an empty string, not the default.
        /// </summary>
        public static string GetChildValue(this XElement element, string name, string defaultValue)
        {
            XElement ele = element.Element(name);
            if (ele != null)
            {
                return ele.Value;
            }
            return defaultValue;
        }

        #region String

        public static string RemoveEscapeCharacters(this string value)
        {
            return value.RemoveCharacters(new string[] { "\r", "\n", "\t",  "\0" }); 
        }

        /// <summary>
        /// Each entry is removed everywhere in turn, then only space characters are trimmed from
        /// both ends, e.g. " a\tb\n " becomes "ab".
        /// </summary>
        public static string RemoveCharacters(this string value, string[] removeArray)
        {
            foreach(var remove in removeArray)
            {
                value = value.Replace(remove, string.Empty);
            }
            return value.Trim(new char[] { ' ' });
        }

        #endregion

        #region Dictionary

        /// <summary>
        /// CleanKey turns spaces into underscores so a name such as "Icon Restore" can be an XML
        /// element name, and DirtyKey reverses this when reading.
        /// </summary>
        public static string DirtyKey(this string key)
        {
            return key.Replace('_', ' ');
        }

        public static string CleanKey(this string key)
        {
            return key.Replace(' ', '_');
        }

        #endregion

        #region Type

        public static bool IsImplementationOf(this Type type, Type interfaceType)
        {
            return type.GetInterface(interfaceType.FullName) != null;
        }

        public static T GetCustomAttribute<T>(this Type type)
        {
            T[] arr = type.GetCustomAttributes(typeof(T), true) as T[];
            if(arr.Length > 0)
            {
                return arr[0];
            }
            else
            {
                return default(T);
            }

        }

        public static IList<T> GetCustomAttributes<T>(this Type type)
        {
            return type.GetCustomAttributes(typeof(T), true) as IList<T>;
        }

        #endregion

        #region Windows Forms
        public static void HideBalloonTip(this NotifyIcon notifyIcon)
        {
            notifyIcon.Visible = false;
            notifyIcon.Visible = true;
        }
        #endregion
    }
}
