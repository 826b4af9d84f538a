using System;
using custom_exception;
using ErrorLogging;
using constants;


namespace CommunicationController
{
	/// <summary>
	/// Radio codeplug controller is responsible for calling the native
	/// radio codeplug functions: open, close, commands and section read/write.
	/// </summary>
	public class CRadioCodeplugController : IRadioCodeplugController
	{
		/// <summary>
		/// Guards Open and Close, so calling either one a second time in a row does nothing.
		/// </summary>
		bool           m_bIsOpened;
		/// <summary>
		/// Native codeplug handle filled in by Open and passed to every other call. IoControl,
		/// ReadSection and WriteSection pass it as it stands, so Open must succeed first; before
		/// that it is 0.
		/// </summary>
		UInt32         m_uiHandle;
		/// <summary>
		/// Serial handle kept from the last successful Open and passed to the native Close. Close
		/// does not reset it.
		/// </summary>
		UInt32		   m_uiHandleToSerial;
		CCPTags.SetProgressBar    m_pfSetProgressBar;

		/// <summary>
		/// Construct the component.
		/// Reset the open flag and the handles.
		/// </summary>
		public CRadioCodeplugController()
		{
			m_bIsOpened = false;
			m_uiHandle = 0;
			m_uiHandleToSerial = 0;
		}

		/// <summary>
		/// Construct the component with progress bar delegate.
		/// Reset the open flag and the handles.
		/// </summary>
		public CRadioCodeplugController(CCPTags.SetProgressBar pfSetProgressBar)
		{
			m_bIsOpened = false;
			m_uiHandle = 0;
			m_uiHandleToSerial = 0;
			m_pfSetProgressBar = pfSetProgressBar;
		}

		/// <summary>
		/// Returns the serial handle stored by the last successful Open, or 0 if Open has never
		/// succeeded.
		/// </summary>
		public uint  GetSerialHandle()
		{
			return m_uiHandleToSerial;
		}

		/// <summary>
		/// Return true (if open) or false (if close).
		/// </summary>
		/// <returns>True if the codeplug is open, false otherwise.</returns>
		public bool IsOpen()
		{
			return m_bIsOpened;
		}

		/// <summary>
		/// Opens connection with the radio:
		///		Checks if the radio codeplug was already open.
		///		Opens the radio codeplug using the parameters.
		/// In case of an error use custom_exception and throw.
		/// </summary>
		/// <param name="pSerialTransport">Pointer to Serial component, used for reading/writing data from/to the radio.</param>
		/// <param name="uiHandleToSerial">Handle of the open serial interface.</param>
		/// <param name="objLogAppErr">Interface to ErrorLogging only for logging.</param>
		/// <param name="uiTargetDevice">Indicate the target device.</param>
		/// <param name="pfSetProgressBar">Progress bar delegate.</param>
		public void Open(IntPtr pSerialTransport, UInt32 uiHandleToSerial, ILogApplicationError objLogAppErr, UInt32 uiTargetDevice, CCPTags.SetProgressBar pfSetProgressBar)
		{
			// codeplug was already opened with the pSerialTransport
			if(m_bIsOpened == true)
			{
				return;
			}

			// cast objLogAppErr.LogApplicationError to function pointer. pLogAppErr contains a pointer to the member function.
			DLogAppErr pLogAppErr = new DLogAppErr(objLogAppErr.LogApplicationError);

			// Wait 0.5 second to be sure that serial transport will be open completly.
			System.Threading.Thread.Sleep(500);

			// Open the radio codeplug.
			UInt32 uiRetVal = WrapRadioCodeplug.Open(pSerialTransport, uiHandleToSerial, pLogAppErr, uiTargetDevice, out m_uiHandle, pfSetProgressBar);
			// Any return value other than CC_NO_ERROR leaves the object unchanged: no handle is
			// stored and the open flag stays false, so Open can be called again.
			if(uiRetVal != (UInt32)constants.CC_ID.CC_NO_ERROR)
			{
				// throw custom exception
				CCustomException oX = CCustomExceptionHandler.CreateException(uiRetVal & 0XFFFF, this.GetType().ToString(), "Open", Environment.StackTrace.ToString());
				throw oX;
			}

			// store these params for "close"
			m_uiHandleToSerial = uiHandleToSerial;

			// set open flag
			m_bIsOpened = true;

			// set progress bar delegate
			m_pfSetProgressBar = pfSetProgressBar;
		}

		/// <summary>
		/// Close connection with the radio.
		/// </summary>
		public void Close()
		{
			// Closing a controller that is not open is a no-op, so Close can be called on every
			// cleanup path.
			if(m_bIsOpened == false)
			{
				return;
			}

			// Close the radio codeplug.
			UInt32 uiRetVal = WrapRadioCodeplug.Close(m_uiHandle, m_uiHandleToSerial);
			// The flag is cleared before the result is checked. A failed native close therefore
			// still counts as closed, and a second Close does nothing.
			m_bIsOpened = false;
			if(uiRetVal != (UInt32)constants.CC_ID.CC_NO_ERROR)
			{
				// throw custom exception
				CCustomException oX = CCustomExceptionHandler.CreateException(uiRetVal & 0XFFFF, this.GetType().ToString(), "Close", Environment.StackTrace.ToString());
				throw oX;
			}
		}

		/// <summary>
		/// Execute Command on the radio. 
		/// </summary>
		/// <param name="strCommand">Command name.</param>
		/// <param name="strParams">Receives the string returned by the radio.</param>
		public void IoControl(string strCommand, ref string strParams)
		{
			// Sends a named command to the open codeplug and returns the radio's reply as a
			// string. Every native failure is reported as READFAILURE, whatever code the wrapper
			// returned.
			UInt32 uiRetVal;
			IntPtr pBSTR;

			// call the dll                                                
			uiRetVal = WrapRadioCodeplug.IoControlBSTR(m_uiHandle, strCommand, out pBSTR);
			if(uiRetVal != (UInt32)constants.CC_ID.CC_NO_ERROR)
			{
				// throw custom exception
				CCustomException oX = CCustomExceptionHandler.CreateException((uint)CCustomException.HRESULT.READFAILURE, this.GetType().ToString(), "IOControl(BSTR)", Environment.StackTrace.ToString());
				throw oX; 
			}

			// copy the returned data from unmanaged memory to managed memory & release unmanaged memory
			try
			{          			
				// The BSTR belongs to the caller once the wrapper returns. It is copied into a
				// managed string first and then freed, and that order must stay.
				strParams = System.Runtime.InteropServices.Marshal.PtrToStringBSTR(pBSTR);
				System.Runtime.InteropServices.Marshal.FreeBSTR(pBSTR);
			}
			catch(Exception)
			{
				// throw custom exception
				CCustomException oX = CCustomExceptionHandler.CreateException((uint)CCustomException.HRESULT.S_MARSHAL_BUFFER_FAIL, this.GetType().ToString(), "IOControl(BSTR)", Environment.StackTrace.ToString()); 
				throw oX; 
			}
		}

		/// <summary>
		/// Read a section of the radio codeplug into a byte array.
		/// </summary>
		/// <param name="offset">Section offset.</param>
		/// <param name="length">Section length.</param>
		/// <param name="alDataList">Receives the bytes read from the radio.</param>
		public void ReadSection(UInt32 offset, UInt16 length, ref Byte[] alDataList)
		{
			// call the dll
			try
			{
				// Reads one codeplug section. The length is a UInt16, so one call asks for at most
				// 65535 bytes.
				IntPtr pCppBuffer;
				UInt32 uiBufferSize;

				// The native side allocates the buffer and reports its size. The managed array is
				// sized from uiBufferSize, not from the length that was asked for.
				UInt32 uiRetVal = WrapRadioCodeplug.ReadSection(m_uiHandle, offset, length, out pCppBuffer, out uiBufferSize);
			
				if(uiRetVal != (UInt32)constants.CC_ID.CC_NO_ERROR)
				{
					// pCppBuffer has been allocated by the native ReadSection, release it.
					WrapRadioCodeplug.ReleaseMem(pCppBuffer);

					// throw custom exception
					CCustomException oX = CCustomExceptionHandler.CreateException(uiRetVal & 0XFFFF, this.GetType().ToString(), "ReadPartition.", Environment.StackTrace.ToString());
					throw oX; 
				}

				// convert dll buffer to byte array.
				Int32 nBufferSize = System.Convert.ToInt32(uiBufferSize);
				alDataList = new byte[nBufferSize];
				if(alDataList == null)
				{
					// pCppBuffer has been allocated by the native ReadSection, release it.
					WrapRadioCodeplug.ReleaseMem(pCppBuffer);

					// throw custom exception
					CCustomException oX = CCustomExceptionHandler.CreateException((uint)CCustomException.HRESULT.S_ALLOC_MEM_FAIL, this.GetType().ToString(), "ReadPartition..", Environment.StackTrace.ToString());
					throw oX; 
				}

				try
				{          			
					// the marshal class can get the object from native memory.
					System.Runtime.InteropServices.Marshal.Copy(pCppBuffer, alDataList, 0, nBufferSize);
				}
				catch(Exception)
				{			
					// pCppBuffer has been allocated by the native ReadSection, release it.
					WrapRadioCodeplug.ReleaseMem(pCppBuffer);

					// throw custom exception
					CCustomException oX = CCustomExceptionHandler.CreateException((uint)CCustomException.HRESULT.S_MARSHAL_BUFFER_FAIL, this.GetType().ToString(), "ReadPartition...", Environment.StackTrace.ToString());
					throw oX; 
				}

				// pCppBuffer has been allocated by the native ReadSection, release it.
				WrapRadioCodeplug.ReleaseMem(pCppBuffer);
			}
			catch(CCustomException)
			{
				// keep the error raised above
				throw;
			}
			catch(Exception)
			{
				// throw custom exception
				CCustomException oX = CCustomExceptionHandler.CreateException((uint)CCustomException.HRESULT.READFAILURE, this.GetType().ToString(), "ReadPartition....", Environment.StackTrace.ToString());
				throw oX; 
			}
		}

		/// <summary>
		/// Write a byte array to a section of the radio codeplug.
		/// </summary>
		/// <param name="offset">Section offset.</param>
		/// <param name="alDataList">Bytes to write to the radio.</param>
		public void WriteSection(UInt32 offset, ref Byte[] alDataList)
		{
			// The whole array is written starting at offset, and its length is sent as the size. A
			// null array throws here, before the native call.
			UInt32 uiBufferSize = System.Convert.ToUInt32(alDataList.Length);
			uint uiRetVal = WrapRadioCodeplug.WriteSection(m_uiHandle, offset, alDataList, uiBufferSize);
            if (uiRetVal != (UInt32)constants.CC_ID.CC_NO_ERROR)
            {
                // throw custom exception
                CCustomException oX = CCustomExceptionHandler.CreateException(uiRetVal & 0XFFFF, this.GetType().ToString(), "WritePartition", Environment.StackTrace.ToString());
                throw oX;
            }
		}
	}
}
