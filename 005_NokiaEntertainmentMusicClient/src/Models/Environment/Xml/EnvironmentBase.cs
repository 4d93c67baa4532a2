/*
 * Base for the settings classes: each instance creates its own ResourceProcessor, and subclasses
 * reach it only through Process.
 */
using System;
using System.Xml.Serialization;

namespace Nokia.Entertainment.Music.Client.Models.Environment.Xml
{
    internal class EnvironmentBase
    {
        private readonly ResourceManager.ResourceProcessor _provider;

        internal EnvironmentBase()
        {
            _provider = new ResourceManager.ResourceProcessor();
        }

        protected string Process(string data)
        {
            return _provider.Process(data);
        }
    }
}
