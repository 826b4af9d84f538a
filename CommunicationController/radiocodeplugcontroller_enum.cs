/*
 * Defines query command codes, a device record and two delegate signatures that pass numbers and
 * BSTR strings across COM.
 */
using System;
using System.Runtime.InteropServices;
namespace CommunicationController
{
    /// <summary>
    /// Commands take consecutive codes from zero in declared order.
    /// </summary>
    public enum enumCommand
    {
        QUERYRADIOMODELNUMBER = 0,
        QUERYRADIOSERIALNUMBER,
        QUERYRADIOFIRMWAREVERSION,
        QUERYRADIOCODEPLUGVERSION,
        QUERYRADIOREGION,
        QUERYRADIOBANDMODENUMBER,
        QUERYRADIOBATTERYSTATUS,
        QUERYRADIOSOFTWAREMODE,
        QUERYRADIORESET,
        QUERYRADIOPASSWORD,
    }

    /// <summary>
    /// Sequential layout keeps strComPort before strSerialNo when marshalled.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct DeviceInfo
    {
        public string strComPort;

        public string strSerialNo;
    };


    /// <summary>
    /// Returns a 32-bit unsigned value; all three strings marshal as BSTRs.
    /// </summary>
    [Guid("1D47E695-3C13-4C0D-B6EA-E1E92CFE4F95"), ComVisible(false)]
    [return: MarshalAs(UnmanagedType.U4)]
    internal delegate uint DLogAppErr(
    [MarshalAs(UnmanagedType.U4)]uint Error,
    [MarshalAs(UnmanagedType.BStr)]string strSource,
    [MarshalAs(UnmanagedType.BStr)]string strMessage,
    [MarshalAs(UnmanagedType.BStr)]string strStackTrace);

    /// <summary>
    /// Takes one device description string as a BSTR.
    /// </summary>
    [Guid("1D47E695-3C13-4C0D-B6EA-E1E92CFE4F95"), ComVisible(false)]
    internal delegate void DAddDeviceInfo([MarshalAs(UnmanagedType.BStr)]string strDeviceInfo);

}
