namespace Nokia.Utilities
{
    /// <summary>
    /// <![CDATA[Delegate which takes a float paramater]]>
    /// </summary>
    /// <param name="value">float value</param>
    public delegate void FloatDelegate(float value);

    /// <summary>
    /// The operating system environment
    /// </summary>
    public interface IOperatingSystemEnvironment
    {
        /// <summary>
        /// Gets version string
        /// </summary>
        string Version { get; }

        /// <summary>
        /// Returns a value indicating whether the operating system is Windows Phone 8.1
        /// </summary>
        /// <returns>Boolean value</returns>
        bool IsWindowsPhone81();
    }

    /// <summary>
    /// <![CDATA[Delegate which takes a string parameter]]>
    /// </summary>
    /// <param name="value">String value</param>
    public delegate void StringDelegate(string value);

    /// <summary>
    /// <![CDATA[Delegate which takes no parameters]]>
    /// </summary>
    public delegate void VoidDelegate();
}
