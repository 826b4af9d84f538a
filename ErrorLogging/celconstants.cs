/*
 * String constants for tagging and joining the fields of a log message.
 */
using System;

namespace ErrorLogging
{
    public class CELConstants
    {
        public const String COMP_SOURCE = "ErrorLogging";
        public const String COMMA_SPACE = ", ";
        public const String PIPE = "|";
    }
}
