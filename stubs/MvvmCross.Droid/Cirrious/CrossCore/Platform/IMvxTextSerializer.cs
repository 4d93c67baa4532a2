// Stand-in for Cirrious.CrossCore.Platform.IMvxTextSerializer (MvvmCross).
using System;

namespace Cirrious.CrossCore.Platform
{
    public interface IMvxTextSerializer
    {
        T DeserializeObject<T>(string inputText);

        string SerializeObject(object toSerialise);

        object DeserializeObject(Type type, string inputText);
    }
}
