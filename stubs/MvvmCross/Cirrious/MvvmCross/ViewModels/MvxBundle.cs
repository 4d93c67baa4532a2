// Stand-in for Cirrious.MvvmCross.ViewModels.MvxBundle (MvvmCross): string key/value parameters, written from an
// object's public properties and read back into an object or a method's arguments.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cirrious.MvvmCross.Platform;

namespace Cirrious.MvvmCross.ViewModels
{
    public class MvxBundle : IMvxBundle
    {
        public MvxBundle()
            : this(new Dictionary<string, string>())
        {
        }

        public MvxBundle(IDictionary<string, string> data)
        {
            Data = data ?? new Dictionary<string, string>();
        }

        public IDictionary<string, string> Data { get; private set; }

        public void Write(object toStore)
        {
            foreach (KeyValuePair<string, string> pair in toStore.ToSimplePropertyDictionary())
            {
                Data[pair.Key] = pair.Value;
            }
        }

        public T Read<T>() where T : new()
        {
            return (T)Read(typeof(T));
        }

        public object Read(Type type)
        {
            return Data.Read(type);
        }

        public IEnumerable<object> CreateArgumentList(IEnumerable<ParameterInfo> requiredParameters, string debugText)
        {
            return Data.CreateArgumentList(requiredParameters, debugText);
        }
    }
}
