/*
 * Converts N4 status codes, which arrive as enum names in strings, into group error codes,
 * provisioning error codes or a plain integer. The two error-code methods use Enum.Parse, so a
 * null or unknown name throws. A name that parses but has no case in that method's switch maps to
 * UnknownError. N4StatusToInt uses TryParse instead and falls back to UNKNOWN_ERROR, so it never
 * throws on a bad name.
 */
namespace com.oblania.API.Implementation.source
{
    using System;

    /// <summary>
    /// Converts N4 Status Code into Error Code through switch
    /// </summary>
    public static class ErrorCodeConverters
    {
        /// <summary>
        /// Converts N4 Status Code and returns corresponding Group Error Code
        /// </summary>
        /// <param name="error">N4 Status Code</param>
        /// <returns></returns>
        public static GroupException.GroupErrorCode N4StatusToGroupErrorCode(string error)
        {
            // The parse is case-sensitive. A valid name from another range, for example PAN_FULL,
            // parses but reaches the default and gives UnknownError.
            N4Response.N4StatusCode n4statuscode = (N4Response.N4StatusCode)Enum.Parse(typeof(N4Response.N4StatusCode), error);

            switch (n4statuscode)
            {
                case N4Response.N4StatusCode.GROUP_NONE:
                    return GroupException.GroupErrorCode.None;
                case N4Response.N4StatusCode.GROUP_NAME_INVALID:
                    return GroupException.GroupErrorCode.InvalidName;
                case N4Response.N4StatusCode.GROUP_CATEGORIES_FULL:
                    return GroupException.GroupErrorCode.FullCategories;
                case N4Response.N4StatusCode.GROUP_CATEGORY_INVALID:
                    return GroupException.GroupErrorCode.InvalidCategory;
                case N4Response.N4StatusCode.GROUP_FULL:
                    return GroupException.GroupErrorCode.GroupFull;
                case N4Response.N4StatusCode.GROUP_UNSPECIFIED_FAILURE:
                    return GroupException.GroupErrorCode.UnspecifiedFailure;
                case N4Response.N4StatusCode.GROUP_ID_INVALID:
                    return GroupException.GroupErrorCode.InvalidID;
                default:
                    return GroupException.GroupErrorCode.UnknownError;
            }
        }

        /// <summary>
        /// Converts N4 Status Code and returns corresponding Provisioning/PAN Error Code
        /// </summary>
        /// <param name="error">N4 Status Code</param>
        /// <returns></returns>
        public static ProvisioningException.ProvisioningErrorCode N4StatusToProvisioningErrorCode(string error)
        {
            // In the same way, group codes such as GROUP_FULL parse here but give UnknownError.
            N4Response.N4StatusCode n4statuscode = (N4Response.N4StatusCode)Enum.Parse(typeof(N4Response.N4StatusCode), error);

            switch (n4statuscode)
            {
                case N4Response.N4StatusCode.PAN_COMMISSION_INVALID:
                    return ProvisioningException.ProvisioningErrorCode.InvalidPANCommissionCode;
                case N4Response.N4StatusCode.PAN_FULL:
                    return ProvisioningException.ProvisioningErrorCode.PANFull;
                case N4Response.N4StatusCode.PAN_COMMISSION_CONCURRENCY:
                    return ProvisioningException.ProvisioningErrorCode.PANCommissionConcurrency;
                case N4Response.N4StatusCode.PAN_COMMISSION_TIMEOUT:
                    return ProvisioningException.ProvisioningErrorCode.PANCommissionTimeout;
                case N4Response.N4StatusCode.PAN_COMMISSION_NOT_AVAILABLE:
                    return ProvisioningException.ProvisioningErrorCode.PANCommissionNotAvailable;
                case N4Response.N4StatusCode.PAN_DECOMMISSION_REQ_INVALID:
                    return ProvisioningException.ProvisioningErrorCode.PANDecommissionReqInvalid;
                default:
                    return ProvisioningException.ProvisioningErrorCode.UnknownError;
            }
        }

        /// <summary>
        /// Converts N4 Status Code and returns corresponding integer
        /// </summary>
        /// <param name="error">N4 Status Code</param>
        /// <returns></returns>
        public static int N4StatusToInt(string error)
        {
            N4Response.N4StatusCode n4statuscode;
            // A null, misspelled or wrongly cased name gives UNKNOWN_ERROR's value rather than an
            // exception.
            if (!Enum.TryParse(error, out n4statuscode))
                n4statuscode = N4Response.N4StatusCode.UNKNOWN_ERROR;

            // Callers receive the enum's underlying number, so renumbering N4StatusCode changes
            // what they see.
            return (int)n4statuscode;
        }
    }
}
