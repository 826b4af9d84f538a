/*
 * Component name and separators used to build exception source and location strings.
 */
using custom_exception;

namespace CommunicationController
{
    public class CCCConstants
    {
        public const string COMP_SOURCE = "CommunicationController";
        public const string COMMA_SPACE = ", ";
        public const string PIPE = "|";
    }
}
