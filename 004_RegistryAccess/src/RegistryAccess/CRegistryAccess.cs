using System.IO;
using System.Windows.Forms;
using System.Collections;
using Microsoft.Win32;
using custom_exception;

namespace RegistryAccess
{
	public class CCustomExceptionHandler : custom_exception.CCustomException
	{
		public CCustomExceptionHandler()
		{
		}

		public static custom_exception.CCustomException CreateException(uint ErrorID, string ClassName ,string FunctionName , string Trace)
		{
			CCustomException ex = new CCustomException(ErrorID, 
				"RegistryAccess" , ClassName + ", " + FunctionName , Trace);
			return ex; 
		}
	}

	public interface IRegistryAccess
	{
		void VerifyUserProfile();
	}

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
	public interface ILanguageSettings
	{
		void GetGUIResourceFile(string strLanguageID,ref string strGUIPathAndName);

		void GetHelpFile(string strLanguageID,ref string strHelpFilePathAndName);

		void GetXMLHelpFile(string LanguageID, ref string XMLHelpFilePathAndName);

		//"Determines if the a language has to display in RTL Manner"
		void IsRightToLeftLayout(string strLanguageID,ref bool strRightToLeft);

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

	public interface ICustomReportInformation
	{
		//"Function to Set Custom Report Information"
		void SetCustomReportInfo(string strLanguage, string strXMLBuffer);

		//"Function to Get Custom Report Information"
		void GetCustomReportInfo(string strLanguage, ref string strXMLBuffer); 
	}
}
