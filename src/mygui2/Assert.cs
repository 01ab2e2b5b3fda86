namespace mygui2
{
    public static class Assert
    {
        /// <summary>
        /// Logs a failed check with the stack; the caller goes on.
        /// </summary>
        public static void AssertTrue(bool value)
        {
            if (!value)
            {
                Log.LogError("[REPORT]Assert failed!\n" + System.Environment.StackTrace);
            }
        }
    }
}
