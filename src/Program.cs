namespace BTZ
{
    /// <summary>
    /// The main class.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            // Runs the single game instance and disposes it when Run returns.
            using (BTZ game = BTZ.getInstance())
                game.Run();
        }
    }
}
