/*
 * The writable side of the current store configuration: it adds the Territory and setters for the
 * whole StoreConfiguration, the sign-in experience and the feature configuration.
 */
using System;
using Nokia.Music.Private.Commands;
using Nokia.Music.Private.Types.Config;
using Nokia.Music.Private.Types.FTU;

namespace GarvaTo.Features.Environment
{
  public interface IChangeStoreConfiguration: ICurrentStoreConfiguration
  {
    string Territory { get; }

    void SetConfiguration(StoreConfiguration config);

    void SetSignInExperience(SigninExperienceEnum signinExperience);

    void UpdateFeatureConfiguration( FeatureConfiguration featureConfiguration );
  }
}
