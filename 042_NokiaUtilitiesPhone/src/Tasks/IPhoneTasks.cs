namespace Nokia.Utilities.Phone.Tasks
{
    using System;

    /// <summary>
    /// Hands work over to the phone's own applications (browser, phone, mail, messaging, social networks).
    /// </summary>
    public interface IPhoneTasks
    {
        void LaunchWebBrowser(string url);

        void MakePhoneCall(string displayName, string phoneNumber);

        void SendEmail(string subject, string body);

        void SendSms(string body);

        void ShareLink(Uri link, string message);

        void ShareStatus(string status);
    }
}
