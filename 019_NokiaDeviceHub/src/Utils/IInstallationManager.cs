/*
 * Contract that returns the packages found by the installation manager.
 */
using Nokia.DeviceHub.Models;
using System.Collections.Generic;

namespace Nokia.DeviceHub.Utils
{
    public interface IInstallationManager
    {
        IEnumerable<IPackage> FindPackages();
    }
}
