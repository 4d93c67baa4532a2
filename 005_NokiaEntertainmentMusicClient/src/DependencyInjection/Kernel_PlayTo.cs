namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
	using Nokia.Entertainment.Music.Client.Models.Player.PlayTo;

	/// <summary>
	/// Provides a kernel singleton for the IPlayTo interface
	/// </summary>
	[CoverageExclude]
	internal static class Kernel_PlayTo
	{
		/// <summary>
		/// PlayTo is created with no injected dependencies and shared by every caller of Get.
		/// </summary>
		private static IPlayTo _PlayTo;

		/// <summary>
		/// Provides an instance based on the ISingletonProvider implementation
		/// </summary>
		internal static IPlayTo Get()
		{
			if (_PlayTo != null)
			{
				return _PlayTo;
			}
			
			var result = new PlayTo();
			
			_PlayTo = result;
			return _PlayTo;
		}

		/// <summary>
		/// Clear the binding, and allow for a new binding to be created. No binding remains after this method is called.
		/// </summary>
		internal static void Clear()
		{
			 _PlayTo = null;
		}

		/// <summary>
		/// Clear the previous binding and then rebind using the specified instance.
		/// </summary>
		/// <param name="value">The instance that should be used. Should not be null.</param>
		internal static void Rebind(IPlayTo value)
		{
			// Passing null behaves like Clear.
			_PlayTo = value;
		}

	}
}
