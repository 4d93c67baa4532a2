namespace Nokia.OPE.OpeUI.ViewModels
{
    using System.Runtime.Serialization;
    using Nokia.OPE.OpeUI.Models;

    /// <summary>
    /// Base of the page view models. The view models are kept in the application state so a page
    /// finds its model again after the application is reactivated.
    /// </summary>
    [DataContract]
    public abstract class BaseViewModel : BaseModel
    {
    }
}
