/*
 * Checks that CLogApplicationError writes exactly one Application event log entry per call,
 * formatted "id, source, message, trace". The entry type is chosen by the error-level registry
 * value. It also checks that CreateException fills a CCustomException from class and function
 * names. Tests in the assembly run one at a time, since they share that registry value, the
 * product keys and the event log.
 */
using System;
using System.Diagnostics;
using System.IO;
using ErrorLogging;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Program.Tests
{
    public class ErrorLoggingTests
    {
        private const string Product = "ErrorLoggingTests";

        public ErrorLoggingTests()
        {
            // Mono keeps the event log in files only when told where.
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + Path.Combine(Path.GetTempPath(), "ErrorLoggingTests"));
        }

        private static EventLogEntry LogWithLevel(object level, uint error)
        {
            // The error-level value is set, or removed when level is null, for this one call. It
            // is restored in finally, so later tests see the previous machine value.
            RegistryKey key = Registry.LocalMachine.CreateSubKey(CConstant.STRREGPATHERRORLEVEL);
            object previous = key.GetValue(CConstant.STRREGNAMEERRORLEVEL);
            try
            {
                if (level == null)
                    key.DeleteValue(CConstant.STRREGNAMEERRORLEVEL, false);
                else
                    key.SetValue(CConstant.STRREGNAMEERRORLEVEL, level);

                CLogApplicationError logger = new CLogApplicationError(Product);
                EventLog log = new EventLog("Application");
                int before = log.Entries.Count;
                Assert.Equal(0u, logger.LogApplicationError(error, "Source", "Message", "Trace"));
                // Comparing counts before and after proves exactly one entry was added, and the
                // newest entry is the one returned.
                Assert.Equal(before + 1, log.Entries.Count);
                return log.Entries[log.Entries.Count - 1];
            }
            finally
            {
                if (previous == null)
                    key.DeleteValue(CConstant.STRREGNAMEERRORLEVEL, false);
                else
                    key.SetValue(CConstant.STRREGNAMEERRORLEVEL, previous);
                key.Close();
            }
        }

        [Theory]
        [InlineData(null, EventLogEntryType.Error, 1363u)]
        [InlineData(1, EventLogEntryType.Error, 1363u)]
        [InlineData(3, EventLogEntryType.Information, 1363u)]
        [InlineData(1, EventLogEntryType.Error, 0x80004005u)]
        public void LogApplicationErrorWritesOneEntryOfTheConfiguredType(object level, EventLogEntryType expected, uint error)
        {
            EventLogEntry entry = LogWithLevel(level, error);
            Assert.Equal(error + ", Source, Message, Trace", entry.Message);
            Assert.Equal(Product, entry.Source);
            Assert.Equal(expected, entry.EntryType);
        }

        [Fact]
        public void CreateExceptionStampsComponentName()
        {
            custom_exception.CCustomException ex = CCustomExceptionHandler.CreateException(1363, "Class", "Function", "trace");
            Assert.Equal(1363u, ex.ErrorID);
            Assert.Equal(CELConstants.COMP_SOURCE, ex.exSource);
            // The class and function names are joined with ", " into the message, and the source
            // is the component constant, not the class name.
            Assert.Equal("Class, Function", ex.exMessage);
        }
    }
}
