/*
 * Lazily creates a single radio data context factory by asking a RadioDataContextFactoryProvider
 * for one, and hands it out as IRadioDataContextFactory.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented", Justification = "Reviewed. Suppression is OK here.")]
[CoverageExcludeAttribute]
	public static class Kernel_RadioDataContextFactory
	{
		/// <summary>
		/// Stored as the concrete type, so Rebind accepts only that type although Get returns the
		/// interface.
		/// </summary>
		private static global::Nokia.Media.AudioAgent.Core.Data.RadioDataContextFactory _RadioDataContextFactory;
		
		public static global::Nokia.Media.AudioAgent.Core.Data.Interfaces.IRadioDataContextFactory Get(
			int depth = 0
			)
		{
			if (_RadioDataContextFactory != null) {
				return _RadioDataContextFactory;
			}
			
			lock (typeof(global::Nokia.Media.AudioAgent.Core.Data.Interfaces.IRadioDataContextFactory)) {
				if (_RadioDataContextFactory != null) {
					return _RadioDataContextFactory;
				}
				
				// The provider's result is cached as is; if it returns null, the next Get asks the
				// provider again.
				_RadioDataContextFactory = new RadioDataContextFactoryProvider().Create();

				return _RadioDataContextFactory;
			}
		}
		
		public static void Clear() {
		  _RadioDataContextFactory = null;
		}
		
		public static void Rebind (global::Nokia.Media.AudioAgent.Core.Data.RadioDataContextFactory value) {
		  _RadioDataContextFactory = value;
		}
	}
}
