/*
 * Describes shareable content and how it is shared through a navigation target. Email body, SMS
 * body and link URI are built asynchronously, while the subject and link body are built
 * synchronously.
 */
using Nokia.Media.AudioAgent.Core;
using Nokia.Music.Features.Utilities;
using Nokia.Music.Types;
using Nokia.Service.Media.Types.Radio;
using System;
using System.Threading.Tasks;

namespace Nokia.Media.MusicClient.Models.Share
{
    public interface ISharable
    {
        UserEvent UserEvent { get; }

        Task<string> BuildEmailBodyAsync();

        string BuildEmailSubject();

        string BuildShareLinkBody();

        Task<Uri> BuildShareLinkUriAsync();

        Task<string> BuildSmsBodyAsync();

        /// <summary>
        /// This flag exposes a link requirement next to the builders, together with response info.
        /// </summary>
        bool RequiresLinkToShare { get; }

        IApiResponseInfo ResponseInfo { get; }
    }

    public interface ISharableNavigation
    {
        void NavigateTo(ISharable sharable);
    }
}
