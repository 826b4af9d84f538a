/*
 * P/Invoke bindings into the native communication adapter library for the serial transport server
 * and its named interfaces. Each call except IsOpen returns a UInt32 status that callers compare
 * with a no-error code.
 */
using System;
using System.Runtime.InteropServices;


namespace CommunicationController
{
	internal class WrapSerialTransport 
	{
		[DllImport("communicationadapter.dll", EntryPoint = "OpenSerialTransportServer")]
		internal static extern UInt32 OpenController();

		[DllImport("communicationadapter.dll", EntryPoint = "CloseSerialTransportServer")]
		internal static extern UInt32 CloseController();

		[DllImport("communicationadapter.dll", EntryPoint = "GetSerialTransport")]
		internal static extern UInt32 GetSerialTransport(out IntPtr pSerialTransport);

		/// <summary>
		/// The name is marshalled as an ANSI BSTR; the returned handle is later passed to Close.
		/// </summary>
		[DllImport("communicationadapter.dll", EntryPoint = "OpenST")]
		public static extern UInt32 Open([MarshalAs(UnmanagedType.AnsiBStr)] string SerialInterfaceName, UInt32 SerialInterfaceType, out UInt32 uiHandleToSerial);

		[DllImport("communicationadapter.dll", EntryPoint = "IsSTOpen")]
		public static extern bool IsOpen([MarshalAs(UnmanagedType.AnsiBStr)] string SerialInterfaceName, UInt32 SerialInterfaceType, out UInt32 uiHandleToSerial);

		[DllImport("communicationadapter.dll", EntryPoint = "CloseST")]
		public static extern UInt32 Close(UInt32 uiHandleToSerial);
		
		/// <summary>
		/// The delegate receives each device description string, which the caller appends to its
		/// list.
		/// </summary>
		[DllImport("communicationadapter.dll", EntryPoint = "ListConnectedDevices")]
		public static extern UInt32 ListConnectedDevices(DAddDeviceInfo pf);
	}
}
