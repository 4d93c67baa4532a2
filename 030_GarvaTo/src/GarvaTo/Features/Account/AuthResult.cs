/*
 * Wraps an authentication outcome with either an optional error code or the account Id and token;
 * IsFailure is true for every status except Ok, External and Cancelled, so a cancelled sign-in is
 * not a failure.
 */
namespace GarvaTo.Features.Account
{
    public class AuthResult : OperationResultBase<AuthStatus>
    {
        public AuthResult(AuthStatus status, string errorCode = null)
            : base(status, errorCode)
        {
        }

        public AuthResult(AuthStatus status, string accountId, OAuthToken token)
            : base(status)
        {
            Id = accountId;
            Token = token;
        }

        public string Id { get; private set; }

        public override bool IsFailure
        {
            get { return Status != AuthStatus.Ok && Status != AuthStatus.External && Status != AuthStatus.Cancelled; }
        }

        public OAuthToken Token { get; private set; }
    }
}
