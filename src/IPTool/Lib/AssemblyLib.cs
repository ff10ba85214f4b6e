using System;
using System.Reflection;
using System.IO;

namespace IPTool.Lib
{
    /// <summary>
    /// Class AssemblyLib static class
    /// provides properties for accessing assembly information like Version, Title, Product...
    /// </summary>
    public static class AssemblyLib
    {
        #region Assembly Attribute Accessors

        /// <summary>
        /// return assembly title
        /// </summary>
        public static string AssemblyTitle
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
                if (attributes.Length > 0)
                {
                    AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)attributes[0];
                    // An empty title is treated like a missing one and falls through to the
                    // file-name fallback below.
                    if (titleAttribute.Title != "")
                    {
                        return titleAttribute.Title;
                    }
                }
                // CodeBase is a URI-style location, and GetFileNameWithoutExtension strips both
                // the folder and the extension, so a CodeBase ending in Tool.exe yields Tool.
                return System.IO.Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
            }
        }

        /// <summary>
        /// return assembly version
        /// </summary>
        public static string AssemblyVersion
        {
            get
            {
                string _Version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                string[] _Split = _Version.Split('.');
                return _Split[0] + "." + _Split[1];
            }
        }

        /// <summary>
        /// return assembly description
        /// </summary>
        public static string AssemblyDescription
        {
            get
            {
                object[] _Attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
                // Without this check, indexing element zero below would throw when the attribute
                // is absent.
                if (_Attributes.Length == 0)
                {
                    return "";
                }
                return ((AssemblyDescriptionAttribute)_Attributes[0]).Description;
            }
        }

        /// <summary>
        /// return assembly product
        /// </summary>
        public static string AssemblyProduct
        {
            get
            {
                object[] _Attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
                if (_Attributes.Length == 0)
                {
                    return "";
                }
                return ((AssemblyProductAttribute)_Attributes[0]).Product;
            }
        }

        /// <summary>
        /// return assembly copyright
        /// </summary>
        public static string AssemblyCopyright
        {
            get
            {
                object[] _Attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
                if (_Attributes.Length == 0)
                {
                    return "";
                }
                return ((AssemblyCopyrightAttribute)_Attributes[0]).Copyright;
            }
        }

        /// <summary>
        /// return assembly company
        /// </summary>
        public static string AssemblyCompany
        {
            get
            {
                object[] _Attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
                if (_Attributes.Length == 0)
                {
                    return "";
                }
                return ((AssemblyCompanyAttribute)_Attributes[0]).Company;
            }
        }
        #endregion
    }
}
