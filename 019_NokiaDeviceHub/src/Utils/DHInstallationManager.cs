/*
 * Lists the phone's installed packages as IPackage objects, wrapping each platform Package in a
 * DHPackage that shares the analytics instance passed to the constructor.
 */
using System;
using System.Collections.Generic;
using Nokia.DeviceHub.Models;
using Windows.ApplicationModel;
using Nokia.DeviceHub.Common.Analytics;

namespace Nokia.DeviceHub.Utils
{
    public class DHInstallationManager : IInstallationManager
    {
        private IDeviceHubAnalytics analytics;

        public DHInstallationManager(IDeviceHubAnalytics inAnalytics)
        {
            this.analytics = inAnalytics;
        }

        public IEnumerable<IPackage> FindPackages()
        {
            List<IPackage> packages = new List<IPackage>();
            try
            {
                IEnumerable<Package> toConvert = Windows.Phone.Management.Deployment.InstallationManager.FindPackages();
                foreach (Package item in toConvert)
                {
                    try
                    {
                        // A package whose wrapper constructor throws is skipped, so the result can
                        // hold fewer entries than the platform reported.
                        packages.Add(new DHPackage(item, this.analytics));
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch
            { 
            }
            // If enumeration itself throws, the packages wrapped so far are returned; the list
            // returned is never null.
            return packages;
        }
    }
}
