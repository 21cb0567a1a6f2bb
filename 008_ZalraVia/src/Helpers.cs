using System;
using System.IO;
using System.Reflection;

/// <summary>
/// Class for common functions used in whole application
/// </summary>
public static class Helpers
{
    /// <summary>
    /// Class to get assembly helper values
    /// </summary>
    public static class AssemblyHelper
    {
        /// <summary>
        /// To get assembly copy right
        /// </summary>
        public static string CopyRight
        {
            get { return AssemblyCopyright; }
        }
        /// <summary>
        /// To get assembly titled
        /// </summary>
        public static string AssemblyTitle
        {
            get
            {
                // Every property reads the executing assembly, meaning this library's own
                // attributes, not the calling application's.
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
                if (attributes.Length > 0)
                {
                    AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)attributes[0];
                    // A null title passes this check and is returned as null; only an empty title
                    // falls back to the file name.
                    if (titleAttribute.Title != "")
                    {
                        return titleAttribute.Title;
                    }
                }
                // Fallback to the file name without extension
                return Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().Location);
            }
        }
        /// <summary>
        /// To get assembly version
        /// </summary>
        public static string AssemblyVersion
        {
            // Version can be null for some dynamic assemblies, which would make this getter throw.
            get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
        }
        /// <summary>
        /// To get assembly descripttion
        /// </summary>
        public static string AssemblyDescription
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((AssemblyDescriptionAttribute)attributes[0]).Description;
            }
        }
        /// <summary>
        /// To get assembly product
        /// </summary>
        public static string AssemblyProduct
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((AssemblyProductAttribute)attributes[0]).Product;
            }
        }
        /// <summary>
        /// To get assembly copyright
        /// </summary>
        public static string AssemblyCopyright
        {
            // The end year follows the current UTC year, so the text changes on each new year
            // without a rebuild.
            get { return $"Copyright © 2012-{DateTime.UtcNow.Year}, Selvodor Ltd"; }
        }
        /// <summary>
        /// To get assembly company
        /// </summary>
        public static string AssemblyCompany
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((AssemblyCompanyAttribute)attributes[0]).Company;
            }
        }
    }

}
