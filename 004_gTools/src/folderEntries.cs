namespace gTools
{
    /// <summary>
    /// One row of icon_folders. Top-level folders have ParentID -1.
    /// </summary>
    public class folderEntries
    {
        public int ID;
        public int ParentID = -1;
        public string Name = "";
    }
}
