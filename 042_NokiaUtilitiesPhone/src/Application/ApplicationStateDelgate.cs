namespace Nokia.Utilities.Phone.Application
{
    /// <summary>
    /// Handler for an application life-cycle change that carries no data (deactivation, closing).
    /// </summary>
    public delegate void ApplicationStateDelgate();
}
