/*
 * Defines an exception type that carries a numeric error ID, plus static helpers that read, strip
 * and parse IDs packed into exception text with '|' as the separator. An ID travels as the text
 * before the first '|' in Exception.Source: GetErrorID reads that prefix, CheckErrorIDExsists
 * tests whether a '|' is there, and RemoveErrorID cuts the prefix off and writes the rest back
 * into Source. ParseException turns an exception into ID, source, message and stack-trace outputs.
 * For an exact CCustomException it splits the instance's own message field; for any other
 * exception it calls RemoveErrorID and joins the stack traces of the InnerException chain.
 * ThrowException packs the four stored fields into one '|'-joined message on a new exception, and
 * the nested HRESULT enum names the ID values that MapErrorIdToString and IsInternalID interpret.
 */
using System;

namespace custom_exception
{
    /// <summary>
    /// Keeps its ID, message, trace and source in private fields of its own, so the base
    /// Exception's Message, StackTrace and Source stay as the base class sets them. The ex-prefixed
    /// properties read and write only these fields.
    /// </summary>
    public class CCustomException : System.Exception
    {
        /// <summary>
        /// ParseException compares this string with GetType().FullName. It must spell out the real
        /// namespace and class name: renaming either one, or passing a subclass, sends even this
        /// type down the branch meant for ordinary exceptions.
        /// </summary>
        private const string CLASS_NAME = "custom_exception.CCustomException";
        /// <summary>
        /// Unsigned, so an ID can never be negative. ThrowException writes it as the first '|'
        /// field, and IsInternalID tests IDs of this type against 0x1000.
        /// </summary>
        private uint errorID;
        /// <summary>
        /// Backs exMessage and is separate from Exception.Message, which stays at the base default
        /// because the constructors call base() with no text. ParseException splits this field, not
        /// Message, when it handles a CCustomException.
        /// </summary>
        private string message;
        /// <summary>
        /// Backs exStackTrace and is separate from the runtime-filled Exception.StackTrace.
        /// ThrowException writes it as the last of the four joined fields.
        /// </summary>
        private string stackTrace;
        /// <summary>
        /// Backs exSource and is separate from Exception.Source. GetErrorID, CheckErrorIDExsists
        /// and RemoveErrorID read only the base Source, so they never see this field.
        /// </summary>
        private string source;

        /// <summary>
        /// Stores the error id for the custom exception
        /// </summary>
        [
        System.ComponentModel.Bindable(true),
        System.ComponentModel.Category("Customization"),
        System.ComponentModel.DefaultValue(0),
        System.ComponentModel.Description("Specifies the Error ID for the exception.")
        ]
        public uint ErrorID
        {
            get
            {
                return this.errorID;
            }
            // Any uint is accepted. Values with no matching HRESULT member are stored as given,
            // and MapErrorIdToString later shows them as plain digits.
            set
            {
                this.errorID = value;
            }
        }
        /// <summary>
        /// Stores the Message for the custom exception
        /// </summary>
        [
        System.ComponentModel.Bindable(true),
        System.ComponentModel.Category("Customization"),
        System.ComponentModel.DefaultValue(""),
        System.ComponentModel.Description("Specifies the Message for the exception.")
        ]
        public string exMessage
        {
            get
            {
                return this.message;
            }
            // Whatever is stored here is what ParseException splits on '|' for an exact
            // CCustomException. Text with fewer than four fields leaves its outputs untouched.
            set
            {
                this.message = value;
            }
        }
        /// <summary>
        /// Stores the Stack track for the custom exception
        /// </summary>
        [
        System.ComponentModel.Bindable(true),
        System.ComponentModel.Category("Customization"),
        System.ComponentModel.DefaultValue(""),
        System.ComponentModel.Description("Specifies the StackTrace for the exception.")
        ]
        public string exStackTrace
        {
            get
            {
                return this.stackTrace;
            }
            // Stored as plain text. ThrowException places it after the third '|', so a '|' inside
            // it adds one more field to the joined message.
            set
            {
                this.stackTrace = value;
            }
        }
        /// <summary>
        /// Stores the Source for the custom exception
        /// </summary>
        [
        System.ComponentModel.Bindable(true),
        System.ComponentModel.Category("Customization"),
        System.ComponentModel.DefaultValue(""),
        System.ComponentModel.Description("Specifies the Source for the exception.")
        ]
        public string exSource
        {
            get
            {
                return this.source;
            }
            // Setting this does not change Exception.Source. An ID prefix placed here is invisible
            // to GetErrorID, CheckErrorIDExsists and RemoveErrorID.
            set
            {
                this.source = value;
            }
        }
        /// <summary>
        /// Constructor
        /// </summary>
        public CCustomException()
            : base()
        {
            // Zero and empty strings match the DefaultValue attributes on the properties above, so
            // a designer treats a freshly built instance as having nothing set.
            this.errorID = 0;
            this.message = string.Empty;
            this.stackTrace = string.Empty;
            this.source = string.Empty;
        }
        /// <summary>
        /// The parameters come in the same order ThrowException joins the fields: ID, source,
        /// message, trace. Null strings are stored as given, and ThrowException's concatenation
        /// renders a null as empty text.
        /// </summary>
        public CCustomException(uint uErrorId, string source, string message, string trace)
            : base()
        {
            this.errorID = uErrorId;
            this.source = source;
            this.message = message;
            this.stackTrace = trace;
        }

        /// <summary>
        /// Splits the ID prefix off ex.Source: the text before the first '|' goes to s, and Source
        /// is overwritten with the rest. If Source has no '|', s gets the UNHANDLED_EXCEPTION code
        /// in decimal and Source is left alone. If Source is null, neither s nor Source is touched,
        /// so s keeps what the caller passed in. ParseException relies on this and reads ex.Source
        /// only after calling it.
        /// </summary>
        public static void RemoveErrorID(System.Exception ex, ref string s)
        {
            //the first token(seperated by the first "|") in the Source inidicates error ID
            if (ex.Source != null)
            {
                string strExc = ex.Source;
                // Only the first '|' counts. Later separators stay in the remainder written back
                // to Source.
                int iPos = strExc.IndexOf("|", 0);
                if (iPos != -1)
                {
                    // Example: Source "1234|ModA|x" gives s = "1234" and Source = "ModA|x". Source
                    // "|ModA" gives s = "" and Source = "ModA".
                    s = strExc.Substring(0, iPos);
                    // The length argument equals everything after the separator. A trailing '|'
                    // leaves an empty Source.
                    strExc = strExc.Substring(iPos + 1, strExc.Length - (iPos + 1));
                    ex.Source = strExc;
                }
                else
                {
                    // 0x0A45 becomes the decimal string "2629". ParseException parses that string
                    // back with Convert.ToUInt32, so it reports UNHANDLED_EXCEPTION for a Source
                    // with no prefix.
                    int iErr = (int)HRESULT.UNHANDLED_EXCEPTION;
                    s = iErr.ToString();
                }
            }
        }

        /// <summary>
        /// Returns true exactly when Source is non-null and holds a '|'. That is the same test
        /// RemoveErrorID and GetErrorID use. A true result says nothing about whether the prefix is
        /// numeric: for Source "|x" this returns true, yet GetErrorID would throw FormatException
        /// parsing the empty prefix.
        /// </summary>
        public static bool CheckErrorIDExsists(System.Exception ex)
        {
            if (ex.Source != null)
            {
                string strExc = ex.Source;
                int iPos = strExc.IndexOf("|", 0);
                if (iPos != -1)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Fills the four ref outputs from an exception. For an exact CCustomException it reads the
        /// '|'-separated message field. For any other exception it strips the ID from Source, takes
        /// Message and builds a trace from the whole InnerException chain. Outputs it does not
        /// reach keep the caller's values. In the second branch, ex.Source is changed in place as a
        /// side effect.
        /// </summary>
        public static void ParseException(System.Exception ex, ref uint uError, ref string sSource, ref string sMessage, ref string sStackTrace)
        {
            // This is an exact type-name match, not an is-check, so subclasses of CCustomException
            // take the else branch.
            if (ex.GetType().FullName.Equals(CLASS_NAME))
            {
                CCustomException cc = (CCustomException)ex;
                // Reads the private field through the cast, not Exception.Message, which holds
                // only the base default for this type.
                string strException = cc.message;
                System.Collections.ArrayList al = new System.Collections.ArrayList();
                // Tokenises on '|': "12|ModA|msg|trace" gives ["12","ModA","msg","trace"].
                // Adjacent separators yield an empty token, as "1||m|t" gives ["1","","m","t"]. A
                // trailing '|' adds no final empty token, and an empty message yields no tokens at
                // all.
                while (strException.Length > 0)
                {
                    int iPos = strException.IndexOf("|", 0);
                    // With no separator left, the remaining text is the last token, and the loop
                    // ends.
                    if (iPos == -1)
                    {
                        al.Add(strException);
                        break;
                    }
                    al.Add(strException.Substring(0, iPos));
                    strException = strException.Substring(iPos + 1, strException.Length - (iPos + 1));
                }
                // At least four tokens are needed. Extra tokens are ignored, so "1|S|M|a|b"
                // reports the trace as "a". With fewer than four tokens, none of the outputs are
                // assigned.
                if (al.Count >= 4)
                {
                    // The first token must parse as an unsigned decimal number. Empty or
                    // non-numeric text makes Convert.ToUInt32 throw FormatException before any
                    // output is set.
                    uError = System.Convert.ToUInt32(al[0]);
                    sSource = al[1].ToString();
                    sMessage = al[2].ToString();
                    sStackTrace = al[3].ToString();
                }
            }
            else
            {
                // Starts empty so that, if Source is null, RemoveErrorID leaves it empty and the
                // Convert.ToUInt32 call below throws FormatException.
                string sExcErr = string.Empty;
                // This must run before sSource is read: it strips the prefix from ex.Source, so
                // the output gets "ModA" rather than "1234|ModA". With no '|', sExcErr becomes
                // "2629" and uError becomes UNHANDLED_EXCEPTION.
                RemoveErrorID(ex, ref sExcErr);
                uError = System.Convert.ToUInt32(sExcErr);
                sSource = ex.Source;
                sMessage = ex.Message;
                // Cleared before the loop below appends to it, so a caller's previous trace text
                // is discarded in this branch.
                sStackTrace = string.Empty;

                System.Collections.ArrayList al = new System.Collections.ArrayList();
                // Walks from ex down through each InnerException, collecting traces from outermost
                // to innermost.
                for (System.Exception excpt = ex; excpt != null; excpt = excpt.InnerException)
                {
                    // Each exception in the chain needs a non-null StackTrace, which is set once
                    // it has been thrown. The call on a null trace would fail here.
                    string s = excpt.StackTrace.ToString();
                    al.Add(s);
                }

                int n = al.Count;
                // Joins the traces in reverse, innermost first, with a newline before each one.
                // For ex with one inner exception the result is newline, inner trace, newline,
                // outer trace.
                for (int i = n - 1; i >= 0; i--)
                {
                    sStackTrace += System.Environment.NewLine;
                    sStackTrace += (string)al[i];
                }
                // A closing newline follows the last trace. For a chain of n exceptions the text
                // therefore holds n + 1 newlines besides those inside the traces.
                sStackTrace += System.Environment.NewLine;
            }
        }

        /// <summary>
        /// Casts the number to HRESULT and returns the member name, so MapErrorIdToString(0x0A45)
        /// returns "UNHANDLED_EXCEPTION". A value with no member comes back as its decimal digits:
        /// 5 returns "5". Callers holding a uint ID must cast it to int first.
        /// </summary>
        public static string MapErrorIdToString(int ErrorID)
        {
            return ((HRESULT)ErrorID).ToString();
        }



        /// <summary>
        /// Returns the numeric prefix before the first '|' in ex.Source without changing Source,
        /// unlike RemoveErrorID. Source "1234|ModA" returns 1234. An empty or non-numeric prefix
        /// makes Convert.ToUInt32 throw FormatException.
        /// </summary>
        public static uint GetErrorID(System.Exception ex)
        {
            if (ex.Source != null)
            {
                string strExc = ex.Source;
                int iPos = strExc.IndexOf("|", 0);
                if (iPos != -1)
                {
                    return System.Convert.ToUInt32(strExc.Substring(0, iPos));
                }
                // No '|' in Source gives 0, the same value as HRESULT.S_OK, so a zero result
                // cannot tell "no ID" from an ID of 0.
                return 0;
            }
            // A null Source also gives 0, just as a Source without a '|' does.
            return 0;
        }


        /// <summary>
        /// Never returns normally. It wraps ex as the InnerException of a new plain exception with
        /// the same Message and throws that wrapper.
        /// </summary>
        public static void Rethrow(System.Exception ex)
        {

            System.Exception newEx = new System.Exception(ex.Message, ex);
            // Copying Source carries any "ID|" prefix onto the wrapper, so GetErrorID,
            // CheckErrorIDExsists and ParseException see the same ID on it as on ex.
            newEx.Source = ex.Source;
            // Because ex becomes the inner exception, a later ParseException on the wrapper joins
            // the traces of ex and of the wrapper in its output.
            throw newEx;
        }


        /// <summary>
        /// Despite its name, this builds and returns a new exception without throwing it, so the
        /// caller must throw the result. Example: ID 1234, source "ModA", message "bad", trace "t"
        /// give Message "1234|ModA|bad|t". That is the same four-field layout ParseException splits
        /// in its first branch.
        /// </summary>
        public System.Exception ThrowException()
        {
            System.Exception newEx = new System.Exception(
                                                            (System.Convert.ToString(errorID) + '|' + source + '|' +
                                                            message + '|' + stackTrace));
            // Source gets the bare source text with no "ID|" prefix. GetErrorID on the result
            // returns 0 unless the source itself contains a '|'.
            newEx.Source = source;
            return newEx;
        }

        /// <summary>
        /// Compares against 0x1000 (4096). Of the HRESULT members, only BEACON_COM_UNKNOWN
        /// (0x4005), MSG_QUEST_BLANK_DEVICE (0x1000), BLANK_DEVICE_SUCCESSFULL (0x1001),
        /// INVALID_DEVICE (0x1100) and DEVICE_NOT_FOUND (0x1120) pass. UNHANDLED_EXCEPTION (0x0A45)
        /// does not.
        /// </summary>
        public static bool IsInternalID(uint ErrorID)
        {
            return ErrorID >= 0x01000;
        }
        /// <summary>
        /// Backed by int, as MapErrorIdToString's cast requires. Members sit in hex blocks that
        /// usually start at a multiple of 0x10 plus one and share a name prefix. The values are not
        /// contiguous, so a number that falls in a gap maps back to digits rather than a name.
        /// </summary>
        public enum HRESULT
        {
            /// <summary>
            /// The only members below 0x0200. GetErrorID's fallback of 0 coincides with S_OK.
            /// </summary>
            S_OK = 0x0000,
            S_FALSE = 0x0001,

            /// <summary>
            /// This block runs 0x0200 to 0x0205. Its sibling BEACON_COM_UNKNOWN sits far away at
            /// 0x4005, declared further down.
            /// </summary>
            BEACON_COM_TIMEOUT = 0x0200,
            BEACON_COM_MEDIUM_UNSUPPORTED = 0x0201,
            BEACON_COM_UNAVAILABLE = 0x0202,
            BEACON_COM_REGISTRY_FAILURE = 0x0203,
            BEACON_COM_MUTEX_FAILURE = 0x0204,
            BEACON_COM_OS_COMM_FAILURE = 0x0205,

            /// <summary>
            /// The BEACON_PROTOCOL block is 0x0301 to 0x0304. Declaration order does not matter to
            /// the casts, so the numerically lower block that follows still maps correctly.
            /// </summary>
            BEACON_PROTOCOL_NO_RESPONSE = 0x0301,
            BEACON_PROTOCOL_BAD_CHECKSUM = 0x0302,
            BEACON_PROTOCOL_NO_MEMORY = 0x0303,
            BEACON_PROTOCOL_NACK = 0x0304,
            /// <summary>
            /// At 0x4005 this is the largest value in the enum. It passes IsInternalID even though
            /// the other BEACON_COM members do not.
            /// </summary>
            BEACON_COM_UNKNOWN = 0x4005,

            /// <summary>
            /// Values 0x0251 to 0x0265 fall numerically between the BEACON_COM and XCMP blocks,
            /// even though they are declared after BEACON_PROTOCOL.
            /// </summary>
            LOCKFAILURE = 0x0251,
            READFAILURE = 0x0252,
            CONNECTFAILURE = 0x0253,
            CLOSEFAILURE = 0x0254,
            SENDFAILURE = 0x0255,
            OSCOMMFAILURE = 0x0256,
            CCC_TIMEOUT = 0x0257,
            DEVICENOTPRESENT = 0x0258,
            OUTOFMEMORY = 0x0259,
            NONETWORKADAPTERS = 0x025a,
            ADAPTERBUFFEROVERFLOW = 0x025b,
            INVALIDADAPTERPARAMETER = 0x025c,
            ADAPTERNOTSUPPORTED = 0x025d,
            PROTOCOLNOTPRESENT = 0x025e,
            /// <summary>
            /// INVALID_ARGUMENT, further down, uses 0x0483. The two spellings map to different
            /// numbers, and MapErrorIdToString returns whichever one the value matches.
            /// </summary>
            INVALIDARGUMENT = 0x025f,
            PORTINUSE = 0x0260,
            ADDPROTOCOLFAILURE = 0x0261,
            GENERICFAILURE = 0x0262,
            SOCKETINVALID = 0x0263,
            UNKNOWNIPHELPERERROR = 0x0264,
            NODATA = 0x0265,

            /// <summary>
            /// This block runs 0x0291 to 0x02a2. The two XCMP entries after the blank line continue
            /// it at 0x02a3 and 0x02a4.
            /// </summary>
            XCMP_ERROR_RESULT_FAILURE = 0x0291,
            XCMP_ERROR_RESULT_INCORRECT_MODE = 0x0292,
            XCMP_ERROR_RESULT_UNPACK_REPLY_FAILURE = 0x0293,
            XCMP_ERROR_RESULT_OPCODE_NOT_SUPPORTED = 0x0294,
            XCMP_ERROR_RESULT_INVALID_PARAMETER = 0x0295,
            XCMP_ERROR_RESULT_SECURITY_LOCKED = 0x0296,
            XCMP_ERROR_RESULT_SOFTPOT_OPERATION_NOT_SUPPORTED = 0x0297,
            XCMP_ERROR_RESULT_SOFTPOT_TYPE_NOT_SUPPORTED = 0x0298,
            XCMP_ERROR_RESULT_SOFTPOT_VALUE_OUT_OF_RANGE = 0x0299,
            XCMP_ERROR_RESULT_FLASH_WRITE_FAILURE = 0x029a,
            XCMP_ERROR_RESULT_ISH_ITEM_NOT_FOUND = 0x029b,
            XCMP_ERROR_RESULT_ISH_OFFSET_OUT_OF_RANGE = 0x029c,
            XCMP_ERROR_RESULT_ISH_INSUFFICIENT_PARTITION_SPACE = 0x029d,
            XCMP_ERROR_RESULT_ISH_PARTITION_DOES_NOT_EXIST = 0x029e,
            XCMP_ERROR_RESULT_ISH_PARTITION_READ_ONLY = 0x029f,
            XCMP_ERROR_RESULT_ISH_REORG_NEEDED = 0x02a0,
            XCMP_ERROR_RESULT_BUFFER_SIZE_NOT_ENOUGH = 0x02a1,
            XCMP_ERROR_RESULT_REPLY_TOO_BIG = 0x02a2,

            XCMP_GENERICFAILURE = 0x02a3,
            XCMP_OUTOFMEMORY = 0x02a4,

            /// <summary>
            /// RAI runs 0x02b1 to 0x02b7, RCI 0x02e1 to 0x02e8, XNL 0x0311 to 0x031d and RTI 0x0341
            /// to 0x034a. Each block ends with its own GENERICFAILURE and OUTOFMEMORY pair, so
            /// these names differ per block in both spelling and value.
            /// </summary>
            RAI_NOT_INITIALIZED = 0x02b1,
            RAI_ALREADY_INITIALIZED = 0x02b2,
            RAI_CLOSE_NOT_REQUIRED = 0x02b3,
            RAI_INVALID_PDU_LENGTH = 0x02b4,
            RAI_UNABLE_TO_SWITCH_MODE = 0x02b5,

            RAI_GENERICFAILURE = 0x02b6,
            RAI_OUTOFMEMORY = 0x02b7,

            RCI_NOT_INITIALIZED = 0x02e1,
            RCI_ALREADY_INITIALIZED = 0x02e2,
            RCI_READ_ISH_TYPE_SET_FAILED = 0x02e3,
            RCI_READ_ISH_ID_SET_FAILED = 0x02e4,
            RCI_READ_ISH_ITEM_FAILED = 0x02e5,
            RCI_CLOSE_NOT_REQUIRED = 0x02e6,

            RCI_GENERICFAILURE = 0x02e7,
            RCI_OUTOFMEMORY = 0x02e8,

            XNL_CLOSE_NOT_REQUIRED = 0x0311,
            XNL_NOT_INITIALIZED = 0x0312,
            XNL_MUTEX_FAILURE = 0x0313,
            XNL_OS_FAILURE = 0x0314,
            XNL_SEND_MESSAGE_FAILURE = 0x0315,
            XNL_RECV_MESSAGE_FAILURE = 0x0316,
            XNL_INVALID_DATA = 0x0317,
            XNL_CONNECT_FAILURE = 0x0318,
            XNL_ALREADY_CONNECTED = 0x0319,
            XNL_NOT_DUAL_BOARD = 0x031a,
            XNL_INVALID_ARGUMENT = 0x031b,

            XNL_GENERICFAILURE = 0x031c,
            XNL_OUTOFMEMORY = 0x031d,

            RTI_NOT_INITIALIZED = 0x0341,
            RTI_ALREADY_INITIALIZED = 0x0342,
            RTI_CLOSE_NOT_REQUIRED = 0x0343,
            RTI_NO_SYNC_DETECTED = 0x0344,
            RTI_INVALID_PRODUCT = 0x0345,
            RTI_INVALID_SOFTPOT = 0x0346,
            RTI_INVALID_TESTPATTERN = 0x0347,
            RTI_P1LP_INVALIDARG = 0x0348,

            RTI_GENERICFAILURE = 0x0349,
            RTI_OUTOFMEMORY = 0x034a,

            /// <summary>
            /// This block starts at 0x0401 and runs without a gap to 0x048D. Several of its names
            /// have near-twins elsewhere that carry other values.
            /// </summary>
            INVALID_PRODUCT = 0x0401,
            INVALID_MODELNUM = 0x0402,
            INVALID_CPVER = 0x0403,
            /// <summary>
            /// SERIALNUM_NOT_MATCH (0x0503) and SERIAL_NUM_NO_MATCH (0x0666) are separate members,
            /// so code testing for one value does not match the others.
            /// </summary>
            SERIALNUM_NOTMATCH = 0x0404,
            SERIALNUM_MATCH = 0x0405,
            MODEL_NOTMATCH = 0x0406,
            INVALID_PASSWORD = 0x0407,
            INVALID_TAGNAME = 0x0408,
            NOTHISATTRIBUTE = 0x0409,
            NOTFOUNDINTYPEXML = 0x040a,
            WRONGINTYPEXML = 0x040b,
            NOTFOUNDINPACKXML = 0x040c,
            WRONGINPACKXML = 0x040d,
            LOADRANGEVALIDXMLERROR = 0x040e,
            RANGEVALIDXMLFORMATERROR = 0x040f,
            LOADVALIDAVAILXMLERROR = 0x0410,
            AVAILXMLFORMATERROR = 0x0411,
            /// <summary>
            /// NULL_DATA is a different member at 0x06f4, and NULL_STRING (0x0454) is yet another
            /// value.
            /// </summary>
            NULLDATA = 0x0412,
            WRONGTYPENAME = 0x0413,
            LACKLISTLETID = 0x0414,
            WRONGCODEPLUG = 0x0415,
            WRONGDEVICEDATA = 0x0416,
            EXCEPTIONINDEVICEINFO = 0x0417,
            CORRUPTCPFILE = 0x0418,
            NOAVAIABLE_FIELD = 0x0419,
            NO_SPACE_TO_ADD = 0x041a,
            NO_MORE_ITEMS_TO_BE_DELETED = 0x041b,
            UNKOWN_ISH_TYPE = 0x041c,
            /// <summary>
            /// Hex digit case has no effect: 0x041D and 0x041e are just the two values in sequence.
            /// </summary>
            GENERAL_EXCEPTION = 0x041D,
            INVALID_ISH_TYPE = 0x041e,
            WRONG_RETURN_VALUE_FROM_FLD = 0x041F,
            UNEXPECTED_CONV_STR = 0x0420,
            INVALID_REGIONID = 0x0421,
            UNDEFINEDCOMBINETYPE = 0x0422,
            PRODUCTNAMENOTFOUND = 0x0423,
            NODENOTFOUND = 0x0424,
            INVALIDATTRIBUTENAME = 0x0425,
            INVALIDGUICHOICE = 0x0426,
            INVALIDFIELDID = 0x0427,
            INVALIDFIELDVALUE = 0x0428,
            UNDEFINEDRANGETYPE = 0x0429,
            INVALIDRANGEFIXED = 0x042a,
            DEFAULTNOTFOUND = 0x042b,
            TAGNAMENOTFOUND = 0x042c,
            RANGENOTDEFINED = 0x042d,
            RANGETAGMISSING = 0x042e,
            OFFSETLENGTHNOTDEFINED = 0x042f,
            XMLFILENOTFOUND = 0x0430,
            HEXOUTOFRANGE = 0x0431,
            INVALIDLISTID = 0x0432,
            /// <summary>
            /// INVALID_PARAMETER at 0x047F is a separate member. The two names differ only by the
            /// underscore.
            /// </summary>
            INVALIDPARAMETER = 0x0433,
            INVALIDLISTLETID = 0x0434,
            INVALIDLISTLETLNK = 0x0435,
            LASTLISTLETNOTFOUND = 0x0436,

            INVALIDISHID = 0x0437,
            INVALIDTYPE = 0x0438,
            INSUFFICIENTISHID = 0x0439,
            LISTIDMISSING = 0x043a,
            LISTLETIDMISSING = 0x043b,
            INVALIDRANGE = 0x043c,
            WRONGARRAYLISTFORMAT = 0x043d,
            DEPENDENCYFAILED = 0x043e,
            ATTRDPDFAILED = 0x043f,
            VALUEDPDFAILED = 0x0440,
            VALUEOUTOFRANGE = 0x0441,
            DELETE_ITEM_FAILED = 0x0442,
            NEW_OPR_FAILED = 0x0443,
            INVALID_XML_CONTENT = 0x0444,
            INVALIDMERGEXMLFORMAT = 0x0445,
            NOTINHASHTABLE = 0x0446,
            DATATABLENOTEXIST = 0x0447,
            DATATABLEEXISTS = 0x0448,
            INVALID_BLK_SIZE = 0x0449,
            INVALID_HEX_STRING = 0x044a,
            FILE_NOT_FOUND = 0x044b,
            /// <summary>
            /// SYS_UNKNOWN_ERROR, UNKNOWN_ERROR (0x0662), UNKNOWN (0x0A44) and BEACON_COM_UNKNOWN
            /// (0x4005) are four distinct values.
            /// </summary>
            SYS_UNKNOWN_ERROR = 0x044c,
            INVALID_DISLIST_XML = 0x044d,
            INVALID_DATA_CONVERT = 0x044e,
            CREATE_XML_ELEMENT_FAILED = 0x044f,
            INVALID_ARRAY_LENGTH = 0x0450,
            INVALID_COMBINED_ISH = 0x0451,
            INVALID_GUI_DATA = 0x0452,
            INVALID_OCTAL_NUMBER = 0x0453,
            NULL_STRING = 0x0454,
            ALIAS_FIELD_MISSED = 0x0455,
            INVALID_PASTE_TARGET_POS = 0x0456,
            INVALID_XML_FORMAT = 0x0457,
            INVALID_LANGUAGE_FILE = 0x0458,
            TRY_TO_DEL_ALL_LANG_PKG = 0x0459,

            INVALID_RADIO_LANGUAGE_INFO = 0x045A,
            INEXISTENT_FILE = 0x045B,
            NO_PERMISSION = 0x045C,
            READ_FILE_FAILED = 0x045D,
            WRITE_FILE_FAILED = 0x045E,
            READONLY_FILE = 0x045F,
            OCCUPIED_BY_OTHERS = 0x0460,

            INSUFFICIENT_DISK_OR_WRITE_PROTECT = 0x0461,
            WRITE_DEVICE_FAILED = 0x0462,
            CLONE_DEVICE_FAILED = 0x0463,
            READ_DEVICE_FAILED = 0x0464,
            ADD_ITEM_FAILED = 0x0465,
            RETRIEVE_ITEM_FAILED = 0x0466,
            MODIFY_ITEM_FAILED = 0x0467,
            GET_DOC_FAILED = 0x0468,
            PASSWORD_CHECK_FAILED = 0x0469,
            RETRIEVE_RANGE_FAILED = 0x046A,
            GET_AVAIL_FAILED = 0x046B,
            MOVE_FAILED = 0x046C,
            PASTE_FAILED = 0x046D,
            GET_PRODNAME_FAILED = 0x046E,
            GET_UPDATEINFO_FAILED = 0x046F,
            CMP_SERIALNUM_FAILED = 0x0470,
            CMP_MODELNUM_FAILED = 0x0471,
            GET_LANGPACK_FAILED = 0x0472,
            READ_LANGPACK_FAILED = 0x0473,
            WRITE_LANGPACK_FAILED = 0x0474,
            DEL_LANGPACK_FAILED = 0x0475,
            CHK_LANGPACK_ADD_FAILED = 0x0476,
            NO_SPACE_TO_ADD_CHANNEL = 0x0477,
            NO_SPACE_TO_ADD_CHANNEL_IN_FOLDER = 0x0478,
            LOADMODELINFOXMLERROR = 0x0479,
            GET_IMAGEREF_FAILED = 0x047A,
            IMAGENOTFOUND = 0x047B,
            WRONG_ISH_TYPESET_DATA = 0x047C,
            DECRYPTFILEFAILED = 0x047D,
            ENCRYPTFILEFAILED = 0x047E,
            INVALID_PARAMETER = 0x047F,
            BADFIELDVALUE = 0x0480,
            LOW_BATTERY = 0x0481,
            LANGPACK_NOT_SUPPORTED = 0x0482,
            INVALID_ARGUMENT = 0x0483,
            UNDO_FAILED = 0x0484,
            INVALID_UNDO_LVLS = 0x0485,
            INVALID_REDO_LVLS = 0x0486,
            REDO_FAILED = 0x0487,
            UNMATCHEDSERIALNUM_FORLANGUAGEPACK = 0x0488,
            AUTO_RESET_FAILURE = 0x0489,
            BLANKBOARD_SERIALNUM = 0x048A,
            INVALID_PREDEFINED_VERSION = 0x048B,
            CP_SERVICE_BAD_CHECKSUM = 0x048C,
            INVALID_MDFINFO = 0x048D,
            /// <summary>
            /// Values jump here from 0x048D to 0x04AE, then 0x04C8 to 0x04CA, and resume at 0x0501.
            /// Numbers inside these gaps have no member.
            /// </summary>
            FEATURE_ALREADY_DISABLED = 0x04AE,
            CFS_APP_FEATURE_DISABLED_NPSPAC_READ = 0x04C8,
            CFS_APP_FEATURE_DISABLED_NPSPAC_OPEN = 0x04C9,
            CFS_APP_FEATURE_DISABLED_NAG25KHZ_WRITE = 0x04CA,
            NO_SIGNAL_INJECTED = 0x0501,
            INVALID_RANGE_FORMAT_SERIALNO = 0x0502,
            SERIALNUM_NOT_MATCH = 0x0503,
            TUNER_BLANKBOARD_SERIALNUM = 0x0504,
            CYPHER_SINGLEBOARD_CONFIGURATION = 0x0505,
            CYPHERBOARDCONFIGURATION_NOT_MATCH = 0x0506,
            RX_BLANKBOARD_SERIALNUM_TX_SERIALNUM_MATCH = 0x0507,
            RX_BLANKBOARD_SERIALNUM_TX_SERIALNUM_NOT_MATCH = 0x0508,
            TX_BLANKBOARD_SERIALNUM_RX_SERIALNUM_MATCH = 0x0509,
            TX_BLANKBOARD_SERIALNUM_RX_SERIALNUM_NOT_MATCH = 0x050A,
            CMP_CYPHERBOARDCONFIGURATION_FAILED = 0x050B,
            VALIDATE_SERIALUM_FAILED = 0x050C,
            NON_ANALOG_PERSONALITY = 0x050D,
            NON_DIGITAL_PERSONALITY = 0x050E,
            TUNER_RX_BLANKBOARD_SERIALNUM = 0x050F,
            TUNER_TX_BLANKBOARD_SERIALNUM = 0x0510,
            INVALID_VCBADC = 0x0511,
            /// <summary>
            /// These S_-prefixed members start at 0x0551 and are unrelated by value to S_OK and
            /// S_FALSE. The block runs to 0x0562, with IPNOTFOUND last.
            /// </summary>
            S_NOT_OPEN = 0x0551,
            S_INVALID_PARAMETER = 0x0552,
            S_MARSHAL_BUFFER_FAIL = 0x0553,
            S_NOT_FOUND_DB = 0x0554,
            S_NOT_MATRIX_DATABASE = 0x0555,
            S_ALLOC_MEM_FAIL = 0x0556,
            S_NOT_FOUND_EVENTSOURCE = 0x0557,
            S_INEXISTENT_REGISTRY_PATH = 0x0558,
            S_INEXISTENT_REGISTRY_VALUE = 0x0559,
            S_UNCOMPATIBLE_REGISTRY_VALUE = 0x055A,
            S_NOT_FOUND_COMMUNICATION = 0x055B,
            S_NOT_MATRIX_ARCHIVE_FILE = 0x055C,
            S_CREATE_DATABASE_FAILED = 0x055D,
            S_CREATE_REGKEY_FAILED = 0x055E,
            S_VERIFY_CUSTOMER_REGKEY_FAILED = 0x055F,
            E_ADAPTERP_INVALIDARAMETER = 0x0560,
            E_ADAPTER_OUTOFMEMORY = 0x0561,
            IPNOTFOUND = 0x0562,
            /// <summary>
            /// The block from 0x0651 runs to 0x071c, and 0x0751 starts the next one.
            /// </summary>
            CPSERV_RETURN_EMPTY_CHOICE = 0x0651,
            NOT_RETREIVE_DATA = 0x0652,
            NOT_EXTRACT_DATA = 0x0653,
            FAIL_TO_FORMAT = 0x0654,
            FAIL_READ_TREEXML = 0x0655,
            FAIL_CREATE_ARRAYLIST = 0x0656,
            NOT_GET_VALUE = 0x0657,
            UNKNOWN_VALUE = 0x0658,
            FAIL_CONVERT_TO_XMLDOC = 0x0659,
            FAIL_CREATE_XMLDOC = 0x065A,
            NOT_FIND_SPECCONTROL = 0x065B,
            FAIL_GET_TEXT_FROMRES = 0x065C,
            INVALID_VALUE_TOSELECT = 0x065D,
            NOT_GET_CLASS_TYPE = 0x065E,
            FAIL_CREATE_TREENODE = 0x065F,
            FAIL_ADD_CHILD = 0x0660,
            PANNEL_IS_NULL = 0x0661,
            UNKNOWN_ERROR = 0x0662,
            NOT_CREATE_CHILD_INSTANCE = 0x0663,
            CONTROL_HAVE_NO_FIELDID = 0x0664,
            INVALID_ITEM_SELECTED = 0x0665,
            SERIAL_NUM_NO_MATCH = 0x0666,
            MODEL_NUM_NO_MATCH = 0x0667,
            MSG_QUEST_WRITE_DEVICE = 0x0668,
            MSG_QUEST_CLONE_DEVICE = 0x0669,
            CAN_NOT_SAVE = 0x066a,
            CAN_NOT_OPEN_DOC = 0x066b,
            MSG_QUEST_CLOSE_DOC = 0x066c,
            UNABLE_CLONE = 0x066d,
            FAIL_TO_CREATE_INS = 0x066e,

            RECMNUITEM_NULL = 0x066f,
            RECMNUITEM_PARENT_NULL = 0x0670,
            FILENAME_NULL = 0x0671,
            FILENAME_LEGH_ZERO = 0x0672,
            NUM_OUTOF_RANGE = 0x0673,
            REGKEYNAME_NULL = 0x0674,
            FAIL_ADD_CP_ITEM = 0x0675,
            FAIL_GET_IMAGE = 0x0676,
            FAIL_ADD_EXCEED_LIMITAION = 0x0677,
            FAIL_DELETE_EXCEED_LIMITAION = 0x0678,
            FAIL_GET_TYPE = 0x0679,
            FAIL_GET_RANGE = 0x067A,
            FAIL_GET_TREENODE = 0x067B,
            DELETE_ITEMS = 0x067C,
            RESELECT_LIST_ITEM = 0x067D,
            VALIDATE_PASSWD_FAILED = 0x067E,
            FAIL_TO_GET_MULTIPLE_NODES = 0x067F,
            REOPEN_OPENED_MODIFIED_FILE = 0x0680,
            FAIL_POP_LISTVIEW = 0x0681,
            FAIL_MAP_CONTTROL_EVENT = 0x0682,
            FAIL_SELECT_IP_ADDRESS = 0x0683,
            ALIAS_LEN_LIMITATION = 0x0684,
            COMMON_PASTE_TIP = 0x0685,
            WRITE_DEVICE_SUCCESSFULL = 0x0686,
            CLONE_DEVICE_SUCCESSFULL = 0x0687,
            LANGUAGE_PACK_FAILED = 0x0688,
            SRCDES_NOT_MATCH = 0x0689,
            /// <summary>
            /// NOT_ENOUGH_MEMORY joins OUTOFMEMORY, XCMP_OUTOFMEMORY and OUT_OF_MEMORY (0x0B51) as
            /// separate memory-related values.
            /// </summary>
            NOT_ENOUGH_MEMORY = 0x068a,
            FAIL_TO_CREATE_PROGRESSBAR = 0x068b,
            LANGUAGE_PACK_TO_RADIO_FAILED = 0x068c,
            DEL_LANGUAGE_PACK_FROM_RADIO_FAILED = 0x068d,
            FAIL_LOAD_HELP_XML = 0x068e,
            FAIL_LOAD_HELP_XSL = 0x068f,
            FAIL_TRANSFORM = 0x0690,
            INVALID_TRANSFORM_PARAM = 0x0691,
            FAIL_BROWSER_NAVIGATE = 0x0692,
            FAIL_SET_CONTENT = 0x0693,
            HELP_NULL_DATA = 0x0694,
            FAIL_FILE_NOT_FOUND_XML = 0x0695,
            FAIL_FILE_NOT_FOUND_XSL = 0x0696,
            NO_DEVICE_CONNECTED = 0x0697,
            FAILED_TOLOAD_AVAILMEME = 0x0698,
            LOADLANGPACK_SUCCESS = 0x0699,
            DELETELANGPACK_SUCCESS = 0x069A,
            UNABLE_TOCLOSE_APP = 0x069B,
            BROWSER_DOC_NULL = 0x069C,
            FAIL_TOINIT_MENU = 0x069D,
            FAIL_TOMAP_MENUEVENT = 0x069E,
            FAIL_TOCHANGE_VIEW = 0x069F,
            FAIL_TOSHOWHIDE_HELPPANE = 0x06A0,
            FAIL_CREATE_CHILDFRAME = 0x06A1,
            FAIL_READ_DEVICE = 0x06A2,
            FAIL_TOGET_MENUTAG = 0x06A3,
            FAIL_TOCREATE_DIALOG = 0x06A4,
            FAIL_TODISPLAY_CONTEXMENU = 0x06A5,
            FAIL_TOPOPULATE_TREE = 0x06A6,
            FAIL_TORESET_MENU = 0x06A7,
            FAIL_TODELETE_FROMTREE = 0x06A8,
            FAIL_TOSORT_BYPOS = 0x06A9,
            FAIL_TOSORT_BYNAME = 0x06AA,
            FAIL_TOSORT_BYTYPE = 0x06AB,
            FAIL_COPYTO_CLIPBRD = 0x06ac,
            FAIL_PASTEFROM_CLIPBRD = 0x06ad,
            FAIL_TORENAME = 0x06ae,
            FAIL_TOGET_DEFAULTNAME = 0x06af,
            FAIL_TOINIT_CONFIGVIEW = 0x06b0,
            FAIL_TOLOAD_DATA = 0x06b1,
            FAIL_TOLOAD_CHOICES = 0x06b2,
            FAIL_TOSET_PRIORITY = 0x06b3,
            FAIL_TOCOPY_RXTX = 0x06b4,
            FAIL_TOSAVE_FIELDVAL = 0x06b5,
            FAIL_TOGET_FIELDVAL = 0x06b6,
            FAIL_TORESET_FIELDS = 0x06b7,
            FAIL_TODEL_FROMLIST = 0x06b8,
            FAIL_TOLOAD_FIELDVAL = 0x06b9,
            FAIL_FILE_NOTEXISTS = 0x06ba,
            FAIL_CLICK_INITIALIZE = 0x06bb,
            FAIL_INVFILENAME = 0x06bc,
            FAIL_TOGETLANG = 0x06bd,
            FAIL_TOGET_LANGCHOICES = 0x06be,
            FAIL_TOSAVE_REGISTRY = 0x06bf,
            FAIL_TOLOAD_FROMREGISTRY = 0x06c0,
            FAIL_TO_CREATE_REPDLG = 0x06c1,
            FAIL_TOMAP_REPDLG = 0x06c2,
            FAIL_NO_REPORTLANG = 0x06c3,
            FAIL_TO_LOAD_REPORTS = 0x06c4,
            FAIL_TO_DISPLAY_REP = 0x06c5,
            FAIL_REPORT_INFO_EMPTY = 0x06c6,
            FAIL_TO_GET_REPORT_INFO = 0x06c7,
            FAIL_REPORT_INFO_INVALID = 0x06c8,
            NOT_GET_REPORT_VALUE = 0x06c9,
            FAIL_TO_UPDATE_REP_VIEW = 0x06ca,
            FAIL_TOLOAD_SOUNDFILE = 0x06cb,
            FAIL_TOPLAY_SOUND = 0x06cc,
            INVALID_SOUND_TYPE = 0x06cd,
            FAIL_TOREDRAW_MENU = 0x06ce,
            FAIL_TOSET_MENUSIZE = 0x06cf,
            LANGUAGE_CHANGED = 0x06d0,
            FAIL_TOUPDATE_PBAR = 0x06d1,
            FAIL_WRITE_DEVICE = 0x06d2,
            FAIL_CLONE_DEVICE = 0x06d3,
            DUPLICATE_ALIAS = 0x06d4,
            FAIL_OPENARC_INUSE = 0x06d5,
            FAIL_HANDLE_MULTINST = 0x06d6,
            FAIL_HANDLE_MULTINST_SERIALIZATION = 0x06d7,
            FAIL_FILE_OPENBYDIFPROC = 0x06d8,
            FAILED_UPDATE_ALLVIEW = 0x06d9,
            FAIL_DECRYPT_FILE = 0x06da,
            CODEPLUG_CORRUPTED_OUTOFRANGE = 0x06db,
            CLONE_MODEL_NUM_NO_MATCH = 0x06dc,
            FAIL_SET_INDEX = 0x06dd,
            FAIL_TO_DETACH = 0x06de,
            VIEW_DIR_NOT_FOUND = 0x06df,
            VIEW_NAME_ALREADY_EXISTS = 0x06e0,
            FAIL_TO_LOAD_CUSTOM_NAME_CONTROLS = 0x06e1,
            FAIL_TO_VALIDATE_NAME = 0x06e2,
            FAIL_DUPLICATE_NAME = 0x06e3,
            FAIL_LOAD_CUSTOM_DIALOG_CONTROLS = 0x06e4,
            FAIL_LOAD_CUSTOM_LIST_BOX = 0x06e5,
            FAIL_FIND_CUSTOM_FILES = 0x06e6,
            FAIL_DELETE_CUSTOM_VIEW = 0x06e7,
            FAIL_MODIFY_CUSTOM_VIEW = 0x06e8,
            FAIL_ADD_CUSTOM_VIEW = 0x06e9,
            RECMNUITEM_VIEW_NULL = 0x06ea,
            RECMNUITEM_PARENT_VIEW_NULL = 0x06eb,
            FILENAME_VIEW_NULL = 0x06ec,
            FILENAME_LEGH_VIEW_ZERO = 0x06ed,
            FAIL_TOPOPULATE_VIEW_TREE = 0x06ee,
            FAIL_TOLOADCONFIG_VIEW = 0x06ef,
            FAIL_TO_ADD_ITEMS = 0x06f0,
            FAIL_TO_REMOVE_ITEMS = 0x06f1,
            FAIL_TO_REMOVE_DUPLICATES = 0x06f2,
            FAIL_TO_ENCRYPT_FILE = 0x06f3,
            NULL_DATA = 0x06f4,
            FAIL_TO_LOAD_LEFT_VIEW = 0x06f5,
            FILE_READ_ONLY = 0x06f6,
            FILE_IN_USE = 0x06f7,
            INSUFFICIENT_DISK_WRITE_PROTECTED = 0x06f8,
            FAIL_TO_WRITE_VIEW = 0x06f9,
            FAIL_TO_POPULATE_XMLDOC = 0x06fa,
            FAIL_TO_LOAD_VIEW_XML = 0x06fb,
            FAIL_TO_DEVICEUPDATE = 0x06fc,
            CHARACTER_NOT_ALLOWED = 0x06fd,
            VIEWS_DIR_NOT_PRESENT = 0x06fe,
            BLANK_VIEW_NOT_ALLOWED = 0x06ff,
            VIEW_CURRENTLY_IN_USE = 0x0700,
            DEVICE_UPDATE_SUCCSESFUL = 0x0701,
            FAILED_COPYRX_NOFIELD = 0x0702,
            MAX_CHARACTER_REACHED = 0x0703,
            FAIL_TO_REOCVERDEVICE = 0x0704,
            DEVICE_UPDATE_NOTNEEDED = 0x0705,
            DEVICE_RECOVER_SUCCSESFUL = 0x0706,
            NO_PACKAGE_AVAILABLE = 0x0707,
            FAIL_OPENCON_3TIMES = 0x0708,
            DEVICE_CORRECTION_NEEDED = 0x0709,
            FAIL_ADD_EXCEED_LIMITAION_ALLSYSCALL = 0x070A,
            FAIL_TO_FINALIZE = 0x070B,
            FAIL_TO_FINALIZE_RETRY3TIMES = 0x070C,
            FAIL_APPLICATION_BUSY = 0x070D,
            RECOVER_DEVICE_WARNING = 0x070E,
            FAIL_CREATE_CONTROL = 0x070F,
            FAIL_DELETE_CONTROL = 0x0710,
            FAIL_SHOW_HELP = 0x0711,
            FAIL_CUT_EXCEED_LIMITAION = 0x0712,
            FAIL_TOFIND_INCURARCH = 0x0713,
            SEARCHCONTENT_EMPTY = 0x0714,
            FAIL_TOSELECT_TREENODE = 0x0715,
            FAIL_INVALID_STRING = 0x0716,
            FAIL_TO_SET_FONT = 0x0717,
            FAIL_INVALID_RANGE = 0x0718,
            FAIL_TO_FIND_CHANNEL = 0x0719,
            GUI_VIEW_NAME_CHARACTER_ILLEGAL = 0x071a,
            GUI_COM_NOT_CONFIGURED = 0x071b,
            GUI_COM_NOT_DETECTED = 0x071c,
            /// <summary>
            /// This block runs 0x0751 to 0x0762.
            /// </summary>
            FAIL_TODO_INITIALZETUNINGSCR = 0x0751,
            MSG_QUEST_CHANGE_SCREEN_PROG_SOFTPOT = 0x0752,
            MSG_BER_SYNC_TERMINATED = 0x0753,
            FAIL_TOREAD_RSSI = 0x0754,
            FAIL_TO_UPDATE_MODIFIED_VALUES = 0x0755,
            FAIL_TO_TEST_RX_BER = 0x0756,
            FAIL_TO_PERFORM_LQC_START = 0x0757,
            FAIL_TO_PERFORM_RFT_START = 0x0758,
            FAIL_TO_PERFORM_FEG_AUTOTUNE = 0x0759,
            FAIL_TO_PERFORM_RX_REF_OSC_AUTOWARP = 0x075A,
            MSG_AUTO_WARP_SUCCESSFULL = 0x075B,
            MSG_QUEST_CONFIRM_PROG_SERIALNO = 0x075C,
            MSG_QUEST_CONFIRM_COPY_OTHER_BOARD_SERIALNO = 0x075D,
            WRITE_DEVICEINFOCONFIG_FAILED = 0x075E,
            TUNER_XNL_SEND_MESSAGE_FAILURE = 0x075F,
            TUNER_PROTOCOLNOTPRESENT = 0x0760,
            MSG_QUEST_CONFIRM_PABIAS_TUNING = 0x0761,
            MSG_QUEST_CONFIRM_KNM_TUNING = 0x0762,
            /// <summary>
            /// Runs from 0x0801 up to 0x0838 without a gap.
            /// </summary>
            FAIL_TO_CREATE_XUL_INSTANCE = 0x0801,
            FAIL_TO_INITIALIZE_XUL = 0x0802,
            FAIL_TO_LOAD_XML = 0x0803,
            FAIL_TO_LOAD_DOCUMENT = 0x0804,
            FAIL_TO_CREATE_CPANELTEMPLATE = 0x0805,
            FAIL_TO_CREATE_LABEL = 0x0806,
            FAIL_TO_CREATE_BUTTON = 0x0807,
            FAIL_TO_CREATE_GRID = 0x0808,
            FAIL_TO_CREATE_LISTBOX = 0x0809,
            FAIL_TO_CREATE_EDITBOX = 0x080a,
            FAIL_TO_CREATE_SPINEDIT = 0x080b,
            FAIL_TO_CREATE_CHECKBOX = 0x080c,
            FAIL_TO_CREATE_COMBOBOX = 0x080d,
            FAIL_TO_RETRIEVE_DATA_FROM_RESOURCE = 0x080e,
            FAIL_TO_PROCESS_FILE = 0x080f,
            FAIL_TO_PROCESS_CONTROLS = 0x0810,
            FAIL_TO_HANDLE_VBOX = 0x0811,
            FAIL_TO_HANDLE_HBOX = 0x0812,
            FAIL_TO_HANDLE_GRID = 0x0813,
            FAIL_TO_HANDLE_CONTROLS = 0x0814,
            INCORRECT_FILE_FORMAT = 0x0815,
            TAG_NOT_SUPPORTED = 0x0816,
            TYPE_NOT_SUPPORTED = 0x0817,
            CONTROL_NOT_SUPPORTED = 0x0818,
            CANNOT_FIND_FILE = 0x0819,
            TREE_NODE_NOT_FOUND = 0x081a,
            PANEL_NOT_FOUND_FOR_TREE_NODE = 0x081b,
            CANNOT_CREATE_AN_INSTANCE = 0x081c,
            INVALID_DATACONVERT = 0x081d,
            FAIL_TO_CREATE_INSTANCE = 0x081e,
            GRID_CONTROLS_NOT_FOUND = 0x081f,
            FAIL_TO_PROCESS_PANELS = 0x0820,
            FAIL_TO_CREATE_IPADDRESS = 0x0821,
            FAIL_TO_CREATE_RXTXSPINEDIT = 0x0822,
            PAINT_PANEL_FAILED = 0x0823,
            FAIL_TO_GET_PROGRAMMABLE_IDS = 0x0824,
            FAIL_TO_GET_GRID_CONTROLS = 0x0825,
            CONTROL_CREATION_FAILED = 0x0826,
            CONTROL_VISIBILITY_FAILED = 0x0827,
            VBOX_CONTROL_LAYOUT_FAILED = 0x0828,
            HBOX_CONTROL_LAYOUT_FAILED = 0x0829,
            RETRIEVE_FROM_CP_FAILED = 0x082A,
            FAILED_TO_GET_IDS = 0x082B,
            FAIL_TO_CREATE_PICTUREBOX = 0x082C,
            NULL_PASSED_IN = 0x082D,
            INCOMPATIBLE_FILE = 0x082E,
            INCOMPATIBLE_VIEW_FILE = 0x082f,
            FAIL_TO_PROCESS_CUSTOM_VIEW = 0x0830,
            FAIL_GET_EXPERT_TREE_VIEW = 0x0831,
            FAIL_TO_GET_CONTROL_IDS = 0x0832,
            FAIL_TO_GET_VIEW_VERSION = 0x0833,
            FAILED_TO_GET_CUSTOM_IDS = 0x0834,
            FAILED_TO_GET_EXPERT_VIEW = 0x0835,
            VIEW_FILE_NOT_FOUND = 0x0836,
            FAIL_TO_CREATE_SLIDERSPINEDIT = 0x0837,
            VALID_NODE_FAILED = 0x0838,
            /// <summary>
            /// Runs from 0x0901 to 0x0927.
            /// </summary>
            FAIL_REPORTS_PATH = 0x0901,
            FAIL_REPORTS_RESOURCE = 0x0902,
            FAIL_TO_CREATE_REP_INSTANCE = 0x0903,
            FAIL_TO_CREATE_REPVIEW = 0x0904,
            FAIL_TO_LOAD_SOURCE = 0x0905,
            FAIL_TO_INIT_REPORTS = 0x0906,
            FAIL_TO_GET_INFO = 0x0907,
            FAIL_TO_FIND_INFO = 0x0908,
            FAIL_TO_DISPLAY = 0x0909,
            FAIL_TO_GENERATE = 0x090A,
            FAIL_TO_MAP_REPEVNT = 0x090B,
            FAIL_TO_NAVIGATE = 0x090C,
            FAIL_TO_SAVEAS = 0x090D,
            FAIL_TO_WRITE = 0x090E,
            FAIL_TO_WRITE_HTML = 0x090F,
            FAIL_TO_LOAD_IMAGES = 0x0910,
            FAIL_TO_EMAIL = 0x0911,
            FAIL_TO_PRINT = 0x0912,
            FAIL_TO_PREVIEW = 0x0913,
            FAIL_TO_TRANSFORM = 0x0914,
            FAIL_TO_SET_REPORT = 0x0915,
            FAIL_CONTENT_EMPTY = 0x0916,
            FAIL_REPORT_NOTEXIST = 0x0917,
            FAIL_REPORT_UNKNOWN = 0x0918,
            FAIL_VIEW_NOTFOUND = 0x0919,
            FAIL_INFO_INVALID = 0x091A,
            FAIL_XSL_INVALID = 0x091B,
            FAIL_APPEND_DEALER = 0x091C,
            FAIL_HTML_ACCESS = 0x091D,
            FAIL_IMAGE_ACCESS = 0x091E,
            FAIL_IMAGE_NOTEXIST = 0x091F,
            FAIL_MAPI_SEND = 0x0920,
            FAIL_MAPI_ATTACH = 0x0921,
            FAIL_MAPI_RECIP = 0x0922,
            FAIL_MAPI_DEALLOC = 0x0923,
            FAIL_MAPI_FROM = 0x0924,
            FAIL_INVALID_PARAM = 0x0925,
            FAIL_GET_RESOURCE = 0x0926,
            FAIL_INVALID_FLOAT = 0x0927,
            /// <summary>
            /// Runs 0x0951 to 0x0958. The blocks that follow start at 0x09A1, 0x09F1 and 0x0A41.
            /// </summary>
            FAIL_TO_CONSTRUCT_SECURE = 0x0951,
            FAIL_TO_CONSTRUCT_ENCODE = 0x0952,
            FAIL_TO_CONSTRUCT_DECODE = 0x0953,
            NULL_REFERENCE_PASSED = 0x0954,
            FAIL_TO_ENCRYPT = 0x0955,
            FAIL_TO_DECRYPT = 0x0956,
            INCORRECT_BOM_DETECTED = 0x0957,
            FILE_DOES_NOT_EXSIST = 0x0958,
            NOT_CREATE_CONTRL = 0x09A1,
            FAIL_MSGBOX_RESIZE = 0x09A2,
            FAIL_TO_CENTER_BUTTONS = 0x09A3,
            FAIL_LOAD_STRING_FROM_RESFILE = 0x09A4,
            FAIL_TOCHANGE_FILECTRLTEXT = 0x09F1,
            FAIL_TOSHOW_FILEOPENDLG = 0x09F2,
            FAIL_TOSHOW_FILESAVEDLG = 0x09F3,
            FILE_NAME_TOOLONG = 0x09F4,
            FAIL_READONLY_FILE = 0x09F5,
            OVERWRITE_FAILED = 0x09F6,
            FAIL_SPACE_NOTENOUGH = 0x09F7,
            FAIL_GET_FREESPACE = 0x09F8,
            FAIL_TOLOAD_RESFILE = 0x0A41,
            FAIL_TOLOAD_IMAGERES = 0x0A42,
            FILE_DOESNOT_EXIST = 0x0A43,
            UNKNOWN = 0x0A44,
            /// <summary>
            /// RemoveErrorID falls back to this value when Source has no '|'. Renumbering it
            /// changes the ID ParseException reports for such exceptions.
            /// </summary>
            UNHANDLED_EXCEPTION = 0x0A45,

            /// <summary>
            /// Runs from 0x0B01 to 0x0B1F. The next block starts at 0x0B51 and continues to 0x0B77.
            /// </summary>
            FZI_FZAP_OPEN_PORT_FAILED = 0x0B01,
            FZI_FZAP_ALREADY_OPENED = 0x0B02,
            FZI_FZAP_NOT_OPENED = 0x0B03,
            FZI_FZAP_INIT_FAILED = 0x0B04,
            FZI_FZAP_PORT_ALREADY_CLOSED = 0x0B05,
            FZI_FZAP_CLOSE_PORT_FAILED = 0x0B06,
            FZI_INVALID_BOOTLOAD_FILE = 0x0B07,
            FZI_FZAP_BOOTLOAD_FAILED = 0x0B08,
            FZI_FZAP_UNLOCK_FAILED = 0x0B09,
            FZI_FZAP_ERASE_FAILED = 0x0B0A,
            FZI_FZAP_FLASHWITHLOAD_FAILED = 0x0B0B,
            FZI_FZAP_INVALID_FLASH_FILE = 0x0B0C,
            FZI_FZAP_INVALID_FLASH_SRECREP = 0x0B0D,
            FZI_FZAP_PREFLASH_FAILED = 0x0B0E,
            FZI_FZAP_POSTFLASH_FAILED = 0x0B0F,
            FZI_FZAP_WRITEMEMORY_FAILED = 0x0B10,
            FZI_FZAP_READWITHLOAD_FAILED = 0x0B11,
            FZI_FZAP_READMEMORY_FAILED = 0x0B12,
            FZI_FZAP_SAVE_FILE_FAILED = 0x0B13,
            FZI_FZAP_RESET_RADIO_FAILED = 0x0B14,
            FZI_FZAP_RAMDLVER_FAILURE = 0x0B15,
            FZI_FZAP_BOOTLOADERVER_FAILURE = 0x0B16,
            FZI_FZAP_IO_CONTROL_FAILED = 0x0B17,
            FZI_FZAP_RECV_BUFF_EMPTY_FAILURE = 0x0B18,
            FZI_FZAP_INVALID_SREC_FILE = 0x0B19,
            FZI_FZAP_FILE_NOT_EXIST = 0x0B1A,
            FZI_FZAP_MUTEX_FAILURE = 0x0B1B,
            FZI_FZAP_OS_FAILURE = 0x0B1C,
            FZI_NO_REPLY = 0x0B1D,
            FZI_REMOTECONNECTFAILURE = 0x0B1E,
            FZI_REMOTEDISCONNECTFAILURE = 0x0B1F,
            /// <summary>
            /// This value differs from OUTOFMEMORY (0x0259) and from the per-block OUTOFMEMORY
            /// members above.
            /// </summary>
            OUT_OF_MEMORY = 0x0B51,
            FZOPENFAILED = 0x0B52,
            FZCLOSEFAILED = 0x0B53,
            FZWRITEMEMORYFAILED = 0x0B54,
            FZWRITEFILESFAILED = 0x0B55,
            FZREADMEMORYFAILED = 0x0B56,
            FZREADPSDTFAILED = 0x0B57,
            FZREADSNFAILED = 0x0B58,
            FZRESETRADIOFAILED = 0x0B59,
            FZENTERREMOTEMODEFAILED = 0x0B5a,
            FZEXITREMOTEMODEFAILED = 0x0B5b,
            INVALIDINPUT = 0x0B5C,
            CPFILEMISSING = 0x0B5D,
            RAMDLOADERMISSING = 0x0B5E,
            STRUCTFILEMISSING = 0x0B5F,
            UPDATECODEPLUGFAILED = 0x0B60,
            UPDATEFIRMWAREFAILED = 0x0B61,
            GETAVAILPACKAGEFAILED = 0x0B62,
            RETRIEVEUPDATEINFOFAILED = 0x0B63,
            RECOVERDEVICEFAILED = 0x0B64,
            CHECKUPDATEINFOFAILED = 0x0B65,
            UPDATEDEVICEFAILED = 0x0B66,
            FWFILEMISSING = 0x0B67,
            PRESERVECODEPLUGFAILED = 0x0B68,
            PUTFILEINTOISHFAILED = 0x0B69,
            PROCESSPSDTSECTIONFAILED = 0x0B6A,
            CREATESTRUCTURETREEFAILED = 0x0B6B,
            UPDATEBLOCKFAILED = 0x0B6C,
            UPDATEFIELDFAILED = 0x0B6D,
            WRITEXMLTOISHFAILED = 0x0B6E,
            CVTHEXSTRINGTOBYTEFAILED = 0x0B6F,
            NULL_XML_NODE = 0x0B70,
            UPDATECPSTRUCTFAILED = 0x0B71,
            UPDATEBLOCKSTRUCTFAILED = 0x0B72,
            UPDATEFIELDSTRUCTFAILED = 0x0B73,
            PAK_FILE_CORRUPTED = 0x0B74,
            STRUCT_FILE_CORRUPT = 0x0B75,
            PAKFILECORRUPT = 0x0B76,

            SRECFILEMISSING = 0x0B77,

            /// <summary>
            /// Runs 0x0c01 to 0x0C06. The GUI group that follows is 0x0C51 to 0x0C53.
            /// </summary>
            NO_SIGNALS_CAPTURED = 0x0c01,
            FAIL_TO_READ_ERRORLOG = 0x0c02,
            FAIL_TO_TRACE_SIGNALS = 0x0c03,
            MSG_LISTEN_TERMINATED = 0x0c04,
            FAIL_TO_EXIT_ATMODE = 0x0c05,
            CYPHER_DUALBOARD_DETECTED = 0x0C06,

            FAIL_TO_CREATE_CONTROL_REGION = 0x0C51,
            GUI_FAIL_TO_DISPLAY_SPLASH = 0x0C52,
            GUI_FAIL_TO_CALC_CTRL_GRAPHICS_PATH = 0x0C53,
            /// <summary>
            /// Runs 0x0C81 to 0x0C88.
            /// </summary>
            LAI_INVALID_PARAMETER = 0x0C81,
            LAI_UNABLE_TO_LDAP_SSLINIT = 0x0C82,
            LAI_INVALID_LOGIN = 0x0C83,
            LAI_UNABLE_TO_CLOSE_LDAP = 0x0C84,
            LAI_UNABLE_TO_LDAP_SET_OPTION = 0x0C85,
            LAI_UNABLE_TO_LDAP_GET_OPTION = 0x0C86,
            LAI_UNABLE_TO_LDAP_CONNECT = 0x0C87,
            LAI_UNABLE_TO_LDAP_BIND_S = 0x0C88,

            /// <summary>
            /// LIC members run from 0x0CD1 to 0x0D83, the largest run in the enum.
            /// </summary>
            LIC_LM_NOCONFFILE = 0x0CD1,
            LIC_BADFILE = 0x0CD2,
            LIC_NOSERVER = 0x0CD3,
            LIC_MAXUSERS = 0x0CD4,
            LIC_NOFEATURE = 0x0CD5,
            LIC_NOSERVICE = 0x0CD6,
            LIC_NOSOCKET = 0x0CD7,
            LIC_BADCODE = 0x0CD8,
            LIC_NOTTHISHOST = 0x0CD9,
            LIC_LONGGONE = 0x0CDA,
            LIC_BADDATE = 0x0CDB,
            LIC_BADCOMM = 0x0CDC,
            LIC_NO_SERVER_IN_FILE = 0x0CDD,
            LIC_BADHOST = 0x0CDE,
            LIC_CANTCONNECT = 0x0CDF,
            LIC_CANTREAD = 0x0CE0,
            LIC_CANTWRITE = 0x0CE1,
            LIC_NOSERVSUPP = 0x0CE2,
            LIC_SELECTERR = 0x0CE3,
            LIC_SERVBUSY = 0x0CE4,
            LIC_OLDVER = 0x0CE5,
            LIC_CHECKINBAD = 0x0CE6,
            LIC_BUSYNEWSERV = 0x0CE7,
            LIC_USERSQUEUED = 0x0CE8,
            LIC_SERVLONGGONE = 0x0CE9,
            LIC_TOOMANY = 0x0CEA,
            LIC_CANTREADKMEM = 0x0CEB,
            LIC_CANTREADVMUNIX = 0x0CEC,
            LIC_CANTFINDETHER = 0x0CED,
            LIC_NOREADLIC = 0x0CEE,
            LIC_TOOEARLY = 0x0CEF,
            LIC_NOSUCHATTR = 0x0CF0,
            LIC_BADHANDSHAKE = 0x0CF1,
            LIC_CLOCKBAD = 0x0CF2,
            LIC_FEATQUEUE = 0x0CF3,
            LIC_FEATCORRUPT = 0x0CF4,
            LIC_BADFEATPARAM = 0x0CF5,
            LIC_FEATEXCLUDE = 0x0CF6,
            LIC_FEATNOTINCLUDE = 0x0CF7,
            LIC_CANTMALLOC = 0x0CF8,
            LIC_NEVERCHECKOUT = 0x0CF9,
            LIC_BADPARAM = 0x0CFA,
            LIC_NOKEYDATA = 0x0CFB,
            LIC_BADKEYDATA = 0x0CFC,
            LIC_FUNCNOTAVAIL = 0x0CFD,
            LIC_DEMOKIT = 0x0CFE,
            LIC_NOCLOCKCHECK = 0x0CFF,
            LIC_BADPLATFORM = 0x0D00,
            LIC_DATE_TOOBIG = 0x0D01,
            LIC_EXPIREDKEYS = 0x0D02,
            LIC_NOFLEXLMINIT = 0x0D03,
            LIC_NOSERVRESP = 0x0D04,
            LIC_CHECKOUTFILTERED = 0x0D05,
            LIC_NOFEATSET = 0x0D06,
            LIC_BADFEATSET = 0x0D07,
            LIC_CANTCOMPUTEFEATSET = 0x0D08,
            LIC_SOCKETFAIL = 0x0D09,
            LIC_SETSOCKFAIL = 0x0D0A,
            LIC_BADCHECKSUM = 0x0D0B,
            LIC_SERVBADCHECKSUM = 0x0D0C,
            LIC_SERVNOREADLIC = 0x0D0D,
            LIC_NONETWORK = 0x0D0E,
            LIC_NOTLICADMIN = 0x0D0F,
            LIC_REMOVETOOSOON = 0x0D10,
            LIC_BADVENDORDATA = 0x0D11,
            LIC_LIBRARYMISMATCH = 0x0D12,
            LIC_NONETOBORROW = 0x0D13,
            LIC_NOBORROWSUPP = 0x0D14,
            LIC_LM_NOTONSERVER = 0x0D15,
            LIC_LM_BORROWLOCKED = 0x0D16,
            LIC_BAD_TZ = 0x0D17,
            LIC_OLDVENDORDATA = 0x0D18,
            LIC_LOCALFILTER = 0x0D19,
            LIC_LM_ENDPATH = 0x0D1A,
            LIC_LM_VMS_SETIMR_FAILED = 0x0D1B,
            LIC_LM_INTERNAL_ERROR = 0x0D1C,
            LIC_LM_BAD_VERSION = 0x0D1D,
            LIC_LM_NOADMINAPI = 0x0D1E,
            LIC_LM_NOFILEOPS = 0x0D1F,
            LIC_LM_NODATAFILE = 0x0D20,
            LIC_LM_NOFILEVSEND = 0x0D21,
            LIC_LM_BADPKG = 0x0D22,
            LIC_LM_SERVOLDVER = 0x0D23,
            LIC_LM_USERBASED = 0x0D24,
            LIC_LM_NOSERVCAP = 0x0D25,
            LIC_LM_OBJECTUSED = 0x0D26,
            LIC_LM_MAXLIMIT = 0x0D27,
            LIC_LM_BADSYSDATE = 0x0D28,
            LIC_LM_PLATNOTLIC = 0x0D29,
            LIC_LM_FUTURE_FILE = 0x0D2A,
            LIC_LM_DEFAULT_SEEDS = 0x0D2B,
            LIC_LM_SERVER_REMOVED = 0x0D2C,
            LIC_LM_POOL = 0x0D2D,
            LIC_LM_LGEN_VER = 0x0D2E,
            LIC_LM_NOT_THIS_HOST = 0x0D2F,
            LIC_LM_HOSTDOWN = 0x0D30,
            LIC_LM_VENDOR_DOWN = 0x0D31,
            LIC_LM_CANT_DECIMAL = 0x0D32,
            LIC_LM_BADDECFILE = 0x0D33,
            LIC_LM_REMOVE_LINGER = 0x0D34,
            LIC_LM_RESVFOROTHERS = 0x0D35,
            LIC_LM_BORROW_ERROR = 0x0D36,
            LIC_LM_TSOK_ERR = 0x0D37,
            LIC_LM_BORROW_TOOLONG = 0x0D38,
            LIC_LM_UNBORROWED_ALREADY = 0x0D39,
            LIC_LM_SERVER_MAXED_OUT = 0x0D3A,
            LIC_LM_NOBORROWCOMP = 0x0D3B,
            LIC_LM_BORROW_METEREMPTY = 0x0D3C,
            LIC_LM_NOBORROWMETER = 0x0D3D,
            LIC_LM_NODONGLE = 0x0D3E,
            LIC_LM_NORESLINK = 0x0D3F,
            LIC_LM_NODONGLEDRIVER = 0x0D40,
            LIC_LM_FLEXLOCK2CKOUT = 0x0D41,
            LIC_LM_SIGN_REQ = 0x0D42,
            LIC_LM_PUBKEY_ERR = 0x0D43,
            LIC_LM_NOTRLSUPPORT = 0x0D44,
            LIC_LM_BORROW_LINGER_ERR = 0x0D45,
            LIC_LM_BORROW_EXPIRED = 0x0D46,
            LIC_LM_MUST_BE_LOCAL = 0x0D47,
            LIC_LM_BORROW_DOWN = 0x0D48,
            LIC_LM_FLOATOK_ONEHOSTID = 0x0D49,
            LIC_LM_BORROW_DELETE_ERR = 0x0D4A,
            LIC_LM_BORROW_RETURN_EARLY_ERR = 0x0D4B,
            LIC_LM_BORROW_RETURN_SERVER_ERR = 0x0D4C,
            LIC_LM_CANT_CHECKOUT_JUST_PACKAGE = 0x0D4D,
            LIC_LM_COMPOSITEID_INIT_ERR = 0x0D4E,
            LIC_LM_COMPOSITEID_ITEM_ERR = 0x0D4F,
            LIC_LM_BORROW_MATCH_ERR = 0x0D50,
            LIC_LM_NULLPOINTER = 0x0D51,
            LIC_LM_BADHANDLE = 0x0D52,
            LIC_LM_EMPTYSTRING = 0x0D53,
            LIC_LM_BADMEMORYACCESS = 0x0D54,
            LIC_LM_NOTSUPPORTED = 0x0D55,
            LIC_LM_NULL_JOB_HANDLE = 0x0D56,
            LIC_LM_EVENTLOG_INIT_ERR = 0x0D57,
            LIC_LM_EVENTLOG_DISABLED = 0x0D58,
            LIC_LM_EVENTLOG_WRITE_ERR = 0x0D59,
            LIC_LM_BADINDEX = 0x0D5A,
            LIC_LM_TIMEOUT = 0x0D5B,
            LIC_LM_BADCOMMAND = 0x0D5C,
            LIC_LM_SOCKET_BROKEN_PIPE = 0x0D5D,
            LIC_LM_INVALID_SIGNATURE = 0x0D5E,
            LIC_LM_UNCOUNTED_NOT_SUPPORTED = 0x0D5F,
            LIC_LM_REDUNDANT_SIGNATURES = 0x0D60,
            LIC_LM_BADCODE_V71_LK = 0x0D61,
            LIC_LM_BADCODE_V71_SIGN = 0x0D62,
            LIC_LM_BADCODE_V80_LK = 0x0D63,
            LIC_LM_BADCODE_V80_SIGN = 0x0D64,
            LIC_LM_BADCODE_V81_LK = 0x0D65,
            LIC_LM_BADCODE_V81_SIGN = 0x0d66,
            LIC_LM_BADCODE_V81_SIGN2 = 0x0d67,
            LIC_LM_BADCODE_V84_LK = 0x0d68,
            LIC_LM_BADCODE_V84_SIGN = 0x0d69,
            LIC_LM_BADCODE_V84_SIGN2 = 0x0d6a,
            LIC_LM_LK_REQ = 0x0D6B,
            LIC_LM_BADAUTH = 0x0D6C,
            LIC_LM_REPAIR_NEEDED = 0x0D6D,
            LIC_LM_TS_OPEN = 0x0D6E,
            LIC_LM_BAD_FULFILLMENT = 0x0D6F,
            LIC_LM_BAD_ACTREQ = 0x0D70,
            LIC_LM_TS_NO_FULFILL_MATCH = 0x0D71,
            LIC_LM_BAD_ACT_RESP = 0x0D72,
            LIC_LM_CANTRETURN = 0x0D73,
            LIC_LM_RETURNEXCEEDSMAX = 0x0D74,
            LIC_LM_NO_REPAIRS_LEFT = 0x0D75,
            LIC_LM_NOT_ALLOWED = 0x0D76,
            LIC_LM_ENTLEXCLUDE = 0x0D77,
            LIC_LM_ENTLNOTINCLUDE = 0x0D78,
            LIC_LM_ACTIVATION = 0x0D79,
            LIC_LM_TS_BADDATE = 0x0D7A,
            LIC_FLEX_NOFEATURE = 0x0D7B,
            LIC_FLEX_AUTH_NOT_FOUND = 0x0D7C,
            LIC_FLEX_INVALID_PARAM = 0x0D7D,
            LIC_INVALID_PARAM = 0x0D7E,
            LIC_FEATURE_NOT_FOUND = 0x0D7F,
            LIC_FAILED_CREATE_DIALOG = 0x0D80,
            LIC_FAILED_GEN_AUTH = 0x0D81,
            LIC_FAILED_COPY = 0x0D82,
            LIC_FAILED_VALIDATE = 0x0D83,
            /// <summary>
            /// Runs from 0x0DD5 to 0x0E05, including RESERVED entries that hold their places in the
            /// sequence.
            /// </summary>
            SFC_LM_TS_BASE_ERROR = 0x0DD5,
            SFC_LM_TS_BADPARAM = 0x0DD6,
            SFC_LM_TS_CANTMALLOC = 0x0DD7,
            SFC_LM_TS_OPEN_ERROR = 0x0DD8,
            SFC_LM_TS_CLOSE_ERROR = 0x0DD9,
            SFC_LM_TS_INIT = 0x0DDA,
            SFC_LM_TS_ACT_GEN_REQ = 0x0DDB,
            SFC_LM_TS_RETURN_GEN_REQ = 0x0DDC,
            SFC_LM_TS_REPAIR_GEN_REQ = 0x0DDD,
            SFC_LM_TS_RESERVED_9 = 0x0DDE,
            SFC_LM_TS_DELETE = 0x0DDF,
            SFC_LM_TS_CANT_FIND = 0x0DE0,
            SFC_LM_TS_INTERNAL_ERROR = 0x0DE1,
            SFC_LM_TS_RESERVED_13 = 0x0DE2,
            SFC_LM_TS_INVALID_INDEX = 0x0DE3,
            SFC_LM_TS_RESERVED_15 = 0x0DE4,
            SFC_LM_TS_NO_ASR_FOUND = 0x0DE5,
            SFC_LM_TS_UPDATING_TS = 0x0DE6,
            SFC_LM_TS_SEND_RECEIVE = 0x0DE7,
            SFC_LM_TS_PROCESS_RESP = 0x0DE8,
            SFC_LM_TS_UNKNOWN_RESP = 0x0DE9,
            SFC_LM_TS_ASR_LOAD_ONCE = 0x0DEA,
            SFC_LM_TS_RESERVED_22 = 0x0DEB,
            SFC_LM_TS_SHORT_CODE_PENDING = 0x0DEC,
            SFC_LM_TS_SHORT_CODE_ACT_CREATE = 0x0DED,
            SFC_LM_TS_SHORT_CODE_REPAIR_CREATE = 0x0DEE,
            SFC_LM_TS_SHORT_CODE_RETURN_CREATE = 0x0DEF,
            SFC_LM_TS_SHORT_CODE_CANCEL = 0x0DF0,
            SFC_LM_TS_SHORT_CODE_PROCESS = 0x0DF1,
            SFC_LM_TS_SHORT_CODE_UNSUPPORTED = 0x0DF2,
            SFC_LM_TS_LOAD = 0x0DF3,
            SFC_LM_TS_FR_DISABLE = 0x0DF4,
            SFC_LM_TS_TIMEDOUT = 0x0DF5,
            SFC_LM_TS_INSUFFICIENT_RESOURCE = 0x0DF6,
            SFC_LM_TS_INVALID_REQUEST_TYPE = 0x0DF7,
            SFC_LM_TS_NO_MATCHING_FULFILLMENT = 0x0DF8,
            SFC_LM_TS_INVALID_REQUEST = 0x0DF9,
            SFC_LM_TS_RETURN_OUT_OF_CHAIN = 0x0DFA,
            SFC_LM_TS_MAX_COUNT_EXCEEDED = 0x0DFB,
            SFC_LM_TS_INSUFFICIENT_REPAIR_COUNT = 0x0DFC,
            SFC_LM_TS_OPERATIONS = 0x0DFD,
            SFC_LM_TS_CONNECTION_FAILED = 0x0DFE,
            SFC_LM_TS_SSL_ERROR = 0x0DFF,
            SFC_LM_TS_RETURN_INCOMPLETE = 0x0E00,
            SFC_LM_TS_LOCAL_REPAIR = 0x0E01,
            SFC_LM_TS_UNSUPPORTED_REQUEST_VERSION = 0x0E02,
            SFC_LM_TS_UNSUPPORTED = 0x0E03,
            SFC_LM_TS_CONFIGURATION = 0x0E04,
            SFC_LM_TS_NO_PRODUCT_SET = 0x0E05,


            /// <summary>
            /// Picks up at 0x0E06, right after the previous block, and continues up to 0x0E29
            /// across the blank lines.
            /// </summary>
            SFC_INTERNERROR_FAILED_CREATE_LICSPEC = 0x0E06,
            SFC_INTERNERROR_FAILED_POPULATE_TS = 0x0E07,
            SFC_INTERNERROR_INVALID_INDEX = 0x0E08,
            SFC_INTERNERROR_NO_CALLBACK_HANDLER = 0x0E09,

            SFC_FULFILLMENTS_QUERY_FAILED = 0x0E0A,
            SFC_NO_LICENSES_LEFT = 0x0E0B,
            SFC_EID_ALREADY_REGISTERED_TO_SERIAL_NUM = 0x0E0C,
            SFC_SERVER_FAIL_RESPONSE = 0x0E0D,
            SFC_ENTITLEMENTS_QUERY_FAILED = 0x0E0E,
            SFC_HAS_REGISTER_IN_TS = 0x0E0F,
            SFC_FAILED_GET_FEATURE = 0x0E10,
            SFC_FAILED_GET_LICENSE = 0x0E11,
            SFC_FAILED_CONNECT = 0x0E12,
            SFC_FAILED_REGISTER = 0x0E13,
            SFC_FAILED_RETURN = 0x0E14,
            SFC_NO_FEATURES_ON_SERVER = 0x0E15,
            SFC_WRONG_REGION_FEATURE = 0x0E16,
            SFC_ADD_EID_ALREADY_REGISTERED_TO_SERIAL_NUM = 0x0E17,
            SFC_IMPORT_SERIAL_NUM_INVALID_FORMAT = 0x0E18,
            SFC_IMPORT_EID_ALREADY_REGISTERED_TO_SERIAL_NUM = 0x0E19,
            SFC_IMPORT_SERIAL_NUM_ALREADY_IN_LIST = 0x0E1A,
            SFC_SERIAL_NUM_ALREADY_IN_LIST = 0x0E1B,

            SFC_NEXT_PAGE_NOT_DEFINED = 0x0E1C,
            SFC_REGISTERING_DEVICES_FAILED = 0x0E1D,
            SFC_ACTIVATING_DEVICE_FAILED = 0x0E1E,
            SFC_RETURNING_FEATURES_FAILED = 0x0E1F,
            SFC_WIZARDFORM_FAILED = 0x0E20,

            SFC_AID_EID_ALREADY_REGISTERED_TO_SERIAL_NUM_AND_FILTERED = 0x0E21,
            SFC_NO_REGISTERED_FEATURES_IN_PC_FOR_CONNECTED_RADIO = 0x0E22,
            SFC_PRODUCT_NAME_NOT_IN_CPTAGS = 0x0E23,
            SFC_SERIAL_NUMBER_FORMAT_INVALID = 0x0E24,
            SFC_RADIO_WRONG_REGION_FEATURE = 0x0E25,
            SFC_AUTO_RETURN_NOT_SUPPORTED = 0x0E26,
            SFC_APP_FEATURE_ALREADY_REGISTERED = 0x0E27,
            SFC_NOT_APP_FEATURE_EID = 0x0E28,
            SFC_NOT_DEVICE_FEATURE_EID = 0x0E29,

            /// <summary>
            /// These values, up to 0x0F06, are the last ones below IsInternalID's 0x1000 threshold.
            /// </summary>
            MORE_THAN_ONE_DEVICE_CONNECTED = 0x0F01,
            FLASH_DEVICE_SUCCESSFULL = 0x0F02,
            CPS_NOT_INSTALLED = 0x0F03,
            MSG_QUEST_MODELTYPE_UNKNOWN = 0x0F04,
            MODELTYPE_MISMATCH = 0x0F05,
            DEVICE_IN_FLASHMODE = 0x0F06,

            /// <summary>
            /// Exactly 0x1000, so IsInternalID returns true for it. The value after it is 0x1001.
            /// </summary>
            MSG_QUEST_BLANK_DEVICE = 0x1000,
            BLANK_DEVICE_SUCCESSFULL = 0x1001,

            /// <summary>
            /// 0x1100 and 0x1120 leave gaps before and between them. Numbers in those gaps map to
            /// digits in MapErrorIdToString.
            /// </summary>
            INVALID_DEVICE = 0x1100,
            DEVICE_NOT_FOUND = 0x1120
        }


    }
}
