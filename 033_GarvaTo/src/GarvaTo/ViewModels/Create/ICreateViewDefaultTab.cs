using System;

namespace GarvaTo.ViewModels.Create
{
    /// <summary>
    /// Interface provides app bar tab to default to.
    /// </summary>
    public interface ICreateViewDefaultTab
    {
        /// <summary>
        /// Gets or sets the view model <see cref="Type"/> to default to.
        /// </summary>
        Type DefaultTab { get; set; }
    }
}
