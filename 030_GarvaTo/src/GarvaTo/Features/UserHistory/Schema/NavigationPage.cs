namespace GarvaTo.Features.UserHistory.Schema
{
    /// <summary>
    /// Names of tracked pages. Values come from declaration order, so inserting or reordering an
    /// entry changes the numbers of the entries after it.
    /// </summary>
    public enum NavigationPage
    {
        /// <summary>
        /// Unknown is 0, the default value.
        /// </summary>
        Unknown,
        About,
        Albumndownload,
        Appstartup,
        Artistmain,
        Artistmixflow,
        Artistmixemptymain,
        Artistmixmain,
        Audioadvertnooverlay,
        Audioadvertwithoverlay,
        Createamix,
        Downloadhistory,
        Favouritemain,
        Feedback,
        Forcedsigninmain,
		Ftutour,
		Lookingforprofile,
        Mainpage,
        Mandatoryupdate,
        Mixcategories,
        Mixesmain,
        Mixfeatured,
        Mixgenres,
        Mixlist,
        Mymix,
        Mymixwatch,
        Mymixprofilecreateartists,
        Mymixprofilecreategenres,
        Mymixprofilepage,
        Offer,
        Offlinehelp,
        Offlinemixes,
        Player,
        Playerwatch,
        Playmeartistsearch,
        Playmebuildprofile,
        Scannerdownload,
        Settingsabout,
        Settingsfeedback,
        Settingslanguages,
        Settingslocation,
        Settingsmain,
        Settingssubscription,
        Settingsvoucherredeem,
        Shareto,
        Signinmain,
        Signupmain,
        Storeproduct,
        Terms,
        Welcome,
        Overview,
        Unsupportedbrowser,
        Nogarvato,
        /// <summary>
        /// Getgarvato also exists in NavigationControl and NavigationSubPage; each enum numbers it
        /// separately.
        /// </summary>
        Getgarvato,
        Launch,
        Mixinfomain,
        Paymentmethodmain,
		Uselocationpermission,
        Audioquality,
        Myaccountmain,
        Changepassword,
        Emailunsubscribe,
        Emailunsubscribedone,
        Offlinemixesandsongs,
        Midtierupselling,
        Premierupselling,
        Paymentsuccess,
        Paymentfailure,
        Searchpage,
        Albumdetail,
        Artisttracks,
        Artistalbums,
        Chooseplaylist,
        Nameplaylist,
        Editplaylist
    }
}
