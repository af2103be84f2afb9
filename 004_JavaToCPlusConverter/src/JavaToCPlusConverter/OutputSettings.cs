namespace JavaToCPlusConverter
{
    /// <summary>
    /// The output structure chosen in the main window's Output box (stored by frmMain under these
    /// keys): .h and .cpp files, header files only, or module interface units.
    /// </summary>
    internal static class OutputSettings
    {
        private const string HeaderFilesOnlyKey = "Output Header Files Only";
        private const string ModuleInterfaceUnitsKey = "Output module interface units";

        public static bool HeaderFilesOnly { get; private set; }
        public static bool ModuleInterfaceUnits { get; private set; }

        /// <summary>
        /// Neither choice writes a separate .cpp part.
        /// </summary>
        public static bool SeparateImplementationFile
        {
            get { return !HeaderFilesOnly  &&  !ModuleInterfaceUnits; }
        }

        public static string HeaderFileExtension
        {
            get { return ModuleInterfaceUnits ? ".ixx" : ".h"; }
        }

        public static void Update()
        {
            HeaderFilesOnly = TorbeLio.GetBool(HeaderFilesOnlyKey, false);
            ModuleInterfaceUnits = TorbeLio.GetBool(ModuleInterfaceUnitsKey, false);
        }
    }
}
