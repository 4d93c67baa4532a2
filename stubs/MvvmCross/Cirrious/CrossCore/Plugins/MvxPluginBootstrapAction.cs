// Stand-in for Cirrious.CrossCore.Plugins.MvxPluginBootstrapAction<TPlugin> (MvvmCross): a bootstrap step that
// loads one plugin (through its static Instance where it has one).
using System;
using System.Reflection;
using Cirrious.CrossCore.Platform;

namespace Cirrious.CrossCore.Plugins
{
    public class MvxPluginBootstrapAction<TPlugin> : IMvxBootstrapAction
        where TPlugin : IMvxPluginLoader
    {
        public virtual void Run()
        {
            FieldInfo instanceField = typeof(TPlugin).GetField("Instance", BindingFlags.Public | BindingFlags.Static);
            TPlugin loader = instanceField != null ? (TPlugin)instanceField.GetValue(null) : Activator.CreateInstance<TPlugin>();
            loader.EnsureLoaded();
        }
    }
}
