/*
 * Builds a new HighQualityModel on every call and wires in the network information singleton, the
 * radio data repository singleton and the serialiser singleton.
 */
using Nokia.Media.AudioAgent.Core.Models;

namespace Nokia.Media.AudioAgent.Core.DependencyInjection
{
    [CoverageExcludeAttribute]
    public static class Kernel_HighQualityModel
    {
         #region backing fields
         private static IHighQualityModel _HighQualityModel;
        #endregion // backing fields
  
        public static IHighQualityModel Get(int depth = 0)
        {
            var highQualityModel = new HighQualityModel();
            // The field is set before the properties are filled in. Get never reads it back, so
            // each caller receives the model built for that call.
            _HighQualityModel = highQualityModel;
            
            highQualityModel.DeviceNetworkInformation = Kernel_DeviceNetworkInformation.Get(depth+1);
            
            highQualityModel.RadioDataRepository = Kernel_RadioDataRepository.Get(depth+1);
            
            highQualityModel.Serialiser = Kernel_Serialiser.Get(depth+1);
            
            return _HighQualityModel;
        }
        
        public static void Clear()
        {           
            _HighQualityModel = null;
        }
        
        public static void Rebind(IHighQualityModel value)
        {
            _HighQualityModel = value;
        }
    }
}
