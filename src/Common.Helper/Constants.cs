namespace Common.Helper
{
    public static class Constants
    {
        /// <summary>
        /// The id a save returns when nothing was saved.
        /// </summary>
        public const int NegativeOneValue = -1;
    }
}
