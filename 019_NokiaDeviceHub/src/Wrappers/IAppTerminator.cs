namespace Nokia.DeviceHub.Wrappers
{
    public interface IAppTerminator
    {
        /// <summary>
        /// Terminates the current application.
        /// </summary>
        void Terminate();
    }
}
