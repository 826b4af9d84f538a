/*
 * Checks the pipe-delimited error format that CCustomException writes and reads. ThrowException
 * packs id, source, message and trace into one Message. ParseException splits such a message, or
 * reads an exception whose Source starts with "id|". The ErrorID helpers find, read and strip that
 * prefix from Source. The tests share no state, so each builds its own exceptions.
 */
using System;
using custom_exception;
using Xunit;

namespace Program.Tests
{
    public class CustomExceptionTests
    {
        [Fact]
        public void ThrowExceptionJoinsTheFieldsWithPipes()
        {
            // ThrowException hands back the built exception without throwing it, so its Message
            // and Source can be inspected directly.
            Exception ex = new CCustomException(600, "Part", "Open failed", "trace").ThrowException();
            Assert.Equal("600|Part|Open failed|trace", ex.Message);
            Assert.Equal("Part", ex.Source);
        }

        [Fact]
        public void ParseExceptionReadsCustomAndPlainExceptions()
        {
            uint id = 0;
            string source = null, message = null, trace = null;
            // The outer id 0 and source "outer" do not show up in the results, because the fields
            // come from the message. This message ends in a pipe and the next one does not, and
            // both forms are expected to parse the same way.
            CCustomException coded = new CCustomException(0, "outer", "601|Part|Read failed|trace|", "");
            CCustomException.ParseException(coded, ref id, ref source, ref message, ref trace);
            Assert.Equal(601u, id);
            Assert.Equal(new[] { "Part", "Read failed", "trace" }, new[] { source, message, trace });
            CCustomException.ParseException(new CCustomException(0, "outer", "605|Unit|Write failed|stack", ""), ref id, ref source, ref message, ref trace);
            Assert.Equal(605u, id);
            Assert.Equal(new[] { "Unit", "Write failed", "stack" }, new[] { source, message, trace });

            Exception plain;
            try { throw new InvalidOperationException("plain"); }
            catch (Exception caught) { plain = caught; }
            // A non-custom exception carries its id only as the "602|" prefix on Source, while
            // message and trace come from the exception itself. It is thrown and caught first so
            // that its stack trace names this test method.
            plain.Source = "602|Caller";
            CCustomException.ParseException(plain, ref id, ref source, ref message, ref trace);
            Assert.Equal(602u, id);
            Assert.Equal("Caller", source);
            Assert.Equal("plain", message);
            Assert.Contains("ParseExceptionReadsCustomAndPlainExceptions", trace);
        }

        [Fact]
        public void ErrorIdInSourceIsFoundReadAndRemoved()
        {
            Exception withId = new Exception { Source = "603|Caller" };
            Assert.True(CCustomException.CheckErrorIDExsists(withId));
            Assert.Equal(603u, CCustomException.GetErrorID(withId));
            string id = null;
            CCustomException.RemoveErrorID(withId, ref id);
            Assert.Equal("603", id);
            Assert.Equal("Caller", withId.Source);

            Exception withoutId = new Exception { Source = "Caller" };
            Assert.False(CCustomException.CheckErrorIDExsists(withoutId));
            Assert.Equal(0u, CCustomException.GetErrorID(withoutId));
            CCustomException.RemoveErrorID(withoutId, ref id);
            // Without an id prefix, GetErrorID gives 0 and RemoveErrorID reports the
            // UNHANDLED_EXCEPTION code as text instead.
            Assert.Equal(((int)CCustomException.HRESULT.UNHANDLED_EXCEPTION).ToString(), id);
        }

        [Fact]
        public void ErrorIdsMapToNamesAndInternalRange()
        {
            Assert.Equal("DEVICENOTPRESENT", CCustomException.MapErrorIdToString(0x0258));
            // The boundary is pinned from both sides: 0x0FFF is not internal, 0x1000 is.
            Assert.False(CCustomException.IsInternalID(0x0FFF));
            Assert.True(CCustomException.IsInternalID(0x1000));
        }

        [Fact]
        public void RethrowKeepsSource()
        {
            Exception original = new Exception("failed") { Source = "604|Caller" };
            // Rethrow throws a new plain Exception that wraps the original as InnerException and
            // copies its Source, with the id prefix included.
            Exception rethrown = Assert.Throws<Exception>(() => CCustomException.Rethrow(original));
            Assert.Equal("604|Caller", rethrown.Source);
            Assert.Same(original, rethrown.InnerException);
        }
    }
}
