/*
 * Delegate with no arguments, used as a signal that a binding collection has changed.
 */
namespace Nokia.Media.MusicClient.Converters.MultiBinding
{
    internal delegate void BindingCollectionChangedCallback();
}
