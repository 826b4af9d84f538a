using System;
using System.IO;
using Microsoft.Win32;
using custom_exception;

namespace RegistryAccess
{
	/// <summary>
	/// Static registry helpers. The handled failures are rethrown as CCustomException, carrying the
	/// low 16 bits of a CCustomException.HRESULT code.
	/// </summary>
	internal class CRegIO
	{
		// Hive keys for GetRegValue & SetRegValue
		internal const uint UILOCALMACHINE=1;
		/// <summary>
		/// Hive selectors. Any value other than these two is treated as the current user.
		/// </summary>
		internal const uint UICURRENTUSER=2;

		internal const string STRREGPATHTRANSMITOFFSET = @"Software\Pritatro\BEACON CPS";
		internal const string STRREGNAMETRANSMITOFFSET = "TransmitOffset";

		// Common reg location to store all information pertaining to custom report
		internal const string STRREGPATHCUSTOMREPORTINFORMATION = @"Software\Pritatro\BEACON CPS";

		//Used to store all Matrix data
		internal const string STRREGPATHMATRIX = @"Software\Pritatro\BEACON CPS";

		//Stores Language selection
		internal const string STRREGNAMECURRENTLANGUAGE = "CurrentLanguage";

		//Stores the Port to which the
		//User's Connected
		internal const string STR_REG_NAME_COM = "COMPort";
		internal const string AUTO_DETECT_COM = "AutoDetectCOM";
		//Stores the Name of the View
		internal const string STRREGNAMECURRENTVIEW = "CurrentView";

		//Stores the Maximum Number of Entries
		//in Recent File List
		internal const string STRREGNAMEMAXENTRYMRU = "MaxEntryMRU";

		//Scope of Maximum entries in the
		//Maximum Number of Entries
		//in Recent File List 
		internal const int IMAXMRUNUMBER = 8;

		//Stores the Context Help Setting
		internal const string STRREGNAMESHOWCONTEXTHELP = "ShowContextHelp";

		//Stores the Last Folder from which a file was Opened.
		internal const string STRREGNAMEDEFAULTFOLDERPATH ="DefaultFolderPath";

		//Stores the installation Path
		internal const string STRREGNAMEINSTALLPATH =  "InstallPath";

		//Stores the Sound Setting
		internal const string STRREGNAMEPLAYSOUND = "PlaySound";

		//Default Folder for Views if path is not provided
		internal const string STRCUSTOMVIEWFOLDER ="views";

		//Stores the Clone Radio Identity Setting
		internal const string STRREGNAMECLONERADIOIDENTITY = "CloneRadioIdentity";

		//Stores the Path where most recently used Files is saved
		internal const string STRREGPATHMRU = @"Software\Pritatro\BEACON CPS\Recent File List";

		//Stores the Path where the Setting is saved
		internal const string STRREGPATHSETTINGS = @"Software\Pritatro\BEACON CPS\Settings";


		//Stores the Height of the in Beacon Screen
		internal const string STRREGNAMEHEIGHT="Height";

		//Stores the Width of the on Screen
		internal const string STRREGNAMEWIDTH="Width";

		//Stores the Left of the on Screen
		internal const string STRREGNAMELEFT = "Left";

		//Stores the Top of the on Screen
		internal const string STRREGNAMETOP = "Top";

		//Stores the state of the on Form
		internal const string STRREGNAMEFORMSTATE = "FormWindowState";

		//Stores the Path where the Custom View Settings are StoreD
		internal const string STRREGPATHVIEWS = @"Software\Pritatro\BEACON CPS\Views";

		//Stores the Standard Basic View Name
		internal const string STRREGNAMEBASICVIEW = "Basic_View";

		//Stores the Standard Expert View Name
		internal const string STRREGNAMEEXPERTVIEW = "Expert_View";

		//Stores the View Name
		internal const string STRREGNAMEVIEWNAME = "ViewName";

		//Stores the View Resource
		internal const string STRREGNAMEVIEWRESOURCE = "ViewResource";

		//Stores the Language File
		internal const string STRREGPATHLANGUAGE = @"Software\Pritatro\BEACON CPS\Language";

		//Stores The Display Name
		internal const string STRREGNAMEDISPLAYNAME = "DisplayName";

		//Stores the GUI Resource for a Given Language
		internal const string STRREGNAMEGUIRESOURCE = "GUIResource";

		//Stores the Help File(Chm) for a Given Language
		internal const string STRREGNAMEHELPFILENAME = "HelpFileName";

		//Stores the Help File(XML) for a Given Language
		internal const string STRREGNAMEHELPXMLFILENAME = "HelpXMLFileName";

		// Stores the Custom Report Information
		internal const string STRREGNAMECUSTOMREPORTINFORMATION = "CustomReportInformation";

		//Stores the Right to Left Language Flag
		internal const string STRREGNAMERTL = "RightToLeftLayout";

		//Stores the Dealer Information Left Pane(1st Column) for a given language
		internal const string STRREGNAMEDEALERINFOLEFT = "DealerInfoLeft";

		//Stores the Dealer Information Middle Pane(2nd Column) for a given language
		internal const string STRREGNAMEDEALERINFOMIDDLE = "DealerInfoMiddle";

		//Stores the Dealer Information Right Pane(3rd Column) for a given language
		internal const string STRREGNAMEDEALERINFORIGHT = "DealerInfoRight";

		//Stores the Language Ready to Select
		internal const string STRREGNAMELANGUAGESELECTION = "LanguageName";

		//"Generic Function to Set the Registry Value"
		internal static void SetRegValue(string strRegPath, string strRegName, object objRegValue, string strRegSubPath, uint uiHKey)
		{
			uint errorID=0;
			// A sub path is appended only when it is non-null and non-empty.
			if(strRegSubPath!=null && ""!=strRegSubPath)
			{
				strRegPath=strRegPath+@"\"+strRegSubPath;
			}
			RegistryKey hKey = null;
			switch(uiHKey)
			{
				case UILOCALMACHINE:
					hKey=Microsoft.Win32.Registry.LocalMachine;
					break;
				case UICURRENTUSER:
					hKey=Microsoft.Win32.Registry.CurrentUser;
					break;
				default:
					hKey=Microsoft.Win32.Registry.CurrentUser;
					break;
			}
			try
			{
				// This opens the key but never creates it. A missing path makes OpenSubKey return
				// null, and the NullReferenceException that follows is reported as
				// S_INEXISTENT_REGISTRY_PATH.
				hKey=hKey.OpenSubKey(strRegPath,true);
				hKey.SetValue(strRegName,objRegValue);
				hKey.Close();
			}
			catch(System.NullReferenceException)
			{
				errorID=(uint)CCustomException.HRESULT.S_INEXISTENT_REGISTRY_PATH;
			}
			catch(System.ArgumentException)
			{
				errorID=(uint)CCustomException.HRESULT.S_INEXISTENT_REGISTRY_VALUE;
			}
			catch(System.FormatException)
			{
				errorID=(uint)CCustomException.HRESULT.S_UNCOMPATIBLE_REGISTRY_VALUE;	
			}
			if(errorID!=0)
			{
					// Only the three caught exception types become a CCustomException. Any other
					// exception propagates unchanged.
					CCustomException ex = CCustomExceptionHandler.CreateException(errorID&0xFFFF, 
						"RegistryAccess.CRegIO" ,"SetRegValue" , 
						Environment.StackTrace.ToString());
					throw ex;
			}
		}


		//"Generic Function to Get the Registry Value. It first looks in the specified HKey
		//and, if the value is not found there, in LocalMachine."
		internal static void GetRegValue(string strRegPath, string strRegName, out object objRegValue, string strRegSubPath, uint uiHKey)
		{
			objRegValue = null;
			if(strRegSubPath!=null && ""!=strRegSubPath)
			{
				strRegPath=strRegPath+@"\"+strRegSubPath;
			}
			Microsoft.Win32.RegistryKey hKey = null;
			switch(uiHKey)
			{
				case UILOCALMACHINE:
					hKey=Microsoft.Win32.Registry.LocalMachine;
					break;
				case UICURRENTUSER:
					hKey=Microsoft.Win32.Registry.CurrentUser;
					break;
				default:
					hKey=Microsoft.Win32.Registry.CurrentUser;
					break;
			}
			// The first pass swallows every failure. A missing key, a missing value or an error
			// all fall through to the LocalMachine lookup.
			bool bStatus = true;
			try
			{
				hKey=hKey.OpenSubKey(strRegPath);
				objRegValue = hKey.GetValue(strRegName);
				hKey.Close();
				if(null==objRegValue)
					bStatus = false;
			}
			catch(Exception)
			{
				bStatus = false;
			}

			if(bStatus)
				return;

			uint errorID=0;
			try
			{
				// This fallback always reads LocalMachine. When uiHKey already selected
				// LocalMachine, the same key is simply read again.
				hKey = Microsoft.Win32.Registry.LocalMachine;
				hKey = hKey.OpenSubKey(strRegPath);
				objRegValue = hKey.GetValue(strRegName);
				hKey.Close();
				// A value found in neither hive is an error. Callers never receive null.
				if(null==objRegValue)
				{
					errorID=(uint)CCustomException.HRESULT.S_INEXISTENT_REGISTRY_VALUE;
				}
			}
			catch(System.NullReferenceException)
			{
				errorID=(uint)CCustomException.HRESULT.S_INEXISTENT_REGISTRY_PATH;
			}
			catch(System.ArgumentException)
			{
				errorID=(uint)CCustomException.HRESULT.S_INEXISTENT_REGISTRY_VALUE;
			}
			catch(System.FormatException)
			{
				errorID=(uint)CCustomException.HRESULT.S_UNCOMPATIBLE_REGISTRY_VALUE;	
			}
			if(errorID!=0)
			{
				CCustomException ex = CCustomExceptionHandler.CreateException(errorID&0xFFFF, 
					"RegistryAccess.CRegIO" ,"GetRegValue" , 
					Environment.StackTrace.ToString());
				throw ex;
			}
		}

		/// <summary>
		/// Creates or opens the key under the current user. The caller owns the returned key and
		/// must close it.
		/// </summary>
		internal static Microsoft.Win32.RegistryKey  CreateRegKey(string strKeyPath,string strKeyName)
		{
			RegistryKey hKey = null;
			uint errorID=0;
			string strSubKeyPath = strKeyPath + @"\" + strKeyName;
			try
			{
				hKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strSubKeyPath);
				if(hKey!=null)
				{
					return hKey;
				}
				else
				{
					errorID=(uint)CCustomException.HRESULT.S_CREATE_REGKEY_FAILED;
				}
			}
			catch(Exception)
			{
				errorID=(uint)CCustomException.HRESULT.S_CREATE_REGKEY_FAILED;
			}
			if(errorID!=0)
			{
				CCustomException ex = CCustomExceptionHandler.CreateException(errorID&0xFFFF, 
					"RegistryAccess.CRegIO" ,"CreateRegKey" , 
					Environment.StackTrace.ToString());
				throw ex;
			}
			return hKey;
		}

		/// <summary>
		/// Copies into the user's key only those values that the user's key lacks. Existing user
		/// values are never overwritten. The machine key is expected to exist.
		/// </summary>
		internal static void MergeRegValuesToCurrentUserHive(string strKeyPath,string strKeyName)
		{	
			string strSubKeyPath = strKeyPath +@"\"+strKeyName;
			try
			{
				// The user key is created first, so the writable open below finds it. A failure
				// here is ignored.
				Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strSubKeyPath).Close();
			}
			catch(Exception)
			{
			}
			RegistryKey hMachineKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(strSubKeyPath);
			RegistryKey hUserKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strSubKeyPath,true);
			string[] ValueNames = hMachineKey.GetValueNames();
 
			foreach (string strValueName in ValueNames)
			{
				Object value = null;

				bool bStatus = true;
				try
				{
					value = hUserKey.GetValue(strValueName);
					// A value that is absent or cannot be read counts as missing and is copied
					// from the machine key.
					if(null==value)
						bStatus = false;
				}
				catch(Exception)
				{
					bStatus = false;
				}

				if(bStatus == false)
				{
					Object newValue = hMachineKey.GetValue(strValueName);
					hUserKey.SetValue(strValueName,newValue);
				}
			}
			hMachineKey.Close();
			if(hUserKey!=null)
				hUserKey.Close();
		}		

		/// <summary>
		/// Covers only one level of subkeys; deeper levels are not copied.
		/// </summary>
		internal static void MergeSubKeysToCurrentUserHive(string strKeyPath,string strKeyName)
		{	
			string strSubKeyPath = strKeyPath+@"\"+strKeyName;
			try
			{	
				Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strSubKeyPath).Close();
			}
			catch(Exception)
			{
			}
			RegistryKey hMachineKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(strSubKeyPath);
			string[] SubKeys = hMachineKey.GetSubKeyNames();
			hMachineKey.Close();
			foreach (string strSubKey in SubKeys)
			{
				try
				{
					Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strSubKeyPath+@"\"+strSubKey).Close();
				}
				catch(Exception)
				{
				}
				
				MergeRegValuesToCurrentUserHive(strSubKeyPath,strSubKey);	
			}
		}
		
		/// <summary>
		/// Recurses through the whole machine tree below the key. Each level's values are merged
		/// before its subkeys are visited.
		/// </summary>
		internal static void MergeAllSubKeysAndRegValues(string strKeyPath,string strKeyName)
		{
			string strSubKeyPath = strKeyPath + @"\" + strKeyName;			
			// Unlike the other merge helpers, this does not catch a failure to create the key; it
			// propagates.
			Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strSubKeyPath).Close();
			MergeRegValuesToCurrentUserHive(strKeyPath,strKeyName);
			RegistryKey hMachineKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(strSubKeyPath);
			string[] SubKeys = hMachineKey.GetSubKeyNames();
			hMachineKey.Close();
			foreach (string strSubKey in SubKeys)
			{
				MergeAllSubKeysAndRegValues(strSubKeyPath,strSubKey);
			}
		}
	}
}
