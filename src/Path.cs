namespace Calsaria.Support
{
    /// <summary>
    /// Provides CalsaRia unified paths.
    /// </summary>
    public static class Path
    {
        /// <summary>
        /// Gets the calsaria local application data folder.
        /// </summary>
        /// <value>The calsaria local application data folder.</value>
        public static string CalsariaLocalApplicationDataFolder
        {
            get
            { 
                // Result always ends with a backslash, so callers append a file name directly
                // without a separator.
                return System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + @"\CALSARIA\";
            }
        }

        /// <summary>
        /// Gets the calsaria roaming application data folder.
        /// </summary>
        /// <value>The calsaria roaming application data folder.</value>
        public static string CalsariaRoamingApplicationDataFolder
        {
            get
            {
                // Same layout as the local folder but under the roaming profile, so files here
                // follow the user across machines.
                return System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"\CALSARIA\";
            }
        }

        /// <summary>
        /// Gets the calsaria common application data folder.
        /// </summary>
        /// <value>The calsaria common application data folder.</value>
        public static string CalsariaCommonApplicationDataFolder
        {
            get
            {
                // Common application data is shared by all users of the machine; writing here may
                // need rights the current user lacks.
                return System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + @"\CALSARIA\";
            }
        }

        /// <summary>
        /// Gets the calsaria software registry path.
        /// </summary>
        /// <value>The calsaria software registry path.</value>
        public static string CalsariaSoftwareRegistryPath
        {
            get
            {
                // Relative key with trailing backslash; the caller chooses the hive and appends
                // the subkey.
                return @"Software\CALSARIA\";
            }
        }
    }
}
