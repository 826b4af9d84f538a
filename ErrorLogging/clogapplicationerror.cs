/*
 * Writes application errors to the Windows event log under a source named for the product. The
 * constructor registers that source if it does not exist yet and binds an EventLog object to it.
 * LogApplicationError then reads the log level from the registry and maps it to an entry type. It
 * joins the error, source, message and stack trace with ", " and writes them as one entry,
 * returning 0 even when the write fails. The interface declares a COM-style signature, with BStr
 * strings and a U4 return value.
 */
using System;
using System.Diagnostics;


namespace ErrorLogging
{
    public interface ILogApplicationError
    {
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]
        uint LogApplicationError(
   uint uiError,
   [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string strSource,
   [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string strMessage,
   [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string strStackTrace);

    }
    public class CLogApplicationError : ILogApplicationError
    {
        public CLogApplicationError(string strProductName) {
            // Passing an empty log name to CreateEventSource registers the source in the
            // Application log.
            if (!EventLog.SourceExists(strProductName))
            {
                EventLog.CreateEventSource(strProductName, "");

                m_objEventLog = new EventLog();
                m_objEventLog.Source = strProductName;
            }
            else {
                m_objEventLog = new EventLog();
                m_objEventLog.Source = strProductName;
            }
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]
        public uint LogApplicationError(
            uint uiError,
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPTStr)] string strSource,
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPTStr)] string strMessage,
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPTStr)] string strStackTrace) {
            // If no EventLog is bound, returns the S_NOT_FOUND_EVENTSOURCE code, which is the only
            // nonzero result.
            if (m_objEventLog == null) {
                return (uint)custom_exception.CCustomException.HRESULT.S_NOT_FOUND_EVENTSOURCE;
            }
            UInt32 uiLevel;
            try
            {
                // If the subkey is missing, key is null and GetValue throws; if the value is
                // missing or not a DWORD, the cast throws. In either case the catch sets level 1
                // (Error).
                Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(CConstant.STRREGPATHERRORLEVEL);
                Object returnValue = key.GetValue(CConstant.STRREGNAMEERRORLEVEL);
                key.Close();
                uiLevel = (UInt32)(int)returnValue;
            }
            catch (Exception) {
                uiLevel = 1u;
            }
            try
            {
                
                EventLogEntryType objEntryType ;
                // Level 1 maps to Error, 2 to FailureAudit, 3 to Information and 4 to
                // SuccessAudit; 5, 0 and every other value map to Warning.
                switch (uiLevel) {
                    case 1:
                        objEntryType = EventLogEntryType.Error;
                        break;
                    case 2:
                        objEntryType = EventLogEntryType.FailureAudit;
                        break;
                    case 3:
                        objEntryType = EventLogEntryType.Information;
                        break;
                    case 4:
                        objEntryType = EventLogEntryType.SuccessAudit;
                        break;
                    case 5:
                    default:
                        objEntryType = EventLogEntryType.Warning;
                        break;
                }

                // For example, uiError 0x80040005 with source "S" gives "2147745797, S, msg,
                // trace".
                String strMessageBody = uiError.ToString() + CELConstants.COMMA_SPACE + strSource + CELConstants.COMMA_SPACE + strMessage + CELConstants.COMMA_SPACE + strStackTrace;

               // Event IDs must lie between 0 and 65535, so only the low 16 bits are kept;
               // 0x80040005 becomes event ID 5.
               m_objEventLog.WriteEntry(strMessageBody, objEntryType, (Int32)(uiError & 0xFFFF));
            }
            catch (Exception)
            {
                //ignore all exceptions.
            }

            // Any failure to write is swallowed above, so callers cannot tell whether the entry
            // was written.
            return 0u;
        }

        /// <summary>
        /// Set by the constructor and used by every LogApplicationError call.
        /// </summary>
        private EventLog m_objEventLog;
    }
}
