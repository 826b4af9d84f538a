/*
 * Declares a COM-visible contract for opening a radio over an already-open serial transport
 * handle, then sending commands and reading or writing codeplug bytes by offset.
 */
using System;
using System.Runtime.InteropServices;

namespace CommunicationController
{
     [ComVisible(true)]
     [GuidAttribute("0994724D-6320-4467-B25B-2E9007B69F2E")]
     public interface IRadioCodeplugController
     {
         uint GetSerialHandle();
         bool IsOpen();
         void Open(IntPtr pSerialTransport,uint uiHandleToSerial, ErrorLogging.ILogApplicationError objLogAppErr, uint uiTargetDevice, constants.CCPTags.SetProgressBar pfSetProgressBar);
         void Close();
         void IoControl (string strCommand, ref string strParams);
         /// <summary>
         /// The 16-bit length caps one read at 65535 bytes; the array is passed by ref so the
         /// implementation can replace it.
         /// </summary>
         void ReadSection(uint offset,
                          System.UInt16 length,
                          ref byte[] alDataList);
         void WriteSection(uint offset,
                          ref byte[] alDataList);
    }
}
