/*
 * Supplies the provider list, either from a per-theme cached copy or from the provisioning server,
 * and raises ProvisioningDataDownloaded on the UI dispatcher. ReadProvisioningData captures the
 * culture and request parameters and then moves to a background task. ReadProvisioningDataAsync
 * checks a nine-field checker record and either parses the cached data or calls
 * DownloadProvisioningData. OnHttpResponseComplete parses the reply, rewrites this theme's half of
 * the checker record, stores the raw reply and notifies the subscriber. A static semaphore is
 * shared by all instances and spans the check and the download: it is taken before the check and
 * released either on the cached path or when the response completes.
 */
namespace Nokia.Noa.Sdk.Core
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO.IsolatedStorage;
    using System.Net;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using Nokia.Noa.Sdk.Communication;
    using Nokia.Noa.Sdk.Data;
    using Nokia.Noa.Sdk.Data.SerializationClasses;
    using Nokia.Noa.Sdk.Protocol;
    using Nokia.Noa.Sdk.Utilities;
    using Nokia.Noa.Utilities.Storage;
    using Nokia.Noa.Sdk.Utilities.NAC;
    using Nokia.Dormevo.Sdk.Data;

    /// <summary>
    /// Provisioning Data Handler present between NSP and service level, which handles all provisioning data related activity.
    /// </summary>
    internal partial class ProvisioningDataHandler : IDisposable
    {
        /// <summary>
        /// _disposeLock
        /// </summary>
        private static object _disposeLock = new object();

        /// <summary>
        /// _semaphore
        /// </summary>
        private static Semaphore _semaphore;

        /// <summary>
        /// Store checker file
        /// </summary>
        private string _checkerFileName = "ExpiryChecker";

        /// <summary>
        /// The _provisioning data file name
        /// </summary>
        private string _provisioningLightThemeDataFileName = "ProvisioningDataLightTheme";

        /// <summary>
        /// The _provisioning data file name
        /// </summary>
        private string _provisioningDarkThemeDataFileName = "ProvisioningDataDarkTheme";

        /// <summary>
        /// The _provisioning encrypt data file name
        /// </summary>
        private string _provisioningLightThemeEncryptedDataFileName = "ProvisioningEncryptedDataLightTheme";

        /// <summary>
        /// The _provisioning encrypt data file name
        /// </summary>
        private string _provisioningDarkThemeEncryptedDataFileName = "ProvisioningEncryptedDataDarkTheme";

        /// <summary>
        /// The _mcc
        /// </summary>
        private string _mcc = string.Empty;

        /// <summary>
        /// The SIM ICC mcc
        /// </summary>
        private bool _isSimMccAvailable;

        /// <summary>
        /// Http manager creates, handles and manages the individual HttpWebRequests
        /// </summary>
        private HttpManager _httpManager;

        /// <summary>
        /// Culture name taken on the calling thread by ReadProvisioningData, and null until then.
        /// It is compared with the cached culture, sent as the languages query value and written
        /// into the checker record. A change of language therefore forces a full download.
        /// </summary>
        private string _currentAppCulture = null;

        /// <summary>
        /// _isProvisioningVersionChecked
        /// </summary>
        private static bool _isProvisioningVersionChecked = false;

        /// <summary>
        /// GenericResponse handler for the server response.
        /// </summary>
        internal event NoaGenericResponseHandler2<List<Provider>> ProvisioningDataDownloaded;

        /// <summary>
        /// Static constructor to read the theme from resource dictionary
        /// </summary>
        static ProvisioningDataHandler()
        {
            // The Windows build (NoaManager) runs without the phone application: there the theme is the WinRT application's.
            var visibility = Application.Current != null ? (Visibility)Application.Current.Resources["PhoneLightThemeVisibility"]
                : Windows.UI.Xaml.Application.Current != null && Windows.UI.Xaml.Application.Current.RequestedTheme == Windows.UI.Xaml.ApplicationTheme.Light ? Visibility.Visible : Visibility.Collapsed;
            // This runs once per process in the static constructor, so IsLightTheme keeps its
            // first value. The file names, the bundle name and which half of the checker record is
            // used all follow from it. On the phone the value comes from the
            // PhoneLightThemeVisibility resource; otherwise a WinRT Light theme maps to Visible.
            if (visibility == Visibility.Visible)
            {
                NoaEngine.Instance.IsLightTheme = true;
            }
            else
            {
                NoaEngine.Instance.IsLightTheme = false;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProvisioningDataHandler" /> class.
        /// </summary>
        internal ProvisioningDataHandler()
        {
            // The semaphore is static: the first instance creates it and later instances reuse it.
            // With count 1 and maximum 1 it acts as a lock, and a Semaphore has no thread
            // affinity. That matters because a different thread, the HTTP response callback, may
            // release it.
            if (_semaphore == null)
            {
                _semaphore = new Semaphore(1, 1);
            }
        }

        /// <summary>
        /// Disposes the Semaphore object
        /// </summary>
        public void Dispose()
        {
            bool lockTaken = false;
            try
            {
                // This disposes and nulls the semaphore that every instance shares, under a static
                // lock. A later constructor creates a new one, and OnHttpResponseComplete checks
                // for null before releasing.
                Monitor.Enter(_disposeLock, ref lockTaken);

                if (_semaphore != null)
                {
                    _semaphore.Dispose();
                }

                _semaphore = null;
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(_disposeLock);
                }
            }
        }

        /// <summary>
        /// Start Reading provisioning data
        /// </summary>
        internal void ReadProvisioningData()
        {
            // Updating _currentAppCulture with updated app culture for language change
            _currentAppCulture = System.Globalization.CultureInfo.CurrentCulture.Name;
            // The parameters are built here on the calling thread, so the bundle name reflects the
            // current theme and resolution. DataVersion starts at "0.0", which requests the
            // complete data; the background check may replace it with the stored version.
            RequestParameters param = this.CreateRequestParameters();
            // The cache check and any download run off the calling thread. Results come back only
            // through ProvisioningDataDownloaded on the dispatcher.
            Task.Factory.StartNew(() => this.ReadProvisioningDataAsync(param));
        }

        /// <summary>
        /// Consists of the logic to check if we require to download a fresh copy of the provisioning data.
        /// </summary>
        /// <param name="param">request parameters.</param>
        private void ReadProvisioningDataAsync(ProvisioningDataHandler.RequestParameters param)
        {
            bool isServerDataRequired = false;

            try
            {
                // A SIM MCC is preferred. Without a SIM, the last part of the culture name is
                // converted: for example "en-GB" splits into ["en","GB"] and "GB" goes to the
                // converter. With no hyphen, _mcc keeps its earlier value, which is initially
                // empty. _isSimMccAvailable decides whether GetRestUri sends the MCC.
                if (NoaEngine.Instance.SimData != null)
                {
                    this._mcc = NoaEngine.Instance.SimData.MCC;
                    this._isSimMccAvailable = true;
                }
                else
                {
                    this._isSimMccAvailable = false;

                    if (this._currentAppCulture.Contains("-"))
                    {
                        MobileCountryCodeConvertor mccConvertor = new MobileCountryCodeConvertor();
                        string[] cultureParts = this._currentAppCulture.Split('-');
                        this._mcc = mccConvertor.GetMCCFromCountryCode(cultureParts[cultureParts.Length - 1]);
                    }
                }

                // The semaphore is taken before any stored file is read, with a wait bounded by
                // Constants.WaitingTimeForSemaphoreInMilliSeconds. It is released on the cached
                // branch below, or in OnHttpResponseComplete after a download.
                _semaphore.WaitOne(Constants.WaitingTimeForSemaphoreInMilliSeconds);

                // Read Provisioning data stuff
                string checkerStore = this.ReadDataFromStore(this._checkerFileName);

                // check whether data in storage or not.
                if (!string.IsNullOrEmpty(checkerStore))
                {
                    try
                    {
                        // Checker record layout: indexes 0-3 hold the dark theme's MCC, expiry
                        // ticks, culture and version. Index 4 holds the theme flag of the last
                        // write. Indexes 5-8 hold the same four fields for the light theme. A
                        // shorter record throws IndexOutOfRangeException, and the catch below then
                        // forces a download.
                        string[] checkerParts = checkerStore.Split(new string[] { Constants.CredSep }, StringSplitOptions.None);

                        // compare Store expired time with current time.
                        DateTime currentUTCTime = DateTime.UtcNow;
                        string storedProvisioningVersion = null;
                        string storedMcc = null;
                        string storedAppCulture = null;

                        // Parsing index 4 also checks the record's shape: a value that is not a
                        // boolean throws into the catch below.
                        bool isThemeMatch = bool.Parse(checkerParts[4].ToLower());

                        if (NoaEngine.Instance.IsLightTheme)
                        {
                            storedMcc = checkerParts[5];
                            // The stored expiry is read as UTC ticks; text that is not numeric
                            // throws into the catch below.
                            currentUTCTime = new DateTime(Convert.ToInt64(checkerParts[6]), DateTimeKind.Utc);
                            storedAppCulture = checkerParts[7];
                            storedProvisioningVersion = (checkerParts[8]).ToString();
                        }
                        else
                        {
                            storedMcc = checkerParts[0];
                            currentUTCTime = new DateTime(Convert.ToInt64(checkerParts[1]), DateTimeKind.Utc);
                            storedAppCulture = checkerParts[2];
                            storedProvisioningVersion = (checkerParts[3]).ToString();
                        }

                        // This reads and decodes the cached provider data for the current theme; a
                        // missing or malformed cache throws into the catch below.
                        string provisioningStore = this.ReadProvisioningDataBasedOnTheme();

                        // A full download (DataVersion "0.0") is needed when there is no cached
                        // data or when the MCC or culture differs from what was stored. For
                        // example, a stored "en-US" against a current "fi-FI" takes this branch.
                        if (string.IsNullOrEmpty(provisioningStore) || storedMcc != this._mcc || !(this._currentAppCulture.Equals(storedAppCulture)))
                        {
                            // To get complete data from server
                            param.DataVersion = "0.0";
                            isServerDataRequired = true;
                        }
                        else if (!_isProvisioningVersionChecked)
                        {
                            // To get the delta from server
                            param.DataVersion = storedProvisioningVersion;
                            // The cache still matches, but the server has not yet been asked in
                            // this process (the flag is static). The stored version is sent so the
                            // server can answer with a delta or an empty not-modified reply.
                            isServerDataRequired = true;
                        }
                        else
                        {
                            // Parse and return the provisioning data stored in memory
                            ProvisioningData provisioningData = null;

                            if (!string.IsNullOrEmpty(provisioningStore))
                            {
                                // This is the only path that returns data without a network call;
                                // it needs both the checker record and the cached data to match.
                                provisioningData = ResponseParser.ParseXS<ProvisioningData>(provisioningStore);
                            }

                            if (!isServerDataRequired)
                            {
                                // isServerDataRequired is still false here, so the semaphore is
                                // released before subscribers run. If ParseXS threw above, the
                                // semaphore stays held and the download releases it instead.
                                _semaphore.Release();
                            }

                            if (provisioningData != null && this.ProvisioningDataDownloaded != null)
                            {
                                // Subscribers get a null error with the cached list. If the data
                                // parsed to null, or nobody is subscribed, no event is raised and
                                // no download starts.
                                Deployment.Current.Dispatcher.BeginInvoke(() => { ProvisioningDataDownloaded(null, provisioningData.ProviderList); });
                                isServerDataRequired = false;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // After any failure while reading the record, DataVersion is still "0.0",
                        // because no branch that sets it can throw afterwards. The fallback is
                        // therefore always a full download.
                        isServerDataRequired = true;
                        NoaUtility.SendSystemErrorNacEvent(e);
                    }
                }
                else
                {
                    // No checker record means nothing is cached yet, so a full download is needed.
                    isServerDataRequired = true;
                }
            }
            catch (Exception e)
            {
                // The semaphore is released only if no download will release it later. A failed
                // release, for example a SemaphoreFullException when the semaphore was not held,
                // is swallowed.
                try
                {
                    if (!isServerDataRequired)
                    {
                        _semaphore.Release();
                    }
                }
                catch (Exception)
                {
                }

                NoaUtility.SendSystemErrorNacEvent(e);
            }

            if (isServerDataRequired)
            {
                // This runs outside both try blocks, so an exception thrown while starting the
                // download is not caught in this method.
                DownloadProvisioningData(param);
            }
        }

        /// <summary>
        /// Read data from Store based on the theme of the phone
        /// </summary>
        /// <returns>returning provisioning store</returns>
        private string ReadProvisioningDataBasedOnTheme()
        {
            // The encrypted file is decrypted by the store and holds the base64 text of a server
            // reply; here it is base64-decoded to UTF-8 XML. Empty text falls back to the plain
            // file, which ReadDataFromStore base64-decodes itself because decrypt is false. A null
            // read makes FromBase64String throw, and both callers catch that.
            string provisioningStore = null;
            byte[] encrypedData;
            if (NoaEngine.Instance.IsLightTheme)
            {
                provisioningStore = this.ReadDataFromStore(this._provisioningLightThemeEncryptedDataFileName);
                encrypedData = Convert.FromBase64String(provisioningStore);
                provisioningStore = Encoding.UTF8.GetString(encrypedData, 0, encrypedData.Length);
                if (string.IsNullOrEmpty(provisioningStore))
                {
                    provisioningStore = this.ReadDataFromStore(this._provisioningLightThemeDataFileName, false);
                }
            }
            else
            {
                provisioningStore = this.ReadDataFromStore(this._provisioningDarkThemeEncryptedDataFileName);
                encrypedData = Convert.FromBase64String(provisioningStore);
                provisioningStore = Encoding.UTF8.GetString(encrypedData, 0, encrypedData.Length);
                if (string.IsNullOrEmpty(provisioningStore))
                {
                    provisioningStore = this.ReadDataFromStore(this._provisioningDarkThemeDataFileName, false);
                }
            }

            return provisioningStore;
        }

        /// <summary>
        /// Executes internally when provisioning data is required to be fetched from the server.
        /// </summary>
        /// <param name="param">request parameters.</param>
        private void DownloadProvisioningData(ProvisioningDataHandler.RequestParameters param)
        {
            // The flag is set before the request, so later reads in this process use the cache
            // without a delta check, even if this download fails.
            Logger.Log(this, "Start : UseCase : ProvisioningDataDownload");
            // Keeping track of whether we have previously called service or not.
            _isProvisioningVersionChecked = true;

            // The start event is raised on the dispatcher, matching how every completion is
            // delivered.
            Deployment.Current.Dispatcher.BeginInvoke(() => NoaEngine.Instance.GenerateIdpListDataDownloadStartEvent());
            Dictionary<string, string> customParams = new Dictionary<string, string>();
            // GetRestUri fills customParams as a side effect; the NAC event logs them after
            // Execute.
            RequestBuilder<DataClass> request = new RequestBuilder<DataClass>("GET", this.GetRestUri(param, customParams), null);
            // Each download creates a new HttpManager that replaces the field.
            // OnHttpResponseComplete unsubscribes from it and treats its Response as base64 text.
            this._httpManager = new HttpManager(request);
            this._httpManager.ResponseComplete += this.OnHttpResponseComplete;
            this._httpManager.SetBase64Mode(true);

            Logger.Log(this, "Start : NetworkCall : ProvisioningDataDownload");
            this._httpManager.Execute();

            // NAC Event
            NacLogger.Log("ser_prov", customParams);
        }

        /// <summary>
        /// Generates the rest uri based on user input and as per scope.
        /// </summary>
        /// <param name="param">request parameters.</param>
        /// <param name="customParams">NAC event Custom Params</param>
        /// <returns>returns rest uri.</returns>
        private string GetRestUri(ProvisioningDataHandler.RequestParameters param, Dictionary<string, string> customParams)
        {
            // Only a SIM MCC is sent; a culture-derived MCC goes out empty. Example: base URL +
            // "federation/prov/provisioning?mcc=&dataVersion=0.0&features=1&languages=en-US&bundle=<resolution>_light".
            string storedMcc = this._isSimMccAvailable ? this._mcc : string.Empty;

            string restUri = Constants.ProvisioningServerUrl + "federation/prov/provisioning?";
            restUri = restUri + "mcc=" + storedMcc;
            restUri = restUri + "&dataVersion=" + param.DataVersion;
            // The NAC parameters mirror the query values, except for the MCC.
            customParams.Add("ser_prov_version", param.DataVersion);
            restUri = restUri + "&features=1";

            if (!string.IsNullOrEmpty(this._currentAppCulture))
            {
                restUri = restUri + "&languages=" + this._currentAppCulture;
                customParams.Add("ser_prov_lang", _currentAppCulture);
            }

            restUri = restUri + "&bundle=" + param.BundleName;
            customParams.Add("ser_prov_bundle", param.BundleName);

            return restUri;
        }

        /// <summary>
        /// Executes on getting the Server Response.
        /// </summary>
        /// <param name="eventArgs">contains details of the server response.</param>
        private void OnHttpResponseComplete(HttpResponseCompleteEventArgs eventArgs)
        {
            Logger.Log(this, "Finish : NetworkCall : ProvisioningDataDownload");
            // The handler removes itself, so one download produces exactly one completion.
            this._httpManager.ResponseComplete -= this.OnHttpResponseComplete;
            ErrorData error = null;
            List<Provider> providerList = null;
            try
            {

                if (eventArgs.Error == null)
                {
                    // Success case, parse the response and give it back to user
                    ProvisioningData responseProvisioningData = null;
                    string provisioningSource = string.Empty;
                    bool saveData = true;

                    // An empty reply on success means not modified. The cached data is reused and
                    // not rewritten, but the checker record is still rewritten with the new
                    // expiry.
                    if (string.IsNullOrEmpty(eventArgs.Response))
                    {
                        saveData = false;
                        // Read Provisioning from save store and parse it.
                        // In case of NOT_MODIFIED https status code, the eventArgs.Response will be empty.
                        provisioningSource = this.ReadProvisioningDataBasedOnTheme();
                    }
                    else
                    {
                        byte[] data = Convert.FromBase64String(eventArgs.Response);
                        provisioningSource = Encoding.UTF8.GetString(data, 0, data.Length);
                    }

                    if (!string.IsNullOrEmpty(provisioningSource))
                    {

                        responseProvisioningData = ResponseParser.ParseXS<ProvisioningData>(provisioningSource);

                    }

                    if (responseProvisioningData != null)
                    {
                        // The expiry comes from the HTTP layer, not from the parsed XML, and is
                        // stored as UTC ticks.
                        responseProvisioningData.ExpiryTime = eventArgs.DataExpiry;
                        providerList = responseProvisioningData.ProviderList;

                        // Store Expiry,current app culture 
                        string checkerStore = this.ReadDataFromStore(this._checkerFileName);

                        // An empty record splits into a single empty element, which is why the
                        // part counts are checked before indexing.
                        string[] checkerParts = checkerStore.Split(new string[] { Constants.CredSep }, StringSplitOptions.None);
                        string checkerWriteParts = string.Empty;

                        // Only the current theme's half of the record is replaced, and the other
                        // half is copied forward; the theme flag always lands at index 4. Example:
                        // a first light-theme write gives four empty fields, "True", then MCC,
                        // ticks, culture and version, all joined by Constants.CredSep.
                        if (NoaEngine.Instance.IsLightTheme)
                        {
                            if (checkerParts.Length > 1)
                            {
                                checkerWriteParts = checkerParts[0] + Constants.CredSep + checkerParts[1] + Constants.CredSep + checkerParts[2] + Constants.CredSep + checkerParts[3] + Constants.CredSep;
                            }
                            else
                            {
                                checkerWriteParts = string.Empty + Constants.CredSep + string.Empty + Constants.CredSep + string.Empty + Constants.CredSep + string.Empty + Constants.CredSep;
                            }

                            checkerWriteParts = checkerWriteParts + NoaEngine.Instance.IsLightTheme + Constants.CredSep + this._mcc + Constants.CredSep + responseProvisioningData.ExpiryTime.ToUniversalTime().Ticks.ToString() + Constants.CredSep + _currentAppCulture + Constants.CredSep + responseProvisioningData.ProvisioningVersion;
                        }
                        else
                        {
                            // A dark-theme write puts MCC, ticks, culture, version and "False" in
                            // indexes 0-4, then keeps indexes 5-8 from the old record or leaves
                            // them empty.
                            checkerWriteParts = this._mcc + Constants.CredSep + responseProvisioningData.ExpiryTime.ToUniversalTime().Ticks.ToString() + Constants.CredSep + _currentAppCulture + Constants.CredSep + responseProvisioningData.ProvisioningVersion + Constants.CredSep + NoaEngine.Instance.IsLightTheme + Constants.CredSep;

                            if (checkerParts.Length > 6)
                            {
                                checkerWriteParts = checkerWriteParts + checkerParts[5] + Constants.CredSep + checkerParts[6] + Constants.CredSep + checkerParts[7] + Constants.CredSep + checkerParts[8];
                            }
                            else
                            {
                                checkerWriteParts = checkerWriteParts + string.Empty + Constants.CredSep + string.Empty + Constants.CredSep + string.Empty + Constants.CredSep + string.Empty;
                            }
                        }

                        // The checker record is written before the data. An I/O failure is
                        // rethrown as StorageIOException so that its ErrorData reaches the
                        // subscriber.
                        ErrorData writeError = this.WriteDataToStore(this._checkerFileName, checkerWriteParts);
                        if (writeError != null && writeError.IsIOError())
                        {
                            throw new StorageIOException(writeError);
                        }

                        if (saveData)
                        {
                            // Saving the Provisioning Response data
                            string fileName = this._provisioningLightThemeEncryptedDataFileName;
                            if (!NoaEngine.Instance.IsLightTheme)
                            {
                                fileName = this._provisioningDarkThemeEncryptedDataFileName;
                            }

                            // The still-base64 reply is stored in the theme's encrypted file,
                            // which ReadProvisioningDataBasedOnTheme later decodes.
                            writeError = this.WriteDataToStore(fileName, eventArgs.Response);
                            if (writeError != null && writeError.IsIOError())
                            {
                                throw new StorageIOException(writeError);
                            }
                        }
                    }
                }
                else
                {
                    // Error case, fail it to the user
                    error = this.ErrorHandler(eventArgs);
                }
            }
            catch (StorageIOException siex)
            {
                // Storage errors keep their own ErrorData, so the I/O check in the dispatched
                // callback can see them.
                error = siex._ErrorData;
            }
            catch (Exception e)
            {
                error = new ErrorData("errorUnknown", string.Empty, string.Empty);
                NoaUtility.SendSystemErrorNacEvent(e);
            }
            finally
            {
                // The semaphore is released on every outcome. The null check covers a Dispose that
                // has already run, and a failed release is swallowed.
                try
                {
                    if (_semaphore != null)
                    {
                        _semaphore.Release();
                    }
                }
                catch (Exception)
                {
                }

                // Subscribers receive either an error or the list. Both are null when a successful
                // reply parses to nothing.
                Deployment.Current.Dispatcher.BeginInvoke(
                    () =>
                    {
                        Logger.Log(this, "Finish : UseCase : ProvisioningDataDownload");
                        if (this.ProvisioningDataDownloaded != null)
                        {
                            // Notifying the subscriber about the completion of the provisioning data download
                            this.ProvisioningDataDownloaded(error, providerList);
                            if (error != null && error.IsIOError())
                            {
                                // I/O storage errors are also passed to
                                // HandleOutOfMemoryException, but only when there is a subscriber.
                                NoaEngine.Instance.HandleOutOfMemoryException(error, true);
                            }
                        }
                    });
            }
        }

        /// <summary>
        /// Handle any network / parsing related exceptions.
        /// </summary>
        /// <param name="eventArgs">to read.</param>
        /// <returns>returns the error codes based on the error occured.</returns>
        private ErrorData ErrorHandler(HttpResponseCompleteEventArgs eventArgs)
        {
            // Exact type comparisons decide the error code, so subclasses of these exceptions fall
            // through to the response-body check.
            ErrorData errorData = null;
            try
            {
                // Error case, fail it to the user
                // In case of any WebException, return the corresponding error
                if (eventArgs.Error.GetType() == typeof(NetworkUnAvailableException))
                {
                    errorData = new ErrorData("networkUnAvailable", string.Empty, string.Empty);
                }
                else if (eventArgs.Error.GetType() == typeof(NetworkTimeoutException))
                {
                    errorData = new ErrorData("networkTimeout", string.Empty, string.Empty);
                }
                else if (eventArgs.Error.GetType() == typeof(DeviceTimeOutOfSyncException))
                {
                    errorData = new ErrorData("Device Time out of sync", string.Empty, string.Empty);
                }
                else if (!string.IsNullOrEmpty(eventArgs.Response))
                {
                    // In case we have some error message from the server, we display that error
                    errorData = new ErrorData();
                    // A server error body is parsed as a data-contract ErrorData; a null result
                    // becomes errorUnknown.
                    errorData = ResponseParser.ParseDCS<ErrorData>(eventArgs.Response) ?? new ErrorData("errorUnknown", string.Empty, string.Empty);
                }
                else
                {
                    // In case we don't anything, we just display to the user that error unknown error has occured
                    errorData = new ErrorData("errorUnknown", string.Empty, string.Empty);
                }
            }
            catch (Exception exception)
            {
                errorData = new ErrorData("errorUnknown", string.Empty, string.Empty);
                NoaUtility.SendSystemErrorNacEvent(exception);
            }

            return errorData;
        }

        /// <summary>
        /// Read from isolated store
        /// </summary>
        /// <param name="storename">to read </param>
        /// <param name="decrypt">Optional parameter to is data need to be decrypted when it is read</param>
        /// <returns>The string of data.</returns>
        private string ReadDataFromStore(string storename, bool decrypt = true)
        {
            // Both paths pass base64Decode false. With decrypt true, the stored text is returned
            // unchanged. With decrypt false, the stored text is base64 and is decoded to UTF-8
            // here.
            string data = string.Empty;

            using (IStorage store = StorageFactory.SharedStore())
            {
                if (!decrypt)
                {
                    var encodedDataBytes = Convert.FromBase64String(store.Read(storename, decrypt, base64Decode: false));
                    data = Encoding.UTF8.GetString(encodedDataBytes, 0, encodedDataBytes.Length);
                }
                else
                {
                    data = store.Read(storename, decrypt, base64Decode: false);
                }
            }

            return data;
        }

        /// <summary>
        /// Returns null on success. On any code other than E_OK, the file is deleted and an
        /// ErrorData built from that code is returned. Callers here act only when the error is an
        /// I/O error. All calls here use the default encrypt value of true.
        /// </summary>
        private ErrorData WriteDataToStore(string storename, string data, bool encrypt = true)
        {
            using (IStorage storage = StorageFactory.SharedStore())
            {
                InternalErrorCode err;

                err = storage.Write(storename, data, encrypt);
                if (err != InternalErrorCode.E_OK)
                {
                    storage.Delete(storename);
                    ErrorData errorData = new ErrorData();
                    errorData.InitializeWith(err);
                    return errorData;
                }
            }

            return null;
        }

        /// <summary>
        /// Creates request parameter object
        /// </summary>
        /// <returns>RequestParameter object</returns>
        private RequestParameters CreateRequestParameters()
        {
            // RequestParameters is a struct, so each method gets a copy. The DataVersion change
            // made in ReadProvisioningDataAsync reaches the download only because that copy is
            // passed on.
            RequestParameters request = new RequestParameters();
            request.DataVersion = "0.0";
            var resolution = new ResolutionHelper();

            // Calculating bundle name based on resolution and theme
            if (NoaEngine.Instance.IsLightTheme)
            {
                // The bundle name combines the resolution with the theme, giving
                // "<resolution>_light" or "<resolution>_dark".
                request.BundleName = string.Format(resolution.CurrentResolution + "_" + "light");
            }
            else
            {
                request.BundleName = string.Format(resolution.CurrentResolution + "_" + "dark");
            }

            return request;
        }

        /// <summary>
        /// Contains all the Request parameters which are required to create a REST URL for contacting the server
        /// </summary>
        private struct RequestParameters
        {
            /// <summary>
            /// Private field that holds Bundle Name Information
            /// </summary>
            internal string BundleName;

            /// <summary>
            /// Private field that holds Data Version Information
            /// </summary>
            internal string DataVersion;

        }
    }
}
