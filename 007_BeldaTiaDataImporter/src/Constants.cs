/*
 * Fixed Version values that tag product database versions, from 0.0 for not available up to 11.0.
 */
using System;

namespace BeldaTia.DataImporter
{

	internal class Constants
	{
		public static readonly Version BeldaTiaVersionNotAvailable = new Version(0, 0);
		public static readonly Version BeldaTiaVersion2013 = new Version(7, 0);
		/// <summary>
		/// Minor numbers 9, 10 and 11 sort after 7.0 and before 8.0 under Version comparison, so
		/// these partial-upgrade values fall between the 2013 and 2015 entries.
		/// </summary>
		public static readonly Version BeldaTiaVersion2013PartiallyUpgraded = new Version(7, 9);
		public static readonly Version BeldaTiaVersion2013PartiallyUpgradedTo2015SR2 = new Version(7, 10);
		public static readonly Version BeldaTiaVersion2013PartiallyUpgradedTo2016 = new Version(7, 11);
		public static readonly Version BeldaTiaVersion2015 = new Version(8, 0);
		public static readonly Version BeldaTiaVersion2015SR2 = new Version(9, 0);
		public static readonly Version BeldaTiaVersion10 = new Version(10, 0);
		public static readonly Version BeldaTiaVersion11 = new Version(11, 0);
	}
}
