/*
 * Builds a new ImageCachePipeline on every call from three singletons: the web request factory,
 * the serialiser and the device network information.
 */
using Nokia.Utilities.ImageCache;

namespace Nokia.Media.AudioAgent.Core.DependencyInjection
{
    [CoverageExcludeAttribute]
    public static class Kernel_ImageCachePipeline
    {
         #region backing fields
         private static IImageCachePipeline _ImageCachePipeline;
        #endregion // backing fields
  
        public static IImageCachePipeline Get(int depth = 0)
        {
            // Arguments are evaluated left to right, so the request factory is created first if it
            // does not exist yet. Every pipeline built here shares those three objects.
            _ImageCachePipeline = new ImageCachePipeline(Kernel_HttpWebRequestFactory.Get(depth+1), Kernel_Serialiser.Get(depth+1), Kernel_DeviceNetworkInformation.Get(depth+1));
            
            
            
            
            return _ImageCachePipeline;
        }
        
        public static void Clear()
        {           
            _ImageCachePipeline = null;
        }
        
        public static void Rebind(IImageCachePipeline value)
        {
            _ImageCachePipeline = value;
        }
    }
}
