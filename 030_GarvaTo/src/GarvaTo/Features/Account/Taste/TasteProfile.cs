/*
 * Tracks whether the user has a taste profile, backed by the application settings and held in a
 * field once true. Turning the flag on through HasProfile or ProfileCreated raises
 * TasteProfileCreated. Calling ProfileCreated when a profile already exists raises
 * TasteProfileUpdated instead.
 */
using System;
using GarvaTo.Features.Extensions;
using GarvaTo.Features.Taste;
using Nokia.Music.Types;

namespace GarvaTo.Features.Account.Taste
{
	public class TasteProfile : ISetTasteProfile
	{
		private readonly IApplicationSettings _applicationSettings;
		private bool _hasProfile;

		public event EventHandler TasteProfileCreated;

		public event EventHandler TasteProfileUpdated;

		public MixGroup RecommendedMixGroup { get; set; }

		public TasteProfile(IApplicationSettings applicationSettings)
		{
			_applicationSettings = applicationSettings;
		}

		public bool HasProfile
		{
			get
			{
				if(_hasProfile)
				{
					return true;
				}
				// While false, the setting is read again on every call, and a null setting counts
				// as false.
				return (_hasProfile = _applicationSettings.HasTasteProfile.GetValueOrDefault());
			}
			set
			{
				if(_hasProfile != value)
				{
					_hasProfile = value;
					_applicationSettings.HasTasteProfile = value;
					if(_hasProfile)
					{
						if(TasteProfileCreated != null)
						{
							TasteProfileCreated(this, null);
						}
					}
				}
			}
		}

		/// <summary>
		/// Sets the field and the setting directly and raises no event.
		/// </summary>
		public void SetDefaultProfileState(bool hasProfile)
		{
			_hasProfile = hasProfile;
			_applicationSettings.HasTasteProfile = hasProfile;
		}

		public void ProfileCreated()
		{
			if(HasProfile)
			{
				// We've already got a profile, so this is an update
				TasteProfileUpdated.SafeInvoke(this, null);
			}
			else
			{
				HasProfile = true;
			}
		}
	}
}
