using System;
using System.Runtime.InteropServices;
using constants;
using custom_exception;


namespace CommunicationController
{
	/// <summary>
	/// P/Invoke bindings to communicationadapter.dll. Each entry point returns a UInt32 status, and
	/// results come back through out parameters.
	/// </summary>
	internal class WrapRadioCodeplug

    {
        /// <summary>
        /// Release the memory allocated by the native adapter dll.
        /// </summary>
        /// <param name="Pointer">Pointer to memory block.</param>
        [DllImport("communicationadapter.dll", EntryPoint = "ReleaseMem")]
        internal static extern UInt32 ReleaseMem(IntPtr Pointer);

		/// <summary>
		/// Get a pointer to the native radio codeplug for the given handle.
		/// </summary>
		[DllImport("communicationadapter.dll", EntryPoint = "GetRadioCodeplug")]
		internal static extern UInt32 GetRadioCodeplug(UInt32 uiHandle, out IntPtr pRadioCodeplug);


		/// <summary>
		/// LogError and pfSetProgressBar are marshalled as function pointers. Keep both delegates
		/// referenced for as long as native code may call them, or the garbage collector can
		/// collect them. The uiHandle returned here identifies the codeplug in the IoControl,
		/// ReadSection and WriteSection calls.
		/// </summary>
		[DllImport("communicationadapter.dll", EntryPoint = "OpenRC")]		
        public static extern UInt32 Open(IntPtr pSerialTransport, UInt32 uiHandleToSerial, [MarshalAs(UnmanagedType.FunctionPtr)] DLogAppErr LogError, UInt32 TargetRadio, out UInt32 uiHandle, [MarshalAs(UnmanagedType.FunctionPtr)] CCPTags.SetProgressBar pfSetProgressBar);

        /// <summary>
        /// Needs both the codeplug handle and the same serial handle that was passed to Open.
        /// </summary>
        [DllImport("communicationadapter.dll", EntryPoint = "CloseRC")]
        public static extern UInt32 Close(UInt32 uiHandle, UInt32 uiHandleToSerial);

		// Execute a command and return the result as a BSTR pointer.
		[DllImport("communicationadapter.dll", EntryPoint = "IoControlBSTR")]
        public static extern UInt32 IoControlBSTR(UInt32 uiHandle, [MarshalAs(UnmanagedType.BStr)] string strCommand, out IntPtr pBSTR);

		// Execute a command with a BOOL parameter.
		[DllImport("communicationadapter.dll", EntryPoint = "IoControlBOOL")]
        public static extern UInt32 IoControlBOOL(UInt32 uiHandle, [MarshalAs(UnmanagedType.BStr)] string strCommand, [MarshalAs(UnmanagedType.Bool)] ref bool VARIANT_BOOL);

		// Execute a command with a Byte parameter.
		[DllImport("communicationadapter.dll", EntryPoint = "IoControlBYTE")]
        public static extern UInt32 IoControlBYTE(UInt32 uiHandle, [MarshalAs(UnmanagedType.BStr)]  string strCommand, byte VARIANT_BYTE);

		// Read section from radio partition (it can be a subpartition)
		// return an array of bytes by pointer
		[DllImport("communicationadapter.dll", EntryPoint = "ReadSection")]
        public static extern UInt32 ReadSection(UInt32 uiHandle, UInt32 offset, UInt16 length, out IntPtr pCppBuffer, out UInt32 uiBufferSize);

		// Write section to radio partition (it can be a subpartition)
		// from an array of bytes
		[DllImport("communicationadapter.dll", EntryPoint = "WriteSection")]
        public static extern UInt32 WriteSection(UInt32 uiHandle, UInt32 offset, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 3)]  Byte[] pCppBuffer, UInt32 uiBufferSize);
	}

}
