namespace gTools
{
    /// <summary>
    /// One file of a library catalog. Image is the status image index (0 current, 1 missing, 2 user
    /// file, 3 out of date, 4 unknown extension, 5-7 the submitted versions of 1, 3 and 0).
    /// </summary>
    public class CFile
    {
        public string Name = "";
        public string Time = "";
        public string Path = "";
        public string FullPath = "";
        public int ID;
        public int SubmittedBy;
        public int Image = -1;
    }
}
