/*
 * Defines one class per product, each holding a static productid and a flags enum, and for some of
 * them an edition enum. The productid values run from 0 to 72 in declaration order, one per class,
 * with no repeats. Each flags value is a single power of two, so a set of options fits in one int
 * by bitwise OR and is tested by AND. Flag bits are numbered per product: the same flag name can
 * sit on different bits in different classes, so a value is read only together with its product
 * class.
 */
#region generated_by_index_pl
namespace landetro.keys.products
{
	/// <summary>
	/// Option bits start at 1 for evaluation and double each step up to 256; combining evaluation,
	/// avevaluation and aveng_mcafee gives 1 + 4 + 64 = 69.
	/// </summary>
	public class msec7
	{
		/// <summary>
		/// Each class's productid is a public static int field, read through the class name, as in
		/// msec7.productid.
		/// </summary>
		public static int productid = 0;
		public enum flags 
		{
			evaluation = 1,
			oneyearfreeavupdates = 2,
			avevaluation = 4,
			avupdatecontract = 8,
			aveng_norman = 16,
			aveng_bitdefender = 32,
			aveng_mcafee = 64,
			gfieng_emailexploit = 128,
			gfieng_emailthreat = 256
		};
	};
	
	/// <summary>
	/// Same flag names and bits as msec7; only the productid, 1, tells the two apart.
	/// </summary>
	public class msec7gway
	{
		public static int productid = 1;
		public enum flags 
		{
			evaluation = 1,
			oneyearfreeavupdates = 2,
			avevaluation = 4,
			avupdatecontract = 8,
			aveng_norman = 16,
			aveng_bitdefender = 32,
			aveng_mcafee = 64,
			gfieng_emailexploit = 128,
			gfieng_emailthreat = 256
		};
	};
	
	public class dsec5
	{
		public static int productid = 2;
		public enum flags 
		{
			evaluation = 1,
			oneyearfreeavupdates = 2,
			avevaluation = 4,
			avupdatecontract = 8,
			aveng_norman = 16,
			aveng_bitdefender = 32,
			aveng_mcafee = 64,
			gfieng_emailexploit = 128,
			gfieng_emailthreat = 256
		};
	};
	
	/// <summary>
	/// evaluation and freeversion_nfr take bits 1 and 2, so a key with both holds 3.
	/// </summary>
	public class mess7
	{
		public static int productid = 3;
		public enum flags 
		{
			evaluation = 1,
			freeversion_nfr = 2
		};
	};
	
	public class mess8
	{
		public static int productid = 4;
		public enum flags 
		{
			evaluation = 1,
			freeversion_nfr = 2
		};
	};
	
	/// <summary>
	/// Keeps the msec7 bits and adds four more, from 512 to 4096; all thirteen flags together give
	/// 8191.
	/// </summary>
	public class msec8
	{
		public static int productid = 5;
		public enum flags 
		{
			evaluation = 1,
			oneyearfreeavupdates = 2,
			avevaluation = 4,
			avupdatecontract = 8,
			aveng_norman = 16,
			aveng_bitdefender = 32,
			aveng_mcafee = 64,
			gfieng_emailexploit = 128,
			gfieng_emailthreat = 256,
			gfieng_sed = 512,
			gfieng_trojan = 1024,
			aveng_kaspersky = 2048,
			aveng_secondaryver = 4096
		};
	};
	
	public class msec8gway
	{
		public static int productid = 6;
		public enum flags 
		{
			evaluation = 1,
			oneyearfreeavupdates = 2,
			avevaluation = 4,
			avupdatecontract = 8,
			aveng_norman = 16,
			aveng_bitdefender = 32,
			aveng_mcafee = 64,
			gfieng_emailexploit = 128,
			gfieng_emailthreat = 256,
			gfieng_sed = 512,
			gfieng_trojan = 1024,
			aveng_kaspersky = 2048,
			aveng_secondaryver = 4096
		};
	};
	
	/// <summary>
	/// fmk_exch and fmk_netw share the same six flags on bits 1 to 32 and differ only in productid,
	/// 7 and 8.
	/// </summary>
	public class fmk_exch
	{
		public static int productid = 7;
		public enum flags 
		{
			evaluation = 1,
			ocrmodule = 2,
			footertext = 4,
			textapi = 8,
			hpds = 16,
			sap = 32
		};
	};
	
	public class fmk_netw
	{
		public static int productid = 8;
		public enum flags 
		{
			evaluation = 1,
			ocrmodule = 2,
			footertext = 4,
			textapi = 8,
			hpds = 16,
			sap = 32
		};
	};
	
	/// <summary>
	/// Same first twelve flags as msec8, without aveng_secondaryver.
	/// </summary>
	public class dsec6
	{
		public static int productid = 9;
		public enum flags 
		{
			evaluation = 1,
			oneyearfreeavupdates = 2,
			avevaluation = 4,
			avupdatecontract = 8,
			aveng_norman = 16,
			aveng_bitdefender = 32,
			aveng_mcafee = 64,
			gfieng_emailexploit = 128,
			gfieng_emailthreat = 256,
			gfieng_sed = 512,
			gfieng_trojan = 1024,
			aveng_kaspersky = 2048
		};
	};
	
	public class mess9
	{
		public static int productid = 10;
		public enum flags 
		{
			evaluation = 1,
			freeversion_nfr = 2
		};
	};
	
	public class lanselm5
	{
		public static int productid = 11;
		public enum flags 
		{
			evaluation = 1,
			enterpriseconnector = 2
		};
	};
	
	/// <summary>
	/// A flags enum can be as small as the single evaluation bit; evaluation is 1 in every class
	/// here.
	/// </summary>
	public class lnss5
	{
		public static int productid = 12;
		public enum flags 
		{
			evaluation = 1
		};
	};
	
	/// <summary>
	/// The three flags are independent bits, so serviceedition with sitelicense is 6, and adding
	/// evaluation gives 7.
	/// </summary>
	public class netsrvmon5
	{
		public static int productid = 13;
		public enum flags 
		{
			evaluation = 1,
			serviceedition = 2,
			sitelicense = 4
		};
	};
	
	public class mess10
	{
		public static int productid = 14;
		public enum flags 
		{
			evaluation = 1,
			freeversion_nfr = 2,
			oneyearantispam = 4,
			antispamcontract = 8
		};
	};
	
	public class lrmc2
	{
		public static int productid = 15;
		public enum flags 
		{
			evaluation = 1
		};
	};
	
	public class fm12
	{
		public static int productid = 16;
		public enum flags 
		{
			evaluation = 1,
			ocrmodule = 2,
			footertext = 4,
			textapi = 8,
			hpds = 16,
			sap = 32,
			sr140 = 64,
			reporter = 128
		};
	};
	
	/// <summary>
	/// Bits here are not contiguous: after 2 the values jump to 128, 256, 512 and 4096, so all six
	/// flags together are 1 + 2 + 128 + 256 + 512 + 4096 = 4995.
	/// </summary>
	public class beldatia3
	{
		public static int productid = 17;
		public enum flags 
		{
			evaluation = 1,
			webcatdb = 2,
			oneyearfreeavupdates = 128,
			avupdatecontract = 256,
			aveng_bitdefender = 512,
			aveng_kaspersky = 4096
		};
	};
	
	/// <summary>
	/// edition is a separate plain enum with consecutive values 0 to 2, not bits, so it names one
	/// value rather than combining like flags.
	/// </summary>
	public class lws2
	{
		public static int productid = 18;
		public enum edition {
			professional = 0,
			consultant = 1,
			enterprise = 2
		};
		public enum flags 
		{
			evaluation = 1
		};
	};
	
	public class nsm6
	{
		public static int productid = 19;
		public enum edition {
			professional = 0,
			consultant = 1,
			enterprise = 2
		};
		public enum flags 
		{
			evaluation = 1
		};
	};
	
	public class mailarch2
	{
		public static int productid = 20;
		public enum flags 
		{
			evaluation = 1
		};
	};
	
	public class lnss6
	{
		public static int productid = 21;
		public enum edition {
			professional = 0,
			consultant = 1,
			enterprise = 2
		};
		public enum flags 
		{
			evaluation = 1
		};
	};
	
	public class mess11
	{
		public static int productid = 22;
		public enum flags 
		{
			evaluation = 1,
			freeversion_nfr = 2,
			oneyearantispam = 4,
			antispamcontract = 8
		};
	};
	
	/// <summary>
	/// Bit numbering restarts for this class: aveng_bitdefender is 16 here but 32 in msec8, and
	/// aveng_kaspersky is 64 rather than 2048.
	/// </summary>
	public class msec9
	{
		public static int productid = 23;
		public enum flags 
		{
			evaluation = 1,
			oneyearfreeavupdates = 2,
			avupdatecontract = 4,
			aveng_norman = 8,
			aveng_bitdefender = 16,
			aveng_mcafee = 32,
			aveng_kaspersky = 64
		};
	};
	
	public class mailarch3
	{
		public static int productid = 24;
		public enum flags 
		{
			evaluation = 1
		};
	};
	
	public class mess12
	{
		public static int productid = 25;
		public enum flags 
		{
			evaluation = 1,
			freeversion_nfr = 2,
			oneyearantispam = 4,
			antispamcontract = 8
		};
	};
	
	/// <summary>
	/// reporter is on bit 4 and bit 2 is unused, so the defined flags combine only to 1, 4 or 5.
	/// </summary>
	public class lnss7
	{
		public static int productid = 26;
		public enum edition {
			professional = 0,
			consultant = 1,
			enterprise = 2
		};
		public enum flags 
		{
			evaluation = 1,
			reporter = 4
		};
	};
	
	public class nsm7
	{
		public static int productid = 27;
		public enum edition {
			professional = 0,
			consultant = 1,
			enterprise = 2
		};
		public enum flags 
		{
			evaluation = 1
		};
	};
	
	/// <summary>
	/// Here edition numbers enterprise as 0 and consultant as 1, while the lnss and nsm classes use
	/// 2 and 1, so an edition value is read with its class.
	/// </summary>
	public class eps3
	{
		public static int productid = 28;
		public enum edition {
			enterprise = 0,
			consultant = 1
		};
		public enum flags 
		{
			evaluation = 1,
			reporter = 2
		};
	};
	
	/// <summary>
	/// The top bits sit at 4096, 8192 and 16384, with 256 to 2048 unused; evaluation plus reporter
	/// is 16385.
	/// </summary>
	public class msec10
	{
		public static int productid = 29;
		public enum flags 
		{
			evaluation = 1,
			oneyearfreeavupdates = 2,
			avupdatecontract = 4,
			aveng_norman = 8,
			aveng_bitdefender = 16,
			aveng_mcafee = 32,
			aveng_kaspersky = 64,
			aveng_avg = 128,
			avgspecialoffer = 4096,
			freeavg = 8192,
			reporter = 16384
		};
	};
	
	public class fm_bt_400
	{
		public static int productid = 30;
		public enum flags 
		{
			evaluation = 1
		};
	};
	
	public class fm_bt_410
	{
		public static int productid = 31;
		public enum flags 
		{
			evaluation = 1
		};
	};
	
	public class fm_bt_411
	{
		public static int productid = 32;
		public enum flags 
		{
			evaluation = 1
		};
	};
	
	public class fm_bt_500
	{
		public static int productid = 33;
		public enum flags 
		{
			evaluation = 1
		};
	};
	
	/// <summary>
	/// Large values appear here: reportpack1 is 131072, 2 to the 17th, and pcisuite in later logmon
	/// classes is 4194304, 2 to the 22nd; both are still within an int, so any mix of these flags
	/// fits the enum's type.
	/// </summary>
	public class logmon7
	{
		public static int productid = 34;
		public enum flags 
		{
			evaluation = 1,
			entconn = 2,
			evt_activity_track = 4,
			w3c_logs = 32,
			syslog_logs = 128,
			reportpack1 = 131072
		};
	};
	
	public class mailarch4
	{
		public static int productid = 35;
		public enum flags 
		{
			evaluation = 1
		};
	};
	
	/// <summary>
	/// Bits 2 and 64 are unused here; from lnss9 on, 64 holds scanneronly.
	/// </summary>
	public class lnss8
	{
		public static int productid = 36;
		public enum edition {
			professional = 0,
			consultant = 1,
			enterprise = 2
		};
		public enum flags 
		{
			evaluation = 1,
			reporter = 4,
			evalfull = 8,
			vulnemanagement = 16,
			patchmanagement = 32,
			pcisuite = 128,
			periodkey = 256
		};
	};
	
	public class logmon7_1
	{
		public static int productid = 37;
		public enum flags 
		{
			evaluation = 1,
			entconn = 2,
			evt_activity_track = 4,
			w3c_logs = 32,
			syslog_logs = 128,
			reportpack1 = 131072,
			pcisuite = 4194304
		};
	};
	
	public class logmon8
	{
		public static int productid = 38;
		public enum flags 
		{
			evaluation = 1,
			entconn = 2,
			evt_activity_track = 4,
			w3c_logs = 32,
			syslog_logs = 128,
			sql_audit = 256,
			snmp_traps = 512,
			reportpack1 = 131072,
			pcisuite = 4194304
		};
	};
	
	public class fm14
	{
		public static int productid = 39;
		public enum flags 
		{
			evaluation = 1,
			ocrmodule = 2,
			footertext = 4,
			textapi = 8,
			hpds = 16,
			sap = 32,
			sr140 = 64,
			reporter = 128
		};
	};
	
	/// <summary>
	/// The wmon classes leave bits 64 and 128 unused and place reporter on 256; evaluation,
	/// webfiltering and websecurity together make 7.
	/// </summary>
	public class wmon4
	{
		public static int productid = 40;
		public enum flags 
		{
			evaluation = 1,
			webfiltering = 2,
			websecurity = 4,
			aveng_bitdefender = 8,
			aveng_norman = 16,
			aveng_kaspersky = 32,
			reporter = 256
		};
	};
	
	public class mailarch5
	{
		public static int productid = 41;
		public enum flags 
		{
			evaluation = 1
		};
	};
	
	public class eps4
	{
		public static int productid = 42;
		public enum edition {
			enterprise = 0,
			consultant = 1
		};
		public enum flags 
		{
			evaluation = 1,
			reporter = 2
		};
	};
	
	public class mailarch6
	{
		public static int productid = 43;
		public enum flags 
		{
			evaluation = 1
		};
	};
	
	/// <summary>
	/// Adds oneyearap and apcontract on bits 32 and 64, leaving 16 unused.
	/// </summary>
	public class mess14
	{
		public static int productid = 44;
		public enum flags 
		{
			evaluation = 1,
			freeversion_nfr = 2,
			oneyearantispam = 4,
			antispamcontract = 8,
			oneyearap = 32,
			apcontract = 64
		};
	};
	
	public class lnss9
	{
		public static int productid = 45;
		public enum edition {
			professional = 0,
			consultant = 1,
			enterprise = 2
		};
		public enum flags 
		{
			evaluation = 1,
			reporter = 4,
			evalfull = 8,
			vulnemanagement = 16,
			patchmanagement = 32,
			scanneronly = 64,
			pcisuite = 128,
			periodkey = 256
		};
	};
	
	/// <summary>
	/// The flag set differs from logmon8: w3c_logs, syslog_logs, sql_audit, snmp_traps and
	/// reportpack1 are absent, and wks takes bit 16.
	/// </summary>
	public class logmon8_2
	{
		public static int productid = 46;
		public enum flags 
		{
			evaluation = 1,
			entconn = 2,
			evt_activity_track = 4,
			wks = 16,
			pcisuite = 4194304
		};
	};
	
	public class wmon5
	{
		public static int productid = 47;
		public enum flags 
		{
			evaluation = 1,
			webfiltering = 2,
			websecurity = 4,
			aveng_bitdefender = 8,
			aveng_norman = 16,
			aveng_kaspersky = 32,
			reporter = 256
		};
	};
	
	/// <summary>
	/// Here freeware is a flag bit, 2, whereas backup2011 lists freeware as edition value 0.
	/// </summary>
	public class backup
	{
		public static int productid = 48;
		public enum flags 
		{
			evaluation = 1,
			freeware = 2
		};
	};
	
	public class mailarch7
	{
		public static int productid = 49;
		public enum flags 
		{
			evaluation = 1
		};
	};
	
	public class wmon5_net
	{
		public static int productid = 50;
		public enum flags 
		{
			evaluation = 1,
			webfiltering = 2,
			websecurity = 4,
			aveng_bitdefender = 8,
			aveng_norman = 16,
			aveng_kaspersky = 32,
			reporter = 256
		};
	};
	
	public class mess15
	{
		public static int productid = 51;
		public enum flags 
		{
			evaluation = 1,
			freeversion_nfr = 2,
			oneyearantispam = 4,
			antispamcontract = 8,
			oneyearap = 32,
			apcontract = 64
		};
	};
	
	/// <summary>
	/// logmon9, logmon2011 and logmon2012 repeat the logmon8_2 flags with productids 52, 60 and 62.
	/// </summary>
	public class logmon9
	{
		public static int productid = 52;
		public enum flags 
		{
			evaluation = 1,
			entconn = 2,
			evt_activity_track = 4,
			wks = 16,
			pcisuite = 4194304
		};
	};
	
	public class fm15
	{
		public static int productid = 53;
		public enum flags 
		{
			evaluation = 1,
			ocrmodule = 2,
			footertext = 4,
			textapi = 8,
			hpds = 16,
			sap = 32,
			sr140 = 64,
			reporter = 128
		};
	};
	
	public class msec11
	{
		public static int productid = 54;
		public enum flags 
		{
			evaluation = 1,
			oneyearfreeavupdates = 2,
			avupdatecontract = 4,
			aveng_norman = 8,
			aveng_bitdefender = 16,
			aveng_mcafee = 32,
			aveng_kaspersky = 64,
			aveng_avg = 128,
			avgspecialoffer = 4096,
			freeavg = 8192,
			reporter = 16384
		};
	};
	
	public class lnss10
	{
		public static int productid = 55;
		public enum edition {
			professional = 0,
			consultant = 1,
			enterprise = 2
		};
		public enum flags 
		{
			evaluation = 1,
			reporter = 4,
			evalfull = 8,
			vulnemanagement = 16,
			patchmanagement = 32,
			scanneronly = 64,
			pcisuite = 128,
			periodkey = 256
		};
	};
	
	public class wmon6
	{
		public static int productid = 56;
		public enum flags 
		{
			evaluation = 1,
			webfiltering = 2,
			websecurity = 4,
			aveng_bitdefender = 8,
			aveng_norman = 16,
			aveng_kaspersky = 32,
			reporter = 256
		};
	};
	
	public class wmon6_net
	{
		public static int productid = 57;
		public enum flags 
		{
			evaluation = 1,
			webfiltering = 2,
			websecurity = 4,
			aveng_bitdefender = 8,
			aveng_norman = 16,
			aveng_kaspersky = 32,
			reporter = 256
		};
	};
	
	public class eps5
	{
		public static int productid = 58;
		public enum edition {
			enterprise = 0,
			consultant = 1
		};
		public enum flags 
		{
			evaluation = 1,
			reporter = 2
		};
	};
	
	public class backup2011
	{
		public static int productid = 59;
		/// <summary>
		/// freeware, single_comp and multi_comp are edition values 0 to 2, and offline takes flag
		/// bit 2.
		/// </summary>
		public enum edition {
			freeware = 0,
			single_comp = 1,
			multi_comp = 2
		};
		public enum flags 
		{
			evaluation = 1,
			offline = 2
		};
	};
	
	public class logmon2011
	{
		public static int productid = 60;
		public enum flags 
		{
			evaluation = 1,
			entconn = 2,
			evt_activity_track = 4,
			wks = 16,
			pcisuite = 4194304
		};
	};
	
	/// <summary>
	/// This edition enum starts at 1 instead of 0; the flags put freeversion_nfr on bit 4 and
	/// aveng_vipre, found only in this class, on bit 128.
	/// </summary>
	public class meces
	{
		public static int productid = 61;
		public enum edition {
			antispam = 1,
			antivirus = 2,
			unified = 3
		};
		public enum flags 
		{
			evaluation = 1,
			partialeval = 2,
			freeversion_nfr = 4,
			aveng_norman = 8,
			aveng_bitdefender = 16,
			aveng_mcafee = 32,
			aveng_kaspersky = 64,
			aveng_vipre = 128
		};
	};
	
	public class logmon2012
	{
		public static int productid = 62;
		public enum flags 
		{
			evaluation = 1,
			entconn = 2,
			evt_activity_track = 4,
			wks = 16,
			pcisuite = 4194304
		};
	};
	
	public class wmon7
	{
		public static int productid = 63;
		public enum flags 
		{
			evaluation = 1,
			webfiltering = 2,
			websecurity = 4,
			aveng_bitdefender = 8,
			aveng_norman = 16,
			aveng_kaspersky = 32,
			reporter = 256
		};
	};
	
	public class wmon7_net
	{
		public static int productid = 64;
		public enum flags 
		{
			evaluation = 1,
			webfiltering = 2,
			websecurity = 4,
			aveng_bitdefender = 8,
			aveng_norman = 16,
			aveng_kaspersky = 32,
			reporter = 256
		};
	};
	
	public class mailarch8
	{
		public static int productid = 65;
		public enum flags 
		{
			evaluation = 1
		};
	};
	
	public class eps6
	{
		public static int productid = 66;
		public enum edition {
			enterprise = 0,
			consultant = 1
		};
		public enum flags 
		{
			evaluation = 1,
			reporter = 2
		};
	};
	
	/// <summary>
	/// logmon13 keeps only the evaluation bit, unlike the earlier logmon classes.
	/// </summary>
	public class logmon13
	{
		public static int productid = 67;
		public enum flags 
		{
			evaluation = 1
		};
	};
	
	/// <summary>
	/// Adds oem on bit 512 to the lnss10 set; all nine flags together give 1021.
	/// </summary>
	public class lnss11
	{
		public static int productid = 68;
		public enum edition {
			professional = 0,
			consultant = 1,
			enterprise = 2
		};
		public enum flags 
		{
			evaluation = 1,
			reporter = 4,
			evalfull = 8,
			vulnemanagement = 16,
			patchmanagement = 32,
			scanneronly = 64,
			pcisuite = 128,
			periodkey = 256,
			oem = 512
		};
	};
	
	/// <summary>
	/// Keeps the fm15 bit positions for the first four and last two flags, but bits 16 and 32 carry
	/// faxsvc and maxdomain instead of hpds and sap.
	/// </summary>
	public class fm16
	{
		public static int productid = 69;
		public enum flags 
		{
			evaluation = 1,
			ocrmodule = 2,
			footertext = 4,
			textapi = 8,
			faxsvc = 16,
			maxdomain = 32,
			sr140 = 64,
			reporter = 128
		};
	};
	
	public class mailarch9
	{
		public static int productid = 70;
		public enum flags 
		{
			evaluation = 1
		};
	};
	
	public class wmon8
	{
		public static int productid = 71;
		public enum flags 
		{
			evaluation = 1,
			webfiltering = 2,
			websecurity = 4,
			aveng_bitdefender = 8,
			aveng_norman = 16,
			aveng_kaspersky = 32,
			reporter = 256
		};
	};
	
	/// <summary>
	/// The final class; wmon8 and wmon8_net share identical flags and differ only in productid, 71
	/// and 72.
	/// </summary>
	public class wmon8_net
	{
		public static int productid = 72;
		public enum flags 
		{
			evaluation = 1,
			webfiltering = 2,
			websecurity = 4,
			aveng_bitdefender = 8,
			aveng_norman = 16,
			aveng_kaspersky = 32,
			reporter = 256
		};
	};
	
}
#endregion
