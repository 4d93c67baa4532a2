/*
 * Exception whose message is the ToString text of the RadioError it is given.
 */
namespace Nokia.Media.MusicClient.Models.Radio.Data
{
    using System;
    using Nokia.Media.AudioAgent.Core;

    public sealed class RadioException : Exception
    {
        public RadioException(RadioError message)
            : base(message.ToString())
        {
            try
            {
                throw this;
            }
            catch (RadioException)
            {

            }
        }
    }
}
