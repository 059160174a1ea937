using System;
using System.IO;
using System.Reflection;
using System.Security.Claims;
using System.Security.Principal;

namespace CydeTec.Core.Logging
{
	/// <summary>
	/// Returns assembly properties of the running application.
	/// </summary>
	public static class ANApplicationInfo
	{

		private const string DevBuildProductVersionSuffix = "Unsupported Development Build";
		private const string NoVersionString = "No Version Information Available";

		private const bool IsReleaseBuild = true;

		#region Assembly Attribute Accessors

        public static string Title
        {
            get
            {
                AssemblyTitleAttribute titleAttribute = GetAttribute<AssemblyTitleAttribute>();

                // A title attribute with an empty title is treated like a missing one, so a blank
                // title also gets the file name fallback.
                if (titleAttribute == null || String.IsNullOrEmpty(titleAttribute.Title))
                {
                    // If the title attribute is not set, then use the entry assembly's filename
                    Assembly entryAssembly = Assembly.GetEntryAssembly();
                    return (entryAssembly != null) ? Path.GetFileNameWithoutExtension(entryAssembly.CodeBase) : String.Empty;
                }
                else { return titleAttribute.Title; }
            }
        }

		public static string FileVersion
		{
			get
			{
				// Any failure while reading the version resource becomes a fixed message instead
				// of an exception, because AnLogging reads this property while it is building a
				// warning or error entry.
				try { return GetFileVersionString(Assembly.GetExecutingAssembly()); }
				catch (Exception) { return "Error: unable to read application version number"; }
			}
		}

		public static string ProductVersion
		{
			get
			{
                // Returns the same value as FileVersion, but exceptions propagate to the caller.
                return GetFileVersionString(Assembly.GetExecutingAssembly());
			}
		}

		private static string GetFileVersionString(Assembly assembly)
		{
			// Location is an empty string for an assembly loaded from a byte array, which has no
			// file to read, so NoVersionString is returned instead.
			var assemblyLocation = assembly.Location;

			return (!String.IsNullOrEmpty(assemblyLocation)) ? System.Diagnostics.FileVersionInfo.GetVersionInfo(assemblyLocation).FileVersion : NoVersionString;
		}

        public static string Description
        {
            get
            {
                AssemblyDescriptionAttribute descriptionAttribute = GetAttribute<AssemblyDescriptionAttribute>();

                // Unlike Title, an attribute that is present but has an empty value is returned as
                // it is.
                if (descriptionAttribute != null) { return descriptionAttribute.Description; }
                else { return String.Empty; }
            }
        }

        public static string Product
        {
            get
            {
                AssemblyProductAttribute productAttribute = GetAttribute<AssemblyProductAttribute>();

                if (productAttribute != null) { return productAttribute.Product; }
                else { return String.Empty; }
            }
        }

        public static string Copyright
        {
            get
            {
                AssemblyCopyrightAttribute copyrightAttribute = GetAttribute<AssemblyCopyrightAttribute>();

                if (copyrightAttribute != null) { return copyrightAttribute.Copyright; }
                else { return String.Empty; }
            }
        }

        public static string Company
        {
            get
            {
                AssemblyCompanyAttribute companyAttribute = GetAttribute<AssemblyCompanyAttribute>();

                if (companyAttribute != null) { return companyAttribute.Company; }
                else { return String.Empty; }
            }
        }

        /// <summary>
        /// Takes the first attribute of type T declared on the entry assembly itself (inherit is
        /// false). Returns null when there is no entry assembly or the attribute is absent, which
        /// each property above turns into its fallback.
        /// </summary>
        private static T GetAttribute<T>() where T : Attribute
        {
            if (Assembly.GetEntryAssembly() == null) {
                return null;
            }

            object[] attributes = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(T), false);

            if (attributes.Length == 0) { return null; }
            else { return (T)attributes[0]; }
        }
        #endregion
    }
}
