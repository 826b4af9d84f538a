using System;
using System.Collections;
using custom_exception;

namespace CommunicationController
{
	/// <summary>
	/// Provide access to the serial transport of the native adapter.
	/// </summary>
	public class CSerialTransportController : ISerialTransportController
	{
		/// <summary>
		/// Collects the device strings that the native callback delivers during
		/// ListConnectedDevices.
		/// </summary>
		ArrayList m_alDeviceList;
		/// <summary>
		/// Set only after both OpenController and GetSerialTransport have succeeded.
		/// </summary>
		bool  m_bServerIsOpen;
		/// <summary>
		/// Native serial transport pointer returned by GetSerialTransport. It is IntPtr.Zero until
		/// OpenController succeeds, and CloseController does not reset it.
		/// </summary>
		IntPtr  m_pCppInstance;

		/// <summary>
		/// Constructor:
		/// Initializes data members.
		/// Throw CCustomException object.
		/// </summary>
		public CSerialTransportController()
		{
			m_bServerIsOpen = false;
			m_alDeviceList = new ArrayList();
			if(m_alDeviceList == null)
			{
				CCustomException oX = CCustomExceptionHandler.CreateException((uint)CCustomException.HRESULT.FAIL_TO_CREATE_INS, this.GetType().ToString(), "CSerialTransportController", Environment.StackTrace.ToString());
				throw oX;
			}
		}

		/// <summary>
		/// Open controller: if not open - open, if open - do nothing.
		/// Opens the serial transport server and gets a pointer to the native serial transport.
		/// </summary>
		public void OpenController()
		{
			// if system is closed
			if(m_bServerIsOpen == false)
			{
				// Open communication controller system.
				UInt32 uiRetVal = WrapSerialTransport.OpenController();
				if(uiRetVal != (UInt32)constants.CC_ID.CC_NO_ERROR)
				{
					// throw custom exception
					CCustomException oX = CCustomExceptionHandler.CreateException(uiRetVal & 0XFFFF, this.GetType().ToString(), "OpenController", Environment.StackTrace.ToString());
					throw oX;
				}

				// Get the native serial transport instance.
				uiRetVal = WrapSerialTransport.GetSerialTransport(out m_pCppInstance);
				if(uiRetVal != (UInt32)constants.CC_ID.CC_NO_ERROR)
				{
					// throw custom exception
					CCustomException oX = CCustomExceptionHandler.CreateException(uiRetVal & 0XFFFF, this.GetType().ToString(), "OpenController", Environment.StackTrace.ToString());
					throw oX;
				}

				// server is open
				m_bServerIsOpen = true;
			}
		}

		/// <summary>
		/// Close controller: if not open - do nothing, if open - close.
		/// Closes the serial transport server.
		/// </summary>
		public void CloseController()
		{
			// if the controller is already closed
			if(m_bServerIsOpen == false)
			{
				return;
			}

			// Close communication controller system.
			UInt32 uiRetVal = WrapSerialTransport.CloseController();
			// If the native close fails, the flag stays true and the exception is thrown before it
			// is cleared.
			if(uiRetVal != (UInt32)constants.CC_ID.CC_NO_ERROR)
			{
				// throw custom exception
				CCustomException oX = CCustomExceptionHandler.CreateException(uiRetVal & 0XFFFF, this.GetType().ToString(), "CloseController", Environment.StackTrace.ToString());
				throw oX;
			}

			// server is closed
			m_bServerIsOpen = false;
		}

		/// <summary>
		/// This method return pointer to the native serial transport object.
		/// </summary>
		/// <returns>Pointer to the native serial transport object</returns>
		public IntPtr GetPointer()
		{
			return m_pCppInstance;
		}

		/// <summary>
		/// Every native failure is reported as CONNECTFAILURE, whatever code the wrapper returned.
		/// </summary>
		public void Open(string SerialInterfaceName, uint SerialInterfaceType, out uint uiHandle)
		{
			UInt32 uiRetVal = WrapSerialTransport.Open(SerialInterfaceName, SerialInterfaceType, out uiHandle);
			if(uiRetVal != (UInt32)constants.CC_ID.CC_NO_ERROR)
			{
				// throw custom exception
				CCustomException oX = CCustomExceptionHandler.CreateException((uint)CCustomException.HRESULT.CONNECTFAILURE, this.GetType().ToString(), "Open", Environment.StackTrace.ToString());
				throw oX;
			}
			return;
		}

		public bool  IsOpen(string SerialInterfaceName, uint SerialInterfaceType, out uint uiHandle)
		{
			// The wrapper's answer and the handle it writes are returned unchanged. This method
			// raises no exception.
			bool  bRetVal = WrapSerialTransport.IsOpen(SerialInterfaceName, SerialInterfaceType, out uiHandle);
			return bRetVal;
		}

		public void  Close(uint uiHandle)
		{
			// Unlike Open, the exception here carries the low 16 bits of the native return code.
			UInt32 uiRetVal = WrapSerialTransport.Close(uiHandle);
			if(uiRetVal != (UInt32)constants.CC_ID.CC_NO_ERROR)
			{
				// throw custom exception
				CCustomException oX = CCustomExceptionHandler.CreateException(uiRetVal & 0XFFFF, this.GetType().ToString(), "Close", Environment.StackTrace.ToString());
				throw oX;
			}
            return;
		}

		/// <summary>
		/// List connected serial devices.
		/// </summary>
		/// <param name="alDeviceList">Information of the connected devices</param>
		public void ListConnectedDevices(out ArrayList alDeviceList)
		{
			// A fresh list on every call, so entries from an earlier listing never carry over.
			m_alDeviceList = new ArrayList();

			// cast the callback method
			DAddDeviceInfo pfAddDeviceInfo = new DAddDeviceInfo(this.AddDeviceInfo);

			// The native call reports each device through AddDeviceInfo. The out list is assigned
			// only when the call returns CC_NO_ERROR.
			UInt32 uiRetVal = WrapSerialTransport.ListConnectedDevices(pfAddDeviceInfo);
			if(uiRetVal != (UInt32)constants.CC_ID.CC_NO_ERROR)
			{
				// throw custom exception
				CCustomException oX = CCustomExceptionHandler.CreateException(uiRetVal & 0XFFFF, this.GetType().ToString(), "ListConnectedDevices", Environment.StackTrace.ToString());
				throw oX;
			}
			alDeviceList = m_alDeviceList;
			return;
		}

		/// <summary>
		/// Appends one device string per callback, in the order the native side reports them.
		/// </summary>
		private void AddDeviceInfo(String strDeviceInfo)
		{
			// add the parameter to the list
			m_alDeviceList.Add(strDeviceInfo);
		}
	}
}
