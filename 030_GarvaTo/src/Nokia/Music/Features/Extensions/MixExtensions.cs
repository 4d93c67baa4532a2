namespace Nokia.Music.Features.Extensions
{
	using System.Linq;

	using Newtonsoft.Json;
	using Newtonsoft.Json.Linq;

	using Nokia.Music.Features.Playables;
	using Nokia.Music.Types;

	public static class MixExtensions
	{
		public static IPlayable ToPlayable(this Mix mix)
		{
			// The third and fourth arguments are always opposites, both derived from IsOffline.
			return new RadioPlayable(
				mix.Name,
				mix.Seeds,
				!mix.IsOffline,
				mix.IsOffline,
				mix.Thumb50Uri,
				mix.Thumb100Uri,
				mix.Thumb200Uri,
				mix.Thumb320Uri,
				mix.Thumb640Uri,
				mix.ShareId,
				mix.Description);
		}

		/// <summary>
		/// Gets the service-side identifier of the given mix.
		/// </summary>
		/// <remarks>
		/// The main problem with this is that we don't get the server id returned with a mix.
		/// So we may just fall back to providing the share id or the seed as a json string.
		///
		/// Do not use for saving off the mix
		/// </remarks>
		/// <param name="mix">The mix.</param>
		/// <returns>Returns a string that can be used to identify the mix</returns>
		public static string GetServiceId(this Mix mix)
		{
			string mixId = mix.Id;
			if (string.IsNullOrEmpty(mixId) && (mix.Seeds != null))
			{
				JObject jObject = new JObject();
				// Seeds are written into a new object, so equal seed sets produce the same id
				// string.
				mix.Seeds.WriteTo(jObject, true);
				mixId = jObject.ToString(Formatting.None);
			}
			else if (string.IsNullOrEmpty(mixId))
			{
				mixId = mix.ShareId;
			}

			return mixId;
		}

		public static bool IsPlayMe(this Mix mix)
		{
			// A null mix or one with no seeds counts as not PlayMe.
			if ((mix != null) && (mix.Seeds != null))
			{
				var playMeSeed = mix.Seeds.FirstOrDefault(x => x.Type == SeedType.Playme);
				return playMeSeed != null;
			}

			return false;
		}
	}
}
