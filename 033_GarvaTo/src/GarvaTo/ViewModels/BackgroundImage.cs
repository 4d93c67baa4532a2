/*
 * Immutable pair of an image kind and its URI. Two instances are equal when both the type and the
 * URI match, which lets the view model skip redundant change notifications.
 */
using System;

namespace GarvaTo.ViewModels
{
    public class BackgroundImage : IEquatable<BackgroundImage>
    {
        public BackgroundImage(BackgroundImageType type, Uri url)
        {
            Type = type;
            Url = url;
        }

        public BackgroundImageType Type
        {
            get; private set;
        }

        public Uri Url
        {
            get; private set;
        }

        public bool Equals(BackgroundImage other)
        {
            return Type == other.Type && Url.Equals(other.Url);
        }
    }
}
