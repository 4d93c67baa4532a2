namespace Nokia.Music.Features
{
    /// <summary>
    /// Keys to pass to IVariants.Value.
    /// </summary>
    public class VariantKeys
    {
        /// <summary>
        /// Client UI Error tracking.
        /// </summary>
        public const string ErrorLog = "errorlog";
    }
}
