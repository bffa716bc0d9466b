/*
 * Defines the shared status codes, category constants and wizard/product enumerations used across
 * the application, plus UDTResult, a serializable carrier that returns an outcome code, error text
 * and optional data from an operation to its caller. A UDTResult starts as SuccessOk; callers fill
 * in the code, messages and any DataTable, DataSet, list or WMI collection, then read them back.
 * On failure a caller can call WriteError, which appends the Source and Message fields, stamped
 * with a process-wide domain name, to a daily text file.
 */
namespace WelnoRel.SAMS.UDT
{
	using System;
	using System.Collections;
	using System.Management ;
	using System.Data ;

	#region ENUM
	/// <summary>
	/// Values are grouped by numeric range: 1xxx for runtime exceptions, 11xx for database errors,
	/// 20xx and 21xx for record and device login outcomes, 4xxx and 5xxx for password and product
	/// checks, and 10001 upward for audit and operation failures. Several members share a number,
	/// so converting an int back to this enum can yield any of the names with that value.
	/// </summary>
	[Serializable]
	public enum enmERR
	{
		SuccessOk			= 101,
		UnKnownError		= -1,
		BusinessError		= 111,


		clrDividedByZero				=1001,
		clrAppDomainUnloaded			=1002,
		clrStackOverFlow				=1003,
		clrApplication					=1004,
		clrSystem						=1005,
		clrArgument						=1006,
		clrDLLNotFound					=1007,
		clrDirectoryNotFound			=1008,
		clrFileNotFound					=1009,
		clrPathTooLong					=1010,
		clrIOError						=1011,	
		clrInvalidFormat				=1012,	

		sqlServerNotExist			= 1101,
		sqlInvalidDBPassword		= 1102,
		sqlDBLoginFailed			= 1103,
		sqlPrimaryKeyViolation		= 1104,
		sqlDBNotExist				= 1105,
		sqlStoredProcNotExist		= 1106,	
		sqlForeignKeyViolation		= 1107,
		sqlInvalidDBName			= 1108,
		sqlRecTimeoutExpired		= 1109,
		sqlRecTimeoutExpiredLock	= 1110,
		sqlRecSQLDeadLock			= 1111,
		sqlInvalidStoredProcParam	= 1112,
		sqlExecutePermissionDenied	= 1113,
		sqlTypeException			= 1114,
		sqlInvalidSPValuesFormat	= 1115,

		Success						= 2000,
		recNotFound					= 2001,
		recAnotherUserModified		= 2003,


		/// <summary>
		/// These small values (10 to 60 in steps of 10) describe a record's lifecycle state rather
		/// than an error, but share the same enum and so the same Number property.
		/// </summary>
		Entered						= 10,
		Modified					= 20,
		Activated					= 30,
		Locked						= 40,
		Deactivated					= 50,
		SystemLocked				= 60,


		ObjectNameInvalidOperationCode = 10001,
		sysObjectNameInvalidOperationCode = 11001,
		AuditMachineNotAlive			  = 12001,
		AuditOracleConnectionFailed       = 12002,

		AuditUnKnownError                 = 12003,
		AuditNotValid                     = 12004,
		AuditSqlServerConnectionFailed    = 12005,

        BruteForceFromDictionary       = 4001,
        BruteForceFromAlgo         = 4002,

        // Cisco
        TelnetPasswordInCorrect= 2100,
        EnablePasswordInCorrect =2101,
        RouterNotFound = 2102,
        TelnetPasswordNotSet = 2103,
        EnablePasswordNotSet =2104,
        SecretPasswordIncorrect = 2105,
        NoLoginServerRunning = 2106,
        InvalidLogin = 2007, 
        LoopTimeOut = 2107,
        // Oracle
        FineGrainedAuditingNotSupported = 5001,
        FineGrainedAuditingDisabled = 5002,
		InvalidFileFormat = 5101,
		InvalidIpAddress = 5102
	};

	/// <summary>
	/// The uint base and values line up with Windows network management status codes, so a native
	/// return value can be cast straight to this type and compared by name; zero means success.
	/// </summary>
	[Serializable]
	public enum NET_API_STATUS : uint 
	{ 
		NERR_Success = 0, 
		NERR_InvalidComputer = 2351 , 
		NERR_NotPrimary = 2226 , 
		NERR_SpeGroupOp = 2234 , 
		NERR_LastAdmin = 2452 , 
		NERR_BadPassword = 2203 , 
		NERR_PasswordTooShort = 2245 , 
		NERR_UserNotFound = 2221 , 

		ERROR_ACCESS_DENIED = 5 , 
		ERROR_NOT_ENOUGH_MEMORY = 8 , 
		ERROR_INVALID_PARAMETER = 87 , 
		ERROR_INVALID_NAME = 123 , 
		ERROR_INVALID_LEVEL = 124 

	} ;

	/// <summary>
	/// Members take the default values 0 to 3 in declaration order, so reordering them changes any
	/// stored or compared numbers.
	/// </summary>
	[Serializable]
	public enum WinProgressBarPossibleValues
	{
		ResetProgressBarValue,
		UpdateProgressBarValue,
		ChangeMachineName,
		ChangeVulnrCatagoryName
	};

	/// <summary>
	/// Many names here share a value (Default and PasswordVulnr are both 1, fdc and AuditStopped
	/// are both 25), so these constants only mean something inside the context that uses them;
	/// ToString on a shared value may return any of its names.
	/// </summary>
	[Serializable]
	public enum enmConstants
	{
		PassDBNull				= -1,
		WinQuery				= 0,
		Default					= 1,
		PasswordVulnr			= 1,
		Similar					= 2,
		Registry				= 2,
		BruteForce				= 3,
		Patch					= 3,
        OVALWinPatch                    = 9,
		Listener				= 4,
		Role					= 5,
		UnKnown					= 6,
		PentestUsers			= 7, 

		EasilyGuessed			= 102,
		Virus					= 7,
		AccessListControl		= 148,	//1
		ExternalProcedureServices = 47,	//2
		ListenerLogging			= 142,	//3
		ListenerSecurity		= 204,	//4
		ListenerLogFile			= 205,	//5
		ParametersFile			= 206,	//6
		ListenerVersion			= 207,	//7
		ListenerTraceLevel		= 214,	//8
		SnmpStatus				= 215,	//9
		ListenerUpTime			= 216,	//10
		MachineIP				= 6023,
		ListenerDefaultPassword = 137,

		DatabaseVersionPatches  = 131,
		ListenerPatches			= 17,

		ResetAll				= 18,
		SetProgessBar			= 19,
		InitializeProgressBar   = 20,
		UpdateStatusOnly		= 21,
		UpdateTreeImageIndex    = 2016,
		UpdateTreeImageIndexandSearch = 2017,
		VulnrImage				= 51,
		VulnrImage_High			= 51,
		VulnrImage_Medium		= 57,
		VulnrImage_Low			= 58,
		VulnrImage_Informational= 59,
		AuditStarted			= 22,
		AuditFinishedSuccessFully= 23,
		AuditNotStarted			= 24,
		AuditStopped			= 25,
		AuditFailed				= 26,
		ThreadStarted			= 27,
		ThreadAborted			= 28,
		ThreadFinishedSuccessFully= 29,
		ThreadFailed			= 30,
		ThreadStopped			= 31,
		ThreadNotStarted		= 32,
		Computer				= 35,
		MyComputer				= 41,
		Display					= 38,
		fdc						= 25,
		disk					= 26,
		legacyDriver			= 36,
		Net						= 31,
		CDROM					= 23,
		floppy					= 24,
		unkown					= 42,
		monitor					= 35,
		media					= 34,
		fdv						= 24,
		hdc						= 27,
		system					= 35,
		ports					= 32,
		Volume					= 34,
		Mouse					= 29,
		KeyBoard				= 37,
		SoftwareICO				= 43,
		Openfolder				= 39,
		Closefolder				= 40,
		processor				= 33,
		SoftDate				= 44,
		USB						= 36,
		Batteries				= 46,
		HID						= 50,
		PCMCIA					= 45,
		SCSI					= 54,
		portable				= 53,
		Bluetooth				= 48,


		FileDatabaseNames		= 88,
		FileSimilarPassword		= 34,
		FileBruteForcePassword	= 35,
		FileDefaultPassword		= 36,
		FileRolePassword		= 37,
		FileUsers				= 38,
		FilePasswords			= 39,
		UpdateDomains			= 40,
		UpdateChilds			= 41,
		OnlyOracle				= 42,
		OnlyWindows				= 43,
		WindowsAndOracle		= 44,
		OnlyCisco				= 1045,
        OnlySqlServer			= 1010,
        WindowsAndSql           = 1011,
        OracleAndSql            = 1012,
		UpdateTreeControl		= 45,
		UpdateSqlTreeControl	= 46,
		UpdateSqlServerTreeView = 1013,
		UpdateSqlServerErrorList = 1014,

		// Now Windows
		FilePermission			= 41,
		FolderPermission		= 43,
		AccountPolicy			= 14,
		AuditPolicy				= 139,
		Service					= 78,
		UnauthorizedAccess		= 85,
		UserRights				= 92,
		Processes				= 133,
		SoftwareInstalled		= 134,
		MemoryStatus			= 135,
		Accounts				= 136,
		Shares					= 79,
		AntiVirus				= 15,
		VulnrWeakPassword		= 2459,
		VulnrSimilarPassword	= 2460,
		VulnrBlankPassword		= 2461,
		VulnrSoftwareInstalled	= 2331,
		VulnrStatusofMemory		= 2332,
		SqlInsertTreeView		= 3001
	};

	/// <summary>
	/// Numbering starts at 1, so Windows is 2, and the remaining two members are 3 and 4.
	/// </summary>
	[Serializable]
	public enum EnumProduct
	{
		Oracle = 1,
		Windows,
		Cisco,
		SqlServer
	};

	[Serializable]
	public enum EnumNetworkDiscoveryWizard
	{
		DiscoveyStartPanel,
		DiscoveyApplicationSelectionPanel,
		DiscoveyIpAddressPanel,
		DiscoveyWindowsEnumerationPanel ,
		DiscoveyPortsPanel ,
		DiscoveyWizardSummaryPanel 
	};

	/// <summary>
	/// This enum starts at 0, so each product's icon value is one less than its EnumProduct value;
	/// converting between the two needs that offset.
	/// </summary>
	[Serializable]
	public enum EnumProductIcons
	{
		Oracle ,
		Windows,
		Cisco,
		SqlServer
	};

	[Serializable]
	public enum EnumVulnerabilityCatagory
	{
		QueryVulnerability, 
		PasswordVulnerability,
		FixedVulnerability,
		PatchVulnerability
	};
	#endregion


	/// <summary>
	/// Serializable so it can be passed across remoting or app-domain boundaries; every field
	/// except the WMI collection travels with it.
	/// </summary>
	[Serializable]
	public class UDTResult
	{
		private enmERR		menmERR;
		private string		msCustomizedErrDesc;
		private string		msCLRErrDesc;
		private string		msSource;
		private string		msStackTrace;
		private string		msMessage;
		private string		msResult;
		private int			miRetVal;
		private int			miCode;
		private bool		mbSuccess;
		private	string		msExceptionType;
		private string		msExceptionNumber;
		private DataTable   mDataTable;
		private DataSet		mDataSet;
		private ArrayList	mArrayList;
		private string		msDomainName;
		/// <summary>
		/// Excluded from serialization, so after a result is copied across a boundary this
		/// collection is null on the receiving side.
		/// </summary>
		[NonSerialized]
		private	ManagementObjectCollection moManagementObjectCollection;
		/// <summary>
		/// Static, so one value is shared by every UDTResult in the process; setting it through any
		/// caller changes what all later WriteError calls record.
		/// </summary>
		private static string psDomainName;

		/// <summary>
		/// Number starts as SuccessOk, but pbSuccess keeps its default of false until set, so the
		/// two flags are independent and callers must set whichever they read.
		/// </summary>
		public UDTResult()
		{
			// default is success
			menmERR = enmERR.SuccessOk;
		}

		public bool pbSuccess
		{
			get { return mbSuccess;}
			set { mbSuccess = value;}
		}

		public enmERR Number
		{
			get { return menmERR; }
			set { menmERR = value; }
		}

		/// <summary>
		/// These read-only properties return fixed enmERR values regardless of the instance's
		/// state, letting callers compare Number without referencing the enum directly.
		/// </summary>
		public enmERR successOk
		{
			get { return enmERR.SuccessOk; }
		}

		public enmERR unknownError
		{
			get { return enmERR.UnKnownError; }
		}

		public enmERR businessError
		{
			get { return enmERR.BusinessError; }
		}

		public enmERR sqlserverNotExist
		{
			get { return enmERR.sqlServerNotExist; }
		}

		public enmERR sqldbLoginfailed
		{
			get { return enmERR.sqlDBLoginFailed; }
		}

		public enmERR slqstoredprocNotexist
		{
			get { return enmERR.sqlStoredProcNotExist; }
		}

		public enmERR sqlinvalidstoredprocParam
		{			
			get { return enmERR.sqlInvalidStoredProcParam; }
		}

		public enmERR success
		{			
			get { return enmERR.Success; }
		}

		public enmERR RecNotFound
		{			
			get { return enmERR.recNotFound; }
		}

		public string CustomizedErrDesc
		{
			get { return msCustomizedErrDesc; }
			set { msCustomizedErrDesc = value; }
		}

		public string Result
		{
			get { return msResult; }
			set { msResult = value; }
		}
		public string CLRErrDesc
		{
			get { return msCLRErrDesc; }
			set { msCLRErrDesc = value; }
		}

		public string Source
		{
			get { return msSource; }
			set { msSource = value; }
		}

		public string StackTrace
		{
			get { return msStackTrace; }
			set { msStackTrace = value; }
		}

		public string Message
		{
			get { return msMessage; }
			set { msMessage = value; }
		}

		public int RetVal
		{
			get { return miRetVal; }
			set { miRetVal = value; }
		}

		public int Code
		{
			get { return miCode; }
			set { miCode = value; }
		}

		public string ExceptionType
		{
			get { return msExceptionType; }
			set { msExceptionType = value; }
		}

		public string ExceptionNumber
		{
			get { return msExceptionNumber; }
			set { msExceptionNumber = value; }
		}

		public DataTable DataTable
		{
			get { return mDataTable; }
			set { mDataTable = value; }
		}

		public DataSet DataSet
		{
			get { return mDataSet; }
			set { mDataSet = value; }
		}

		public ArrayList MArrayList
		{
			get { return mArrayList; }
			set { mArrayList = value; }
		}

		/// <summary>
		/// Per-instance domain name; WriteError does not write it, only the static PSDomainName.
		/// </summary>
		public string MsDomainName
		{
			get { return msDomainName; }
			set { msDomainName = value; }
		}

		public static string PSDomainName
		{
			get { return psDomainName; }
			set { psDomainName = value; }
		}

		public ManagementObjectCollection MoManagementObjectCollection
		{
			get { return moManagementObjectCollection; }
			set { moManagementObjectCollection = value;}
		}

		/// <summary>
		/// Appends one entry to today's log file; only the timestamp, the static domain name,
		/// Source and Message are written, so StackTrace, CLRErrDesc and the other fields are not
		/// recorded.
		/// </summary>
		public void WriteError()
		{
			string strPath=null;
			string strFileName=null;
			try
			{
				// The folder sits under the process's current directory, so the log location moves
				// if the working directory changes; CreateDirectory does nothing when the folder
				// already exists.
				strPath = System.Environment.CurrentDirectory + "\\Error_Logs";
				System.IO.Directory.CreateDirectory(strPath);
				// The "0#" format pads to two digits, so month 3 and day 7 become "03" and "07",
				// keeping file names of the same year in date order when sorted.
				strFileName= "\\ErrorLog " + System.DateTime.Today.Year.ToString() + " " + System.DateTime.Today.Month.ToString("0#") + " " + System.DateTime.Today.Day.ToString("0#") + ".txt";
				// Append mode creates the file when missing and otherwise writes at its end, so
				// several calls on the same day accumulate in one file.
				using(System.IO.FileStream fs = new System.IO.FileStream(strPath + strFileName,System.IO.FileMode.Append))
				{
					using(System.IO.StreamWriter sw = new System.IO.StreamWriter(fs))
					{
						sw.WriteLine();
						sw.WriteLine();
						// Two blank lines before this header separate entries; a null domain name
						// or message simply prints as empty.
						sw.WriteLine("[" + System.DateTime.Now.ToString() + "]     Domain Name: [" + psDomainName + "]");
						sw.WriteLine(this.msSource);
						sw.WriteLine("---------------------------------------------------------");					
						sw.WriteLine(this.msMessage);					
					}
				}
 
			}
			catch(Exception ex)
			{
				// Any failure to log is only printed to the console and never rethrown, so a
				// caller cannot tell whether the entry was written.
				System.Console.WriteLine(ex.Message);
			}
		}
		
		
		/// <summary>
		/// Same entry format as WriteError(), but the file name carries the ErrorLogs- prefix and
		/// the supplied name; a null name leaves only the prefix, and characters not allowed in
		/// file names make the write fail into the catch below.
		/// </summary>
		public void WriteError(string	strLogName)
		{
			string strPath=null;
			string strFileName=null;
			try
			{
				strPath = System.Environment.CurrentDirectory + "\\Error_Logs";
				System.IO.Directory.CreateDirectory(strPath);
				// The log name becomes part of the file name, so each distinct name gets
				// its own daily file beside the plain ErrorLog file.
				strFileName= "\\ErrorLogs-" + strLogName + " " + System.DateTime.Today.Year.ToString() + " " + System.DateTime.Today.Month.ToString("0#") + " " + System.DateTime.Today.Day.ToString("0#") + ".txt";
				using(System.IO.FileStream fs = new System.IO.FileStream(strPath + strFileName,System.IO.FileMode.Append))
				{
					using(System.IO.StreamWriter sw = new System.IO.StreamWriter(fs))
					{
						sw.WriteLine();
						sw.WriteLine();
						sw.WriteLine("[" + System.DateTime.Now.ToString() + "]     Domain Name: [" + psDomainName + "]");
						sw.WriteLine(this.msSource);
						sw.WriteLine("---------------------------------------------------------");					
						sw.WriteLine(this.msMessage);													
					}
				}
			}
			catch(Exception ex)
			{
				// As in the parameterless overload, the exception is swallowed after printing, so
				// the caller's own error handling continues unaffected.
				System.Console.WriteLine(ex.Message);
			}
		}
	}
}
