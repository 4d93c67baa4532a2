namespace Nokia.Utilities.Phone.Tasks
{
    using System;
    using Microsoft.Phone.Tasks;

    /// <summary>
    /// IPhoneTasks over the phone's launcher and chooser tasks.
    /// </summary>
    public sealed class PhoneTasks : IPhoneTasks
    {
        public void LaunchWebBrowser(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                throw new ArgumentNullException("url");
            }

            new WebBrowserTask { Uri = new Uri(url, UriKind.Absolute) }.Show();
        }

        public void MakePhoneCall(string displayName, string phoneNumber)
        {
            if (string.IsNullOrEmpty(phoneNumber))
            {
                throw new ArgumentNullException("phoneNumber");
            }

            new PhoneCallTask { DisplayName = displayName, PhoneNumber = phoneNumber }.Show();
        }

        public void SendEmail(string subject, string body)
        {
            new EmailComposeTask { Subject = subject, Body = body }.Show();
        }

        public void SendSms(string body)
        {
            new SmsComposeTask { Body = body }.Show();
        }

        public void ShareLink(Uri link, string message)
        {
            if (link == null)
            {
                throw new ArgumentNullException("link");
            }

            new ShareLinkTask { LinkUri = link, Message = message }.Show();
        }

        public void ShareStatus(string status)
        {
            new ShareStatusTask { Status = status }.Show();
        }
    }
}
