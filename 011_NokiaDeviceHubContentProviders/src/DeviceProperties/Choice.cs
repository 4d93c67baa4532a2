/*
 * One option of a Property, pairing an integer value with a string id.
 */
namespace Nokia.DeviceHub.ContentProviders.DeviceProperties
{
    public class Choice
    {
        private string optionStringId;
        public Choice()
        {
            optionStringId = string.Empty;
        }
        public int OptionValue { get; set; }

        public string OptionStringId { get; set; }

        /// <summary>
        /// Makes the string id the text form of this object.
        /// </summary>
        public override string ToString()
        {
            return OptionStringId;
        }
    }
}
