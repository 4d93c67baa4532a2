namespace Nokia.Noa.Sdk.Data.SerializationClasses
{
    /// <summary>The consent as yes/no values, as the first-time-use screens give and read it (MarketingData).</summary>
    internal partial class MarketingUserOptionsData
    {
        /// <summary>True when the user agreed to marketing e-mail.</summary>
        internal bool Email
        {
            get { bool value; return bool.TryParse(email, out value) && value; }
        }

        /// <summary>True when the user agreed to marketing text messages.</summary>
        internal bool Mobile
        {
            get { bool value; return bool.TryParse(mobile, out value) && value; }
        }

        public static implicit operator MarketingUserOptionsData(MarketingData data)
        {
            if (data == null)
            {
                return null;
            }
            return new MarketingUserOptionsData(data.Email.ToString().ToLower(), data.Mobile.ToString().ToLower());
        }
    }
}
