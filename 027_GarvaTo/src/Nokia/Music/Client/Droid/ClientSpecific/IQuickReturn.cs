/*
 * Declares a contract of two parameterless methods, Hide and Show, returning nothing.
 */
namespace Nokia.Music.Client.Droid.ClientSpecific
{
    interface IQuickReturn
    {
        void Hide();

        void Show();
    }
}
