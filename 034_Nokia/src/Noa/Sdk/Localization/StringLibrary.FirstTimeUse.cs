namespace Nokia.Noa.Sdk.Localization
{
    using System;

    /// <summary>The strings of the first-time-use sign-in screens (keys at the end of LogicalIDs).</summary>
    public partial class StringLibrary
    {
        /// <summary>"Accept"</summary>
        public static string AppBarButtonTextLabel1
        {
            get { return ResourceManager[Convert.ToInt32(LogicalIDs.AppBarButtonTextLabel1)]; }
        }

        /// <summary>"Sign-in failed. Please try again."</summary>
        public static string ID_SNI_SignInFail
        {
            get { return ResourceManager[Convert.ToInt32(LogicalIDs.ID_SNI_SignInFail)]; }
        }

        /// <summary>"No network connection. Check your connection and try again."</summary>
        public static string ID_SNI_SignIn_NoNetwork
        {
            get { return ResourceManager[Convert.ToInt32(LogicalIDs.ID_SNI_SignIn_NoNetwork)]; }
        }

        /// <summary>"Cannot sign in"</summary>
        public static string ID_SNI_SignIn_UserError
        {
            get { return ResourceManager[Convert.ToInt32(LogicalIDs.ID_SNI_SignIn_UserError)]; }
        }

        /// <summary>"Connection unavailable"</summary>
        public static string ID_ST_ErrorConnectionUnavailable
        {
            get { return ResourceManager[Convert.ToInt32(LogicalIDs.ID_ST_ErrorConnectionUnavailable)]; }
        }

        /// <summary>"The link could not be opened."</summary>
        public static string LinkNotOpenedErrorMessage
        {
            get { return ResourceManager[Convert.ToInt32(LogicalIDs.LinkNotOpenedErrorMessage)]; }
        }

        /// <summary>"Cannot open link"</summary>
        public static string LinkNotOpenedErrorTitle
        {
            get { return ResourceManager[Convert.ToInt32(LogicalIDs.LinkNotOpenedErrorTitle)]; }
        }

        /// <summary>"Please wait..."</summary>
        public static string PleaseWait
        {
            get { return ResourceManager[Convert.ToInt32(LogicalIDs.PleaseWait)]; }
        }

        /// <summary>"Updating terms..."</summary>
        public static string ProgressBarIndicatorLabel1
        {
            get { return ResourceManager[Convert.ToInt32(LogicalIDs.ProgressBarIndicatorLabel1)]; }
        }

        /// <summary>"Connecting..."</summary>
        public static string S_CONNECT
        {
            get { return ResourceManager[Convert.ToInt32(LogicalIDs.S_CONNECT)]; }
        }

        /// <summary>"The list of sign-in services could not be loaded."</summary>
        public static string S_ERROR_FETCHING_IDP_PROVISIONING_DATA
        {
            get { return ResourceManager[Convert.ToInt32(LogicalIDs.S_ERROR_FETCHING_IDP_PROVISIONING_DATA)]; }
        }

        /// <summary>"refresh"</summary>
        public static string S_MENU_REFRESH
        {
            get { return ResourceManager[Convert.ToInt32(LogicalIDs.S_MENU_REFRESH)]; }
        }

        /// <summary>"Network error"</summary>
        public static string S_NETWORK_ERROR
        {
            get { return ResourceManager[Convert.ToInt32(LogicalIDs.S_NETWORK_ERROR)]; }
        }

        /// <summary>"Check your network connection and try again."</summary>
        public static string S_NETWORK_ERROR_MSG
        {
            get { return ResourceManager[Convert.ToInt32(LogicalIDs.S_NETWORK_ERROR_MSG)]; }
        }

        /// <summary>"Set the correct date and time on your phone and try again."</summary>
        public static string S_SYNCHRONISE_YOUR_TIME
        {
            get { return ResourceManager[Convert.ToInt32(LogicalIDs.S_SYNCHRONISE_YOUR_TIME)]; }
        }

        /// <summary>"Date and time not correct"</summary>
        public static string S_TIME_NOT_SYNCHRONISED
        {
            get { return ResourceManager[Convert.ToInt32(LogicalIDs.S_TIME_NOT_SYNCHRONISED)]; }
        }

        /// <summary>"Please accept the updated {0} and {1}."</summary>
        public static string UpdatedTermsOfUseAndPrivacyPolicyLinkLabel
        {
            get { return ResourceManager[Convert.ToInt32(LogicalIDs.UpdatedTermsOfUseAndPrivacyPolicyLinkLabel)]; }
        }

        /// <summary>"Something went wrong. Please try again later."</summary>
        public static string WF0001
        {
            get { return ResourceManager[Convert.ToInt32(LogicalIDs.WF0001)]; }
        }

        /// <summary>"Cannot connect to {0}"</summary>
        public static string WF0002
        {
            get { return ResourceManager[Convert.ToInt32(LogicalIDs.WF0002)]; }
        }

        /// <summary>"Sign-in failed"</summary>
        public static string WF0003
        {
            get { return ResourceManager[Convert.ToInt32(LogicalIDs.WF0003)]; }
        }

        /// <summary>"Check your internet connection and try signing in with {0} again."</summary>
        public static string WF0004
        {
            get { return ResourceManager[Convert.ToInt32(LogicalIDs.WF0004)]; }
        }

        /// <summary>"Welcome, {0}"</summary>
        public static string wp7_contacts_txfr_welcome
        {
            get { return ResourceManager[Convert.ToInt32(LogicalIDs.wp7_contacts_txfr_welcome)]; }
        }

        /// <summary>"The characters did not match the picture. Please try again."</summary>
        public static string wp7_error_captcha_incorrect
        {
            get { return ResourceManager[Convert.ToInt32(LogicalIDs.wp7_error_captcha_incorrect)]; }
        }

        /// <summary>"Too many attempts. Please try again later."</summary>
        public static string wp7_error_changepwd_maxlimit
        {
            get { return ResourceManager[Convert.ToInt32(LogicalIDs.wp7_error_changepwd_maxlimit)]; }
        }

        /// <summary>"Invalid e-mail address"</summary>
        public static string wp7_error_createacc_emailinvalid_header
        {
            get { return ResourceManager[Convert.ToInt32(LogicalIDs.wp7_error_createacc_emailinvalid_header)]; }
        }

        /// <summary>"Please check the e-mail address and try again."</summary>
        public static string wp7_error_createacc_emailinvalid_text
        {
            get { return ResourceManager[Convert.ToInt32(LogicalIDs.wp7_error_createacc_emailinvalid_text)]; }
        }

        /// <summary>"Please check the mobile number and try again."</summary>
        public static string wp7_error_createacc_mobileinvalid
        {
            get { return ResourceManager[Convert.ToInt32(LogicalIDs.wp7_error_createacc_mobileinvalid)]; }
        }

        /// <summary>"No account was found for this e-mail address."</summary>
        public static string wp7_error_forgotpwd_noacc_email
        {
            get { return ResourceManager[Convert.ToInt32(LogicalIDs.wp7_error_forgotpwd_noacc_email)]; }
        }

        /// <summary>"No account was found for this mobile number."</summary>
        public static string wp7_error_forgotpwd_noacc_mobile
        {
            get { return ResourceManager[Convert.ToInt32(LogicalIDs.wp7_error_forgotpwd_noacc_mobile)]; }
        }

        /// <summary>"Something went wrong. Please try again later."</summary>
        public static string wp7_error_general_connectionerror01
        {
            get { return ResourceManager[Convert.ToInt32(LogicalIDs.wp7_error_general_connectionerror01)]; }
        }

        /// <summary>"No network connection. Check your connection and try again."</summary>
        public static string wp7_error_general_connectionerror02
        {
            get { return ResourceManager[Convert.ToInt32(LogicalIDs.wp7_error_general_connectionerror02)]; }
        }

        /// <summary>"The date and time on your phone are not correct. Correct them and try again."</summary>
        public static string wp7_error_general_incorrectdate
        {
            get { return ResourceManager[Convert.ToInt32(LogicalIDs.wp7_error_general_incorrectdate)]; }
        }

        /// <summary>"The connection timed out. Please try again."</summary>
        public static string wp7_error_general_networkerror
        {
            get { return ResourceManager[Convert.ToInt32(LogicalIDs.wp7_error_general_networkerror)]; }
        }

        /// <summary>"Invalid password"</summary>
        public static string wp7_error_pwd_invalidchar_header
        {
            get { return ResourceManager[Convert.ToInt32(LogicalIDs.wp7_error_pwd_invalidchar_header)]; }
        }

        /// <summary>"The password contains characters that are not allowed."</summary>
        public static string wp7_error_pwd_invalidchar_text
        {
            get { return ResourceManager[Convert.ToInt32(LogicalIDs.wp7_error_pwd_invalidchar_text)]; }
        }

        /// <summary>"Sign-in failed"</summary>
        public static string wp7_error_signin_credentials_header
        {
            get { return ResourceManager[Convert.ToInt32(LogicalIDs.wp7_error_signin_credentials_header)]; }
        }

        /// <summary>"The username or password is incorrect."</summary>
        public static string wp7_error_signin_credentials_text
        {
            get { return ResourceManager[Convert.ToInt32(LogicalIDs.wp7_error_signin_credentials_text)]; }
        }

        /// <summary>"Incorrect password"</summary>
        public static string wp7_error_signin_password_incorrect_header
        {
            get { return ResourceManager[Convert.ToInt32(LogicalIDs.wp7_error_signin_password_incorrect_header)]; }
        }

        /// <summary>"The password is incorrect. Please try again."</summary>
        public static string wp7_error_signin_password_incorrect_text
        {
            get { return ResourceManager[Convert.ToInt32(LogicalIDs.wp7_error_signin_password_incorrect_text)]; }
        }

        /// <summary>"Send me {0}"</summary>
        public static string wp7_sso_checkbox_smc_02
        {
            get { return ResourceManager[Convert.ToInt32(LogicalIDs.wp7_sso_checkbox_smc_02)]; }
        }

        /// <summary>"The password must be different from your e-mail address."</summary>
        public static string wp7_sso_error_pwdemailsame
        {
            get { return ResourceManager[Convert.ToInt32(LogicalIDs.wp7_sso_error_pwdemailsame)]; }
        }

        /// <summary>"Tips and offers"</summary>
        public static string wp7_sso_header_tipsnoffers
        {
            get { return ResourceManager[Convert.ToInt32(LogicalIDs.wp7_sso_header_tipsnoffers)]; }
        }

        /// <summary>"Welcome"</summary>
        public static string wp7_sso_header_welcome
        {
            get { return ResourceManager[Convert.ToInt32(LogicalIDs.wp7_sso_header_welcome)]; }
        }

        /// <summary>"Password reset"</summary>
        public static string wp7_sso_pwd_reset_header
        {
            get { return ResourceManager[Convert.ToInt32(LogicalIDs.wp7_sso_pwd_reset_header)]; }
        }

        /// <summary>"We sent you instructions for resetting your password."</summary>
        public static string wp7_sso_pwd_reset_text
        {
            get { return ResourceManager[Convert.ToInt32(LogicalIDs.wp7_sso_pwd_reset_text)]; }
        }

        /// <summary>"Your account was created."</summary>
        public static string wp7_sso_txtlabel_acctcreated
        {
            get { return ResourceManager[Convert.ToInt32(LogicalIDs.wp7_sso_txtlabel_acctcreated)]; }
        }

        /// <summary>"I am not {0}"</summary>
        public static string wp7_sso_txtlabel_notuser
        {
            get { return ResourceManager[Convert.ToInt32(LogicalIDs.wp7_sso_txtlabel_notuser)]; }
        }

        /// <summary>"Read the {0} and the {1}."</summary>
        public static string wp7_sso_txtlabel_readterms
        {
            get { return ResourceManager[Convert.ToInt32(LogicalIDs.wp7_sso_txtlabel_readterms)]; }
        }

        /// <summary>"Signed in as {0}"</summary>
        public static string wp7_sso_txtlabel_signedinas
        {
            get { return ResourceManager[Convert.ToInt32(LogicalIDs.wp7_sso_txtlabel_signedinas)]; }
        }

        /// <summary>"We may send you {0}."</summary>
        public static string wp7_sso_txtlabel_smc_02
        {
            get { return ResourceManager[Convert.ToInt32(LogicalIDs.wp7_sso_txtlabel_smc_02)]; }
        }

        /// <summary>"terms of service"</summary>
        public static string wp7_sso_txtlink_tos03
        {
            get { return ResourceManager[Convert.ToInt32(LogicalIDs.wp7_sso_txtlink_tos03)]; }
        }

        /// <summary>"privacy policy"</summary>
        public static string wp7_sso_txtlink_tos04
        {
            get { return ResourceManager[Convert.ToInt32(LogicalIDs.wp7_sso_txtlink_tos04)]; }
        }

        /// <summary>"Sign in with your account password."</summary>
        public static string wp_error_signin_either_nokiapwd_signin
        {
            get { return ResourceManager[Convert.ToInt32(LogicalIDs.wp_error_signin_either_nokiapwd_signin)]; }
        }

        /// <summary>"Incorrect password"</summary>
        public static string wp_error_signin_password_incorrect_header
        {
            get { return ResourceManager[Convert.ToInt32(LogicalIDs.wp_error_signin_password_incorrect_header)]; }
        }

        /// <summary>"The password is incorrect. Please try again."</summary>
        public static string wp_error_signin_password_incorrect_text
        {
            get { return ResourceManager[Convert.ToInt32(LogicalIDs.wp_error_signin_password_incorrect_text)]; }
        }
    }
}
