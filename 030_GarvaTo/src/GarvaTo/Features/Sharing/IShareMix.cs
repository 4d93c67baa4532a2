/*
 * Shares a mix URL under a name and signals completion through ShareComplete.
 */
using System;

namespace GarvaTo.Features.Sharing
{
    public interface IShareMix
    {
        void ShareUrl(Uri uri, string mixName);
        event Action ShareComplete;
    }
}
