/*
 * Tracks attached X-55 stick and throttle hardware and edits its LED brightness. Each physical
 * unit shows up as separate bulk and HID interfaces, and the add handlers merge these into one
 * X55RhinoDevice. UpdateSelectedDevices then gives the complete devices of the current group to
 * the stick and throttle settings controls, and enables or disables the slider. The group comes
 * from the command line. If it is empty, the first complete device found sets it. Handlers for
 * removal, group changes and brightness changes send their UI work through the Threading helper.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Saitek;

using Saitek.Devices;
using Saitek.Devices.BulkDevice;
using Saitek.ProfileEditorControl;
using Saitek.DeviceSeeds;
using Saitek.Interfaces;
using Saitek.Helpers;

using ProfileEditorForms;

namespace X_55_Rhino
{
public partial class SettingsPage : UserControl
{
  private Threading m_threadHelper = new Threading();
  
  // Bulk
  private ReadOnlyCollection<X55RhinoDevice> m_rhinoDevicesReadOnly;
  private DeviceList m_bulkDevices;

  // HidDevices
  private DeviceList m_hidDevices;
  /// <summary>
  /// Supported units as combined VID/PID keys built by GenerateDeviceId.
  /// </summary>
  private List<uint> m_supportedDevices = new List<uint>();
  private List<X55RhinoDevice> m_rhinoDevices = new List<X55RhinoDevice>();
  private Guid m_groupId = Guid.Empty;
  /// <summary>
  /// Set whenever the slider pushes a brightness; on mouse leave it decides whether a save to
  /// EEPROM is sent.
  /// </summary>
  private bool m_brightnessUpdated;

  /// <summary>
  /// The device lists are created and subscribed here, but enumeration and listening start only in
  /// OnApplyTemplate. The slider stays disabled until UpdateSelectedDevices finds a device of the
  /// group.
  /// </summary>
  public SettingsPage()
  {
    InitializeComponent();

    m_supportedDevices.Add(GenerateDeviceId(0x0738, 0x2215));
	m_supportedDevices.Add(GenerateDeviceId(0x0738, 0xA215));

    Loaded += Event_SettingsPage_Loaded;

    m_rhinoDevicesReadOnly = new ReadOnlyCollection<X55RhinoDevice>(m_rhinoDevices);
    m_bulkDevices = new DeviceList(GroupBulkEndpointDevice.X55RhinoInterfaceGuid);
    m_hidDevices = new DeviceList(HidDevice.InterfaceGuid);

    m_bulkDevices.OnDeviceAdded += Event_BulkDevices_OnDeviceAdded;
    m_bulkDevices.OnDeviceRemoved += Event_BulkDevices_OnDeviceRemoved;
    m_hidDevices.OnDeviceAdded += Event_HidDevices_OnDeviceAdded;
    m_hidDevices.OnDeviceRemoved += Event_HidDevices_OnDeviceRemoved;

    m_groupId = Saitek.STCommandLineArgs.GroupId;

    w_ledBrightnessSlider.IsEnabled = false;
  }

  public override void OnApplyTemplate()
  {
    base.OnApplyTemplate();

    // Existing devices are enumerated through the same add handlers used for hot-plug events.
    UpdateSelectedDevices();
    m_bulkDevices.EnumerateExistingDevices();
    m_bulkDevices.StartListen();
    m_hidDevices.EnumerateExistingDevices();
    m_hidDevices.StartListen();
  }

  public void ApplyLocalizationStrings()
  {
    w_deviceSelect.Title = Localize.SelectDeviceToModify.ToUpper() + " //";
    w_stickSettings.ApplyLocalizationStrings();
    w_throttleSettings.ApplyLocalizationStrings();
    w_ledBrightnessLabel.Content = Localize.LEDBrightness.ToUpper();
  }

  /// <summary>
  /// Puts the VID in the high 16 bits and the PID in the low 16 bits; for example, 0x0738 and
  /// 0x2215 give 0x07382215.
  /// </summary>
  private uint GenerateDeviceId(ushort vid, ushort pid)
  {
    uint deviceId = vid;
    deviceId = (deviceId << 16) + pid;
    return deviceId;
  }

  /// <summary>
  /// Passing null to BeginAnimation removes any running animation, so Visibility and Opacity return
  /// to their base values.
  /// </summary>
  private void ResetAnimations()
  {
    w_stickSettings.BeginAnimation(UIElement.VisibilityProperty, null);
    w_throttleSettings.BeginAnimation(UIElement.VisibilityProperty, null);
    w_deviceSelectGrid.BeginAnimation(UIElement.VisibilityProperty, null);
    w_deviceSelectGrid.BeginAnimation(UIElement.OpacityProperty, null);
  }

  private bool IsSupportedDevice(Device device)
  {
    bool ret = false;
	    if (m_supportedDevices.Contains(GenerateDeviceId(device.Vid, device.Pid)))
      ret = true;

    return ret;
  }

  private X55RhinoDevice CreateRhinoDevice(ushort vid, ushort pid)
  {
    X55RhinoDevice device;

    device = new X55RhinoDevice(vid, pid);
    device.GroupIdChanged += Event_RhinoDevice_GroupIdChanged;
    device.BrightnessChanged += Event_RhinoDevice_BrightnessChanged;

    return device;
  }

  private void DestroyRhinoDevice(X55RhinoDevice device)
  {
    device.GroupIdChanged -= Event_RhinoDevice_GroupIdChanged;
    device.BrightnessChanged -= Event_RhinoDevice_BrightnessChanged;
    device.Dispose();
  }

  /// <summary>
  /// args[0] carries the device brightness. The value is compared after truncation to int, so a
  /// fractional slider position with the same whole value is left as it is.
  /// </summary>
  private void UpdateBrightnessSlider(object[] args)
  {
    int newValue = (int)args[0];

    if ((int)w_ledBrightnessSlider.Value != newValue)
      w_ledBrightnessSlider.Value = newValue;
  }

  /// <summary>
  /// Writes to every device whose GroupId equals m_groupId and raises the flag that makes mouse
  /// leave save to EEPROM.
  /// </summary>
  private void UpdateLedBrightness(int value)
  {
    m_brightnessUpdated = true;
    foreach (X55RhinoDevice rhinoDevice in m_rhinoDevices)
    {
      if (rhinoDevice.GroupId == m_groupId)
      {
        rhinoDevice.Brightness = value;
      }
    }
  }

  /// <summary>
  /// Only devices of the current group that expose a control interface get the save packet.
  /// </summary>
  private void SendSaveToAllDevices()
  {
    foreach (X55RhinoDevice rhinoDevice in m_rhinoDevices)
    {
      if (rhinoDevice.Control != null && rhinoDevice.GroupId == m_groupId)
      {
        rhinoDevice.Control.SetFeature(FeatureIds.SaveToEepromPacket());
      }
    }
  }

  /// <summary>
  /// First drops selections that are incomplete or, when a group is set, belong to another group.
  /// It then rebuilds them from the device list, so the settings controls always show complete
  /// devices of one group.
  /// </summary>
  private void UpdateSelectedDevices()
  {
    if (w_stickSettings.Device != null && !w_stickSettings.Device.IsComplete)
      w_stickSettings.Device = null;

    if (w_throttleSettings.Device != null && !w_throttleSettings.Device.IsComplete)
      w_throttleSettings.Device = null;

    if (m_groupId != Guid.Empty && w_stickSettings.Device != null && w_stickSettings.Device.GroupId != m_groupId)
      w_stickSettings.Device = null;

    if (m_groupId != Guid.Empty && w_throttleSettings.Device != null && w_throttleSettings.Device.GroupId != m_groupId)
      w_throttleSettings.Device = null;

    Boolean sticksFound = false;
    lock (m_rhinoDevices)
    {
		// Loops over a copy so that devices left empty can be removed from the list inside the
		// loop.
		foreach (X55RhinoDevice rhinoDevice in m_rhinoDevices.ToArray())		  
      {
        if (rhinoDevice.IsEmpty)
        {
          DestroyRhinoDevice(rhinoDevice);
          m_rhinoDevices.Remove(rhinoDevice);
        }

  if (rhinoDevice.IsComplete)
        {
          // PID 0x2215 fills the stick settings and 0xA215 the throttle settings, each only if the
          // slot is still empty. The continue statements skip devices of another group.
          switch (rhinoDevice.HidReport.Pid)
          {
            case 0x2215:
            {
              if (m_groupId == Guid.Empty)
                m_groupId = rhinoDevice.GroupId;

              if (m_groupId != rhinoDevice.GroupId)
                continue;

              if (w_stickSettings.Device == null)
                w_stickSettings.Device = rhinoDevice;

              sticksFound = true;
              break;
            }
            case 0xA215:
            {
               if (m_groupId == Guid.Empty)
                m_groupId = rhinoDevice.GroupId;

              if (m_groupId != rhinoDevice.GroupId)
                continue;

              if (w_throttleSettings.Device == null)
                w_throttleSettings.Device = rhinoDevice;

              sticksFound = true;
              break;
            }
          }
        }
      }
    }

    // The brightness controls are enabled when at least one complete stick or throttle of the
    // group is present, and dimmed to half opacity otherwise.
    if (sticksFound)
    {
      w_ledBrightnessSlider.IsEnabled = true;
      w_brightnessStack.Opacity = 1;
    }
    else
    {
      w_ledBrightnessSlider.IsEnabled = false;
      w_brightnessStack.Opacity = 0.5;
    }
  }

  #region Generic DeviceList Event Handlers

  private void Event_SettingsPage_Loaded(object sender, RoutedEventArgs e)
  {
    ResetAnimations();
  }  
      
  /// <summary>
  /// Offers the new HID interface to each known device, as a control interface first and then as a
  /// HID report. The first device that accepts it ends the search. If none does, a new device takes
  /// both roles. Any exception is dropped, and the selection is still refreshed.
  /// </summary>
  private void Event_HidDevices_OnDeviceAdded(object sender, DeviceChangeEventArgs e)
  {
    if (!IsSupportedDevice(e.Device))
      return;

    bool foundExistingDevice = false;

    try
    {
      HidDevice device = new HidDevice(e.Device.LinkName);

      lock (m_rhinoDevices) // if we find a corresponding one then we've already got it, else add it to the list.
      {
        foreach (X55RhinoDevice rhinoDevice in m_rhinoDevices)
        {
          if (rhinoDevice.AddControl(device))
          {
            foundExistingDevice = true;
            break;
          }

          if (rhinoDevice.AddHidReport(device))
          {
            foundExistingDevice = true;
            break;
          }
        }

        if (!foundExistingDevice)
        {
          X55RhinoDevice rhinoDevice = CreateRhinoDevice(device.Vid, device.Pid);
          rhinoDevice.AddControl(device);
          rhinoDevice.AddHidReport(device);
          m_rhinoDevices.Add(rhinoDevice);
        }
      }
    }
    catch
    {
    }

    // The slider shows the brightness of the first complete device of the group, or of the first
    // complete device while no group is set, since UpdateSelectedDevices then takes its group.
    X55RhinoDevice shownDevice = m_rhinoDevices.Find(d => d.IsComplete && (m_groupId == Guid.Empty || d.GroupId == m_groupId));
    if (shownDevice != null)
      w_ledBrightnessSlider.Value = shownDevice.Brightness;
    UpdateSelectedDevices();
  }

  /// <summary>
  /// The first device that gives up the interface ends the loop. A device left empty is destroyed
  /// later by UpdateSelectedDevices.
  /// </summary>
  private void Event_HidDevices_OnDeviceRemoved(object sender, DeviceChangeEventArgs e)
  {
    lock (m_rhinoDevices)
    {
      foreach (X55RhinoDevice rhinoDevice in m_rhinoDevices)
      {
        if (rhinoDevice.RemoveControl(e.Device) ||
          rhinoDevice.RemoveHidReport(e.Device)   )
          break;
      }
    }
    UpdateSelectedDevices();
  }
    
  /// <summary>
  /// Same merging as the HID handler, using the bulk endpoint interface.
  /// </summary>
  private void Event_BulkDevices_OnDeviceAdded(object sender, DeviceChangeEventArgs e)
  {
    if (!IsSupportedDevice(e.Device))
      return;

    bool foundExistingDevice = false;

    try
    {      
      DataBulkEndpointDevice device = new DataBulkEndpointDevice(e.Device.LinkName);

      lock (m_rhinoDevices) // if we find a corresponding one then we've already got it, else add it to the list.
      {
        foreach (X55RhinoDevice rhinoDevice in m_rhinoDevices)
        {
          if (rhinoDevice.AddBulk(device))
          {
            foundExistingDevice = true;
            break;
          }
        }

        if (!foundExistingDevice)
        {
          X55RhinoDevice rhinoDevice = CreateRhinoDevice(device.Vid, device.Pid);
          rhinoDevice.AddBulk(device);
          m_rhinoDevices.Add(rhinoDevice);
        }
      }
    }
    catch
    {
    }

    UpdateSelectedDevices();
  }

  private void Event_BulkDevices_OnDeviceRemoved(object sender, DeviceChangeEventArgs e)
  {
    lock (m_rhinoDevices)
    {
      foreach (X55RhinoDevice rhinoDevice in m_rhinoDevices)
      {
        if (rhinoDevice.RemoveBulk(e.Device))
          break;
      }
    }

	// update with UI thread
    m_threadHelper.MakeThreadSafe(new Threading.ThreadSafeDelegateNoArgs(this.UpdateSelectedDevices));
  }

  private void Event_RhinoDevice_GroupIdChanged(object sender, EventArgs e)
  {
    // update with UI thread
    m_threadHelper.MakeThreadSafe(new Threading.ThreadSafeDelegateNoArgs(this.UpdateSelectedDevices));
  }

  /// <summary>
  /// Changes from devices of another group are ignored; the slider follows only the current group.
  /// </summary>
  private void Event_RhinoDevice_BrightnessChanged(object sender, EventArgs e)
  {
    X55RhinoDevice rhinoDevice = sender as X55RhinoDevice;

    if (rhinoDevice == null)
      return;

    if (rhinoDevice.GroupId != m_groupId)
      return;
    // update with UI thread
    m_threadHelper.MakeThreadSafe(new Threading.ThreadSafeDelegate(this.UpdateBrightnessSlider), new object[]{ rhinoDevice.Brightness });   
  }

  /// <summary>
  /// Each slider change is pushed straight to the group's devices, while the EEPROM save waits for
  /// mouse leave.
  /// </summary>
  private void Event_LedBrightness_ValueChanged(object sender, RoutedEventArgs e)
  {
    UpdateLedBrightness((int)w_ledBrightnessSlider.Value);
  }

  /// <summary>
  /// The save is sent only if the slider moved since the last mouse leave, and the flag is then
  /// cleared. The group brightness command is sent on every mouse leave.
  /// </summary>
  private void Event_LedBrightness_MouseLeave(object sender, MouseEventArgs e)
  {
    if (m_brightnessUpdated == true)
    {
      SendSaveToAllDevices();
    }
    m_brightnessUpdated = false;

    foreach (X55RhinoDevice rhinoDevice in m_rhinoDevices)
    {
      if (rhinoDevice.Control != null)
      {
        if (m_groupId != rhinoDevice.GroupId)
          continue;

        // The command goes through the first device of the group that has a control interface. The
        // slider range is 0 to 100, so the byte cast keeps the value.
        GroupedDevice.SendGroupCommand(
          rhinoDevice.Control,
          GroupedDevice.Instruction.COMMAND,
          GroupedDevice.Command.LED_BRIGHTNESS,
          new Byte[1] { (byte)w_ledBrightnessSlider.Value }
          );
        break;
      }
    }
  }

    #endregion
}
}
