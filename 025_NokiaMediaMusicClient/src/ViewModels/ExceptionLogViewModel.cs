/*
 * Lists stored exception logs and shows the details of one chosen through a command. LogFiles
 * refills its collection from the exception view on every read, and LoadExceptionDetailsCommand
 * fills ErrorLog, which starts as a placeholder text.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Nokia.Utilities.Exceptions;
using Nokia.Utilities.Phone.Input;

namespace Nokia.Media.MusicClient.ViewModels
{
    public sealed class ExceptionLogViewModel : MusicViewModelBase
    {
        private const string DefaultMessage = "(No Information)";

        private readonly IExceptionView _exceptionView;
        /// <summary>
        /// One instance is kept and refilled in place, so bindings keep observing the same
        /// collection.
        /// </summary>
        private readonly ObservableCollection<ExceptionLogFile> _logFiles = new ObservableCollection<ExceptionLogFile>();

        private string _errorLog;

        public ExceptionLogViewModel(IExceptionView exceptionView)
        {
            if (exceptionView == null)
            {
                throw new ArgumentNullException("exceptionView");
            }
            _exceptionView = exceptionView;
            LoadExceptionDetailsCommand = new DelegateCommand<ExceptionLogFile>(OnLoadExceptionDetailsCommand);
            _errorLog = DefaultMessage;
        }

        public string ErrorLog
        {
            get { return _errorLog; }
            set
            {
                if (_errorLog != value)
                {
                    _errorLog = value;
                    RaisePropertyChanged(() => ErrorLog);
                }
            }
        }

        public ICommand LoadExceptionDetailsCommand { get; private set; }

        public ObservableCollection<ExceptionLogFile> LogFiles
        {
            get
            {
                // Every read rebuilds the same collection from the current logs.
                Build();
                return _logFiles;
            }
        }

        /// <summary>
        /// If GetExceptionLogs throws, the exception is discarded before Clear runs, so the
        /// previous entries stay. If enumerating the logs throws partway, the collection holds only
        /// the entries added so far.
        /// </summary>
        private void Build()
        {
            try
            {
                var logs = _exceptionView.GetExceptionLogs();
                _logFiles.Clear();
                foreach (var log in logs)
                {
                    _logFiles.Add(log);
                }
            }
            catch (Exception)
            {
            }
        }

        private void OnLoadExceptionDetailsCommand(ExceptionLogFile logFile)
        {
            // A null parameter resets the text to the placeholder instead of querying the view,
            // and the setter raises a change only when the text differs.
            ErrorLog = logFile == null ? DefaultMessage : _exceptionView.GetExceptionDetails(logFile);
        }
    }
}
