namespace gTools
{
    /// <summary>
    /// A supported language: its display name and its code page.
    /// </summary>
    public class TLanguage_Supported_Language
    {
        public string Name;
        public int ID;

        public TLanguage_Supported_Language(string name, int codePage)
        {
            Name = name;
            ID = codePage;
        }
    }
}
