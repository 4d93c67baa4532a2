// Stand-in for Silverlight's System.Windows.MessageBox: shown on the launcher's output, answered from StandIn.WindowsPhone.PhoneHost's
// answer queue (OK when the queue is empty).
namespace System.Windows
{
    public sealed class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText)
        {
            return Show(messageBoxText, "", MessageBoxButton.OK);
        }

        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            var answer = StandIn.WindowsPhone.PhoneHost.NextMessageBoxAnswer(button);
            StandIn.WindowsPhone.PhoneHost.WriteEvent("messagebox", (string.IsNullOrEmpty(caption) ? "" : caption + ": ") + messageBoxText + " -> " + answer);
            return answer;
        }
    }
}
