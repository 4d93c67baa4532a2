/*
 * Declares one internal delegate type, whose handlers take a single HttpResponseCompleteEventArgs.
 */
using System.Net.Http;
using System.Runtime.CompilerServices;
using Nokia.Noa.Sdk.Common;
using Nokia.Noa.Sdk.Communication;
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Interface;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Sdk.ViewModel;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Nokia.Noa.Sdk.Core
{
    /// <summary>
    /// Handlers return void, so any result has to reach the caller through the argument object or
    /// the handler's own state.
    /// </summary>
    internal delegate void HttpResponseCompleteEventHandler(HttpResponseCompleteEventArgs e);
}
