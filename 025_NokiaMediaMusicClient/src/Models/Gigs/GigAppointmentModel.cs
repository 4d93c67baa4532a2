/*
 * Turns a gig into a calendar appointment and opens the phone's save-appointment screen for it.
 * The application state is injected once, and at that point the model subscribes to its closing
 * and deactivation events. The save command is created in the constructor.
 */
namespace Nokia.Media.MusicClient.Models.Gigs
{
    using System;
    using System.Text;
    using System.Windows.Input;
    using Microsoft.Phone.Tasks;
    using Nokia.Music.Private.Types.Gigs;
    using Nokia.Utilities.Phone.Input;
    using Nokia.Utilities.Phone.Application;
    using Nokia.Media.MusicClient.ViewModels;

    public class GigAppointmentModel : MusicViewModelBase, IGigAppointmentModel
    {
        private IApplicationState _applicationState;

        public GigAppointmentModel()
        {
            this.SaveAppointmentCommand = new DelegateCommand(this.OnSaveAppointmentCommand);
        }

        [Inject]
        public IApplicationState ApplicationState
        {
            set
            {

                // A second injection throws, so the event handlers are attached only once.
                if (this._applicationState != null)
                {
                    throw new InvalidOperationException("This should only be set via dependency injection once.");
                }

                this._applicationState = value;
                this._applicationState.Closing += this.OnApplicationClosing;
                this._applicationState.Deactivated += this.OnApplicationDeactivated;
            }
        }

        #region IGigAppointmentModel

        public ICommand SaveAppointmentCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Requires a non-null gig with a non-null Venue, because both are dereferenced without
        /// checks.
        /// </summary>
        public void SaveGig(Gig gig)
        {
            var saveAppointmentTask = new SaveAppointmentTask
            {
                AppointmentStatus = Microsoft.Phone.UserData.AppointmentStatus.Busy
            };

            // Details hold one line each for the gig name, venue name, address, city, country and
            // postal code. Then come a blank line, the phone number if there is one, and a closing
            // blank line. A null field still adds an empty line.
            var appointmentText = new StringBuilder();
            appointmentText.AppendLine(gig.Name);
            appointmentText.AppendLine(gig.Venue.Name);
            appointmentText.AppendLine(gig.Venue.Address);
            appointmentText.AppendLine(gig.Venue.City);
            appointmentText.AppendLine(gig.Venue.Country);
            appointmentText.AppendLine(gig.Venue.PostalCode);
            appointmentText.AppendLine();

            if (!string.IsNullOrEmpty(gig.Venue.Phone))
            {
                appointmentText.AppendLine(gig.Venue.Phone);
            }

            appointmentText.AppendLine();

            saveAppointmentTask.Details = appointmentText.ToString();
            saveAppointmentTask.StartTime = gig.StartTime;

            // A date-only gig becomes an all-day event; otherwise the flag keeps the task's
            // default.
            if (gig.DateOnly)
            {
                saveAppointmentTask.IsAllDayEvent = true;
            }

            saveAppointmentTask.Location = gig.Venue.Name;
            saveAppointmentTask.Subject = gig.Name;
            saveAppointmentTask.Reminder = Reminder.OneHour;

            // Show opens the platform's save-appointment screen, where the user confirms or
            // cancels; no end time is set here.
            saveAppointmentTask.Show();
        }
        #endregion

        #region Application state

        private void OnApplicationClosing()
        {
        }

        private void OnApplicationDeactivated()
        {
        }
        #endregion


        private void OnSaveAppointmentCommand()
        {  
        }
    }
}
