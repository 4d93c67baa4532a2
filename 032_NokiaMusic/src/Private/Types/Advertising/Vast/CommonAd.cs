/*
 * Base class for companion and non-linear VAST ads. A single helper reads the fields both kinds
 * share from a JSON node, and the companion and non-linear factories call it after creating their
 * own instance. The two kinds pass different click-through property names, which lets one reader
 * serve both.
 */
using Newtonsoft.Json.Linq;
using System;

namespace Nokia.Music.Private.Types.Advertising.Vast
{
    public abstract class CommonAd
    {
        public string AdParameters { get; private set; }

        public string HTMLResource { get; private set; }

        public Uri IFrameResource { get; private set; }

        public StaticResource StaticResource { get; private set; }

        public Uri ClickThrough { get; private set; }

        public string ApiFramework { get; private set; }

        public int ExpandedHeight { get; private set; }

        public int ExpandedWidth { get; private set; }

        public int Height { get; private set; }

        public int Width { get; private set; }
        
        public string Id { get; private set; }

        /// <summary>
        /// The private setters can be filled here because this helper is declared in CommonAd
        /// itself. Missing text fields become null. URLs that are missing or not absolute also
        /// become null, because a failed TryCreate is ignored. Missing size fields become 0, so an
        /// ad with no "width" key reports a Width of 0.
        /// </summary>
        protected static void PopulateCommonFieldsFromJToken(CommonAd ad, JToken advertToken, string clickThroughPropertyName)
        {
            ad.AdParameters = advertToken.Value<string>("adparameters");
            ad.HTMLResource = advertToken.Value<string>("htmlresource");

            Uri iFrameExternalResource;
            Uri.TryCreate(advertToken.Value<string>("iframeresource"), UriKind.Absolute, out iFrameExternalResource);
            ad.IFrameResource = iFrameExternalResource;

            ad.StaticResource = Vast.StaticResource.FromJToken(advertToken.Value<JToken>("staticresource"));
            Uri clickThrough;
            Uri.TryCreate(advertToken.Value<string>(clickThroughPropertyName), UriKind.Absolute, out clickThrough);
            ad.ClickThrough = clickThrough;
            ad.ApiFramework = advertToken.Value<string>("apiframework");
            ad.ExpandedHeight = advertToken.Value<int>("expandedheight");
            ad.ExpandedWidth = advertToken.Value<int>("expandedwidth");
            ad.Height = advertToken.Value<int>("height");
            ad.Width = advertToken.Value<int>("width");
            ad.Id = advertToken.Value<string>("id");
        }
    }
}
