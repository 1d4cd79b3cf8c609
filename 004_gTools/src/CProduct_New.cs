namespace gTools
{
    /// <summary>
    /// Manuals maintenance, creating new products: the products, and Add Row for a new one (category,
    /// model, product name) that Save writes as a proddata row with the next ID.
    /// </summary>
    public class CProduct_New : CCatalogTables
    {
        public CProduct_New(CConfigData c) : base(c, "New Products")
        {
            AddGrid("Products", "proddata", "prodid", true, c.Category_Ptr, "Category", "model", "Model", "product", "Product");
        }
    }
}
