// Stand-in for the host's plug-in interfaces.
using System.Collections.ObjectModel;

namespace Saitek.Interfaces
{
    /// <summary>
    /// A plug-in's device: its profile views and its branded application window.
    /// </summary>
    public interface IProfileDevice
    {
        ReadOnlyCollection<IProfileView> Views();
        ReadOnlyCollection<IProfileView> Views(string skinId);
        IApplicationView ApplicationView(string skinId);
    }

    public interface IControllerDllContainsSeed
    {
        void InstallSeed();
    }

    /// <summary>
    /// A view that the profile editor shows.
    /// </summary>
    public interface IProfileView
    {
        string ViewName { get; }
    }

    public interface IApplicationView
    {
        string SoftwareVersionString { get; }
        string DriverVersionString { get; }
    }
}
