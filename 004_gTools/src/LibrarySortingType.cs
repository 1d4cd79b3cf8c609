namespace gTools
{
    /// <summary>
    /// Values for CManualLibrary.SortMode, which is an int.
    /// </summary>
    public static class LibrarySortingType
    {
        public const int ModelName = 1;
    }
}
