// Stand-in for the host's USB device layer. No device is here: device lists find none, and what is
// written to a device is kept in memory, where a test can see it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Saitek.Devices
{
    /// <summary>
    /// A device interface, named by its link name: a device path such as
    /// \\?\hid#vid_0738&amp;pid_2215#...; the VID and PID come from that path.
    /// </summary>
    public class Device
    {
        public Device(string linkName)
        {
            LinkName = linkName;
            Match match = Regex.Match(linkName, "vid_([0-9a-f]{4})&pid_([0-9a-f]{4})", RegexOptions.IgnoreCase);
            if (match.Success)
            {
                Vid = ushort.Parse(match.Groups[1].Value, NumberStyles.HexNumber);
                Pid = ushort.Parse(match.Groups[2].Value, NumberStyles.HexNumber);
            }
        }

        public string LinkName { get; private set; }
        public ushort Vid { get; private set; }
        public ushort Pid { get; private set; }
    }

    public class DeviceChangeEventArgs : EventArgs
    {
        public DeviceChangeEventArgs(Device device)
        {
            Device = device;
        }

        public Device Device { get; private set; }
    }

    /// <summary>
    /// The devices of one interface class, and their arrival and removal.
    /// </summary>
    public class DeviceList
    {
        public DeviceList(Guid interfaceGuid)
        {
        }

#pragma warning disable 67 // no device arrives or leaves here
        public event EventHandler<DeviceChangeEventArgs> OnDeviceAdded;
        public event EventHandler<DeviceChangeEventArgs> OnDeviceRemoved;
#pragma warning restore 67

        public void EnumerateExistingDevices()
        {
        }

        public void StartListen()
        {
        }
    }

    public class HidDevice : Device
    {
        /// <summary>
        /// The HID device interface class.
        /// </summary>
        public static readonly Guid InterfaceGuid = new Guid("4D1E55B2-F16F-11CF-88CB-001111000030");

        public HidDevice(string linkName) : base(linkName)
        {
        }

        /// <summary>
        /// The feature reports sent to the device, oldest first.
        /// </summary>
        public readonly List<byte[]> Features = new List<byte[]>();

        public void SetFeature(byte[] report)
        {
            Features.Add(report);
        }
    }

    public static class FeatureIds
    {
        public const byte SaveToEeprom = 0x10;
        public const byte LedBrightness = 0x11;

        public static byte[] SaveToEepromPacket()
        {
            return new byte[] { SaveToEeprom };
        }

        public static byte[] LedBrightnessPacket(byte brightness)
        {
            return new byte[] { LedBrightness, brightness };
        }
    }

    /// <summary>
    /// Commands that one device of a pairing group passes on to the others.
    /// </summary>
    public static class GroupedDevice
    {
        public enum Instruction : byte { COMMAND = 0x20 }
        public enum Command : byte { LED_BRIGHTNESS = 0x01 }

        public static void SendGroupCommand(HidDevice device, Instruction instruction, Command command, byte[] data)
        {
            byte[] report = new byte[data.Length + 2];
            report[0] = (byte)instruction;
            report[1] = (byte)command;
            data.CopyTo(report, 2);
            device.SetFeature(report);
        }
    }
}

namespace Saitek.Devices.BulkDevice
{
    public static class GroupBulkEndpointDevice
    {
        /// <summary>
        /// The device interface class of the pair's bulk data endpoints.
        /// </summary>
        public static readonly Guid X55RhinoInterfaceGuid = new Guid("307D59CB-BA01-4707-BF98-47FE3EF42454");
    }

    public class DataBulkEndpointDevice : Device
    {
        public DataBulkEndpointDevice(string linkName) : base(linkName)
        {
        }

        /// <summary>
        /// The pairing group stored on the device; Guid.Empty until one is stored.
        /// </summary>
        public Guid GroupId { get; set; }
    }
}
