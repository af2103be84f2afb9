namespace ElvaLin
{
    /// <summary>
    /// Counts the web reads under way, which closing the program is not to break off.
    /// </summary>
    static class IgnoreClosingApp
    {
        static int count;

        public static void Add()
        {
            count++;
        }

        public static void Remove()
        {
            count--;
        }
    }
}
