/*
 * A package with product ID, name and hash that can be launched with a parameter string.
 */
using System;

namespace Nokia.DeviceHub.Models
{
    public interface IPackage 
    {
        string ProductId { get; }
        
        string Name { get; }
        
        int IdHash { get; }

        void Launch(String parameters);
    }
}
