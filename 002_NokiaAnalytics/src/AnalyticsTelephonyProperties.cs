namespace Nokia.Analytics
{
    using System;
    using Nokia.Analytics.Internal.Constants;
    using Nokia.Analytics.Internal.Validation;

    /// <summary>
    /// Provides a data structure class to hold network specific information about different types of telephones
    /// </summary>
    [Obsolete("AnalyticsTelephonyProperties is deprecated, Nokia Analytics collects MCC & MNC values implicitly. Client setting has no impact on the MCC & MNC value send to backend server.")]
    public class AnalyticsTelephonyProperties
    {
        private string homeMcc;
        private string homeMnc;
        private string cellMcc;
        private string cellMnc;

        /// <summary>
        /// Instantiates a new object of type <see cref="AnalyticsTelephonyProperties"/>, with a set of valid properties.
        /// </summary>
        /// <param name="homeMcc">The home MCC. Obtained via TelephonyInfo.getNetworkOperator()</param>
        /// <param name="homeMnc">The home MNC. Obtained via TelephonyInfo.getNetworkOperator()</param>
        /// <param name="cellMcc">The current cell MCC. Obtained via TelephonyManager.getNetworkOperator()</param>
        /// <param name="cellMnc">The current cell MNC. Obtained via TelephonyManager.getNetworkOperator()</param>
        [Obsolete("AnalyticsTelephonyProperties is deprecated, Nokia Analytics collects MCC & MNC values implicitly. Client setting has no impact on the MCC & MNC value send to backend server.")]
        public AnalyticsTelephonyProperties(string homeMcc = null, string homeMnc = null, string cellMcc = null, string cellMnc = null)
        {
            this.HomeMcc = homeMcc;
            this.HomeMnc = homeMnc;
            this.CellMcc = cellMcc;
            this.CellMnc = cellMnc;
        }

        /// <summary>
        /// Instantiates a new object of type <see cref="AnalyticsTelephonyProperties" /> given a a <see cref="AnalyticsTelephonyProperties"/> object to copy.
        /// </summary>
        /// <param name="telephonyProperties">The <see cref="AnalyticsTelephonyProperties"/> object from which to copy all the data.</param>
        /// <exception cref="System.ArgumentNullException">The object was not instantiated.</exception>
        internal AnalyticsTelephonyProperties(AnalyticsTelephonyProperties telephonyProperties)
        {
            if (telephonyProperties == null)
            {
                throw new ArgumentNullException("telephonyProperties");
            }

            this.HomeMcc = telephonyProperties.HomeMcc;
            this.HomeMnc = telephonyProperties.HomeMnc;
            this.CellMcc = telephonyProperties.CellMcc;
            this.CellMnc = telephonyProperties.CellMnc;
        }

        /// <summary>
        /// Gets and Sets the home MCC. Obtained via TelephonyInfo.getSimOperator()
        /// </summary>
        [Obsolete("AnalyticsTelephonyProperties is deprecated, Nokia Analytics collects MCC & MNC values implicitly. Client setting has no impact on the MCC & MNC value send to backend server.")]
        public string HomeMcc
        {
            get
            {
                return this.homeMcc;
            }

            set
            {
                this.homeMcc = value;
                // Each setter validates the combined MCC+MNC string rather than the single part,
                // with a limit of 6 characters. Because the field is assigned first, a value that
                // fails validation still remains stored when the exception is thrown.
                string validate = this.HomeMccMnc;
                // The validated result is a local copy, so any change the validation makes to it
                // is not stored.
                ApiStringValidation.Validate(ref validate, false, ApiLimitationConstants.MAXIMUM_MCCMNC_LENGTH, false, null);
            }
        }

        /// <summary>
        /// Gets and Sets the home MNC. Obtained via TelephonyInfo.getSimOperator()
        /// </summary>
        [Obsolete("AnalyticsTelephonyProperties is deprecated, Nokia Analytics collects MCC & MNC values implicitly. Client setting has no impact on the MCC & MNC value send to backend server.")]
        public string HomeMnc
        {
            get
            {
                return this.homeMnc;
            }

            set
            {
                this.homeMnc = value;
                string validate = this.HomeMccMnc;
                ApiStringValidation.Validate(ref validate, false, ApiLimitationConstants.MAXIMUM_MCCMNC_LENGTH, false, null);
            }
        }

        /// <summary>
        /// Gets and Sets the current cell MCC. Obtained via TelephonyManager.getNetworkOperator()
        /// </summary>
        [Obsolete("AnalyticsTelephonyProperties is deprecated, Nokia Analytics collects MCC & MNC values implicitly. Client setting has no impact on the MCC & MNC value send to backend server.")]
        public string CellMcc
        {
            get
            {
                return this.cellMcc;
            }

            set
            {
                this.cellMcc = value;
                string validate = this.CellMccMnc;
                ApiStringValidation.Validate(ref validate, false, ApiLimitationConstants.MAXIMUM_MCCMNC_LENGTH, false, null);
            }
        }

        /// <summary>
        /// Gets and Sets the current cell MNC. Obtained via TelephonyManager.getNetworkOperator()
        /// </summary>
        [Obsolete("AnalyticsTelephonyProperties is deprecated, Nokia Analytics collects MCC & MNC values implicitly. Client setting has no impact on the MCC & MNC value send to backend server.")]
        public string CellMnc
        {
            get
            {
                return this.cellMnc;
            }

            set
            {
                this.cellMnc = value;
                string validate = this.CellMccMnc;
                ApiStringValidation.Validate(ref validate, false, ApiLimitationConstants.MAXIMUM_MCCMNC_LENGTH, false, null);
            }
        }

        /// <summary>
        /// A null part counts as empty, so the pair can be validated while only one half is set;
        /// for example, "244" and null give "244".
        /// </summary>
        internal string HomeMccMnc
        {
            get { return string.Join(string.Empty, new[] { this.homeMcc ?? String.Empty, this.homeMnc ?? String.Empty }); }
        }

        internal string CellMccMnc
        {
            get { return string.Join(string.Empty, new[] { this.cellMcc ?? String.Empty, this.cellMnc ?? String.Empty }); }
        }
    }
}
