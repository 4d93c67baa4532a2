using Nokia.Noa.Sdk.Utilities;

namespace Nokia.Noa.Sdk.Data.SerializationClasses
{
    partial class shadowAccountCreationError
    {
        /// <summary>The refusal as the error the client is told (same codes as the registration errors).</summary>
        internal ErrorData Error
        {
            get
            {
                switch (error)
                {
                    case NoaErrorPrivate.AccountAlreadyExistsError:
                    case NoaErrorPrivate.EmailAddressReservedError:
                        return new ErrorData("emailAddressReserved", string.Empty, string.Empty);
                    case NoaErrorPrivate.AttributeMissing:
                        return new ErrorData("attributeMissing", string.Empty, string.Empty);
                    case NoaErrorPrivate.AttributeSyntaxError:
                        return new ErrorData("attributeSyntaxError", string.Empty, string.Empty);
                    case NoaErrorPrivate.AgeVerificationNeeded:
                        return new ErrorData("ageVerificationMethod", string.Empty, string.Empty);
                    default:
                        return new ErrorData("errorUnknown", string.Empty, string.Empty);
                }
            }
        }
    }
}
