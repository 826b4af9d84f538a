/*
 * Drives the serial transport and codeplug controllers against the radios that the test settings
 * list. The tests check device listing, port open state, radio queries, a section write and
 * read-back with progress reports, and the error IDs and logging of calls that fail. ListLogger
 * keeps log entries in memory so a test can count them, and WithCodeplug wraps a codeplug test in
 * the open and close order both controllers need. xUnit builds a new instance for each test, so
 * progress and logger start empty every time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CommunicationController;
using custom_exception;
using ErrorLogging;
using Xunit;

namespace CommunicationController.Tests
{
    // The radios come from COMMADAPTER_DEVICES in test.runsettings: COM3 (M01) and COM4 (M02).
    public class ControllerTests
    {
        private class ListLogger : ILogApplicationError
        {
            public List<string> Entries = new List<string>();

            public uint LogApplicationError(uint uiError, string strSource, string strMessage, string strStackTrace)
            {
                // Each entry is "error|source|message", so a test can match the error ID at its
                // start.
                Entries.Add(uiError + "|" + strSource + "|" + strMessage);
                return 0;
            }
        }

        private readonly List<uint> progress = new List<uint>();
        private readonly ListLogger logger = new ListLogger();

        /// <summary>
        /// The order is controller, port, codeplug, with the closes reversed in finally, so the
        /// port and controller are released even when the job's assertions throw.
        /// </summary>
        private void WithCodeplug(string port, Action<CRadioCodeplugController> job)
        {
            CSerialTransportController serial = new CSerialTransportController();
            serial.OpenController();
            uint handle;
            serial.Open(port, 0, out handle);
            CRadioCodeplugController codeplug = new CRadioCodeplugController();
            try
            {
                // progress.Add takes each uint the progress callback reports and appends it in
                // arrival order.
                codeplug.Open(serial.GetPointer(), handle, logger, 0, progress.Add);
                job(codeplug);
            }
            finally
            {
                codeplug.Close();
                serial.Close(handle);
                serial.CloseController();
            }
            // This check runs only when the job did not throw.
            Assert.False(codeplug.IsOpen());
        }

        [Fact]
        public void ListConnectedDevicesGivesPortAndSerialNumber()
        {
            ArrayList devices;
            new CSerialTransportController().ListConnectedDevices(out devices);
            // Each device comes back as "port|serial number", in the listed port order.
            Assert.Equal(new object[] { "COM3|1234ABC567", "COM4|7654CBA321" }, devices.ToArray());
        }

        [Fact]
        public void OpenIsOpenAndClosePort()
        {
            CSerialTransportController serial = new CSerialTransportController();
            serial.OpenController();
            Assert.NotEqual(IntPtr.Zero, serial.GetPointer());
            uint handle, openHandle;
            // IsOpen is false before Open, then true and giving the same handle Open returned,
            // then false again after Close.
            Assert.False(serial.IsOpen("COM4", 0, out openHandle));
            serial.Open("COM4", 0, out handle);
            Assert.True(serial.IsOpen("COM4", 0, out openHandle));
            Assert.Equal(handle, openHandle);
            serial.Close(handle);
            Assert.False(serial.IsOpen("COM4", 0, out openHandle));
            serial.CloseController();
        }

        [Fact]
        public void CodeplugAnswersModelAndSerialNumber()
        {
            WithCodeplug("COM4", codeplug =>
            {
                Assert.True(codeplug.IsOpen());
                string model = null, serialNumber = null;
                codeplug.IoControl(enumCommand.QUERYRADIOMODELNUMBER.ToString(), ref model);
                codeplug.IoControl(enumCommand.QUERYRADIOSERIALNUMBER.ToString(), ref serialNumber);
                Assert.Equal("M02", model);
                Assert.Equal("7654CBA321", serialNumber);
            });
        }

        [Fact]
        public void WrittenSectionReadsBackWithProgress()
        {
            // The byte pattern wraps past 255, e.g. i = 40 gives 280, stored as 24, so a shifted
            // or truncated read-back would not match.
            byte[] written = new byte[200];
            for (int i = 0; i < written.Length; i++)
                written[i] = (byte)(i * 7);
            byte[] read = null;
            WithCodeplug("COM3", codeplug =>
            {
                codeplug.WriteSection(100, ref written);
                // The write reports progress in steps that end exactly at 100, and the list is
                // cleared so the read's reports are checked alone.
                Assert.Equal(new uint[] { 32, 64, 96, 100 }, progress);
                progress.Clear();
                codeplug.ReadSection(100, 200, ref read);
            });
            Assert.Equal(written, read);
            // Only the read's last progress value is checked: it must reach 100.
            Assert.Equal(100u, progress[progress.Count - 1]);
        }

        [Fact]
        public void UnlistedPortRaisesError595()
        {
            CSerialTransportController serial = new CSerialTransportController();
            serial.OpenController();
            uint handle;
            // A port missing from the device list fails in Open itself, with ID 595 and the
            // controller's component source.
            CCustomException error = Assert.Throws<CCustomException>(() => serial.Open("COM9", 0, out handle));
            serial.CloseController();
            Assert.Equal(595u, error.ErrorID);
            Assert.Equal(CCCConstants.COMP_SOURCE, error.exSource);
        }

        [Fact]
        public void BadReadRaisesTheAdapterErrorAndUnknownCommandError594()
        {
            WithCodeplug("COM3", codeplug =>
            {
                byte[] data = null;
                string answer = null;
                // An offset past the codeplug's end gives the adapter's own result code as
                // ErrorID, while a command the codeplug does not handle gives 594.
                Assert.Equal((uint)CCustomException.HRESULT.XCMP_ERROR_RESULT_ISH_OFFSET_OUT_OF_RANGE, Assert.Throws<CCustomException>(() => codeplug.ReadSection(4000, 200, ref data)).ErrorID);
                Assert.Equal(594u, Assert.Throws<CCustomException>(() => codeplug.IoControl(enumCommand.QUERYRADIOREGION.ToString(), ref answer)).ErrorID);
            });
        }

        [Fact]
        public void OpenCodeplugOnClosedPortIsReportedAndLogged()
        {
            CSerialTransportController serial = new CSerialTransportController();
            serial.OpenController();
            CRadioCodeplugController codeplug = new CRadioCodeplugController();
            // Handle 1 was never opened, so Open fails with CONNECTFAILURE and leaves the codeplug
            // closed.
            CCustomException error = Assert.Throws<CCustomException>(() => codeplug.Open(serial.GetPointer(), 1, logger, 0, progress.Add));
            serial.CloseController();
            Assert.Equal((uint)CCustomException.HRESULT.CONNECTFAILURE, error.ErrorID);
            Assert.False(codeplug.IsOpen());
            // The failure is logged exactly once, and that entry starts with the thrown error's
            // ID.
            Assert.Single(logger.Entries);
            Assert.StartsWith(error.ErrorID + "|", logger.Entries[0]);
        }
    }
}
