namespace Helper
{
    public static class Utilities
    {
        /// <summary>Waits that many seconds on the calling thread.</summary>
        public static void Pause(int seconds)
        {
            System.Threading.Thread.Sleep(seconds * 1000);
        }
    }
}
