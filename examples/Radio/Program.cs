/*
 * Lists the radios on the serial transport and stops if there are none, otherwise opens the first
 * and attaches a codeplug controller to that connection. It queries the radio's model and serial
 * number, writes five bytes to section 0 and reads the same length back, then prints both in hex
 * for comparison. The codeplug, the port handle and the controller are closed in the reverse of
 * the order they were opened.
 */
using System;
using System.Collections;
using CommunicationController;
using ErrorLogging;

namespace Radio
{
    // Lists the radios, opens the first one, reads its identity and writes a codeplug section back and forth.
    class Program
    {
        // EventLog is missing on .NET 10, so errors go to the console.
        class ConsoleLogger : ILogApplicationError
        {
            /// <summary>
            /// Always returns 0, and the stack trace is dropped from the output.
            /// </summary>
            public uint LogApplicationError(uint uiError, string strSource, string strMessage, string strStackTrace)
            {
                Console.Error.WriteLine("error " + uiError + ": " + strSource + ", " + strMessage);
                return 0;
            }
        }

        static void Main()
        {
            CSerialTransportController serial = new CSerialTransportController();
            ArrayList devices;
            serial.ListConnectedDevices(out devices);
            foreach (string device in devices)
                Console.WriteLine("radio: " + device);
            if (devices.Count == 0)
                return;

            // Only the text before the first '|' of the first listed device is used as the port
            // name.
            string port = ((string)devices[0]).Split('|')[0];
            serial.OpenController();
            uint handle;
            serial.Open(port, 0, out handle);
            CRadioCodeplugController codeplug = new CRadioCodeplugController();
            // The codeplug controller reuses the serial controller's pointer and the open handle,
            // and its progress callback prints each percentage as it arrives.
            codeplug.Open(serial.GetPointer(), handle, new ConsoleLogger(), 0, percent => Console.WriteLine("progress: " + percent + "%"));

            string model = null, serialNumber = null;
            codeplug.IoControl(enumCommand.QUERYRADIOMODELNUMBER.ToString(), ref model);
            codeplug.IoControl(enumCommand.QUERYRADIOSERIALNUMBER.ToString(), ref serialNumber);
            Console.WriteLine("model: " + model + ", serial number: " + serialNumber);

            byte[] written = { 0x10, 0x20, 0x30, 0x40, 0x50 };
            codeplug.WriteSection(0, ref written);
            byte[] read = null;
            // The read length is the number of bytes just written, five here, cast to ushort.
            codeplug.ReadSection(0, (ushort)written.Length, ref read);
            // BitConverter.ToString prints the bytes as dash-separated hex pairs, such as
            // 10-20-30-40-50.
            Console.WriteLine("written: " + BitConverter.ToString(written));
            Console.WriteLine("read:    " + BitConverter.ToString(read));

            codeplug.Close();
            serial.Close(handle);
            serial.CloseController();
        }
    }
}
