/*
 * Shared constants for the logging code: archive file extensions, component and source-file names
 * used to label errors, the registry path and value name for the error log level, numeric target
 * and database settings, and on/off switches. Within the code shown,
 * CLogApplicationError.LogApplicationError reads the registry path and value name to choose an
 * event log entry type. All members are const, so their values are built into each caller when it
 * compiles, and changing one means rebuilding the callers.
 */
using System;

namespace ErrorLogging
{
    #region Class: CConstant
    /// <summary>
    /// Holds only const members, so callers use them through the class name and never create an
    /// instance.
    /// </summary>
    public class CConstant
    {
        #region Extension Type of Archive File.
        ///<summary>
        ///Matrix UHF Archive Extension
        ///</summary>
        public const String STRMATRIXARCHIVEEXTENSION = ".bca";

		///<summary>
		///Matrix or Tuner Archive Extension
		///</summary>
		public const string STRMATRIXTUNERARCHIVEEXTENSION = ".ttb";

        /// <summary>
        /// A fixed query string kept with the archive extensions; it is not a file extension
        /// itself.
        /// </summary>
        public const String STRMATRIXDEVICEUUID = "QUERYRADIOUUID";

        #endregion
        
        #region for CELString.h

    
        // CELString.H

        ///<summary>
        ///CELString.H
        ///</summary>
        public const String STRCOMPONENTDC = "DatabaseController";

        // CELException.H
        ///<summary>
        ///CELException.H
        ///</summary>
        public const String STREVENTRESOURCENAME = "Trbo CPS";

        /// <summary>
        /// A subkey path under HKEY_LOCAL_MACHINE, because LogApplicationError opens it through
        /// Registry.LocalMachine.
        /// </summary>
        public const String STRREGPATHERRORLEVEL = @"Software\Pritatro\Trbo CPS";
        /// <summary>
        /// The value under this name must be a DWORD: LogApplicationError unboxes it as an int, and
        /// any other type falls back to level 1.
        /// </summary>
        public const String STRREGNAMEERRORLEVEL = "ErrorLogLevel";
        public const String STRGETERRORLOGLEVELFROMREGISTRYFAILED = "Can't get ErrorLogLevel from windows registry";
        #endregion

        #region for CommunicationController.h

        ///<summary>
        ///CommunicationController.h
        ///</summary>
        public const String STRCOMPONENTCC = "CommunicationController";
        /// <summary>
        /// Component and file name constants come in pairs, one pair for each component, for use
        /// when labelling where an error came from.
        /// </summary>
        public const String STRFILERCC = "communicationcontroller.cs";
        #endregion

        #region for RadioCodeplugInterface.h

        ///<summary>
        ///RadioCodeplugInterface.h
        ///</summary>
        public const String STRCOMPONENTRCI = "RadioCodeplugInterface";
        public const String STRFILERCI = "radiocodepluginterface.cpp";
        #endregion

        #region for RadioTuningInterface.h

        ///<summary>
        ///RadioTuningInterface.h
        ///</summary>
        public const String STRCOMPONENTRTI = "RadioTuningInterface";
        public const String STRFILERTI = "radiotuninginterface.cpp";
        #endregion

        #region  for SerialTransport.h

        ///<summary>
        ///SerialTransport.h
        ///</summary>
        public const String STRCOMPONENTST = "SerialTransport";
        public const String STRFILEST = "serialtransport.cpp";
        #endregion

        #region  for FirmwareUpgrade.h

        ///<summary>
        ///FirmwareUpgrade.h
        ///</summary>
        public const String STRCOMPONENTFU = "FirmwareUpgrade";
        public const String STRFILEFU = "firmwareupgrade.cpp";
        #endregion

        #region For CProfileInfo

        ///<summary>
        ///CProfileInfo
        ///</summary>
        public const int IMAXUSHORT = UInt16.MaxValue;
        public const int IMINUSHORT = UInt16.MinValue;

        public const String STRCOMPONENTRA = "RegistryAccess";

        #endregion

        #region for HardwareFactory.h
        /// <summary>
        /// Archive kind codes: 0 means not an archive, 1 means a limited archive.
        /// </summary>
        public const int I_NOT_ARCHIVE = 0;

        public const int I_LTD_ARCHIVE = 1;
        #endregion

        #region for DISPLAYSTATE.h
        /// <summary>
        /// Database type flag 1; UI_UNKNOWN_DB_TYPE below uses 0 for an unknown type.
        /// </summary>
        public const UInt32 UI_MATRIX_DB_TYPE = 0x00000001;
        #endregion

        #region for TargetConfig file

        public const UInt32 UI_UNKNOWN_DB_TYPE      = 0x00000000;
        /// <summary>
        /// Fixed numeric defaults for the target configuration; both UI_PROTOCOL and
        /// UI_TARGETDEVICE are 0, and the UDP protocol value is 1.
        /// </summary>
        public const UInt32 UI_TRANSPORT            = 8002;
        public const UInt32 UI_PROTOCOL             = 0;
        public const UInt32 UI_TARGETDEVICE         = 0;
        public const UInt32 UI_ATPORTNUMBER         = 4064;
        public const UInt32 UI_PROTOCOL_UDP         = 1;
        #endregion

        #region For CELString ---  mirror function

        /// <summary>
        /// Compile-time switches for CELString: mirroring is off and error logging is on.
        /// </summary>
        public const Boolean B_MIRROR = false;
        #endregion


        #region For CELString ---  errorLog function

        public const Boolean B_ERRORLOG = true;
        /// <summary>
        /// The same text as STRREGNAMEERRORLEVEL, the registry value name for the log level.
        /// </summary>
        public const String STRERRORLOGLEVEL = @"ErrorLogLevel";

        #endregion
    }
    #endregion
}
