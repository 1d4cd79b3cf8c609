/*
 * Holds a region's ID and name. The parameterless constructor marks an unset region with ID -1 and
 * an empty name.
 */
using System;
using System.Data;

namespace HLUserRegistration
{
	public class RegionDef
	{
		public int ID { get; set; }
		public string Name { get; set; }

		public RegionDef() { ID = -1; Name = ""; }
		public RegionDef(int iID, string sName) { ID = iID; Name = sName; }
		public RegionDef(RegionDef region) { ID = region.ID; Name = region.Name; }
		/// <summary>
		/// For example, ID 4 named North gives "North (#4)".
		/// </summary>
		public override string ToString()
		{
			return string.Format("{0} (#{1})", Name, ID);
		}

		private bool IsNotNull(object val)	
		{
			return val != null && !Convert.IsDBNull(val);
		}
	}
}
