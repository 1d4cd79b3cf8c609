/*
 * Keeps a fixed table that pairs display names with code page numbers and translates between the
 * two. The constructor fills Entries in a set order. Both lookups scan that list from the start
 * and return the first match. If nothing matches, they fall back to the values for code page 1252.
 * Entries is public, so callers that add or reorder items change which match is found first.
 */
using System.Collections.Generic;

namespace gTools
{
      public class TLanguage_Supported_Languages
      {
          private const int CODE_PAGE_EUROPE_LATIN = 1250;
          private const int CODE_PAGE_CYRILLIC = 1251;
          private const int CODE_PAGE_ANSI_LATIN_1 = 1252;
          private const int CODE_PAGE_GREEK = 1253;
          private const int CODE_PAGE_TURKISH = 1254;
          private const int CODE_PAGE_HEBREW = 1255;
          private const int CODE_PAGE_ARABIC = 1256;
          private const int CODE_PAGE_BALTIC = 1257;
          private const int CODE_PAGE_SIMP_CHINESE = 936;

          /// <summary>
          /// This is the only label stored for code page 1252. STRING_ANSI_LATIN_1 is used only as
          /// the not-found result of GetLangString.
          /// </summary>
          private const string STRING_WesternEurope = "Western Europe";
          private const string STRING_SIMP_CHINESE = "Chinese";
          private const string STRING_EUROPE_LATIN = "Central and Eastern Europe";
          private const string STRING_CYRILLIC = "Cyrillic";
          private const string STRING_ANSI_LATIN_1 = "ANSI Latin 1";
          private const string STRING_GREEK = "Greek";
          private const string STRING_TURKISH = "Turkish";
          private const string STRING_HEBREW = "Hebrew";
          private const string STRING_ARABIC = "Arabic";
          private const string STRING_BALTIC = "Baltic";

          /// <summary>
          /// The constructor fills this with nine name and code page pairs. Their order matters
          /// because both lookups stop at the first match.
          /// </summary>
          public List<TLanguage_Supported_Language> Entries = new List<TLanguage_Supported_Language>();

          public TLanguage_Supported_Languages()
          {
              TLanguage_Supported_Language l_Item = new TLanguage_Supported_Language(STRING_EUROPE_LATIN, CODE_PAGE_EUROPE_LATIN);

              Entries.Add(l_Item);

              l_Item = new TLanguage_Supported_Language(STRING_CYRILLIC, CODE_PAGE_CYRILLIC);

              Entries.Add(l_Item);

              l_Item = new TLanguage_Supported_Language(STRING_WesternEurope, CODE_PAGE_ANSI_LATIN_1);
              Entries.Add(l_Item);

              l_Item = new TLanguage_Supported_Language(STRING_GREEK, CODE_PAGE_GREEK);

              Entries.Add(l_Item);

              l_Item = new TLanguage_Supported_Language(STRING_TURKISH, CODE_PAGE_TURKISH);

              Entries.Add(l_Item);

              l_Item = new TLanguage_Supported_Language(STRING_HEBREW, CODE_PAGE_HEBREW);

              Entries.Add(l_Item);

              l_Item = new TLanguage_Supported_Language(STRING_ARABIC, CODE_PAGE_ARABIC);

              Entries.Add(l_Item);

              l_Item = new TLanguage_Supported_Language(STRING_BALTIC, CODE_PAGE_BALTIC);

              Entries.Add(l_Item);

              l_Item = new TLanguage_Supported_Language(STRING_SIMP_CHINESE, CODE_PAGE_SIMP_CHINESE);

              Entries.Add(l_Item);
           }

          /// <summary>
          /// Returns the Name of the first entry whose ID equals id, or the ANSI Latin 1 label
          /// otherwise. For example, 1251 gives "Cyrillic" and 437 gives "ANSI Latin 1".
          /// </summary>
          public string GetLangString(int id)
          {
              foreach (TLanguage_Supported_Language l_Entry in Entries)
              {
                  if (l_Entry.ID == id)
                     return l_Entry.Name;
              }

              return STRING_ANSI_LATIN_1;
          }

          /// <summary>
          /// Names are compared with case-sensitive ordinal equality, so "greek" finds nothing and
          /// returns 1252. The "ANSI Latin 1" label that GetLangString returns as its fallback is
          /// not in Entries either, so it also yields 1252.
          /// </summary>
          public int GetLangID(string name)
          {
              foreach (TLanguage_Supported_Language l_Entry in Entries)
              {
                  if (l_Entry.Name == name)
                     return l_Entry.ID;
              }

              return CODE_PAGE_ANSI_LATIN_1;
          }
      }
}
