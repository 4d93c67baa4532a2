namespace Nokia.DeviceHub.Service
{
    /// <summary>
    /// Returns a string result for the value checked against the given property type name.
    /// </summary>
    public interface IPropertyValueValidator
    {
        /// <summary>
        /// Validates property values
        /// </summary>
        string Validate(string type, string intendedValue);
    }
}
