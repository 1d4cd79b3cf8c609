namespace gTools
{
    /// <summary>
    /// A manual catalog product category: a company and one of its categories.
    /// </summary>
    public class CProdCategory
    {
        public int ID;
        public string CompanyName = "";
        public string CategoryName = "";
    }
}
