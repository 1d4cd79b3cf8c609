/*
 * Plain record of a product's ID, category, type and name.
 */
using System.Data.Odbc;
using SyroTix;

namespace gTools
{
    public class CProduct
    {
        public int ID;
        public int CategoryID;
        public string ProdutType;
        public string ProdutName;

    }
 
}
