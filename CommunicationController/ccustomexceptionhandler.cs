/*
 * Creates CCustomException objects stamped with this component's source name, for callers that
 * report native error codes.
 */
using System;
using custom_exception;

namespace CommunicationController
{
	public class CCustomExceptionHandler : CCustomException
	{
		public CCustomExceptionHandler()
		{
		}

		public static CCustomException CreateException(UInt32 ErrorID, string ClassName, string FunctionName, string Trace)
		{
			// Location text joins class and method names, e.g. "Ctrl, Open".
			CCustomException  oX = new CCustomException(ErrorID, CCCConstants.COMP_SOURCE, ClassName + CCCConstants.COMMA_SPACE + FunctionName, Trace);
			return oX;
		}
	}
}
