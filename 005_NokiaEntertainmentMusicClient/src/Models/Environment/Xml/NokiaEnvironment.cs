/*
 * Reports the environment name as the constant "Live"; it holds no state and does not use Process.
 */
using System;

namespace Nokia.Entertainment.Music.Client.Models.Environment.Xml
{
    internal class NokiaEnvironment
    {
        public String Name
        {
            get
            {
                return "Live";
            }
        }
    }
}
