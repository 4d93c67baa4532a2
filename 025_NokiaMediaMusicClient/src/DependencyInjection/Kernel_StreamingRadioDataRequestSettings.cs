/*
 * Lazily creates one streaming radio data request settings object with no dependencies and caches
 * it in a static field for later Get calls until Clear or Rebind changes the field.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented", Justification = "Reviewed. Suppression is OK here.")]
[CoverageExcludeAttribute]
	public static class Kernel_StreamingRadioDataRequestSettings
	{
		private static global::Nokia.Media.MusicClient.Models.Radio.Data.IStreamingRadioDataRequestSettings _StreamingRadioDataRequestSettings;
		
		public static global::Nokia.Media.MusicClient.Models.Radio.Data.IStreamingRadioDataRequestSettings Get(
			int depth = 0
			)
		{
			if (_StreamingRadioDataRequestSettings != null) {
				return _StreamingRadioDataRequestSettings;
			}
			
			// The second check inside the lock stops two threads that both saw null from each
			// building an instance; construction, storing and return all happen under the lock.
			lock (typeof(global::Nokia.Media.MusicClient.Models.Radio.Data.IStreamingRadioDataRequestSettings)) {
				if (_StreamingRadioDataRequestSettings != null) {
					return _StreamingRadioDataRequestSettings;
				}
				
        var result = new global::Nokia.Media.MusicClient.Models.Radio.Data.StreamingRadioDataRequestSettings();
        
				_StreamingRadioDataRequestSettings = result;
						      

				return _StreamingRadioDataRequestSettings;
			}
		}
		
		public static void Clear() {
		  _StreamingRadioDataRequestSettings = null;
		}
		
		/// <summary>
		/// Passing null has the same effect as Clear: the next Get builds a new object.
		/// </summary>
		public static void Rebind (global::Nokia.Media.MusicClient.Models.Radio.Data.IStreamingRadioDataRequestSettings value) {
		  _StreamingRadioDataRequestSettings = value;
		}
	}
}
