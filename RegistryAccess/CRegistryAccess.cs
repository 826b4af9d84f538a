/*
 * Stores and reads the application's settings, recent-file list, views, language data and report
 * text in the Windows registry, building on CRegIO. Reads go through CRegIO.GetRegValue, which
 * looks in the current user's hive and falls back to LocalMachine. It raises a CCustomException,
 * built by CCustomExceptionHandler, when neither hive has the value. Writes first create the key
 * under CurrentUser, because CRegIO.SetRegValue only opens an existing key. VerifyUserProfile
 * copies machine-wide defaults into the user's hive so later reads find per-user values first.
 */
using System.IO;
using System.Windows.Forms;
using System.Collections;
using Microsoft.Win32;
using custom_exception;

namespace RegistryAccess
{
	/// <summary>
	/// Builds the exceptions that CRegIO throws. CRegIO passes its error id masked to the low 16
	/// bits, and the module name is always "RegistryAccess".
	/// </summary>
	public class CCustomExceptionHandler : custom_exception.CCustomException
	{
		public CCustomExceptionHandler()
		{
		}

		/// <summary>
		/// The location text joins class and function with a comma, for example
		/// "RegistryAccess.CRegIO, GetRegValue".
		/// </summary>
		public static custom_exception.CCustomException CreateException(uint ErrorID, string ClassName ,string FunctionName , string Trace)
		{
			CCustomException ex = new CCustomException(ErrorID, 
				"RegistryAccess" , ClassName + ", " + FunctionName , Trace);
			return ex; 
		}
	}

	/// <summary>
	/// One entry point that prepares the user's registry profile before other settings are read.
	/// </summary>
	public interface IRegistryAccess
	{
		void VerifyUserProfile();
	}

	/// <summary>
	/// Each Get method takes a ref argument and overwrites it with the stored value rather than
	/// filling it in.
	/// </summary>
	public interface IPersistentApplicationSettings
	{
		//"Stores the Default Folder from which a file is Opened"
		void SetDefaultFolder(string strPath);

		//"Gets the Default Folder from which a file is Opened"
		void GetDefaultFolder(ref string strPath);

		//"Gets the Installation Path."
		void GetInstallPath(ref string strPath);

		//"Gets the Port to which the user is connected"
		void GetCOM(ref string strCOM);

		//"Update Context Sensitive Help Setting."
		void SetShowContextHelp(bool bShowHelp);

		//"Gets the Context Sensitive Help Setting."
		void GetShowContextHelp(ref bool bShowHelp);

		//"Stores the Current Position of the Form"
		void SetPosition(Form objPosition);

		//"Function to Store the Port to which the user is connected"
		void SetCOM(string strCOM);

		/// <summary>
		/// Reads a boolean flag from the Settings key; SetAutoDetectCOM below writes it.
		/// </summary>
		void GetAutoDetectCOM(ref bool autoDetect);

		void SetAutoDetectCOM(bool autoDetect);

		//"Function to Get the Position of the Form"
		void GetPosition(ref Form objPosition);

		//"Stores the Maximum MRU Entries"
		void SetMaximumMRUEntries(int iNumEntries);

		//"Gets the Maximum MRU Entries"
		void GetMaximumMRUEntries(ref int iNumEntries);

		//"Adds a File to the Most Recently Used List List"
		void AddToMRUList(string strFileName);

		// "Gets the list of Most Recently Used Files"
		void GetMRUList(ArrayList arrFileNameList);

		// "Function to Add the Views List to the Registry with View Name and Filename"
		void AddCustomView(string strViewName, string strResourceFile);

		//"Function to Switch the Current View"
		void SetViewSelection(string strViewSelection);

		/// <summary>
		/// Replaces the caller's list with a new one holding the display name of each stored view.
		/// </summary>
		void GetAvailableViews(ref ArrayList arrAvailableViews);

		//"Gets the Current View and the Resource File"
		void GetViewSelection(ref string strViewName,ref string strResourceFile);

		//"Function to Store the TransmitOffset"
		void SetTransmitOffset(string strTransmitOffset);

		void GetTransmitOffset(ref string strTransmitOffset);

		void GetSoundStatus(ref bool SoundOn);

		void SetSoundStatus(bool SoundOn);

		void GetCloneRadioIdentity(ref bool bCloneRadioIdentity);

		void SetCloneRadioIdentity(bool bCloneRadioIdentity);
	}
	/// <summary>
	/// Per-language values live in a subkey named by the language ID.
	/// </summary>
	public interface ILanguageSettings
	{
		void GetGUIResourceFile(string strLanguageID,ref string strGUIPathAndName);

		void GetHelpFile(string strLanguageID,ref string strHelpFilePathAndName);

		void GetXMLHelpFile(string LanguageID, ref string XMLHelpFilePathAndName);

		//"Determines if the a language has to display in RTL Manner"
		void IsRightToLeftLayout(string strLanguageID,ref bool bRightToLeft);

		/// <summary>
		/// Fills two lists that share indexes: entry i of the names belongs to entry i of the IDs.
		/// </summary>
		void GetLanguageChoices(ref ArrayList alLanguagesID, ref ArrayList alLanguageName );

		void SetLanguageSelection(string strLanguage);

		void GetLanguageSelection(ref string strLanguage);

		//"Function to Get Dealer Information"
		void GetDealerInfo(string strLangID,ref string DealerInfoLeft,
			ref string DealerInfoMiddle,ref string DealerInfoRight);

		//"Function to Set Dealer Information"
		void SetDealerInfo(string strLangID,string DealerInfoLeft,string DealerInfoMiddle,
		string DealerInfoRight);

	}

	/// <summary>
	/// Keeps one XML text per language.
	/// </summary>
	public interface ICustomReportInformation
	{
		//"Function to Set Custom Report Information"
		void SetCustomReportInfo(string strLanguage, string strXMLBuffer);

		//"Function to Get Custom Report Information"
		void GetCustomReportInfo(string strLanguage, ref string strXMLBuffer); 
	}

	/// <summary>
	/// Holds no state: every member goes straight to the registry, so separate instances see the
	/// same data.
	/// </summary>
	public class CRegistryAccess : IRegistryAccess, IPersistentApplicationSettings, ILanguageSettings, ICustomReportInformation
	{
		//Value names of the Recent File List: File1, File2, ...
		private const string STRREGNAMEMRUFILE = "File";

		#region Helpers

		//"Creates the key in the user's hive if it is missing. CRegIO takes the parent path and the key name."
		private static void CreateUserKey(string strKeyPath)
		{
			// Splits at the last backslash because CRegIO.CreateRegKey takes a parent path and a
			// key name, e.g. "A\B\C" becomes "A\B" and "C". The path must contain a backslash, or
			// Substring gets a negative length. CreateSubKey opens the key if it already exists,
			// and the returned handle is closed at once.
			int iPos = strKeyPath.LastIndexOf('\\');
			CRegIO.CreateRegKey(strKeyPath.Substring(0, iPos), strKeyPath.Substring(iPos + 1)).Close();
		}

		private static object GetValue(string strRegPath, string strRegName, string strRegSubPath)
		{
			object objRegValue;
			// CRegIO throws when neither hive holds the value, so a returned object is never null.
			CRegIO.GetRegValue(strRegPath, strRegName, out objRegValue, strRegSubPath, CRegIO.UICURRENTUSER);
			return objRegValue;
		}

		private static void SetValue(string strRegPath, string strRegName, object objRegValue, string strRegSubPath)
		{
			// The key must exist before CRegIO.SetRegValue opens it for writing. A missing key
			// would end in an S_INEXISTENT_REGISTRY_PATH error.
			CreateUserKey(strRegSubPath == null ? strRegPath : strRegPath + @"\" + strRegSubPath);
			CRegIO.SetRegValue(strRegPath, strRegName, objRegValue, strRegSubPath, CRegIO.UICURRENTUSER);
		}

		private static string GetSetting(string strRegName)
		{
			// Convert.ToString turns stored numbers into decimal text, which GetPosition and
			// GetMaximumMRUEntries parse back with int.Parse.
			return System.Convert.ToString(GetValue(CRegIO.STRREGPATHSETTINGS, strRegName, null));
		}

		private static bool GetFlag(string strRegPath, string strRegName, string strRegSubPath)
		{
			// Booleans written through SetValue come back as text such as "True", which
			// Convert.ToBoolean parses.
			return System.Convert.ToBoolean(GetValue(strRegPath, strRegName, strRegSubPath));
		}

		private static void SetSetting(string strRegName, object objRegValue)
		{
			SetValue(CRegIO.STRREGPATHSETTINGS, strRegName, objRegValue, null);
		}

		//"The subkeys of a key in the user's hive, or in the machine's when the user has none."
		private static string[] GetSubKeyNames(string strKeyPath)
		{
			// Falls back to LocalMachine only when the user key is missing entirely, so an
			// existing but empty user key yields no subkeys.
			RegistryKey hKey = Registry.CurrentUser.OpenSubKey(strKeyPath);
			if (hKey == null)
			{
				hKey = Registry.LocalMachine.OpenSubKey(strKeyPath);
			}
			if (hKey == null)
			{
				// An empty array lets callers' loops produce empty lists instead of failing.
				return new string[0];
			}
			string[] strSubKeys = hKey.GetSubKeyNames();
			hKey.Close();
			return strSubKeys;
		}

		#endregion

		#region IRegistryAccess

		public void VerifyUserProfile()
		{
			// Splits the matrix path into parent and name, then recursively copies every
			// LocalMachine value the user lacks into CurrentUser, creating subkeys on the way.
			// Values the user already has are kept. The key must exist under LocalMachine.
			int iPos = CRegIO.STRREGPATHMATRIX.LastIndexOf('\\');
			CRegIO.MergeAllSubKeysAndRegValues(CRegIO.STRREGPATHMATRIX.Substring(0, iPos), CRegIO.STRREGPATHMATRIX.Substring(iPos + 1));
		}

		#endregion

		#region IPersistentApplicationSettings

		public void SetDefaultFolder(string strPath)
		{
			SetSetting(CRegIO.STRREGNAMEDEFAULTFOLDERPATH, strPath);
		}

		public void GetDefaultFolder(ref string strPath)
		{
			strPath = GetSetting(CRegIO.STRREGNAMEDEFAULTFOLDERPATH);
		}

		public void GetInstallPath(ref string strPath)
		{
			// Read from the base path. With no per-user copy, the LocalMachine fallback supplies
			// it.
			strPath = System.Convert.ToString(GetValue(CRegIO.STRREGPATHMATRIX, CRegIO.STRREGNAMEINSTALLPATH, null));
		}

		public void GetCOM(ref string strCOM)
		{
			strCOM = GetSetting(CRegIO.STR_REG_NAME_COM);
		}

		public void SetCOM(string strCOM)
		{
			SetSetting(CRegIO.STR_REG_NAME_COM, strCOM);
		}

		public void GetAutoDetectCOM(ref bool autoDetect)
		{
			autoDetect = GetFlag(CRegIO.STRREGPATHSETTINGS, CRegIO.AUTO_DETECT_COM, null);
		}

		public void SetAutoDetectCOM(bool autoDetect)
		{
			SetSetting(CRegIO.AUTO_DETECT_COM, autoDetect);
		}

		public void SetShowContextHelp(bool bShowHelp)
		{
			SetSetting(CRegIO.STRREGNAMESHOWCONTEXTHELP, bShowHelp);
		}

		public void GetShowContextHelp(ref bool bShowHelp)
		{
			bShowHelp = GetFlag(CRegIO.STRREGPATHSETTINGS, CRegIO.STRREGNAMESHOWCONTEXTHELP, null);
		}

		public void GetSoundStatus(ref bool SoundOn)
		{
			SoundOn = GetFlag(CRegIO.STRREGPATHSETTINGS, CRegIO.STRREGNAMEPLAYSOUND, null);
		}

		public void SetSoundStatus(bool SoundOn)
		{
			SetSetting(CRegIO.STRREGNAMEPLAYSOUND, SoundOn);
		}

		public void GetCloneRadioIdentity(ref bool bCloneRadioIdentity)
		{
			bCloneRadioIdentity = GetFlag(CRegIO.STRREGPATHSETTINGS, CRegIO.STRREGNAMECLONERADIOIDENTITY, null);
		}

		public void SetCloneRadioIdentity(bool bCloneRadioIdentity)
		{
			SetSetting(CRegIO.STRREGNAMECLONERADIOIDENTITY, bCloneRadioIdentity);
		}

		public void SetPosition(Form objPosition)
		{
			// When the form is minimized or maximized, RestoreBounds gives its normal-size
			// rectangle. A maximized form therefore saves that rectangle plus state 2 as a
			// separate integer.
			System.Drawing.Rectangle rBounds = objPosition.WindowState == FormWindowState.Normal ? objPosition.Bounds : objPosition.RestoreBounds;
			SetSetting(CRegIO.STRREGNAMELEFT, rBounds.Left);
			SetSetting(CRegIO.STRREGNAMETOP, rBounds.Top);
			SetSetting(CRegIO.STRREGNAMEWIDTH, rBounds.Width);
			SetSetting(CRegIO.STRREGNAMEHEIGHT, rBounds.Height);
			SetSetting(CRegIO.STRREGNAMEFORMSTATE, (int)objPosition.WindowState);
		}

		public void GetPosition(ref Form objPosition)
		{
			// Each value was stored as an int and comes back as text. A missing one makes
			// GetRegValue throw before the form is touched.
			int iLeft = int.Parse(GetSetting(CRegIO.STRREGNAMELEFT));
			int iTop = int.Parse(GetSetting(CRegIO.STRREGNAMETOP));
			int iWidth = int.Parse(GetSetting(CRegIO.STRREGNAMEWIDTH));
			int iHeight = int.Parse(GetSetting(CRegIO.STRREGNAMEHEIGHT));
			FormWindowState objState = (FormWindowState)int.Parse(GetSetting(CRegIO.STRREGNAMEFORMSTATE));
			// Manual start position keeps the saved location from being overridden when the form
			// is shown. Bounds are set before the state, so restoring a maximized window returns
			// to the saved size.
			objPosition.StartPosition = FormStartPosition.Manual;
			objPosition.SetBounds(iLeft, iTop, iWidth, iHeight);
			objPosition.WindowState = objState;
		}

		public void SetMaximumMRUEntries(int iNumEntries)
		{
			// Caps the stored count at IMAXMRUNUMBER, so 12 is stored as 8. Smaller values,
			// including negatives, are stored unchanged.
			SetSetting(CRegIO.STRREGNAMEMAXENTRYMRU, System.Math.Min(iNumEntries, CRegIO.IMAXMRUNUMBER));
		}

		public void GetMaximumMRUEntries(ref int iNumEntries)
		{
			// Throws if the value was never stored in either hive.
			iNumEntries = int.Parse(GetSetting(CRegIO.STRREGNAMEMAXENTRYMRU));
		}

		public void AddToMRUList(string strFileName)
		{
			int iMaxEntries = 0;
			GetMaximumMRUEntries(ref iMaxEntries);
			ArrayList arrFileNameList = new ArrayList();
			GetMRUList(arrFileNameList);
			// Removing the first equal entry and reinserting at the front moves a reopened file to
			// the top. Adding b to [a,b,c] gives [b,a,c]. Adding d to [a,b,c] gives [d,a,b,c],
			// trimmed to [d,a,b] when the maximum is 3.
			arrFileNameList.Remove(strFileName);
			arrFileNameList.Insert(0, strFileName);
			if (arrFileNameList.Count > iMaxEntries)
			{
				arrFileNameList.RemoveRange(iMaxEntries, arrFileNameList.Count - iMaxEntries);
			}
			// The whole key is deleted before rewriting so no stale higher-numbered entries
			// survive. GetMRUList reads until the first missing number. Passing false means a
			// missing key raises no error.
			Registry.CurrentUser.DeleteSubKeyTree(CRegIO.STRREGPATHMRU, false);
			CreateUserKey(CRegIO.STRREGPATHMRU);
			for (int i = 0; i < arrFileNameList.Count; i++)
			{
				// Value names run File1, File2 and so on, matching the order of the list.
				CRegIO.SetRegValue(CRegIO.STRREGPATHMRU, STRREGNAMEMRUFILE + (i + 1), arrFileNameList[i], null, CRegIO.UICURRENTUSER);
			}
		}

		public void GetMRUList(ArrayList arrFileNameList)
		{
			RegistryKey hKey = Registry.CurrentUser.OpenSubKey(CRegIO.STRREGPATHMRU);
			// Reads only the user's hive and stops at the first gap in numbering. A missing key
			// leaves the list unchanged.
			for (int i = 1; hKey != null && hKey.GetValue(STRREGNAMEMRUFILE + i) != null; i++)
			{
				arrFileNameList.Add(hKey.GetValue(STRREGNAMEMRUFILE + i));
			}
			if (hKey != null)
			{
				hKey.Close();
			}
		}

		public void AddCustomView(string strViewName, string strResourceFile)
		{
			// A bare file name, with no directory part, is placed in the views folder, so "x.res"
			// becomes "views\x.res". Paths that already have a directory are kept as given.
			if (Path.GetFileName(strResourceFile) == strResourceFile)
			{
				strResourceFile = Path.Combine(CRegIO.STRCUSTOMVIEWFOLDER, strResourceFile);
			}
			// Each view gets its own subkey named after the view. Adding the same name again
			// overwrites its values.
			SetValue(CRegIO.STRREGPATHVIEWS, CRegIO.STRREGNAMEVIEWNAME, strViewName, strViewName);
			SetValue(CRegIO.STRREGPATHVIEWS, CRegIO.STRREGNAMEVIEWRESOURCE, strResourceFile, strViewName);
		}

		public void SetViewSelection(string strViewSelection)
		{
			SetSetting(CRegIO.STRREGNAMECURRENTVIEW, strViewSelection);
		}

		public void GetAvailableViews(ref ArrayList arrAvailableViews)
		{
			// The order follows the registry's subkey enumeration, and each name lookup can fall
			// back to LocalMachine on its own.
			arrAvailableViews = new ArrayList();
			foreach (string strViewKey in GetSubKeyNames(CRegIO.STRREGPATHVIEWS))
			{
				arrAvailableViews.Add(GetValue(CRegIO.STRREGPATHVIEWS, CRegIO.STRREGNAMEVIEWNAME, strViewKey));
			}
		}

		public void GetViewSelection(ref string strViewName, ref string strResourceFile)
		{
			strViewName = GetSetting(CRegIO.STRREGNAMECURRENTVIEW);
			// The current view name is also the subkey name, so the resource is looked up under
			// the view that the Settings key names.
			strResourceFile = System.Convert.ToString(GetValue(CRegIO.STRREGPATHVIEWS, CRegIO.STRREGNAMEVIEWRESOURCE, strViewName));
		}

		public void SetTransmitOffset(string strTransmitOffset)
		{
			SetValue(CRegIO.STRREGPATHTRANSMITOFFSET, CRegIO.STRREGNAMETRANSMITOFFSET, strTransmitOffset, null);
		}

		public void GetTransmitOffset(ref string strTransmitOffset)
		{
			strTransmitOffset = System.Convert.ToString(GetValue(CRegIO.STRREGPATHTRANSMITOFFSET, CRegIO.STRREGNAMETRANSMITOFFSET, null));
		}

		#endregion

		#region ILanguageSettings

		public void GetGUIResourceFile(string strLanguageID, ref string strGUIPathAndName)
		{
			// Reads from the language's subkey, with the usual fallback to LocalMachine.
			strGUIPathAndName = System.Convert.ToString(GetValue(CRegIO.STRREGPATHLANGUAGE, CRegIO.STRREGNAMEGUIRESOURCE, strLanguageID));
		}

		public void GetHelpFile(string strLanguageID, ref string strHelpFilePathAndName)
		{
			strHelpFilePathAndName = System.Convert.ToString(GetValue(CRegIO.STRREGPATHLANGUAGE, CRegIO.STRREGNAMEHELPFILENAME, strLanguageID));
		}

		public void GetXMLHelpFile(string LanguageID, ref string XMLHelpFilePathAndName)
		{
			XMLHelpFilePathAndName = System.Convert.ToString(GetValue(CRegIO.STRREGPATHLANGUAGE, CRegIO.STRREGNAMEHELPXMLFILENAME, LanguageID));
		}

		public void IsRightToLeftLayout(string strLanguageID, ref bool bRightToLeft)
		{
			bRightToLeft = GetFlag(CRegIO.STRREGPATHLANGUAGE, CRegIO.STRREGNAMERTL, strLanguageID);
		}

		public void GetLanguageChoices(ref ArrayList alLanguagesID, ref ArrayList alLanguageName)
		{
			alLanguagesID = new ArrayList();
			alLanguageName = new ArrayList();
			foreach (string strLanguageID in GetSubKeyNames(CRegIO.STRREGPATHLANGUAGE))
			{
				alLanguagesID.Add(strLanguageID);
				// IDs come from subkey names and display names from a value inside each one,
				// keeping the two lists aligned.
				alLanguageName.Add(GetValue(CRegIO.STRREGPATHLANGUAGE, CRegIO.STRREGNAMEDISPLAYNAME, strLanguageID));
			}
		}

		public void SetLanguageSelection(string strLanguage)
		{
			SetSetting(CRegIO.STRREGNAMECURRENTLANGUAGE, strLanguage);
		}

		public void GetLanguageSelection(ref string strLanguage)
		{
			strLanguage = GetSetting(CRegIO.STRREGNAMECURRENTLANGUAGE);
		}

		public void GetDealerInfo(string strLangID, ref string DealerInfoLeft,
			ref string DealerInfoMiddle, ref string DealerInfoRight)
		{
			DealerInfoLeft = System.Convert.ToString(GetValue(CRegIO.STRREGPATHLANGUAGE, CRegIO.STRREGNAMEDEALERINFOLEFT, strLangID));
			DealerInfoMiddle = System.Convert.ToString(GetValue(CRegIO.STRREGPATHLANGUAGE, CRegIO.STRREGNAMEDEALERINFOMIDDLE, strLangID));
			DealerInfoRight = System.Convert.ToString(GetValue(CRegIO.STRREGPATHLANGUAGE, CRegIO.STRREGNAMEDEALERINFORIGHT, strLangID));
		}

		public void SetDealerInfo(string strLangID, string DealerInfoLeft, string DealerInfoMiddle,
			string DealerInfoRight)
		{
			// Each SetValue creates the language subkey in the user's hive if it is missing. The
			// three panes are written one after another.
			SetValue(CRegIO.STRREGPATHLANGUAGE, CRegIO.STRREGNAMEDEALERINFOLEFT, DealerInfoLeft, strLangID);
			SetValue(CRegIO.STRREGPATHLANGUAGE, CRegIO.STRREGNAMEDEALERINFOMIDDLE, DealerInfoMiddle, strLangID);
			SetValue(CRegIO.STRREGPATHLANGUAGE, CRegIO.STRREGNAMEDEALERINFORIGHT, DealerInfoRight, strLangID);
		}

		#endregion

		#region ICustomReportInformation

		public void SetCustomReportInfo(string strLanguage, string strXMLBuffer)
		{
			// The language names the subkey beneath the base path, so each language keeps its own
			// XML text.
			SetValue(CRegIO.STRREGPATHCUSTOMREPORTINFORMATION, CRegIO.STRREGNAMECUSTOMREPORTINFORMATION, strXMLBuffer, strLanguage);
		}

		public void GetCustomReportInfo(string strLanguage, ref string strXMLBuffer)
		{
			strXMLBuffer = System.Convert.ToString(GetValue(CRegIO.STRREGPATHCUSTOMREPORTINFORMATION, CRegIO.STRREGNAMECUSTOMREPORTINFORMATION, strLanguage));
		}

		#endregion
	}
}
