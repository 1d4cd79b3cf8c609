/*
 * Holds one US state's ID, short name and long name; ToString gives the long name with the short
 * one in parentheses.
 */
namespace HLUserRegistration
{
	public class StateDef
	{
		public int ID { get; set; }
		public string NameShort { get; set; }
		public string NameLong { get; set; }

		public StateDef(int iID, string sNameShort, string sNameLong) { ID = iID; NameShort = sNameShort; NameLong = sNameLong; }
		public override string ToString()
		{
			return string.Format("{0} ({1})", NameLong, NameShort);
		}
	}
}
