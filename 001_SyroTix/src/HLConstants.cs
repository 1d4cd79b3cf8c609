/*
 * Gathers the numeric codes and a few strings the rest of the program compares against. They cover
 * connection and screen-format kinds, message identifiers grouped in numeric bands of query and
 * answer values, command key codes, family and configuration-node numbers, capability bit flags,
 * and schema and version markers. Every member is a compile-time constant on one static class, so
 * there is no shared state and no call order to respect. Several bands carry START and END markers
 * whose values equal their first or last member, so range tests include both ends. Some numbers
 * repeat within or across groups, so a value alone does not always identify one name.
 */
namespace SyroTix
{
	/// <summary>
	/// Contains our HomeLogic constants.
	/// </summary>
	public static class HLConstants
	{
		#region Connection types
		/// <summary>
		/// CONNECTION_TYPE_UNKNOWN sits at -1, below every named kind. The named kinds run from 0
		/// to 14 and then jump to 17, leaving 15 and 16 without a name. An array indexed by these
		/// values would need 18 slots to reach index 17, would hold two unnamed slots at 15 and 16,
		/// and would still have no place for -1.
		/// </summary>
		public const int CONNECTION_TYPE_UNKNOWN		= -1;
		/// <summary>
		/// CONNECTION_TYPE_CP_800X600 and HL_800x600 are both 0, but that match does not carry over
		/// to other resolutions. An 800x480 client is 6 here, while HL_800x480 is 2. Turning a
		/// connection type into a format therefore needs an explicit mapping rather than a copy of
		/// the value.
		/// </summary>
		public const int CONNECTION_TYPE_CP_800X600		= 0;
		public const int CONNECTION_TYPE_CP_240X320		= 1;
		public const int CONNECTION_TYPE_JAVAPAD		= 2;
		public const int CONNECTION_TYPE_CONFIG			= 3;
		public const int CONNECTION_TYPE_SERVICE		= 4;
		public const int CONNECTION_TYPE_MINIPAD		= 5;
		public const int CONNECTION_TYPE_CP_800X480		= 6;
		public const int CONNECTION_TYPE_CP_320X240		= 7;
		public const int CONNECTION_TYPE_CP_240X240		= 8;
		public const int CONNECTION_TYPE_CLIENTGATEWAY	= 9;
		public const int CONNECTION_TYPE_CP_320X320		= 10;
		public const int CONNECTION_TYPE_IOS			= 11;
		public const int CONNECTION_TYPE_IOS_3G			= 12;
		public const int CONNECTION_TYPE_OSD			= 13;
		public const int CONNECTION_TYPE_TS2			= 14;
		public const int CONNECTION_TYPE_HR2			= 17;
		#endregion

		#region HomeLogic Formats
		/// <summary>
		/// HL_FORMAT_START and HL_FORMAT_END bound formats 0 to 5 inclusive. A loop from START to
		/// END using &lt;= visits 800x600, 240x320, 800x480, 320x240, 240x240 and 320x320, in that
		/// order, and nothing else.
		/// </summary>
		public const int HL_FORMAT_START = 0;
		public const int HL_800x600		= 0;
		public const int HL_240x320		= 1;
		public const int HL_800x480		= 2;
		public const int HL_320x240		= 3;
		public const int HL_240x240		= 4;
		public const int HL_320x320		= 5;
		/// <summary>
		/// HL_FORMAT_END shares 5 with HL_320x320 rather than sitting one past it. A format added
		/// inside the span needs END raised with it, or a test written as value &lt;= HL_FORMAT_END
		/// will reject the new value.
		/// </summary>
		public const int HL_FORMAT_END	= 5;
		/// <summary>
		/// The formats numbered 6 to 9 follow directly after the span but lie outside it. An array
		/// sized HL_FORMAT_END + 1, which is 6, has no slot for HL_400x300, HL_OLE_FORMAT,
		/// HL_OSD_RES or HL_HR2_FORMAT.
		/// </summary>
		public const int HL_400x300		= 6;
		public const int HL_OLE_FORMAT	= 7;
		public const int HL_OSD_RES	= 8;
		public const int HL_HR2_FORMAT	= 9;
		#endregion

		#region HomeLogic Messages
		//
		// Client connection negotiation messages
		//
		public const int HLM_CLIENTLOGINREJECTED_A	= 13;
		/// <summary>
		/// The values 13 to 17, 27 and 28 in this group are the same numbers as the client
		/// negotiation constants further down. Only the spelling differs, with an underscore before
		/// the Q or A here, so constants from either set compare equal.
		/// </summary>
		public const int HLM_CHALLENGESTRING_Q		= 14;
		public const int HLM_CHALLENGESTRING_A		= 15;
		public const int HLM_PING_SERVER_Q			= 16;
		public const int HLM_PING_SERVER_A			= 17;
		public const int HLM_CLIENTLOGIN_Q			= 27;
		public const int HLM_CLIENTLOGIN_A			= 28;

		/// <summary>
		/// UNICODE_BIT is the top bit of a 32-bit value and is declared uint because 0x80000000
		/// does not fit in a positive int. ORing it onto 27 gives 0x8000001B, and masking that with
		/// ~UNICODE_BIT gives back 27. The low 31 bits are untouched either way.
		/// </summary>
		public const uint UNICODE_BIT = 0x80000000;

		/// <summary>
		/// HLM_TRACESERVER_START equals the first query, 9975. HLM_TRACESERVER_END is 9982, two
		/// above the last named answer 9980, so an inclusive range test also accepts 9981 and 9982.
		/// Within the band each answer is its query plus one, as in GETCONFIGQ 9975 and GETCONFIGA
		/// 9976.
		/// </summary>
		public const int HLM_TRACESERVER_START			= 9975;
		public const int HLM_TRACESERVER_GETCONFIGQ		= 9975;
		public const int HLM_TRACESERVER_GETCONFIGA		= 9976;
		public const int HLM_TRACESERVER_SETCONFIGQ		= 9977;
		public const int HLM_TRACESERVER_SETCONFIGA		= 9978;
		public const int HLM_TRACESERVER_ADDCLIENTQ		= 9979;
		public const int HLM_TRACESERVER_ADDCLIENTA		= 9980;
		public const int HLM_TRACESERVER_END			= 9982;
		#endregion

		#region App name and key strings returned during any Login process
		/// <summary>
		/// Both strings are const, so the C# compiler copies their text into every assembly that
		/// reads them. A changed value reaches only callers that are rebuilt, and the same holds
		/// for every public const in this class.
		/// </summary>
		public const string SERVICE_LOGIN	= "HomeLogic Service";
		public const string SERVICE_KEY		= "<service-key>";
		#endregion

		#region Command Constants
		/// <summary>
		/// The UNIVERSAL_ values step by 100 from 1000 to 2200, giving thirteen bases. Each base
		/// has 100 values of room before the next starts; UNIVERSAL_MCE at 2000, for example, spans
		/// 2000 to 2099 before UNIVERSAL_HLUI.
		/// </summary>
		public const int UNIVERSAL_GENERAL		= 1000;
		public const int UNIVERSAL_TRANSPORT	= 1100;
		public const int UNIVERSAL_DIGITS		= 1200;
		public const int UNIVERSAL_DVD			= 1300;
		public const int UNIVERSAL_VOLUME		= 1400;
		public const int UNIVERSAL_NEXTPREV1	= 1500;
		public const int UNIVERSAL_NEXTPREV2	= 1600;
		public const int UNIVERSAL_DVR			= 1700;
		public const int UNIVERSAL_DISCSEL		= 1800;
		public const int UNIVERSAL_RECEIVER		= 1900;
		public const int UNIVERSAL_MCE			= 2000;
		public const int UNIVERSAL_HLUI			= 2100;
		public const int UNIVERSAL_USER			= 2200;
	
		/// <summary>
		/// CMD_KEY_START and CMD_KEY_END bound the key commands 1844 to 1950 inclusive. Both
		/// markers share their value with a real key, SEARCH_MEDIA at the low end and ADVANCE at
		/// the high end, so a test of START &lt;= v &amp;&amp; v &lt;= END accepts both of those
		/// keys.
		/// </summary>
		public const int CMD_KEY_START			= 1844;
		public const int CMD_KEY_SEARCH_MEDIA	= 1844;
		public const int CMD_KEY_CLEAR			= 1845;
		public const int CMD_KEY_DISC_PLUS		= 1846;
		public const int CMD_KEY_DISC_MINUS		= 1847;
		public const int CMD_KEY_FOLDER			= 1848;
		public const int CMD_KEY_LOADDIRECT		= 1849;
		public const int CMD_KEY_POWERON		= 1850;
		public const int CMD_KEY_POWEROFF		= 1851;
		public const int CMD_KEY_PLAY			= 1852;
		public const int CMD_KEY_STOP			= 1853;
		public const int CMD_KEY_SKIPF			= 1854;
		public const int CMD_KEY_SKIPR			= 1855;
		public const int CMD_KEY_FF				= 1856;
		public const int CMD_KEY_REW			= 1857;
		public const int CMD_KEY_PAUSE			= 1858;
		public const int CMD_KEY_LASTPLAY		= 1859;
		public const int CMD_KEY_SUBTITLE		= 1860;
		public const int CMD_KEY_SETUP			= 1861;
		public const int CMD_KEY_TOPMENU		= 1862;
		public const int CMD_KEY_MENU			= 1863;
		public const int CMD_KEY_UP				= 1864;
		public const int CMD_KEY_DOWN			= 1865;
		public const int CMD_KEY_LEFT			= 1866;
		public const int CMD_KEY_RIGHT			= 1867;
		public const int CMD_KEY_ENTER			= 1868;
		public const int CMD_KEY_RETURN			= 1869;
		public const int CMD_KEY_AUDIO			= 1870;
		public const int CMD_KEY_RANDOM			= 1871;
		public const int CMD_KEY_OPEN_CLOSE		= 1872;
		public const int CMD_KEY_ANGLE			= 1873;
		/// <summary>
		/// CMD_KEY_0 through CMD_KEY_9 run from 1874 to 1883 in digit order, so digit d maps to
		/// CMD_KEY_0 + d; for example, 7 gives 1881. CMD_KEY_10 continues the run at 1884.
		/// </summary>
		public const int CMD_KEY_0				= 1874;
		public const int CMD_KEY_1				= 1875;
		public const int CMD_KEY_2				= 1876;
		public const int CMD_KEY_3				= 1877;
		public const int CMD_KEY_4				= 1878;
		public const int CMD_KEY_5				= 1879;
		public const int CMD_KEY_6				= 1880;
		public const int CMD_KEY_7				= 1881;
		public const int CMD_KEY_8				= 1882;
		public const int CMD_KEY_9				= 1883;
		public const int CMD_KEY_10				= 1884;
		public const int CMD_KEY_SEARCH			= 1885;
		public const int CMD_KEY_DISPLAY		= 1886;
		public const int CMD_KEY_REPEAT			= 1887;
		public const int CMD_KEY_STEP			= 1888;
		public const int CMD_KEY_STEPBACK		= 1889;
		public const int CMD_KEY_SLOW			= 1890;
		public const int CMD_KEY_SLOWBACK		= 1891;
		public const int CMD_KEY_ZOOMUP			= 1892;
		public const int CMD_KEY_ZOOMDOWN		= 1893;
		public const int CMD_KEY_PROGRESSIVE	= 1894;
		public const int CMD_KEY_VIDEO_ONOFF	= 1895;
		public const int CMD_KEY_SEARCH_BACK	= 1896;
		public const int CMD_KEY_VRQ_MODE		= 1897;
		public const int CMD_KEY_DVD_MODE		= 1898;
		public const int CMD_KEY_SELECT			= 1899;
		/// <summary>
		/// CMD_KEY_DISC1 is 1900 and CMD_KEY_DISC12 is 1912, with no names for the values 1901 to
		/// 1911 between them. 1900 is also the value of UNIVERSAL_RECEIVER, so a key code and a
		/// universal base cannot be told apart by number alone.
		/// </summary>
		public const int CMD_KEY_DISC1			= 1900;
		public const int CMD_KEY_DISC12			= 1912;
		public const int CMD_KEY_GUIDE			= 1913;
		public const int CMD_KEY_OPTIONS		= 1914;
		public const int CMD_KEY_MODE			= 1915;
		public const int CMD_KEY_MUSIC			= 1916;
		public const int CMD_KEY_IRADIO			= 1917;
		public const int CMD_KEY_MOVIES			= 1918;
		public const int CMD_KEY_ADDFAVORITES	= 1919;
		public const int CMD_KEY_PLAYFAVORITES	= 1920;
		public const int CMD_KEY_RECORD			= 1921;
		public const int CMD_KEY_BACK			= 1922;
		public const int CMD_KEY_STEREO			= 1923;
		public const int CMD_KEY_SURROUND		= 1924;
		public const int CMD_KEY_LIBRARY		= 1925;
		public const int CMD_KEY_NOW_PLAYING	= 1926;
		public const int CMD_KEY_PAGE_UP		= 1927;
		public const int CMD_KEY_PAGE_DOWN		= 1928;
		public const int CMD_KEY_SAVE			= 1929;
		public const int CMD_KEY_CANCEL			= 1930;
		public const int CMD_KEY_VOL_UP			= 1931;
		public const int CMD_KEY_VOL_DOWN		= 1932;
		public const int CMD_KEY_MUTE			= 1933;
		/// <summary>
		/// The CMD_DVP_ commands take 1934 to 1946, inside the key-command span, so the
		/// CMD_KEY_START to CMD_KEY_END range test includes them too.
		/// </summary>
		public const int CMD_DVP_SET			= 1934;
		public const int CMD_DVP_DIMMER			= 1935;
		public const int CMD_DVP_LOAD			= 1936;
		public const int CMD_DVP_HOME			= 1937;
		public const int CMD_DVP_RED			= 1938;
		public const int CMD_DVP_GREEN			= 1939;
		public const int CMD_DVP_BLUE			= 1940;
		public const int CMD_DVP_YELLOW			= 1941;
		public const int CMD_DVP_SORT			= 1942;
		public const int CMD_DVP_GROUP			= 1943;
		public const int CMD_DVP_START_SCAN		= 1944;
		public const int CMD_DVP_STOP_SCAN		= 1945;
		public const int CMD_DVP_START_SCAN_UPDATE = 1946;
		/// <summary>
		/// After the CMD_DVP_ run, key names resume at 1947 and continue without gaps to 1950.
		/// </summary>
		public const int CMD_KEY_CDSACD			= 1947;
		public const int CMD_KEY_INFO			= 1948;
		public const int CMD_KEY_INSTANT_REPLAY	= 1949;
		public const int CMD_KEY_ADVANCE		= 1950;
		/// <summary>
		/// CMD_KEY_END repeats ADVANCE's 1950. A key appended after ADVANCE needs END raised with
		/// it, or inclusive range tests will leave the new code out.
		/// </summary>
		public const int CMD_KEY_END			= 1950;

		/// <summary>
		/// CMD_NONE is 0x7FFF, or 32767, the largest signed 16-bit value and well above every named
		/// command. It is the same number as HLM_ALL_SENDERS_ID.
		/// </summary>
		public const int CMD_NONE				= 0x7FFF;
		#endregion

		// Command other command info
		public const int N_OSD_IR = 42;


		/// <summary>
		/// The gateway kinds are numbered 1 to 7 with nothing at zero. A default-initialised int
		/// field, which holds 0, therefore matches none of them.
		/// </summary>
		public const int HLM_GATEWAY_FULL			= 1;
		public const int HLM_GATEWAY_BRICK_MASTER	= 2;
		public const int HLM_GATEWAY_BRICK_SLAVE	= 3;
		public const int HLM_GATEWAY_BRICK_APRILAIRE	= 4;
		public const int HLM_GATEWAY_BRICK_PASSTHROUGH	= 5;
		public const int HLM_GATEWAY_FULL_X86C		= 6;
		public const int HLM_GATEWAY_FULL_ARMV4IA	= 7;

		/// <summary>
		/// The HC_ constants are listed from largest to smallest, and each holds the number in its
		/// own name.
		/// </summary>
		public const int HC_12 = 12;
		public const int HC_8 = 8;
		public const int HC_6 = 6;
		public const int HC_4 = 4;
	
		#region System error reporting constants
		/// <summary>
		/// The SYSTEM_TYPE_ values are the powers of two from 1 to 128, one bit each, so they
		/// combine without overlap. SYSTEM_TYPE_ERROR | SYSTEM_TYPE_MODE is 48, and (flags &amp;
		/// SYSTEM_TYPE_ERROR) != 0 tests a single one. All eight together make 255, which fits in
		/// one byte.
		/// </summary>
		public const int SYSTEM_TYPE_SERVERHOST		= 1;
		public const int SYSTEM_TYPE_STARTUP		= 2;	// Started away, used only for events
		public const int SYSTEM_TYPE_LAYOUT			= 4;	// Started away, used only for events
		public const int SYSTEM_TYPE_COMPONENT		= 8;	// Started away, used only for events
		public const int SYSTEM_TYPE_ERROR			= 16;
		public const int SYSTEM_TYPE_MODE			= 32;	// Started away, used only for events
		public const int SYSTEM_TYPE_UPS			= 64;	// Started away, used only for events
		public const int SYSTEM_TYPE_PHONELOGIN		= 128;	// Started away, used only for events
		#endregion	
		#region Client Sender IDs Constants
		/// <summary>
		/// Sender's ID should always be in the range [33,65535].
		/// </summary>
		public const int HLM_ANY				= -1;
		/// <summary>
		/// In each pair here the answer is the query plus one, as in ADD_CLIENTQ 1 and ADD_CLIENTA
		/// 2, or PINGBRICKQ 4 and PINGBRICKA 5.
		/// </summary>
		public const int HLM_ADD_CLIENTQ		= 1;
		public const int HLM_ADD_CLIENTA		= 2;
		public const int HLM_KEEPALIVE			= 3;
		public const int HLM_PINGBRICKQ			= 4;
		public const int HLM_PINGBRICKA			= 5;
		public const int HLM_SETBRICKCONFIGQ	= 6;
		public const int HLM_SETBRICKCONFIGBCQ	= 7;

		/// <summary>
		/// HLM_NONE is 10, an ordinary small positive number among the message codes rather than a
		/// negative or maximal value. It stands apart only as long as no real message is given 10.
		/// </summary>
		public const int HLM_NONE				= 10;

		//
		// Client connection negotiation messages
		//
		public const int HLM_CLIENTLOGINREJECTED	= 13;
		public const int HLM_CHALLENGESTRINGQ		= 14;
		public const int HLM_CHALLENGESTRINGA		= 15;
		public const int HLM_PING_SERVERQ			= 16;
		public const int HLM_PING_SERVERA			= 17;
		/// <summary>
		/// The values 19 to 22 and 26 fill part of the gap between the negotiation messages. The
		/// numbers 18, 23, 24 and 25 carry no name in this class.
		/// </summary>
		public const int HLM_SECURITY_PARTITION_ENTRYBRCST	= 19;
		public const int HLM_SECURITY_PARTITION_EXITBRCST	= 20;
		public const int HLM_SECURITY_ZONENAME_QUERY_DATA	= 21;
		public const int HLM_DEBUG_TRACE					= 22;
		public const int HLM_TABLET_REPORTSTATS				= 26;
		public const int HLM_CLIENTLOGINQ					= 27;
		public const int HLM_CLIENTLOGINA					= 28;
	
		/// <summary>
		/// HLM_ALL_SENDERS_ID is 32767, the top of the signed 16-bit range, so it fits a short as
		/// well as an int.
		/// </summary>
		public const int HLM_ALL_SENDERS_ID		= 32767;
		#endregion

		#region Brick Queries/Actions ID Constants
		/// <summary>
		/// HLM_ERRORS_START and HLM_ERRORS_END bound 30 to 33 inclusive and share their values with
		/// HLM_UNKNOWN and HLM_FORWARDFAILED. A test of START &lt;= v &amp;&amp; v &lt;= END
		/// therefore covers all four error codes.
		/// </summary>
		public const int HLM_ERRORS_START		= 30;
		public const int HLM_UNKNOWN			= 30;
		public const int HLM_BAD_PARAMETERS		= 31;
		public const int HLM_BAD_LOCK			= 32;
		public const int HLM_FORWARDFAILED		= 33;
		public const int HLM_ERRORS_END			= 33;
		/// <summary>
		/// HLM_DROP_CONNECTION at 45 lies outside 30 to 33, so the error range test does not count
		/// it.
		/// </summary>
		public const int HLM_DROP_CONNECTION	= 45;
	


		// Add for tablet lockout messages
		public const int HLM_TABLETLOCKOUTQ		= 50;
		/// <summary>
		/// The tablet lockout answer is its query plus one: 50 and 51.
		/// </summary>
		public const int HLM_TABLETLOCKOUTA		= 51;
		#endregion
		
		#region HLServer Hardware types.  Must match /WinCE/HlServer/HlServer/Router.h
		/// <summary>
		/// HL_PROC_ values 0 to 14 are contiguous. A 15-entry array indexed by them has exactly one
		/// slot per kind, with HL_PROC_X86C at index 14.
		/// </summary>
		public const int HL_PROC_ARM		= 0;
		public const int HL_PROC_X86		= 1;
		public const int HL_PROC_WIN32		= 2;
		public const int HL_PROC_XSCALE		= 3;
		public const int HL_PROC_ARMV4A		= 4;
		public const int HL_PROC_ARMV4B		= 5;
		public const int HL_PROC_X86A		= 6;
		public const int HL_PROC_X86B		= 7;
		public const int HL_PROC_ARMV4C		= 8;
		public const int HL_PROC_ARMV4IB	= 9;
		public const int HL_PROC_CLIENTGATEWAY	= 10;
		public const int HL_PROC_IPHONE			= 11;
		public const int HL_PROC_ARMV4IC	= 12;
		public const int HL_PROC_ARMV4IA	= 13;
		public const int HL_PROC_X86C		= 14;		// For Windows CE images compiled with Visual Studio 2008 (HLM_GATEWAY version 1, 2, 3)
		#endregion
		#region HlServer System Messages
		public const int HLM_SYSCONFIG_START					= 8000;
		/// <summary>
		/// HLM_SYSCONFIG_START shares 8000 with UICHANGED, so the start marker is itself a real
		/// notification value.
		/// </summary>
		public const int HLM_SYSCONFIG_UICHANGED				= 8000;	// IN-O
		public const int HLM_SYSCONFIG_CONFIGCHANGED			= 8001;	// IN-O
		public const int HLM_SYSCONFIG_REMOTESCHANGED			= 8002;	// IN-O
		/// <summary>
		/// 8003, 8004 and 8005 are used again below by SETCONFIGDROPLISTQ, SETCONFIGDROPLISTA and
		/// GETALLCOMPORTSQ. A received 8003 equals both CONFIGSTATUS and SETCONFIGDROPLISTQ, and a
		/// switch can carry only one label for each of these three values.
		/// </summary>
		public const int HLM_SYSCONFIG_CONFIGSTATUS				= 8003;	// IN-O
		public const int HLM_SYSCONFIG_NOTIFYRESTART			= 8004; // IN-O
		public const int HLM_SYSCONFIG_CLIENTSCHANGED			= 8005; // IN-O
		/// <summary>
		/// NOTIFYNEEDWRITEFLASH and FILEDATA jump to 8300 and 8301, well above the query and answer
		/// pairs, which end at 8157.
		/// </summary>
		public const int HLM_SYSCONFIG_NOTIFYNEEDWRITEFLASH		= 8300; // IN-O
		public const int HLM_SYSCONFIG_FILEDATA					= 8301; // IN-O

		/// <summary>
		/// From here on each answer is its query plus one, as in GETCONFIGDROPLISTQ 8007 and
		/// GETCONFIGDROPLISTA 8008. Some pairs start on an odd value, such as 8087, and others on
		/// an even one, such as 8014, so parity does not tell a query from an answer in this band.
		/// </summary>
		public const int HLM_SYSCONFIG_SETCONFIGDROPLISTQ		= 8003;
		public const int HLM_SYSCONFIG_SETCONFIGDROPLISTA		= 8004;
		public const int HLM_SYSCONFIG_GETALLCOMPORTSQ			= 8005;
		public const int HLM_SYSCONFIG_GETALLCOMPORTSA			= 8006;
		public const int HLM_SYSCONFIG_GETCONFIGDROPLISTQ		= 8007;
		public const int HLM_SYSCONFIG_GETCONFIGDROPLISTA		= 8008;
		/// <summary>
		/// The values 8009 to 8013, between GETCONFIGDROPLISTA and this pair, have no names.
		/// </summary>
		public const int HLM_SYSCONFIG_GETBRIDGESTATSBYIDQ		= 8014;
		public const int HLM_SYSCONFIG_GETBRIDGESTATSBYIDA		= 8015;
		public const int HLM_SYSCONFIG_RESETBRIDGESTATSBYIDQ	= 8016;
		public const int HLM_SYSCONFIG_RESETBRIDGESTATSBYIDA	= 8017;
		public const int HLM_SYSCONFIG_GETCOMPSTATSBYFAMIDQ		= 8018;
		public const int HLM_SYSCONFIG_GETCOMPSTATSBYFAMIDA		= 8019;
		public const int HLM_SYSCONFIG_RESETCOMPSTATSBYFAMIDQ	= 8020;
		public const int HLM_SYSCONFIG_RESETCOMPSTATSBYFAMIDA	= 8021;
		public const int HLM_SYSCONFIG_GETCLIENTSTATSQ			= 8022;
		public const int HLM_SYSCONFIG_GETCLIENTSTATSA			= 8023;
		public const int HLM_SYSCONFIG_GETALLDEVTYPESBYFAMQ		= 8026;	
		public const int HLM_SYSCONFIG_GETALLDEVTYPESBYFAMA		= 8027;
		public const int HLM_SYSCONFIG_GETALLCOMPBYFAMILYQ		= 8032;
		public const int HLM_SYSCONFIG_GETALLCOMPBYFAMILYA		= 8033;
		public const int HLM_SYSCONFIG_ADDCOMPBYFAMILYQ			= 8034;
		public const int HLM_SYSCONFIG_ADDCOMPBYFAMILYA			= 8035;

		public const int HLM_SYSCONFIG_REMOVECOMPBYIDQ			= 8036;
		public const int HLM_SYSCONFIG_REMOVECOMPBYIDA			= 8037;
		public const int HLM_SYSCONFIG_GETCOMPCONFIGBYIDQ		= 8038;
		public const int HLM_SYSCONFIG_GETCOMPCONFIGBYIDA		= 8039;
		public const int HLM_SYSCONFIG_SETCOMPCONFIGBYIDQ		= 8040;
		public const int HLM_SYSCONFIG_SETCOMPCONFIGBYIDA		= 8041;

		public const int HLM_SYSCONFIG_GETALLBRIDGESQ			= 8046;
		public const int HLM_SYSCONFIG_GETALLBRIDGESA			= 8047;
		public const int HLM_SYSCONFIG_GETALLIFACETYPESQ		= 8048;
		public const int HLM_SYSCONFIG_GETALLIFACETYPESA		= 8049;

		public const int HLM_SYSCONFIG_ADDBRIDGEQ				= 8050; 
		public const int HLM_SYSCONFIG_ADDBRIDGEA				= 8051;
		public const int HLM_SYSCONFIG_REMBRIDGEQ				= 8052;
		public const int HLM_SYSCONFIG_REMBRIDGEA				= 8053;
		public const int HLM_SYSCONFIG_GETBRIDGECONFIGQ			= 8054;
		public const int HLM_SYSCONFIG_GETBRIDGECONFIGA			= 8055;
		public const int HLM_SYSCONFIG_SETBRIDGECONFIGQ			= 8056;
		public const int HLM_SYSCONFIG_SETBRIDGECONFIGA			= 8057;
	
		public const int HLM_SYSCONFIG_GETUSERINFOQ				= 8058;
		public const int HLM_SYSCONFIG_GETUSERINFOA				= 8059;
		public const int HLM_SYSCONFIG_SETUSERINFOQ				= 8060;
		public const int HLM_SYSCONFIG_SETUSERINFOA				= 8061;

		public const int HLM_SYSCONFIG_RESETSYSCOMPBYIDQ		= 8072;
		public const int HLM_SYSCONFIG_RESETSYSCOMPBYIDA		= 8073;
		public const int HLM_SYSCONFIG_GETALLORPHANBRICKSQ		= 8074;
		public const int HLM_SYSCONFIG_GETALLORPHANBRICKSA		= 8075;

		public const int HLM_SYSCONFIG_FORCEUSERUPBYINDEXQ		= 8078;
		public const int HLM_SYSCONFIG_FORCEUSERUPBYINDEXA		= 8079;

		public const int HLM_SYSCONFIG_GETALLGCPORTSQ			= 8085;
		public const int HLM_SYSCONFIG_GETALLGCPORTSA			= 8086;

		public const int HLM_SYSCONFIG_SETUSINGEXTERNCONFIGQ	= 8087; 
		public const int HLM_SYSCONFIG_SETUSINGEXTERNCONFIGA	= 8088;

		// Layout Messages
		public const int HLM_SYSCONFIG_GETSCHEDLAYOUTBYIDQ		= 8080;
		public const int HLM_SYSCONFIG_GETSCHEDLAYOUTBYIDA		= 8081;
		public const int HLM_SYSCONFIG_SETSCHEDLAYOUTBYIDQ		= 8082;
		public const int HLM_SYSCONFIG_SETSCHEDLAYOUTBYIDA		= 8083;

		public const int HLM_SYSCONFIG_SETBRIDGENAMEBYIDQ		= 8092;
		public const int HLM_SYSCONFIG_SETBRIDGENAMEBYIDA		= 8093;

		public const int HLM_SYSCONFIG_ADDCOMPBYFAMILYEXQ		= 8094;
		public const int HLM_SYSCONFIG_ADDCOMPBYFAMILYEXA		= 8095;

		public const int HLM_SYSCONFIG_FINDNEWCOMPSBYFAMQ		= 8100;
		public const int HLM_SYSCONFIG_FINDNEWCOMPSBYFAMA		= 8101;

		// Series Scheduling - Time
		public const int HLM_SYSCONFIG_GETSYSTIMEQ				= 8110;
		public const int HLM_SYSCONFIG_GETSYSTIMEA				= 8111;
		public const int HLM_SYSCONFIG_SETSYSTIMEQ				= 8112;
		public const int HLM_SYSCONFIG_SETSYSTIMEA				= 8113;

		public const int HLM_SYSCONFIG_GET_OSUPDATERQ			= 8116;
		public const int HLM_SYSCONFIG_GET_OSUPDATERA			= 8117;

		public const int HLM_SYSCONFIG_GET_NKBINQ				= 8118;
		public const int HLM_SYSCONFIG_GET_NKBINA				= 8119;

		public const int HLM_SYSCONFIG_GETVERSIONQ				= 8120;
		public const int HLM_SYSCONFIG_GETVERSIONA				= 8121;

		public const int HLM_SYSCONFIG_GETCRYSTALPADVERSIONQ	= 8128;
		public const int HLM_SYSCONFIG_GETCRYSTALPADVERSIONA	= 8129;

		public const int HLM_SYSCONFIG_GETCRYSTALPADQ			= 8130;
		public const int HLM_SYSCONFIG_GETCRYSTALPADA			= 8131;

		public const int HLM_SYSCONFIG_GETMINIPADQ				= 8132;
		public const int HLM_SYSCONFIG_GETMINIPADA				= 8133;

		public const int HLM_SYSCONFIG_GETTABCONFIGQ			= 8146;
		public const int HLM_SYSCONFIG_GETTABCONFIGA			= 8147;

		public const int HLM_SYSCONFIG_GETHLCONFIGQ				= 8148;
		public const int HLM_SYSCONFIG_GETHLCONFIGA				= 8149;
	
		public const int HLM_SYSCONFIG_GETHLOSDQ				= 8152;
		public const int HLM_SYSCONFIG_GETHLOSDA				= 8153;

		public const int HLM_SYSCONFIG_GETHR2CODEQ			    = 8156;
		public const int HLM_SYSCONFIG_GETHR2CODEA			    = 8157;
		#endregion

		#region HlServer File Messages
		/// <summary>
		/// File messages start at HLM_FILEDATAQ, 14000, and end at HLM_FILE_END, 14045. Every
		/// answer is its query plus one, as in INITHISTORYFILESQ 14034 and INITHISTORYFILESA 14035.
		/// </summary>
		public const int HLM_FILEDATAQ				= 14000;
		public const int HLM_FILEDATAA				= 14001;

		public const int HLM_FILE_GETCURDIRQ		= 14010;
		public const int HLM_FILE_GETCURDIRA		= 14011;
		public const int HLM_FILE_GOTODIRBYNAMEQ	= 14012;
		public const int HLM_FILE_GOTODIRBYNAMEA	= 14013;
		public const int HLM_FILE_GETFILEINFOBYINDEXQ	= 14016;
		public const int HLM_FILE_GETFILEINFOBYINDEXA	= 14017;
		public const int HLM_FILE_FILETOCLIENTBYINDEXQ	= 14018;
		public const int HLM_FILE_FILETOCLIENTBYINDEXA	= 14019;
		public const int HLM_FILE_FILETOGATEWAYBYNAMEQ	= 14020;
		public const int HLM_FILE_FILETOGATEWAYBYNAMEA	= 14021;
		public const int HLM_FILE_DELETEFILEBYINDEXQ	= 14022;
		public const int HLM_FILE_DELETEFILEBYINDEXA	= 14023;
		public const int HLM_FILE_FORMATFLASHFILESYSTEMQ	= 14024;
		public const int HLM_FILE_FORMATFLASHFILESYSTEMA	= 14025;

		// additional file messages for 'd:\HomeLogic' folder - 06/17/09
		public const int HLM_FILE_CHECKHOMELOGICFOLDERQ			= 14028;
		public const int HLM_FILE_CHECKHOMELOGICFOLDERA			= 14029;
		public const int HLM_FILE_GETHOMELOGICFILESTATSQ		= 14030;
		public const int HLM_FILE_GETHOMELOGICFILESTATSA		= 14031;
		public const int HLM_FILE_HOMELOGICFILETOGATEWAYBYNAMEQ	= 14032;
		public const int HLM_FILE_HOMELOGICFILETOGATEWAYBYNAMEA	= 14033;
		public const int HLM_FILE_INITHISTORYFILESQ				= 14034;
		public const int HLM_FILE_INITHISTORYFILESA				= 14035;

		public const int HLM_FILE_CREATEFOLDERQ				= 14036;
		public const int HLM_FILE_CREATEFOLDERA				= 14037;
		public const int HLM_FILE_DELETEFOLDERQ				= 14038;
		public const int HLM_FILE_DELETEFOLDERA				= 14039;

		public const int HLM_FILE_GETFILESTATSQ				= 14042;
		public const int HLM_FILE_GETFILESTATSA				= 14043;
		public const int HLM_FILE_RENAMEFILEQ				= 14044;
		public const int HLM_FILE_RENAMEFILEA				= 14045;
	
	
		/// <summary>
		/// HLM_FILE_END repeats RENAMEFILEA's 14045. A file message added above it falls outside an
		/// inclusive range test unless END is raised with it.
		/// </summary>
		public const int HLM_FILE_END				= 14045;
		#endregion

		#region HlServer Relay Registered seconds
		/// <summary>
		/// 60000 milliseconds is 60 seconds. The _MS suffix marks the unit, so a caller working in
		/// seconds divides by 1000.
		/// </summary>
		public const int RELAY_REGISTER_POST_INTERVAL_MS	= 60000;
		#endregion

		#region Service messages HL v6.5

		/// <summary>
		/// HLM_SERVERSOFT_START and HLM_SERVERSOFT_ERROR share 18000, the lowest value of the
		/// service band. Gateway discovery messages begin one above it.
		/// </summary>
		public const int HLM_SERVERSOFT_START					= 18000;
		public const int HLM_SERVERSOFT_ERROR					= 18000;

		// Gateway Discovery
		public const int HLM_SERVICE_GDISCOVERY_START			= 18001;
		/// <summary>
		/// HLM_SERVICE_GDISCOVERY_START equals this first query, 18001. From here to 18032 the
		/// queries take odd values and each answer takes the next even value.
		/// </summary>
		public const int HLM_SERVICE_GDISCOVERY_POSTGATEWAYDATA_Q	= 18001;
		public const int HLM_SERVICE_GDISCOVERY_POSTGATEWAYDATA_A	= 18002;
	
		public const int HLM_SERVICE_GDISCOVERY_GETGATEWAYDATA_Q	= 18003;
		public const int	HLM_SERVICE_GDISCOVERY_GETGATEWAYDATA_A	= 18004;
		public const int	HLM_SERVICE_GDISCOVERY_POSTWSERVERDATA_Q	= 18005;
		public const int	HLM_SERVICE_GDISCOVERY_POSTWSERVERDATA_A	= 18006;
		public const int	HLM_SERVICE_GDISCOVERY_POSTRADSERVERDATA_Q	= 18007;
		public const int	HLM_SERVICE_GDISCOVERY_POSTRADSERVERDATA_A	= 18008;
		public const int	HLM_SERVICE_GDISCOVERY_GETGATEWAYRECORDSET_Q = 18009;
		public const int	HLM_SERVICE_GDISCOVERY_GETGATEWAYRECORDSET_A = 18010;

		public const int	HLM_SERVICE_GDISCOVERY_GATEWAYRELAYON_Q	= 18011;
		public const int	HLM_SERVICE_GDISCOVERY_GATEWAYRELAYON_A	= 18012;
		public const int	HLM_SERVICE_GDISCOVERY_GATEWAYRELAYOFF_Q	= 18013;
		public const int	HLM_SERVICE_GDISCOVERY_GATEWAYRELAYOFF_A	= 18014;
	
		public const int HLM_SERVICE_GDISCOVERY_UPDATEEXPIRATION_Q	= 18015;
		public const int HLM_SERVICE_GDISCOVERY_UPDATEEXPIRATION_A	= 18016;
		public const int HLM_SERVICE_GDISCOVERY_RELAYREGISTER_Q		= 18017;
		public const int HLM_SERVICE_GDISCOVERY_RELAYREGISTER_A		= 18018;
		public const int HLM_SERVICE_GDISCOVERY_RELAYUNREGISTER_Q	= 18019;
		public const int HLM_SERVICE_GDISCOVERY_RELAYUNREGISTER_A	= 18020;

		public const int HLM_SERVICE_GDISCOVERY_RELAYCONNECTIONOPEN_Q	= 18021;
		public const int HLM_SERVICE_GDISCOVERY_RELAYCONNECTIONOPEN_A	= 18022;
		public const int HLM_SERVICE_GDISCOVERY_RELAYCONNECTIONCLOSED_Q	= 18023;
		public const int HLM_SERVICE_GDISCOVERY_RELAYCONNECTIONCLOSED_A	= 18024;
		public const int HLM_SERVICE_GDISCOVERY_RELAYLIST_Q				= 18025;
		public const int HLM_SERVICE_GDISCOVERY_RELAYLIST_A				= 18026;

		public const int	HLM_SERVICE_GDISCOVERY_RELAYUPDATEOPENALL_Q	= 18027;
		public const int	HLM_SERVICE_GDISCOVERY_RELAYUPDATEOPENALL_A	= 18028;
	
		public const int HLM_SERVICE_GDISCOVERY_DIAGNOSTICS_Q		= 18029;
		public const int HLM_SERVICE_GDISCOVERY_DIAGNOSTICS_A		= 18030;
		public const int HLM_SERVICE_GDISCOVERY_GETGATEWAYDATAARRAY_Q	= 18031;
		public const int HLM_SERVICE_GDISCOVERY_GETGATEWAYDATAARRAY_A	= 18032;
		/// <summary>
		/// GETGATEWAYRECORDSET_HL_Q is 18050, an even value outside the odd-query run, and it
		/// equals HLM_SERVICE_GDISCOVERY_END. An inclusive range test still accepts it. The values
		/// 18033 to 18049 have no names.
		/// </summary>
		public const int HLM_SERVICE_GDISCOVERY_GETGATEWAYRECORDSET_HL_Q = 18050;
	
		public const int HLM_SERVICE_GDISCOVERY_END				= 18050;
	
		#endregion
		#region Audio Messages

		//
		// Audio Server System Messages
		//
		public const int HLM_AUDIO_START						= 4000;
		/// <summary>
		/// HLM_AUDIO_START is 4000 and HLM_AUDIO_END is 4777; no named audio message uses 4000
		/// itself. Throughout the band each answer is its query plus one.
		/// </summary>
		public const int HLM_AUDIO_DATABASECHANGED				= 4001;	// IN-O
		public const int HLM_AUDIO_PLAYLISTITEMSCHANGED			= 4017;

		// HL_Utilities Functions
		public const int HLM_AUDIO_GETPLAYERDEVICECONFIGQ		= 4024;
		/// <summary>
		/// Audio numbers leave wide unnamed gaps between blocks, such as 4028 to 4039 here and 4214
		/// to 4459 before the user options pair. A lookup by value cannot assume the band is dense.
		/// </summary>
		public const int HLM_AUDIO_GETPLAYERDEVICECONFIGA		= 4025;
		public const int HLM_AUDIO_SETPLAYERDEVICECONFIGQ		= 4026;
		public const int HLM_AUDIO_SETPLAYERDEVICECONFIGA		= 4027;

		public const int HLM_AUDIO_GETPLAYERSERVICESQ			= 4040;	
		public const int HLM_AUDIO_GETPLAYERSERVICESA			= 4041;	
		public const int HLM_AUDIO_SETPLAYERSERVICECONFIGQ		= 4042;	
		public const int HLM_AUDIO_SETPLAYERSERVICECONFIGA		= 4043;	
		public const int HLM_AUDIO_ADDSERVICEQ					= 4044;	
		public const int HLM_AUDIO_ADDSERVICEA					= 4045;	
		public const int HLM_AUDIO_DELSERVICEQ					= 4046;
		public const int HLM_AUDIO_DELSERVICEA					= 4047;

		public const int HLM_AUDIO_GETALLSERVICESQ				= 4054;	
		public const int HLM_AUDIO_GETALLSERVICESA				= 4055;	

		public const int HLM_AUDIO_GETALLZCQ					= 4072;
		public const int HLM_AUDIO_GETALLZCA					= 4073;
		public const int HLM_AUDIO_SETZONECONFIGBYIDQ			= 4074;
		public const int HLM_AUDIO_SETZONECONFIGBYIDA			= 4075;
		public const int HLM_AUDIO_SETSOURCECONFIGBYIDQ			= 4076;
		public const int HLM_AUDIO_SETSOURCECONFIGBYIDA			= 4077;
		public const int HLM_AUDIO_GETZONECONFIGBYIDQ			= 4109;
		public const int HLM_AUDIO_GETZONECONFIGBYIDA			= 4110;
		public const int HLM_AUDIO_ADDSOURCEQ					= 4111;
		public const int HLM_AUDIO_ADDSOURCEA					= 4112;
		public const int HLM_AUDIO_DELSOURCEBYIDQ				= 4113;
		public const int HLM_AUDIO_DELSOURCEBYIDA				= 4114;
	
		public const int HLM_AUDIO_SETZCOPTSQ					= 4115;
		public const int HLM_AUDIO_SETZCOPTSA					= 4116;

		public const int HLM_AUDIO_GETZONESOURCECONFIGQ			= 4125;
		public const int HLM_AUDIO_GETZONESOURCECONFIGA			= 4126;
		public const int HLM_AUDIO_SETZONESOURCECONFIGQ			= 4127;
		public const int HLM_AUDIO_SETZONESOURCECONFIGA			= 4128;

		public const int HLM_AUDIO_GETZONESOURCEINDEXQ			= 4129;
		public const int HLM_AUDIO_GETZONESOURCEINDEXA			= 4130;
		public const int HLM_AUDIO_SETZONESOURCEINDEXQ			= 4131;
		public const int HLM_AUDIO_SETZONESOURCEINDEXA			= 4132;

		public const int HLM_AUDIO_GETMODECONFIGQ				= 4133;
		public const int HLM_AUDIO_GETMODECONFIGA				= 4134;

		public const int HLM_AUDIO_SETSOURCEAUDIOIRBYIDQ		= 4135;
		public const int HLM_AUDIO_SETSOURCEAUDIOIRBYIDA		= 4136;
    
		public const int HLM_AUDIO_GET_CUR_SRC_SETTINGSQ		= 4137;
		public const int HLM_AUDIO_GET_CUR_SRC_SETTINGSA		= 4138;  
    
		public const int HLM_AUDIO_GET_CUR_ZN_SETTINGSQ			= 4139;
		public const int HLM_AUDIO_GET_CUR_ZN_SETTINGSA			= 4140;  

		public const int HLM_AUDIO_GET_CUR_LED_SETTINGSQ		= 4141;
		public const int HLM_AUDIO_GET_CUR_LED_SETTINGSA		= 4142; 
    
		public const int HLM_AUDIO_SETZONEBYIDQ					= 4143;
		public const int HLM_AUDIO_SETZONEBYIDA					= 4144;

		public const int HLM_AUDIO_GET_CUR_LOCAL_AUDIO_IN_VALUESQ	= 4149;
		public const int HLM_AUDIO_GET_CUR_LOCAL_AUDIO_IN_VALUESA	= 4150;
		public const int HLM_AUDIO_SET_LOCAL_AUDIO_INPUTQ			= 4151;
		public const int HLM_AUDIO_SET_LOCAL_AUDIO_INPUTA			= 4152;

		// Raw and global mode for Audio
		public const int HLM_AUDIO_TRANSFERQ					= 4153;
		public const int HLM_AUDIO_TRANSFERA					= 4154;

		// Messages for setting HL Delta Led values
		public const int HLM_AUDIO_SETLEDQ						= 4155;
		public const int HLM_AUDIO_SETLEDA						= 4156;

		// Messages for Shares used by Players
		public const int HLM_AUDIO_GETALLSHARESQ				= 4200;
		public const int HLM_AUDIO_GETALLSHARESA				= 4201;
		public const int HLM_AUDIO_REFRESHAUDIONOWQ				= 4202;
		public const int HLM_AUDIO_REFRESHAUDIONOWA				= 4203;
		public const int HLM_AUDIO_ADDSHAREQ					= 4204;
		public const int HLM_AUDIO_ADDSHAREA					= 4205;
		public const int HLM_AUDIO_REMOVESHAREBYINDEXQ			= 4206;
		public const int HLM_AUDIO_REMOVESHAREBYINDEXA			= 4207;
		public const int HLM_AUDIO_GETSCANSTATUSQ				= 4208;
		public const int HLM_AUDIO_GETSCANSTATUSA				= 4209;
		public const int HLM_AUDIO_GETSHAREOPTSQ				= 4210;
		public const int HLM_AUDIO_GETSHAREOPTSA				= 4211;   
		public const int HLM_AUDIO_SETSHAREOPTSQ				= 4212;
		public const int HLM_AUDIO_SETSHAREOPTSA				= 4213;

		public const int HLM_AUDIO_GETUSEROPTSQ					= 4460;
		public const int HLM_AUDIO_GETUSEROPTSA					= 4461;
		public const int HLM_AUDIO_SETUSEROPTSQ					= 4462;
		public const int HLM_AUDIO_SETUSEROPTSA					= 4463;

		public const int HLM_AUDIO_GETALLINTERACESQ				= 4612;
		public const int HLM_AUDIO_GETALLINTERACESA				= 4613;
		public const int HLM_AUDIO_ADDNEWINTERFACEQ				= 4614;
		public const int HLM_AUDIO_ADDNEWINTERFACEA				= 4615;
		public const int HLM_AUDIO_DELINTERFACEQ				= 4616;
		public const int HLM_AUDIO_DELINTERFACEA				= 4617;
		public const int HLM_AUDIO_GETINTERFACELAYOUTBYIDQ		= 4618;
		public const int HLM_AUDIO_GETINTERFACELAYOUTBYIDA		= 4619;
		public const int HLM_AUDIO_SETINTERFACELAYOUTBYIDQ		= 4620;
		public const int HLM_AUDIO_SETINTERFACELAYOUTBYIDA		= 4621;
		public const int HLM_AUDIO_SETINTERFACELAYOUTCFGBYIDQ	= 4622;
		public const int HLM_AUDIO_SETINTERFACELAYOUTCFGBYIDA	= 4623;

		public const int HLM_AUDIO_EXECUTEAUDIOBUTTONQ			= 4626;
		public const int HLM_AUDIO_EXECUTEAUDIOBUTTONA			= 4627;

		public const int HLM_AUDIO_MODIFYIFACEPAGEQ			= 4646;
		public const int HLM_AUDIO_MODIFYIFACEPAGEA			= 4647;
		public const int HLM_AUDIO_MAPINTERFACEBYIDQ			= 4648;
		public const int HLM_AUDIO_MAPINTERFACEBYIDA			= 4649;
		public const int HLM_AUDIO_GETALLTEMPLATESQ			= 4650;
		public const int HLM_AUDIO_GETALLTEMPLATESA			= 4651;
		public const int HLM_AUDIO_ADDNEWTEMPLATEQ				= 4652;
		public const int HLM_AUDIO_ADDNEWTEMPLATEA				= 4653;
		public const int HLM_AUDIO_DELTEMPLATEQ				= 4654;
		public const int HLM_AUDIO_DELTEMPLATEA				= 4655;
		public const int HLM_AUDIO_GETTEMPLATELAYOUTBYIDQ		= 4656;
		public const int HLM_AUDIO_GETTEMPLATELAYOUTBYIDA		= 4657;
		public const int HLM_AUDIO_SETTEMPLATELAYOUTBYIDQ		= 4658;
		public const int HLM_AUDIO_SETTEMPLATELAYOUTBYIDA		= 4659;
		public const int HLM_AUDIO_SETTEMPLATELAYOUTCFGBYIDQ	= 4660;
		public const int HLM_AUDIO_SETTEMPLATELAYOUTCFGBYIDA	= 4661;
	
		public const int HLM_AUDIO_ADDCHANPAGESQ				= 4664;
		public const int HLM_AUDIO_ADDCHANPAGESA				= 4665;
		public const int HLM_AUDIO_GETALLIFACEDEVICESQ			= 4670;
		public const int HLM_AUDIO_GETALLIFACEDEVICESA			= 4671;
	
		public const int HLM_AUDIO_GETALLDISPLAYSQ				= 4672;
		public const int HLM_AUDIO_GETALLDISPLAYSA				= 4673;
		public const int HLM_AUDIO_SETDISPLAYCONFIGQ			= 4674;
		public const int HLM_AUDIO_SETDISPLAYCONFIGA			= 4675;
		public const int HLM_AUDIO_ADDDISPLAYSOURCEQ			= 4676;
		public const int HLM_AUDIO_ADDDISPLAYSOURCEA			= 4677;
		public const int HLM_AUDIO_DELDISPLAYSOURCEQ			= 4678;
		public const int HLM_AUDIO_DELDISPLAYSOURCEA			= 4679;
		/// <summary>
		/// The display-source index pairs 4184 to 4187 are listed among the 4670s. By value they
		/// fall between the LED pair at 4155 and 4156 and the share block starting at 4200, so the
		/// listing is not sorted by number.
		/// </summary>
		public const int HLM_AUDIO_GETDISPLAYSOURCEINDEXQ		= 4184;
		public const int HLM_AUDIO_GETDISPLAYSOURCEINDEXA		= 4185;
		public const int HLM_AUDIO_SETDISPLAYSOURCEINDEXQ		= 4186;
		public const int HLM_AUDIO_SETDISPLAYSOURCEINDEXA		= 4187;

		public const int HLM_AUDIO_DVDGETCOMMANDSETQ			= 4702;
		public const int HLM_AUDIO_DVDGETCOMMANDSETA			= 4703;
		public const int HLM_AUDIO_MAPDISPLAYBYIDQ			= 4750;
		public const int HLM_AUDIO_MAPDISPLAYBYIDA			= 4751;

		// Zone Header Messages.
		public const int HLM_AUDIO_GETALLZONEHEADERSQ			= 4760;
		/// <summary>
		/// The zone header block, 4760 to 4771, and the IR binding block, 4772 to 4777, run without
		/// gaps and end on the value of HLM_AUDIO_END.
		/// </summary>
		public const int HLM_AUDIO_GETALLZONEHEADERSA			= 4761;

		public const int HLM_AUDIO_ADDNEWZONEHEADERQ			= 4762;
		public const int HLM_AUDIO_ADDNEWZONEHEADERA			= 4763;
		
		public const int HLM_AUDIO_DELZONEHEADERQ				= 4764;
		public const int HLM_AUDIO_DELZONEHEADERA				= 4765;
		public const int HLM_AUDIO_GETZONEHEADERLAYOUTBYIDQ		= 4766;
		public const int HLM_AUDIO_GETZONEHEADERLAYOUTBYIDA		= 4767;
		public const int HLM_AUDIO_SETZONEHEADERLAYOUTBYIDQ		= 4768;
		public const int HLM_AUDIO_SETZONEHEADERLAYOUTBYIDA		= 4769;
		public const int HLM_AUDIO_SETZONEHEADERLAYOUTCFGBYIDQ	= 4770;
		public const int HLM_AUDIO_SETZONEHEADERLAYOUTCFGBYIDA	= 4771;

		public const int HLM_AUDIO_GETIRBINDINGSQ				= 4772;
		public const int HLM_AUDIO_GETIRBINDINGSA				= 4773;
		public const int HLM_AUDIO_SETIRBINDINGSQ				= 4774;
		public const int HLM_AUDIO_SETIRBINDINGSA				= 4775;
		public const int HLM_AUDIO_GETDEFAULTBINDINGFORDEVICEQ	= 4776;
		public const int HLM_AUDIO_GETDEFAULTBINDINGFORDEVICEA	= 4777;

		/// <summary>
		/// HLM_AUDIO_END equals the last answer, 4777. A new audio message above it falls outside
		/// an inclusive START to END test unless END is raised with it.
		/// </summary>
		public const int HLM_AUDIO_END						= 4777;
		#endregion
		#region HomeLogic Families, HC definition

		/// <summary>
		/// Family numbers run from 0 to 24, but 2 has no name. A loop from 0 to FAMILY_LAST_FAMILY
		/// inclusive visits 25 values, of which 24 are named families. FAMILY_SYSTEM and
		/// FAMILY_SERIAL, at 100 and 101, lie beyond FAMILY_LAST_FAMILY, so such a loop never
		/// reaches them.
		/// </summary>
		public const int FAMILY_SECURITY				= 0;
		public const int FAMILY_LIGHTDEVCTLR			= 1;
		public const int FAMILY_AUDIO					= 3;
		public const int FAMILY_HVAC					= 4;
		public const int FAMILY_HVACU					= 5;
		public const int FAMILY_TELEPHONE				= 6;
		public const int FAMILY_IRRIGATION				= 7;
		public const int FAMILY_VIDEO					= 8;
		public const int FAMILY_UPS						= 9;
		public const int FAMILY_AUDIO_ZONECTLR			= 10;
		public const int FAMILY_AUDIO_TUNER				= 11;
		public const int FAMILY_POOL_CTLR				= 12;
		public const int FAMILY_AUDIO_KEYPAD			= 13;
		public const int FAMILY_IR_RECEIVER				= 14;
		public const int FAMILY_IR_SENDER				= 15;
		public const int FAMILY_GEN_OUTPUT				= 16;
		public const int FAMILY_GEN_INPUT				= 17;
		public const int FAMILY_DVD						= 18;
		public const int FAMILY_DISPLAY					= 19;
		public const int FAMILY_VIDEO_CTRL				= 20;
		public const int FAMILY_GENSERIAL				= 21;
		public const int FAMILY_DVR						= 22;
		public const int FAMILY_INTERFACE				= 23;
		public const int FAMILY_ENERGY_MONITOR			= 24;
		/// <summary>
		/// FAMILY_LAST_FAMILY repeats ENERGY_MONITOR's 24, so it marks the highest ordinary family
		/// rather than one past it.
		/// </summary>
		public const int FAMILY_LAST_FAMILY				= 24;
	
		public const int FAMILY_SYSTEM					= 100;
		public const int FAMILY_SERIAL					= 101;
				
		#endregion
		#region Audio Controller Capabilities Constants
		
		/// <summary>
		/// Each capability is a single bit, from bit 0 (0x1) to bit 18 (0x40000), so a controller's
		/// capabilities combine by OR. For example, CANROUTEIRPORTS | CANSETMAXZNVOL is 0x5, and
		/// (caps &amp; AZCTLR_CANSETZNDB) != 0 tests bit 16. The top bit stays clear, so any
		/// combination remains a positive int.
		/// </summary>
		public const int AZCTLR_CANROUTEIRPORTS			= 0x00000001;
		public const int AZCTLR_CANSETAUDIOINVALUES		= 0x00000002;
		public const int AZCTLR_CANSETMAXZNVOL			= 0x00000004;
		public const int AZCTLR_CANSETMINZNTURNONVOL	= 0x00000008;
		public const int AZCTLR_CANSETMAXZNTURNONVOL	= 0x00000010;
		public const int AZCTLR_CANSETZNPGVOL			= 0x00000020;
		public const int AZCTLR_CANSETWHM				= 0x00000040;
		public const int AZCTLR_CANSETSRCNAMES			= 0x00000080;
		public const int AZCTLR_CANSETLEDBRIGHTNESS		= 0x00000100;
		public const int AZCTLR_CANSETLEDTIMEOUT		= 0x00000200;
		public const int AZCTLR_CANSETZNGROUPING		= 0x00000400;
		public const int AZCTLR_CANSETZNBALANCE			= 0x00000800;
		public const int AZCTLR_CANROUTELOCALIRPORTS	= 0x00001000;
		public const int AZCTLR_CANSETLOCALAUDIOINVALUES= 0x00002000;
		public const int AZCTLR_CANSETZNPAGEGROUPING	= 0x00004000;
		public const int AZCTLR_CANSETVIDEOPROGRAMMING	= 0x00008000;
		public const int AZCTLR_CANSETZNDB				= 0x00010000;
		public const int AZCTLR_OVERRIDESETVOLUME		= 0x00020000;
		public const int AZCTLR_CANSETTRIGGERS			= 0x00040000;

	
		#endregion
		
		#region Service messages HL v7.0

		// 
		// System layout messages
		// 
		public const int HLM_SYSLAYOUT_START				= 9000;
		/// <summary>
		/// HLM_SYSLAYOUT_START is 9000, but the first query is 9001. HLM_SYSLAYOUT_END equals
		/// GETALLAREASA at 9026. Each answer is its query plus one, and values such as 9007, 9008,
		/// 9011 and 9012 carry no names.
		/// </summary>
		public const int HLM_SYSLAYOUT_GETLAYOUTQ			= 9001;
		public const int HLM_SYSLAYOUT_GETLAYOUTA			= 9002;
		public const int HLM_SYSLAYOUT_ADDSTRUCTUREQ		= 9003;
		public const int HLM_SYSLAYOUT_ADDSTRUCTUREA		= 9004;
		public const int HLM_SYSLAYOUT_DELSTRUCTUREBYIDQ	= 9005;
		public const int HLM_SYSLAYOUT_DELSTRUCTUREBYIDA	= 9006;
		public const int HLM_SYSLAYOUT_ADDLEVELTOSTRUCTUREBYIDQ = 9009;
		public const int HLM_SYSLAYOUT_ADDLEVELTOSTRUCTUREBYIDA = 9010;
		public const int HLM_SYSLAYOUT_DELLEVELBYIDQ		= 9013;
		public const int HLM_SYSLAYOUT_DELLEVELBYIDA		= 9014;
		public const int HLM_SYSLAYOUT_ADDAREATOLEVELBYIDQ	= 9017;
		public const int HLM_SYSLAYOUT_ADDAREATOLEVELBYIDA	= 9018;
		public const int HLM_SYSLAYOUT_DELAREABYIDQ			= 9021;
		public const int HLM_SYSLAYOUT_DELAREABYIDA			= 9022;
		public const int HLM_SYSLAYOUT_SETAREANAMEBYIDQ		= 9023;
		public const int HLM_SYSLAYOUT_SETAREANAMEBYIDA		= 9024;
		public const int HLM_SYSLAYOUT_GETALLAREASQ			= 9025;
		public const int HLM_SYSLAYOUT_GETALLAREASA			= 9026;
	
		public const int HLM_SYSLAYOUT_END					= 9026;


		// Messages to manage the keys with HL_KeyManager
		public const int HLM_SERVICE_KEYMANAGER_ACTIVATEKEY_Q		= 18151;
		public const int HLM_SERVICE_KEYMANAGER_ACTIVATEKEY_A		= 18152;
		public const int HLM_SERVICE_KEYMANAGER_KEYINSTALLED_Q		= 18153;
		public const int HLM_SERVICE_KEYMANAGER_KEYINSTALLED_A		= 18154;
		public const int HLM_SERVICE_KEYMANAGER_EXISTINGKEYSDATA_Q	= 18155;
		public const int HLM_SERVICE_KEYMANAGER_EXISTINGKEYSDATA_A	= 18156;

		public const int HLM_SERVICE_KEYMANAGER_GETSYSTEMKEYSDATA_Q = 18159;
		public const int HLM_SERVICE_KEYMANAGER_GETSYSTEMKEYSDATA_A = 18160;
		public const int HLM_SERVICE_KEYMANAGER_KEYUNINSTALLED_Q	= 18161;
		public const int HLM_SERVICE_KEYMANAGER_KEYUNINSTALLED_A	= 18162;
		public const int HLM_SERVICE_KEYMANAGER_DEACTIVATEKEY_Q	= 18163;
		public const int HLM_SERVICE_KEYMANAGER_DEACTIVATEKEY_A	= 18164;
		public const int HLM_SERVICE_KEYMANAGER_REGISTERUSER_Q			= 18165;
		public const int HLM_SERVICE_KEYMANAGER_REGISTERUSER_A			= 18166;
		public const int HLM_SERVICE_KEYMANAGER_GETUSERREGISTRATION_Q	= 18167;
		public const int HLM_SERVICE_KEYMANAGER_GETUSERREGISTRATION_A	= 18168;

		public const int HLM_SERVICE_KEYMANAGER_GETLISTREGIONS_Q		= 18169;
		public const int HLM_SERVICE_KEYMANAGER_GETLISTREGIONS_A		= 18170;
		public const int HLM_SERVICE_KEYMANAGER_GETLISTCOUNTRIES_Q		= 18171;
		public const int HLM_SERVICE_KEYMANAGER_GETLISTCOUNTRIES_A		= 18172;
		public const int HLM_SERVICE_KEYMANAGER_GETLISTSTATES_Q			= 18173;
		public const int HLM_SERVICE_KEYMANAGER_GETLISTSTATES_A			= 18174;

		#endregion

		#region HomeLogic Configuration Tab
		// Configuration Tab... HomeLogic Selection
		public const int NODE_SYSTEM						= 100;
		/// <summary>
		/// NODE_ values are grouped by hundreds and share numbers with other groups: NODE_SYSTEM is
		/// 100, like FAMILY_SYSTEM, and NODE_AUDIOTEMPLATE is 354, like SCHEMA_354. A node value
		/// can only be read as a node. The system entries run from 100 to 121 without gaps.
		/// </summary>
		public const int NODE_CLOCK							= 101;
		public const int NODE_CPU							= 102;
		public const int NODE_SYSMODES						= 103;
		public const int NODE_MAINTABS						= 104;
		public const int NODE_MODULES 						= 105;
		public const int NODE_TABLET						= 106;
		public const int NODE_TABLET_DEFAULT 				= 107;
		public const int NODE_TABLET_ACCONFIG				= 108;
		public const int NODE_TABLET_UICONFIG				= 109;
		public const int NODE_TABLET_ADVCONFIG				= 110;
		public const int NODE_USER							= 111;
		public const int NODE_ACTIVECONNS 					= 112;
		public const int NODE_TAB_LAYOUT					= 113;
		public const int NODE_LOGS	     					= 114;
		public const int NODE_LOGS_EXCEPTIONS   			= 115;
		public const int NODE_LOGS_CONNECTIONS	 			= 116;
		public const int NODE_LOGS_SYSTEM		            = 117;
		public const int NODE_LANGUAGE						= 118;
		public const int NODE_TAB_MAP_HR2					= 119;
		public const int NODE_USER_DEFAULT                  = 120;
		public const int NODE_TAB_LAYOUT_HR2                = 121;
		
		/// <summary>
		/// The home-page nodes 151 to 156 do not follow the HL_ format order. Adding a format to
		/// NODE_HOMEPAGESET + 1 gives 152 for HL_240x320, and 152 is NODE_HOMEPAGE800480, so the
		/// mapping from format to node has to be written out.
		/// </summary>
		public const int NODE_HOMEPAGESET					= 150;
		public const int NODE_HOMEPAGE800600				= 151;
		public const int NODE_HOMEPAGE800480				= 152;
		public const int NODE_HOMEPAGE240320				= 153;
		public const int NODE_HOMEPAGE320240				= 154;
		public const int NODE_HOMEPAGE240240				= 155;
		public const int NODE_HOMEPAGE320320				= 156;
		
		public const int NODE_DISPLAYSET					= 160;
		public const int NODE_DISPLAYSETLARGE				= 161;
		public const int NODE_DISPLAYSETSMALL				= 162;
		public const int NODE_DISPLAYSETOSD					= 163;
		public const int NODE_DISPLAYSETOSD_RO				= 164;

		/// <summary>
		/// The numbering jumps from NODE_DISPLAYSETOSD_RO at 164 to 171, leaving 165 to 170
		/// unnamed.
		/// </summary>
		public const int NODE_SYSIMAGE						= 171;
		public const int NODE_SYSSOUND						= 172;
		public const int NODE_DISPLAYSETLARGE_RO				= 173;
		public const int NODE_HOMEPAGESET_RO				= 174;
		public const int NODE_OSDCONFIG				    = 175;
		public const int NODE_GLOBALOPTS					= 200;
		public const int NODE_GLOBALOPTS1					= 201;
		public const int NODE_GLOBALOPTS2					= 202;
		public const int NODE_BRIDGE						= 203;
		public const int NODE_USERTAB          				= 204;
		public const int NODE_CUSTOMUI						= 205;
		/// <summary>
		/// The custom UI nodes 206 to 211 use the same resolution order as the home-page nodes.
		/// They then add 400x300 at 212 and OSD at 213.
		/// </summary>
		public const int NODE_CUSTOMUI800600				= 206;
		public const int NODE_CUSTOMUI800480				= 207;
		public const int NODE_CUSTOMUI240320				= 208;
		public const int NODE_CUSTOMUI320240				= 209;
		public const int NODE_CUSTOMUI240240				= 210;
		public const int NODE_CUSTOMUI320320				= 211;
		public const int NODE_CUSTOMUI400300				= 212;
		public const int NODE_CUSTOMUIOSD					= 213;
		
		public const int NODE_TABGROUPMAIN					= 250;
		public const int NODE_TABGROUP						= 251;

		/// <summary>
		/// The values 300 to 310 run without gaps, with NODE_ASOURCE_EDIT1 and NODE_ASOURCE_EDIT2
		/// at 303 and 304, between NODE_ASOURCE and NODE_AZONE.
		/// </summary>
		public const int NODE_MP3		    				= 300;
		public const int NODE_AZC		    				= 301;
		public const int NODE_ASOURCE	    				= 302;
		public const int NODE_ASOURCE_EDIT1					= 303;
		public const int NODE_ASOURCE_EDIT2					= 304;
		public const int NODE_AZONE		    				= 305;
		public const int NODE_TUNER		    				= 306;
		public const int NODE_AKEYPAD	    				= 307;
		public const int NODE_DVD		    				= 308;
		public const int NODE_DISPLAY	    				= 309;
		public const int NODE_INTERFACE_DEV    				= 310;
		
		public const int NODE_AVTEMPLATE					= 350;
		public const int NODE_AVTEMPLATE1					= 351;
		public const int NODE_AVTEMPLATE2					= 352;		
		public const int NODE_AUDIOINT						= 353;
		public const int NODE_AUDIOTEMPLATE					= 354;
		/// <summary>
		/// The interface nodes 355 to 361, the template nodes 362 to 368 and the header nodes 376
		/// to 382 each list seven layouts in one order: 800x600, 800x480, 240x320, 320x240,
		/// 240x240, 320x320, then OLE. A layout therefore sits at the same offset from the first
		/// node of each block. The HR2 entries 373, 374, 383 and 384 lie outside those blocks.
		/// </summary>
		public const int NODE_AUDIOINT800600				= 355;
		public const int NODE_AUDIOINT800480				= 356;
		public const int NODE_AUDIOINT240320				= 357;
		public const int NODE_AUDIOINT320240				= 358;
		public const int NODE_AUDIOINT240240				= 359;
		public const int NODE_AUDIOINT320320				= 360;
		public const int NODE_AUDIOINTOLE					= 361;
		public const int NODE_AUDIOTEMPLATE800600			= 362;
		public const int NODE_AUDIOTEMPLATE800480			= 363;
		public const int NODE_AUDIOTEMPLATE240320			= 364;
		public const int NODE_AUDIOTEMPLATE320240			= 365;
		public const int NODE_AUDIOTEMPLATE240240			= 366;
		public const int NODE_AUDIOTEMPLATE320320			= 367;
		public const int NODE_AUDIOTEMPLATEOLE				= 368;
		public const int NODE_AUDIOSERVICE					= 369;
		public const int NODE_ASOURCES   					= 370;
		public const int NODE_AZONES						= 371;
		public const int NODE_ENG_MON						= 372;
		public const int NODE_AUDIOINTHR2					= 373;
		public const int NODE_AUDIOTEMPLATEHR2				= 374;
		
		public const int NODE_AUDIOINT_HEADER                       = 375;
		public const int NODE_AUDIOHEADER800600				          = 376;
		public const int NODE_AUDIOHEADER800480				          = 377;
		public const int NODE_AUDIOHEADER240320				          = 378;
		public const int NODE_AUDIOHEADER320240				          = 379;
		public const int NODE_AUDIOHEADER240240				          = 380;
		public const int NODE_AUDIOHEADER320320				          = 381;
		public const int NODE_AUDIOHEADEROLE					      = 382;
		public const int NODE_AUDIOHEADERHR2                        = 383;
		public const int NODE_INTERFACE_DEV_HR2						= 384;
		
		/// <summary>
		/// The values 400 to 417 run without gaps.
		/// </summary>
		public const int NODE_IRSENDER	    				= 400;
		public const int NODE_IRRECEIVER    				= 401;
		public const int NODE_GENINPUT	    				= 402;
		public const int NODE_GENOUTPUT	    				= 403;
		public const int NODE_GENSERIAL	    				= 404;
		public const int NODE_SERIALCODE    				= 405;
		public const int NODE_IRDEVICE	    				= 406;
		public const int NODE_IRCODE	    				= 407;
		public const int NODE_INPUT		    				= 408;
		public const int NODE_OUTPUT	    				= 409;
		public const int NODE_NTRIG		    				= 410;
		public const int NODE_GRAPHOBJ	    				= 411;
		public const int NODE_BACKUPPROC                    = 412;
		public const int NODE_CLIENTGATEWAY					= 413;
		public const int NODE_CLIENTGATEWAY_TX				= 414;
		public const int NODE_CLIENTGATEWAY_RX				= 415;
		public const int NODE_INPUT_RO						= 416;
		public const int NODE_OUTPUT_RO						= 417;
		
		public const int NODE_VIDEO							= 500;
		public const int NODE_VIDEO_CTRL					= 501;
		public const int NODE_SECSYSTEM	    				= 600;
		public const int NODE_SECPARTITION 					= 601;
		public const int NODE_SECZONE		    			= 602;
		public const int NODE_SEC_LOG	    				= 603;
		public const int NODE_TSTAT			    			= 700;
		public const int NODE_HVACUNIT	    				= 701;
		public const int NODE_HVACSCHEDLAYOUT   			= 702;
		public const int NODE_HVACSCHED		    			= 703;
		/// <summary>
		/// NODE_SCHEDMAP0 is 704 and NODE_SCHEDMAP10 is 714, exactly ten above it, leaving 705 to
		/// 713 unnamed between them. NODE_TSTAT_LOG follows at 715.
		/// </summary>
		public const int NODE_SCHEDMAP0		    			= 704;
		public const int NODE_SCHEDMAP10	    			= 714;
		public const int NODE_TSTAT_LOG						= 715;

		public const int NODE_LIGHTDEVCTLR  				= 800;
		public const int NODE_LIGHTDEV	    				= 801;
		public const int NODE_KEYPAD		    			= 802;
		public const int NODE_KEYPAD_TEMPLATE 				= 803;
		public const int NODE_LIGHTSCHEDLAYOUT				= 804;
		public const int NODE_USERSCENE						= 805;

		/// <summary>
		/// From here each subject starts on its own hundred, from 900 to 1500, with
		/// NODE_ENERGY_MONITOR alone at 1600. Entries count up from their hundred, as in 1400 to
		/// 1411.
		/// </summary>
		public const int NODE_EMAP							= 900;
		public const int NODE_TIMER							= 901;
		public const int NODE_TIMER_PERSIST					= 902;
		public const int NODE_TIMEEVENT						= 903;
		public const int NODE_FTPTRIGGER					= 904;
		
		public const int NODE_PHONE		    				= 1000;
		public const int NODE_MAILBOX	    				= 1001;
		public const int NODE_EMAIL		    				= 1002;
		public const int NODE_EMSG		    				= 1003;
		public const int NODE_TTSMSG	    				= 1004;
		public const int NODE_PHONE_LOG						= 1005;
		
		public const int NODE_IRRIGATION    				= 1100;
		public const int NODE_IRRGROUP	    				= 1101;
		public const int NODE_IRRZONE	    				= 1102;
		public const int NODE_IRRPERIOD	    				= 1103;
		public const int NODE_IRR_LOG						= 1104;
		
		public const int NODE_POOLCTLR	    				= 1200;
		
		public const int NODE_UPS		    				= 1300;
		public const int NODE_UPS_LOG		    			= 1301;
		
		public const int NODE_CONTENT						= 1400;
		public const int NODE_PICSHARE						= 1401;
		public const int NODE_WEBPIC						= 1402;
		public const int NODE_WEBGROUP						= 1403;
		public const int NODE_WEBSITE						= 1404;
		public const int NODE_AUDIOSHARE					= 1405;
		public const int NODE_IRADIO_GENRE 					= 1406;
		public const int NODE_IRADIO_STATION 				= 1407;
		public const int NODE_ASCAN_OPTS 			    	= 1408;
		public const int NODE_PSCAN_OPTS 			    	= 1409;
		public const int NODE_TVCHANNEL						= 1410;
		public const int NODE_TVCHANNELGROUP				= 1411;

		public const int NODE_BUILDING    					= 1500;
		public const int NODE_LEVEL			    			= 1501;
		public const int NODE_AREA			    			= 1502;
		public const int NODE_PENDING						= 1503;
		public const int NODE_ENERGY_MONITOR				= 1600;
		#endregion
		
		
		
		/// <summary>
		/// SCHEMA_354 and SCHEMA_495 each hold the number in their own name.
		/// </summary>
		public const int SCHEMA_354 = 354;
		/// <summary>
		/// SCHEMA_LATEST further down repeats 495 as a literal instead of referring to SCHEMA_495.
		/// The two agree only while both read 495, so moving the latest schema means editing that
		/// literal.
		/// </summary>
		public const int SCHEMA_495 = 495;
		/// <summary>
		/// GENERIC_COMPONENT_MAX_ID_LIMIT is 256, one more than the largest byte value. Used as an
		/// exclusive bound, it admits IDs 0 to 255.
		/// </summary>
		public const int GENERIC_COMPONENT_MAX_ID_LIMIT = 256;
		
	
		/// There are separate Latest definitions for HL Utilities and HL Server code.
		public const int SCHEMA_LATEST = 495;

		/// <summary>
		/// HomeLogic version.
		/// </summary>
		public const string HL_VERSION = "5.2 Build 567.0 Dbg";

		/// <summary>
		/// PROC_INT is 2, the same number as HL_PROC_WIN32. Nothing in the class ties the two
		/// together, so changing one leaves the other unchanged.
		/// </summary>
		public const int PROC_INT = 2;
	}
}
