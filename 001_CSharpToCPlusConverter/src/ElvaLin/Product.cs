namespace ElvaLin
{
    static class Product
    {
        /// <summary>
        /// The file name of the running program, e.g. "JavaToCPlusConverter.exe".
        /// </summary>
        public static string ProductFile()
        {
            return System.IO.Path.GetFileName(System.Windows.Forms.Application.ExecutablePath);
        }
    }
}
