/*
 * Builds CCustomException objects tagged with the ErrorLogging source, with the location written
 * as "ClassName, FunctionName".
 */
using System;
using custom_exception;

namespace ErrorLogging
{
    public class CCustomExceptionHandler
    {
        public static CCustomException CreateException(uint ErrorID, String ClassName, String FunctionName, String Trace)
        {
            CCustomException Error = new CCustomException(ErrorID, CELConstants.COMP_SOURCE, ClassName + CELConstants.COMMA_SPACE + FunctionName, Trace);
            return Error;
        }
    }
}
