/*
 * Holds one country's ID, region ID and name; ToString shows it as, for example, "Name (#12)".
 */
namespace HLUserRegistration
{
	public class CountryDef
	{
		public int ID { get; set; }
		public int RegionID { get; set; }
		public string Name { get; set; }

		public CountryDef(int iID, int iRegionID, string sName) { ID = iID; RegionID = iRegionID; Name = sName; }
		public override string ToString()
		{
			return string.Format("{0} (#{1})", Name, ID);
		}
	}
}
