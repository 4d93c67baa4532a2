/*
 * Gives callers an SsoIntegration instance through its one method.
 */
namespace Nokia.OPE.OpeLib.Sso
{
    public interface ISsoIntegrationFactory
    {
        SsoIntegration GetSsoIntegration();
    }
}
