/*
 * Builds a new MusicAndVideoModel on every call. It injects a logger, a freshly built image cache
 * pipeline, the shared media history, the shared radio data repository and the serialiser.
 */
using Nokia.Media.AudioAgent.Core.Models;

namespace Nokia.Media.AudioAgent.Core.DependencyInjection
{
    [CoverageExcludeAttribute]
    public static class Kernel_MusicAndVideoModel
    {
         #region backing fields
         private static IMusicAndVideoModel _MusicAndVideoModel;
        #endregion // backing fields
  
        public static IMusicAndVideoModel Get(int depth = 0)
        {
            var musicAndVideoModel = new MusicAndVideoModel();
            // The field is assigned before the properties and Get never reads it, so the value
            // returned is the model just built, not any value passed to Rebind.
            _MusicAndVideoModel = musicAndVideoModel;
            
            musicAndVideoModel.ClientLogger = Kernel_MusicClientLogger.Get(depth+1);
            
            musicAndVideoModel.ImageCachePipeline = Kernel_ImageCachePipeline.Get(depth+1);
            
            musicAndVideoModel.MediaHistory = Kernel_MediaHistory.Get(depth+1);
            
            // The repository singleton is created here on first use, and creating it also builds a
            // data context factory.
            musicAndVideoModel.RadioDataRepository = Kernel_RadioDataRepository.Get(depth+1);
            
            musicAndVideoModel.Serialiser = Kernel_Serialiser.Get(depth+1);
            
            return _MusicAndVideoModel;
        }
        
        public static void Clear()
        {           
            _MusicAndVideoModel = null;
        }
        
        public static void Rebind(IMusicAndVideoModel value)
        {
            _MusicAndVideoModel = value;
        }
    }
}
