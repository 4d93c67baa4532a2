/*
 * Hosts the sign-in user controls inside one page, shows one at a time in LayoutRoot and keeps a
 * back stack of them. UpdateView and UpdateView_p show a view and push it on the stack. GoBack
 * pops the stack when the back key is pressed. SaveState and OnNavigatedTo write and read the page
 * State so that the view model, client settings and stack survive tombstoning. ClientConfig's key
 * and secret are stored encrypted with a key hashed from the device ID. Each view is created once,
 * cached in a field and reused, so the stack can be matched by instance.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Nokia.Dormevo.Sdk.Core;
using Nokia.Dormevo.Sdk.Utilities;
using System.Security.Cryptography;
using System.Text;
using Nokia.Noa.Sdk.UI;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Sdk.Core;

namespace Nokia.Dormevo.Sdk.UI
{
    internal partial class ContainerPage : PhoneApplicationPage
    {
        /// <summary>
        /// The view now added to LayoutRoot; GoBack asks it first whether it handles the back key
        /// itself.
        /// </summary>
        UserControl mCurrentUI;

        /// <summary>
        /// One cached instance per view type, built on first use by GetUIControl or UpdateView.
        /// Reusing the same instance is what lets UpdateView_p's Contains check find a view already
        /// on the stack.
        /// </summary>
        private FTUSignInAutoDetect ftuSignInAutoDetect;
        private FTUSignInNormal ftuSignInNormal;
        private ServiceSignInNormal serviceSignInNormal;
        private WeCare weCare;
        private FTUCreateAccount ftuCreateAccount;
        private FTUSignInUserExists ftuSignInUserExists;
        private ConfirmPassword confirmPassword;
        private PasswordRecoveryPage passwordRecovery;

        /// <summary>
        /// The bottom is the first view shown and the top is the current one. It is saved as a list
        /// of type names, so every pushed control's class name must match a DormevoUiInternal
        /// member.
        /// </summary>
        private Stack<UserControl> mViewStack;

        // Constructor
        public ContainerPage()
        {
            InitializeComponent();

            // Application resources are shared by every page instance, so the LocaleStrings object
            // is added only once under this key.
            if (!Application.Current.Resources.Contains("dormevo_sdk_localestrings")) { 
                Application.Current.Resources.Add("dormevo_sdk_localestrings", new Noa.Sdk.Utilities.LocaleStrings());
            }
        }

        /// <summary>
        /// Bound as DataContext and stored whole in State when leaving the page, so it must be
        /// serializable by the page State.
        /// </summary>
        Nokia.Noa.Sdk.UI.ViewModel mViewModel;

        /// <summary>
        /// True until the first OnNavigatedTo on this instance. A page kept in memory is not
        /// restored or reset when the user returns to it.
        /// </summary>
        bool _isNewPageInstance = true;

        /// <summary>
        /// A 20-byte SHA-1 digest, set once per process by the static constructor and used to
        /// encrypt and decrypt the tombstoned consumer key and secret.
        /// </summary>
        static byte[] mTombstoneEncryptionkey;

        static ContainerPage()
        {
            // The device ID bytes are Base64-encoded, then taken as UTF-16 bytes and hashed. The
            // same device therefore yields the same key after the process restarts.
            var deviceUniqueID = System.Convert.ToBase64String(Microsoft.Phone.Info.DeviceExtendedProperties.GetValue("DeviceUniqueId") as byte[]);
            var byteData = Encoding.Unicode.GetBytes(deviceUniqueID);

            using (SHA1 hash = new SHA1Managed())
            {
                mTombstoneEncryptionkey = hash.ComputeHash(byteData);
            }
        }

        internal void Close()
        {
            // Does nothing when the journal has no earlier page.
            if (NavigationService.CanGoBack)
                NavigationService.GoBack();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            // Restore or set up the first view only once per instance, so an in-memory return
            // keeps the view that is showing.
            if (_isNewPageInstance)
            {
                bool isFormTombstoning = false;

                if (this.State.Count > 0)
                {
                    // A ViewModel entry means SaveState ran before. Its other keys are read
                    // without checks, and int.Parse throws if ConsentType is not a number.
                    if (this.State.ContainsKey("ViewModel") && this.State["ViewModel"] != null)
                    {
                        mViewModel = (Nokia.Noa.Sdk.UI.ViewModel)this.State["ViewModel"]; // view model was stored as part of tombstoning

                        ClientConfig.ConsumerKey = NoaCryptor.Decrypt(this.State["ConsumerKey"].ToString(),mTombstoneEncryptionkey);
                        ClientConfig.ConsumerSecret = NoaCryptor.Decrypt(this.State["ConsumerSecret"].ToString(), mTombstoneEncryptionkey); 
                        ClientConfig.ServerUrl = this.State["ServerUrl"].ToString();
                        ClientConfig.SerivceName = this.State["SerivceName"].ToString();
                        // SignIn runs after the restored key, secret, URL and service name are
                        // set.
                        NoaEngine.Instance.SignIn();


                        NoaEngine.Instance.m_consent_type = int.Parse(this.State["ConsentType"].ToString());
                        if (this.State.ContainsKey("ExistingUserEmail") && this.State["ExistingUserEmail"] != null)
                        {
                            Defines.EMAIL = this.State["ExistingUserEmail"].ToString();
                        }

                        List<string> viewList = (List<string>)this.State["ViewStack"];
                        // ConstructBackStack reverses viewList in place, so after this call its
                        // last entry is the top view. Example: a saved list of WeCare then
                        // FTUSignInNormal becomes FTUSignInNormal then WeCare, so WeCare is shown.
                        ConstructBackStack(viewList);

                        isFormTombstoning = true;

                        DataContext = mViewModel;

                        string currentViewClass = viewList[viewList.Count - 1];

                        // The parse ignores case and throws if the name is not a NoaUiInternal
                        // member. The top control is already on the stack, so UpdateView_p does
                        // not push it again.
                        UpdateView((NoaUiInternal)System.Enum.Parse(typeof(NoaUiInternal), currentViewClass, true));
                    }
                }

                if (mViewModel == null)
                {
                    mViewModel = new Nokia.Noa.Sdk.UI.ViewModel();
                }

                DataContext = mViewModel;

                // A fresh start picks the first view from the panel query value. A missing key or
                // any value other than 0, 1 or 3 leaves LayoutRoot without a view.
                if (!isFormTombstoning)
                {
                    if (NavigationContext.QueryString.ContainsKey("panel"))
                    {
                        switch (NavigationContext.QueryString["panel"])
                        {
                            case "0":
                                // Auto-detect is used only if the user has not been welcomed and a
                                // pre-account user name is present; otherwise the normal sign-in
                                // view is used.
                                if (!NoaEngine.Instance.HasWelcomedUser && NoaEngine.Instance.PreAccountData != null
                                    && !string.IsNullOrEmpty(NoaEngine.Instance.PreAccountData.UserName))
                                {
                                    UpdateView(NoaUiInternal.FTUSignInAutoDetect);
                                }
                                else
                                {
                                    UpdateView(NoaUiInternal.FTUSignInNormal);
                                }
                                break;
                            case "1":
                                UpdateView(NoaUiInternal.ConfirmPassword);
                                break;
                            case "3":
                                UpdateView(NoaUiInternal.WeCare);
                                break;
                            default:
                                break;
                        }
                    }
                }
            }

            _isNewPageInstance = false;

            base.OnNavigatedTo(e);
        }

        /// <summary>
        /// The saved list runs top first, as a Stack enumerates. Reversing it makes the bottom view
        /// get pushed first, so the rebuilt stack has the same order as the saved one.
        /// </summary>
        private void ConstructBackStack(List<string> stackList)
        {
            // Rebuild the stack of UI back states
            stackList.Reverse();

            if (mViewStack == null)
                mViewStack = new Stack<UserControl>();

            stackList.ForEach((strUi) =>
            {
                mViewStack.Push(GetUIControl((NoaUiInternal)System.Enum.Parse(typeof(NoaUiInternal), strUi, true)));
            });
        }

        /// <summary>
        /// Returns the cached control for the value, building it with this page as owner if needed.
        /// It returns null for any value without a case.
        /// </summary>
        private UserControl GetUIControl(NoaUiInternal dormevoUiInternal) {
            UserControl userControl = null;

            switch (dormevoUiInternal)
            {
                case NoaUiInternal.FTUSignInAutoDetect:
                    if (ftuSignInAutoDetect == null)
                    {
                        ftuSignInAutoDetect = new FTUSignInAutoDetect(this);
                    }
                    userControl = ftuSignInAutoDetect;
                    break;

                case NoaUiInternal.FTUSignInNormal:
                    if (ftuSignInNormal == null)
                    {
                        ftuSignInNormal = new FTUSignInNormal(this);
                    }
                    userControl = ftuSignInNormal;
                    break;
                case NoaUiInternal.ServiceSignInNormal:
                    if (serviceSignInNormal == null)
                    {
                        serviceSignInNormal = new ServiceSignInNormal(this);
                    }
                    userControl = serviceSignInNormal;
                    break;
                case NoaUiInternal.WeCare:
                    if (weCare == null)
                    {
                        weCare = new WeCare(this);
                    }
                    userControl = weCare;
                    break;
                case NoaUiInternal.FTUCreateAccount:
                    if (ftuCreateAccount == null)
                    {
                        ftuCreateAccount = new FTUCreateAccount(this);
                    }
                    userControl = ftuCreateAccount;
                    break;
                case NoaUiInternal.FTUSignInUserExists:
                    if (ftuSignInUserExists == null)
                    {
                        ftuSignInUserExists = new FTUSignInUserExists(this);
                    }
                    userControl = ftuSignInUserExists;
                    break;
                case NoaUiInternal.ConfirmPassword:
                    if (confirmPassword == null)
                    {
                        confirmPassword = new ConfirmPassword(this);
                    }
                    userControl = confirmPassword;
                    break;
                case NoaUiInternal.PasswordRecoveryPage:
                    if (passwordRecovery == null)
                    {
                        passwordRecovery = new PasswordRecoveryPage(this);
                    }
                    userControl = passwordRecovery;
                    break;
                default:
                    break;
            }
            return userControl;
        }

        internal void GoBack()
        {
            // The view on screen gets the first chance to handle back. A view must be showing
            // here, since a null mCurrentUI makes this call throw.
            if (!((INavigation)mCurrentUI).HandleGoBack())
            {
                if (mViewStack.Count > 1)
                {
                    // The first Pop drops the current view and the second takes the one below.
                    // UpdateView_p pushes that one back, since it is no longer on the stack.
                    mViewStack.Pop();
                    UserControl toUi = mViewStack.Pop();

                    // Allow canceling sign-in process when
                    // going from automatic to normal sign-in.
                    FTUSignInAutoDetect from = toUi as FTUSignInAutoDetect;
                    FTUSignInNormal to = null;
                    if (mCurrentUI != null)
                    {
                        to = mCurrentUI as FTUSignInNormal;
                    }
                    // Going back from normal sign-in to auto-detect cancels sign-in and leaves the
                    // page instead of showing auto-detect again.
                    if (from != null && to != null)
                    {
                        NoaEngine.Instance.CancelSignIn();
                        mViewStack.Clear();
                        Close();
                        return; 
                    }

                    if (mCurrentUI != null)
                    {
                        LayoutRoot.Children.Remove(mCurrentUI);
                    }

                    UpdateView_p(toUi);
                }
                else
                {
                    // Only one view is left, so sign-in is cancelled and the page is left.
                    NoaEngine.Instance.CancelSignIn();
                    mViewStack.Clear();
                    Close();
                }
            }
        }

        protected override void OnBackKeyPress(CancelEventArgs e)
        {
            GoBack();

            // Always cancelled, so leaving the page happens only through Close after GoBack
            // decides.
            e.Cancel = true;
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            // A Back navigation discards the page, so state is saved only when navigating forward
            // or when the app is deactivated.
            if (e.NavigationMode != NavigationMode.Back)
            {
                SaveState();
            }

            base.OnNavigatedFrom(e);
        }

        private void SaveState()
        {
            State["ViewModel"] = mViewModel;

            State["ConsentType"] = NoaEngine.Instance.m_consent_type;
            // Stored encrypted with the device-derived key; OnNavigatedTo decrypts them with the
            // same key.
            State["ConsumerKey"] = NoaCryptor.Encrypt(ClientConfig.ConsumerKey, mTombstoneEncryptionkey);
            State["ConsumerSecret"] = NoaCryptor.Encrypt(ClientConfig.ConsumerSecret, mTombstoneEncryptionkey);
            State["ServerUrl"] = ClientConfig.ServerUrl;
            State["SerivceName"] = ClientConfig.SerivceName;
            State["ExistingUserEmail"] = Defines.EMAIL;

            List<string> builder = new List<string>();
            // A Stack enumerates from the top, so the saved list runs from the current view down
            // to the first one.
            foreach (UserControl control in mViewStack)
            {
                builder.Add(control.GetType().Name);
            }

            State["ViewStack"] = builder;
        }

        internal void UpdateView(NoaUiInternal newUI)
        {
            // LayoutRoot holds only one view at a time, so the old one is removed before the new
            // one is added.
            if (mCurrentUI != null)
            {
                LayoutRoot.Children.Remove(mCurrentUI);
            }

            if (mViewStack == null)
                mViewStack = new Stack<UserControl>();

            switch (newUI)
            {
                case NoaUiInternal.FTUSignInAutoDetect:
                    if (ftuSignInAutoDetect == null)
                    {
                        ftuSignInAutoDetect = new FTUSignInAutoDetect(this);
                    }
                    UpdateView_p(ftuSignInAutoDetect);
                    break;

                case NoaUiInternal.FTUSignInNormal:
                    if (ftuSignInNormal == null)
                    {
                        ftuSignInNormal = new FTUSignInNormal(this);
                    }
                    UpdateView_p(ftuSignInNormal);
                    break;
                case NoaUiInternal.ServiceSignInNormal:
                    if (serviceSignInNormal == null)
                    {
                        serviceSignInNormal = new ServiceSignInNormal(this);
                    }
                    UpdateView_p(serviceSignInNormal);
                    break;
                case NoaUiInternal.WeCare:
                    if (weCare == null)
                    {
                        weCare = new WeCare(this);
                    }
                    UpdateView_p(weCare);
                    break;
                case NoaUiInternal.FTUCreateAccount:
                    if (ftuCreateAccount == null)
                    {
                        ftuCreateAccount = new FTUCreateAccount(this);
                    }
                    UpdateView_p(ftuCreateAccount);
                    break;
                case NoaUiInternal.FTUSignInUserExists:
                    if (ftuSignInUserExists == null)
                    {
                        ftuSignInUserExists = new FTUSignInUserExists(this);
                    }
                    UpdateView_p(ftuSignInUserExists);
                    break;
                case NoaUiInternal.ConfirmPassword:
                    if (confirmPassword == null)
                    {
                        confirmPassword = new ConfirmPassword(this);
                    }
                    UpdateView_p(confirmPassword);
                    break;
                case NoaUiInternal.PasswordRecoveryPage:
                    if (passwordRecovery == null)
                    {
                        passwordRecovery = new PasswordRecoveryPage(this);
                    }
                    UpdateView_p(passwordRecovery);
                    break;
                // An unmatched value leaves the old view removed with nothing added, and
                // mCurrentUI keeps pointing at the removed control.
                default:
                    break;
            }
        }

        private void UpdateView_p(UserControl uc)
        {
            mCurrentUI = uc;
            LayoutRoot.Children.Add(uc);

            // A view already on the stack is not pushed again and keeps its place. Re-showing a
            // lower view can therefore leave mCurrentUI different from the top of the stack.
            if (!mViewStack.Contains(uc))
            {
                mViewStack.Push(uc);
            }
        }
    }
}
