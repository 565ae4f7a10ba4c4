using System;

using Saitek.Devices;
using Saitek.Devices.BulkDevice;

namespace X_55_Rhino
{
  /// <summary>
  /// One stick or throttle, made of three interfaces that arrive separately: the HID control
  /// interface that feature reports are sent to, the HID report interface and the bulk data
  /// endpoint that holds the pairing group.
  /// </summary>
  public class X55RhinoDevice : IDisposable
  {
    private readonly ushort m_vid;
    private readonly ushort m_pid;
    private DataBulkEndpointDevice m_bulk;
    private int m_brightness;

    public event EventHandler GroupIdChanged;
    public event EventHandler BrightnessChanged;

    public X55RhinoDevice(ushort vid, ushort pid)
    {
      m_vid = vid;
      m_pid = pid;
    }

    public HidDevice Control { get; private set; }

    public HidDevice HidReport { get; private set; }

    public bool IsComplete
    {
      get { return Control != null && HidReport != null && m_bulk != null; }
    }

    public bool IsEmpty
    {
      get { return Control == null && HidReport == null && m_bulk == null; }
    }

    /// <summary>
    /// The pairing group read from the bulk endpoint, Guid.Empty without one.
    /// </summary>
    public Guid GroupId
    {
      get { return m_bulk != null ? m_bulk.GroupId : Guid.Empty; }
    }

    /// <summary>
    /// The LED brightness. A new value is written to the device through the control interface,
    /// and BrightnessChanged fires; the same value again does neither.
    /// </summary>
    public int Brightness
    {
      get { return m_brightness; }
      set
      {
        if (value == m_brightness)
          return;

        m_brightness = value;
        if (Control != null)
          Control.SetFeature(FeatureIds.LedBrightnessPacket((byte)value));
        BrightnessChanged?.Invoke(this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// Each Add takes the interface when its slot is empty and the VID and PID are this device's,
    /// and says whether it did.
    /// </summary>
    public bool AddControl(HidDevice device)
    {
      if (Control != null || !IsOwnDevice(device))
        return false;
      Control = device;
      return true;
    }

    public bool AddHidReport(HidDevice device)
    {
      if (HidReport != null || !IsOwnDevice(device))
        return false;
      HidReport = device;
      return true;
    }

    public bool AddBulk(DataBulkEndpointDevice device)
    {
      if (m_bulk != null || !IsOwnDevice(device))
        return false;
      SetBulk(device);
      return true;
    }

    /// <summary>
    /// Each Remove releases its slot when it holds that link name, and says whether it did.
    /// </summary>
    public bool RemoveControl(Device device)
    {
      if (!IsSameLink(Control, device))
        return false;
      Control = null;
      return true;
    }

    public bool RemoveHidReport(Device device)
    {
      if (!IsSameLink(HidReport, device))
        return false;
      HidReport = null;
      return true;
    }

    public bool RemoveBulk(Device device)
    {
      if (!IsSameLink(m_bulk, device))
        return false;
      SetBulk(null);
      return true;
    }

    public void Dispose()
    {
      Control = null;
      HidReport = null;
      m_bulk = null;
    }

    private bool IsOwnDevice(Device device)
    {
      return device.Vid == m_vid && device.Pid == m_pid;
    }

    private static bool IsSameLink(Device slot, Device device)
    {
      return slot != null && slot.LinkName == device.LinkName;
    }

    private void SetBulk(DataBulkEndpointDevice device)
    {
      Guid oldGroupId = GroupId;
      m_bulk = device;
      if (GroupId != oldGroupId)
        GroupIdChanged?.Invoke(this, EventArgs.Empty);
    }
  }
}
