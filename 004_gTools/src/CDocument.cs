/*
 * Plain data record for one document: its IDs, text fields, related product IDs and two category
 * indexes that start at -1.
 */
namespace gTools
{
  public class CDocument
  {
    public int ID = 0; 
    public int ProductID = 0; 
    public string Date = "";
    public int Size = 0;
    public string FileType = "";
    public string DocType = "";
    public string Filename = ""; 
    public string Name = ""; 
    public string Version = "";
    public int[] RelatedProducts = null;
    public int Image = 0;
    public int DocCategory = -1;
    public int ProdCategory = -1;
    public string Rev = "";
    public bool Filtered = false;
  }
}
