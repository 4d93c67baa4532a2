using System;
using GarvaTo.Private.Commands;
using GarvaTo.Private.Types.Config;
using GarvaTo.Private.Types.FTU;

namespace GarvaTo.Features.Environment
{
  /// <summary>
  /// Store configuration that can also be changed.
  /// </summary>
  public interface IChangeStoreConfiguration: ICurrentStoreConfiguration
  {
    string Territory { get; }

    /// <summary>
    /// Replaces the whole store configuration.
    /// </summary>
    void SetConfiguration(StoreConfiguration config);

    void SetSignInExperience(SigninExperienceEnum signinExperience);

    /// <summary>
    /// Updates only the feature configuration.
    /// </summary>
    void UpdateFeatureConfiguration( FeatureConfiguration featureConfiguration );
  }
}
