namespace gTools
{
    /// <summary>
    /// Manuals maintenance, editing products and categories: the categories (company and name; a
    /// new row is a new category) and the products (their category, model and name).
    /// </summary>
    public class CProduct_Category_Assignment : CCatalogTables
    {
        public CProduct_Category_Assignment(CConfigData c) : base(c, "Edit Products and Categories")
        {
            AddGrid("Categories", c.Category_Table, "catid", true, "brand", "Company", "category", "Category");
            AddGrid("Products", "proddata", "prodid", false, c.Category_Ptr, "Category", "model", "Model", "product", "Product");
        }
    }
}
