/*
 * Tests that X55RhinoDevice fills its control, HID report and bulk slots one at a time, releases
 * them by link name, and raises group-id and brightness events only when a value actually changes.
 * Each test builds its own device, mostly through CompleteStick. In that helper one HidDevice
 * object serves as both the control and the report interface.
 */
using System;

using Saitek.Devices;
using Saitek.Devices.BulkDevice;
using X_55_Rhino;
using Xunit;

namespace X55Rhino.Tests
{
    public class X55RhinoDeviceTests
    {
        /// <summary>
        /// The stick paths carry the product id the devices here are built with. The throttle paths
        /// carry another, so every slot must refuse them.
        /// </summary>
        const string StickHid = @"\\?\hid#vid_0738&pid_2215&mi_00#7&1a2b&0&0000#{4d1e55b2-f16f-11cf-88cb-001111000030}";
        /// <summary>
        /// Differs from StickHid only in its interface number. It checks that an occupied slot
        /// refuses a second stick interface.
        /// </summary>
        const string SecondStickHid = @"\\?\hid#vid_0738&pid_2215&mi_01#7&3c4d&0&0000#{4d1e55b2-f16f-11cf-88cb-001111000030}";
        const string StickBulk = @"\\?\usb#vid_0738&pid_2215&mi_02#7&5e6f&0&0002";
        const string ThrottleHid = @"\\?\hid#vid_0738&pid_a215&mi_00#7&7a8b&0&0000#{4d1e55b2-f16f-11cf-88cb-001111000030}";
        const string ThrottleBulk = @"\\?\usb#vid_0738&pid_a215&mi_02#7&9c0d&0&0002";

        /// <summary>
        /// Fills all three slots so IsComplete holds. Only the bulk endpoint carries groupId, and
        /// Guid.Empty means no group.
        /// </summary>
        static X55RhinoDevice CompleteStick(Guid groupId)
        {
            X55RhinoDevice device = new X55RhinoDevice(0x0738, 0x2215);
            HidDevice hid = new HidDevice(StickHid);
            device.AddControl(hid);
            device.AddHidReport(hid);
            device.AddBulk(new DataBulkEndpointDevice(StickBulk) { GroupId = groupId });
            return device;
        }

        [Fact]
        public void InterfacesComeTogetherAsSettingsPageOffersThem()
        {
            X55RhinoDevice device = new X55RhinoDevice(0x0738, 0x2215);
            Assert.True(device.IsEmpty);
            // Before any slot is filled, each slot refuses a throttle interface.
            Assert.False(device.AddControl(new HidDevice(ThrottleHid)));
            Assert.False(device.AddHidReport(new HidDevice(ThrottleHid)));
            Assert.False(device.AddBulk(new DataBulkEndpointDevice(ThrottleBulk)));

            HidDevice hid = new HidDevice(StickHid);
            Assert.True(device.AddControl(hid));
            Assert.True(device.AddHidReport(hid));
            Assert.False(device.IsEmpty);
            Assert.False(device.IsComplete);
            // A slot that is already held refuses a new candidate instead of replacing it.
            Assert.False(device.AddControl(new HidDevice(SecondStickHid)));
            Assert.False(device.AddHidReport(new HidDevice(SecondStickHid)));

            Assert.True(device.AddBulk(new DataBulkEndpointDevice(StickBulk)));
            // Adding the same bulk path a second time fails because the slot is taken.
            Assert.False(device.AddBulk(new DataBulkEndpointDevice(StickBulk)));
            Assert.True(device.IsComplete);
            Assert.Same(hid, device.Control);
            Assert.Equal(0x2215, device.HidReport.Pid);
        }

        [Fact]
        public void RemovingByLinkNameReleasesOnlyTheSlotThatHoldsIt()
        {
            X55RhinoDevice device = CompleteStick(Guid.Empty);

            // Removal matches both link name and slot: the bulk path cannot release the control
            // slot, and the HID path cannot release the bulk slot.
            Assert.False(device.RemoveControl(new Device(StickBulk)));
            Assert.False(device.RemoveBulk(new Device(StickHid)));
            Assert.True(device.RemoveControl(new Device(StickHid)));
            Assert.Null(device.Control);
            Assert.NotNull(device.HidReport);
            Assert.False(device.RemoveControl(new Device(StickHid)));
            Assert.True(device.RemoveHidReport(new Device(StickHid)));
            // The device stays non-empty until the bulk slot is released as well.
            Assert.False(device.IsEmpty);
            Assert.True(device.RemoveBulk(new Device(StickBulk)));
            Assert.True(device.IsEmpty);
        }

        [Fact]
        public void GroupIdFollowsTheBulkEndpoint()
        {
            Guid groupId = Guid.NewGuid();
            X55RhinoDevice device = CompleteStick(groupId);
            int changes = 0;
            device.GroupIdChanged += (sender, e) => changes++;
            Assert.Equal(groupId, device.GroupId);

            device.RemoveBulk(new Device(StickBulk));
            Assert.Equal(Guid.Empty, device.GroupId);
            // Removing the bulk endpoint resets GroupId to Guid.Empty and raises exactly one
            // event.
            Assert.Equal(1, changes);

            device.AddBulk(new DataBulkEndpointDevice(StickBulk));
            // The new endpoint has an empty group id, so GroupId stays Guid.Empty and no event
            // fires.
            Assert.Equal(1, changes);
            device.RemoveBulk(new Device(StickBulk));
            device.AddBulk(new DataBulkEndpointDevice(StickBulk) { GroupId = groupId });
            Assert.Equal(groupId, device.GroupId);
            Assert.Equal(2, changes);
        }

        [Fact]
        public void BrightnessReachesTheDeviceOncePerChange()
        {
            X55RhinoDevice device = CompleteStick(Guid.Empty);
            int changes = 0;
            device.BrightnessChanged += (sender, e) => changes++;

            device.Brightness = 40;
            // Setting the same value again raises no event and sends no packet.
            device.Brightness = 40;
            Assert.Equal(40, device.Brightness);
            Assert.Equal(1, changes);
            // Each distinct brightness writes one feature packet to the control interface, so
            // after 40 and then 75 Features holds both packets in order.
            Assert.Equal(new[] { FeatureIds.LedBrightnessPacket(40) }, device.Control.Features);

            device.Brightness = 75;
            Assert.Equal(2, changes);
            Assert.Equal(FeatureIds.LedBrightnessPacket(75), device.Control.Features[1]);
        }
    }
}
