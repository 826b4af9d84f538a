/*
 * Declares a COM-visible serial transport that opens interfaces by name and type, returns numeric
 * handles for later Close calls, and lists attached devices.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace CommunicationController
{
     [ComVisible(true)]
	     [GuidAttribute("BE2BFB00-AD17-4C92-A564-2D035DE6D23C")]
     public interface ISerialTransportController
     {
         void OpenController();
         void CloseController();
         IntPtr GetPointer();
       
         void Open(string SerialInterfaceName, uint SerialInterfaceType, out uint uiHandle);
         /// <summary>
         /// Reports whether the named interface is open and also returns its handle.
         /// </summary>
         bool IsOpen(string SerialInterfaceName, uint SerialInterfaceType, out uint uiHandle);         
         void Close(uint uiHandle);
         /// <summary>
         /// PreserveSig keeps this void with no HRESULT return, so COM callers get no failure code.
         /// </summary>
         [PreserveSig]
         void ListConnectedDevices(out ArrayList alDeviceList);
    }
}
