/*
 * Small helpers for paths relative to the executable, for copying same-named DataRow columns and
 * for reading the assembly description as the version text.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Controls;
using MessageBox = System.Windows.MessageBox;

namespace GirlFriendCommon
{
    internal static class Utility
    {
        /// <summary>
        /// Computed once, on first use of the class, from the executable's location, so GetFilePath
        /// does not depend on the current directory.
        /// </summary>
        static string basePath = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);

        public static string GetFilePath(string fileName)
        {
            return Path.Combine(basePath, fileName);
        }

        /// <summary>
        /// Copies a value only where dest has a column of the same name; dest columns absent from
        /// source are left unchanged.
        /// </summary>
        public static void CopyRow(DataRow source, DataRow dest)
        {
            foreach (DataColumn c in source.Table.Columns)
            {
                if (dest.Table.Columns.Contains(c.ColumnName))
                {
                    dest[c.ColumnName] = source[c];
                }
            }
        }

        public static string Version
        {
            get
            {
                // This requires the assembly to carry an AssemblyDescriptionAttribute; otherwise
                // attribute is null.
                var attribute = (AssemblyDescriptionAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyDescriptionAttribute));
                return attribute.Description;
            }
        }
    }
}
