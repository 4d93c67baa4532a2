/*
 * Handler signature for navigation events, taking the navigation fields.
 */
using Nokia.Music.Features.UserHistory;

namespace Nokia.Music.Features.Navigation
{
    public delegate void NavigationDelegate(NavigationFields navigationFields);
}
