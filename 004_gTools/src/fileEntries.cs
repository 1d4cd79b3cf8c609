namespace gTools
{
    /// <summary>
    /// One row read from a resources table (ir_table, serial_table, brand_table, ...).
    /// </summary>
    public class fileEntries
    {
        public int ID;
        public int Brand;
        public int Category;
        public int SubmittedBy;
        public int Rating;
        public string Name = "";
        public string Filename = "";
        public string Date = "";
        public string ModelType = "";
    }
}
