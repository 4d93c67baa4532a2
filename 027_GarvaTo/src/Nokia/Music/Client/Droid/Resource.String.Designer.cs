#pragma warning disable 1591

namespace Nokia.Music.Client.Droid
{
	public partial class Resource
	{
		public partial class String
		{
			// aapt resource value: 0x7f05003a
			public const int ApplicationName = 2131165242;
			
			// aapt resource value: 0x7f050041
			public const int BenTestSting = 2131165249;
			
			// aapt resource value: 0x7f050042
			public const int C_AboutViewLegalNotice = 2131165250;
			
			// aapt resource value: 0x7f050043
			public const int C_AboutViewVersionDisplay = 2131165251;
			
			// aapt resource value: 0x7f050044
			public const int C_AccountView = 2131165252;
			
			// aapt resource value: 0x7f05003b
			public const int C_AdvertHeader = 2131165243;
			
			// aapt resource value: 0x7f050045
			public const int C_AdvertWithoutBannerText = 2131165253;
			
			// aapt resource value: 0x7f050046
			public const int C_ApplicationDescription = 2131165254;
			
			// aapt resource value: 0x7f050047
			public const int C_ApplicationName = 2131165255;
			
			// aapt resource value: 0x7f050048
			public const int C_ArtistBiographyHeading = 2131165256;
			
			// aapt resource value: 0x7f050049
			public const int C_ArtistDislikeButton = 2131165257;
			
			// aapt resource value: 0x7f05004a
			public const int C_ArtistDislikedBody = 2131165258;
			
			// aapt resource value: 0x7f05004b
			public const int C_ArtistDislikedHeading = 2131165259;
			
			// aapt resource value: 0x7f05004c
			public const int C_ArtistLikeButton = 2131165260;
			
			// aapt resource value: 0x7f05004d
			public const int C_ArtistLikedBody = 2131165261;
			
			// aapt resource value: 0x7f05004e
			public const int C_ArtistLikedHeading = 2131165262;
			
			// aapt resource value: 0x7f05004f
			public const int C_ArtistMixAddAnotherArtistText = 2131165263;
			
			// aapt resource value: 0x7f050050
			public const int C_ArtistMixAddArtistButton = 2131165264;
			
			// aapt resource value: 0x7f050051
			public const int C_ArtistMixAlsoFeaturing = 2131165265;
			
			// aapt resource value: 0x7f050052
			public const int C_ArtistMixArtistLastSeparator = 2131165266;
			
			// aapt resource value: 0x7f050053
			public const int C_ArtistMixArtistSearchError = 2131165267;
			
			// aapt resource value: 0x7f050054
			public const int C_ArtistMixArtistSeparator = 2131165268;
			
			// aapt resource value: 0x7f050055
			public const int C_ArtistMixBodyText = 2131165269;
			
			// aapt resource value: 0x7f050056
			public const int C_ArtistMixIntroText = 2131165270;
			
			// aapt resource value: 0x7f050057
			public const int C_ArtistMixMixCreatedText = 2131165271;
			
			// aapt resource value: 0x7f050058
			public const int C_ArtistMixNewMixTitle = 2131165272;
			
			// aapt resource value: 0x7f050059
			public const int C_ArtistMixPlayButton = 2131165273;
			
			// aapt resource value: 0x7f05005a
			public const int C_ArtistMixPreparingMessage = 2131165274;
			
			// aapt resource value: 0x7f05005b
			public const int C_ArtistMixRecentMixes = 2131165275;
			
			// aapt resource value: 0x7f05005c
			public const int C_ArtistMixRemoveArtistText = 2131165276;
			
			// aapt resource value: 0x7f05005d
			public const int C_ArtistMixRemoveLastArtistButton = 2131165277;
			
			// aapt resource value: 0x7f05005e
			public const int C_ArtistMixViewTitle = 2131165278;
			
			// aapt resource value: 0x7f05005f
			public const int C_ArtistPageTitle = 2131165279;
			
			// aapt resource value: 0x7f050060
			public const int C_ArtistPlayMixButton = 2131165280;
			
			// aapt resource value: 0x7f050061
			public const int C_ArtistSearchFieldFindPlaceholder = 2131165281;
			
			// aapt resource value: 0x7f050062
			public const int C_ArtistSearchFieldPlaceholder = 2131165282;
			
			// aapt resource value: 0x7f050063
			public const int C_AuthenticationFailedText = 2131165283;
			
			// aapt resource value: 0x7f050064
			public const int C_AuthenticationFailedTitle = 2131165284;
			
			// aapt resource value: 0x7f050065
			public const int C_AuthorisationErrorText = 2131165285;
			
			// aapt resource value: 0x7f050066
			public const int C_AuthorisationErrorTitle = 2131165286;
			
			// aapt resource value: 0x7f050067
			public const int C_BuySongButton = 2131165287;
			
			// aapt resource value: 0x7f050068
			public const int C_CancelButton = 2131165288;
			
			// aapt resource value: 0x7f050069
			public const int C_CancelContextMenu = 2131165289;
			
			// aapt resource value: 0x7f05006a
			public const int C_CloseButton = 2131165290;
			
			// aapt resource value: 0x7f05006b
			public const int C_ContinueButton = 2131165291;
			
			// aapt resource value: 0x7f05006c
			public const int C_DeleteButton = 2131165292;
			
			// aapt resource value: 0x7f05006d
			public const int C_DeleteContextMenu = 2131165293;
			
			// aapt resource value: 0x7f05006e
			public const int C_DeleteOfflineMixConfirmationBody = 2131165294;
			
			// aapt resource value: 0x7f05006f
			public const int C_DeleteOfflineMixConfirmationTitle = 2131165295;
			
			// aapt resource value: 0x7f050070
			public const int C_DeviceID = 2131165296;
			
			// aapt resource value: 0x7f050071
			public const int C_DiskFullErrorTitle = 2131165297;
			
			// aapt resource value: 0x7f050072
			public const int C_DownloadErrorDiskFullBody = 2131165298;
			
			// aapt resource value: 0x7f050073
			public const int C_DownloadErrorMixFailedBody = 2131165299;
			
			// aapt resource value: 0x7f050074
			public const int C_DownloadStateCancelled = 2131165300;
			
			// aapt resource value: 0x7f050075
			public const int C_DownloadStateComplete = 2131165301;
			
			// aapt resource value: 0x7f050076
			public const int C_DownloadStateConnectionError = 2131165302;
			
			// aapt resource value: 0x7f050077
			public const int C_DownloadStateDiskFull = 2131165303;
			
			// aapt resource value: 0x7f050078
			public const int C_DownloadStateDownloading = 2131165304;
			
			// aapt resource value: 0x7f050079
			public const int C_DownloadStateFailed = 2131165305;
			
			// aapt resource value: 0x7f05007a
			public const int C_DownloadStateMixExpired = 2131165306;
			
			// aapt resource value: 0x7f05007b
			public const int C_DownloadStatePaused = 2131165307;
			
			// aapt resource value: 0x7f05007c
			public const int C_DownloadStatePending = 2131165308;
			
			// aapt resource value: 0x7f05007d
			public const int C_DownloadStatePendingNoInternet = 2131165309;
			
			// aapt resource value: 0x7f05007e
			public const int C_DownloadStatePendingWiFiNeeded = 2131165310;
			
			// aapt resource value: 0x7f05007f
			public const int C_EmptyViewCreateAMixBody = 2131165311;
			
			// aapt resource value: 0x7f050080
			public const int C_EmptyViewCreateAMixHeading = 2131165312;
			
			// aapt resource value: 0x7f050081
			public const int C_ExitButton = 2131165313;
			
			// aapt resource value: 0x7f050087
			public const int C_FTUBuildProfileAddArtistText = 2131165319;
			
			// aapt resource value: 0x7f050088
			public const int C_FTUBuildProfileArtistAddedConfirmMessage = 2131165320;
			
			// aapt resource value: 0x7f050089
			public const int C_FTUBuildProfilePlayMeExplanationMessage = 2131165321;
			
			// aapt resource value: 0x7f05008a
			public const int C_FTUBuildProfileViewDescription = 2131165322;
			
			// aapt resource value: 0x7f05008b
			public const int C_FTUBuildProfileViewTitle = 2131165323;
			
			// aapt resource value: 0x7f05008c
			public const int C_FTUErrorDateTime = 2131165324;
			
			// aapt resource value: 0x7f05008d
			public const int C_FTUErrorHeading = 2131165325;
			
			// aapt resource value: 0x7f05008e
			public const int C_FTUErrorInternetLimitedConnection = 2131165326;
			
			// aapt resource value: 0x7f05008f
			public const int C_FTUErrorInternetNotWorking = 2131165327;
			
			// aapt resource value: 0x7f050090
			public const int C_FTUErrorTechnicalIssues = 2131165328;
			
			// aapt resource value: 0x7f050091
			public const int C_FTUFeaturedMixesViewIntro = 2131165329;
			
			// aapt resource value: 0x7f050092
			public const int C_FTUFeaturedMixesViewTitle = 2131165330;
			
			// aapt resource value: 0x7f050093
			public const int C_FTUMixViewDescription = 2131165331;
			
			// aapt resource value: 0x7f050094
			public const int C_FTUMixViewTitle = 2131165332;
			
			// aapt resource value: 0x7f050095
			public const int C_FTUProfileLoading = 2131165333;
			
			// aapt resource value: 0x7f050096
			public const int C_FTUTermsViewText = 2131165334;
			
			// aapt resource value: 0x7f050097
			public const int C_FTUTermsViewTitle = 2131165335;
			
			// aapt resource value: 0x7f050098
			public const int C_FTUTryAgainButton = 2131165336;
			
			// aapt resource value: 0x7f050085
			public const int C_FTU_WelcomeHeading = 2131165317;
			
			// aapt resource value: 0x7f050086
			public const int C_FTU_WelcomeLogInBody = 2131165318;
			
			// aapt resource value: 0x7f050082
			public const int C_FeaturedMixesDescription = 2131165314;
			
			// aapt resource value: 0x7f050083
			public const int C_FeedbackUservoiceHeading = 2131165315;
			
			// aapt resource value: 0x7f050084
			public const int C_FeedbackUservoiceSubHeading = 2131165316;
			
			// aapt resource value: 0x7f050099
			public const int C_HomeFeaturedMixes = 2131165337;
			
			// aapt resource value: 0x7f05009a
			public const int C_HomeViewArtistMix = 2131165338;
			
			// aapt resource value: 0x7f05009b
			public const int C_HomeViewArtistMixPromo = 2131165339;
			
			// aapt resource value: 0x7f05009c
			public const int C_HomeViewMixes = 2131165340;
			
			// aapt resource value: 0x7f05009d
			public const int C_HomeViewOfflineMixes = 2131165341;
			
			// aapt resource value: 0x7f05009e
			public const int C_HomeViewOfflinePromo = 2131165342;
			
			// aapt resource value: 0x7f05009f
			public const int C_IAgreeButton = 2131165343;
			
			// aapt resource value: 0x7f0500a0
			public const int C_IDontAgreeButton = 2131165344;
			
			// aapt resource value: 0x7f0500a1
			public const int C_InvalidMixErrorBody = 2131165345;
			
			// aapt resource value: 0x7f0500a2
			public const int C_InvalidMixErrorTitle = 2131165346;
			
			// aapt resource value: 0x7f0500a3
			public const int C_LicenceAgreementsLink = 2131165347;
			
			// aapt resource value: 0x7f0500a4
			public const int C_LocationPermissionDialogueBody = 2131165348;
			
			// aapt resource value: 0x7f0500a5
			public const int C_LocationPermissionDialogueBodyLink = 2131165349;
			
			// aapt resource value: 0x7f0500a6
			public const int C_LocationPermissionDialogueHeading = 2131165350;
			
			// aapt resource value: 0x7f0500a7
			public const int C_LocationViewDescription = 2131165351;
			
			// aapt resource value: 0x7f0500a8
			public const int C_LocationViewUseLocationToggleTitle = 2131165352;
			
			// aapt resource value: 0x7f0500a9
			public const int C_LowDiskSpaceErrorBody = 2131165353;
			
			// aapt resource value: 0x7f0500aa
			public const int C_LowDiskSpaceErrorTitle = 2131165354;
			
			// aapt resource value: 0x7f0500ab
			public const int C_MandatoryUpgradeBody = 2131165355;
			
			// aapt resource value: 0x7f0500ac
			public const int C_MandatoryUpgradeTitle = 2131165356;
			
			// aapt resource value: 0x7f0500b4
			public const int C_MixGenresView = 2131165364;
			
			// aapt resource value: 0x7f0500b5
			public const int C_MixInfoFeaturing = 2131165365;
			
			// aapt resource value: 0x7f0500b6
			public const int C_MixInfoPlayMixButton = 2131165366;
			
			// aapt resource value: 0x7f0500b7
			public const int C_MixInfoTakeMixOfflineButton = 2131165367;
			
			// aapt resource value: 0x7f0500b8
			public const int C_MixMenuPlayMix = 2131165368;
			
			// aapt resource value: 0x7f0500b9
			public const int C_MixShareBody = 2131165369;
			
			// aapt resource value: 0x7f0500ba
			public const int C_MixShareButton = 2131165370;
			
			// aapt resource value: 0x7f0500bb
			public const int C_MixShareEmailBody = 2131165371;
			
			// aapt resource value: 0x7f0500bc
			public const int C_MixShareEmailSubject = 2131165372;
			
			// aapt resource value: 0x7f05003c
			public const int C_MixSharePlayerTitle = 2131165244;
			
			// aapt resource value: 0x7f0500ad
			public const int C_MixesCategoriesView = 2131165357;
			
			// aapt resource value: 0x7f0500ae
			public const int C_MixesCountPlural = 2131165358;
			
			// aapt resource value: 0x7f0500af
			public const int C_MixesCountSingular = 2131165359;
			
			// aapt resource value: 0x7f0500b0
			public const int C_MixesFeaturedView = 2131165360;
			
			// aapt resource value: 0x7f0500b1
			public const int C_MixesPickedGroupName = 2131165361;
			
			// aapt resource value: 0x7f0500b2
			public const int C_MixesViewBody = 2131165362;
			
			// aapt resource value: 0x7f0500b3
			public const int C_MixesViewTitle = 2131165363;
			
			// aapt resource value: 0x7f0500bd
			public const int C_MoreFromArtistLink = 2131165373;
			
			// aapt resource value: 0x7f0500be
			public const int C_MusicPrivacyPolicyLink = 2131165374;
			
			// aapt resource value: 0x7f0500bf
			public const int C_MyMixBodyText = 2131165375;
			
			// aapt resource value: 0x7f0500c0
			public const int C_MyMixEditButton = 2131165376;
			
			// aapt resource value: 0x7f0500c1
			public const int C_MyMixHeadingText = 2131165377;
			
			// aapt resource value: 0x7f0500c2
			public const int C_MyMixMyFavouritesAddText = 2131165378;
			
			// aapt resource value: 0x7f0500c3
			public const int C_MyMixMyFavouritesHelpText = 2131165379;
			
			// aapt resource value: 0x7f0500c4
			public const int C_MyMixNotEnoughArtistsWarningAddMoreButton = 2131165380;
			
			// aapt resource value: 0x7f0500c5
			public const int C_MyMixNotEnoughArtistsWarningBody = 2131165381;
			
			// aapt resource value: 0x7f0500c6
			public const int C_MyMixNotEnoughArtistsWarningContinueAnywayButton = 2131165382;
			
			// aapt resource value: 0x7f0500c7
			public const int C_MyMixNotEnoughArtistsWarningHeading = 2131165383;
			
			// aapt resource value: 0x7f0500c8
			public const int C_MyMixOfflineWarningBody = 2131165384;
			
			// aapt resource value: 0x7f0500c9
			public const int C_MyMixOfflineWarningHeading = 2131165385;
			
			// aapt resource value: 0x7f0500ca
			public const int C_MyMixProfileArtistFinishButton = 2131165386;
			
			// aapt resource value: 0x7f0500cb
			public const int C_MyMixProfileArtistHeadingText = 2131165387;
			
			// aapt resource value: 0x7f0500cc
			public const int C_MyMixProfileArtistSearchPlaceholderText = 2131165388;
			
			// aapt resource value: 0x7f0500cd
			public const int C_MyMixProfileArtistSelectedTextPlural = 2131165389;
			
			// aapt resource value: 0x7f0500ce
			public const int C_MyMixProfileArtistSelectedTextSingular = 2131165390;
			
			// aapt resource value: 0x7f0500cf
			public const int C_MyMixProfileArtistsHelpText = 2131165391;
			
			// aapt resource value: 0x7f0500d0
			public const int C_MyMixProfileFinishedAddingContinueButton = 2131165392;
			
			// aapt resource value: 0x7f0500d1
			public const int C_MyMixProfileFinishedAddingText = 2131165393;
			
			// aapt resource value: 0x7f0500d2
			public const int C_MyMixProfileGenreHeadingText = 2131165394;
			
			// aapt resource value: 0x7f0500d3
			public const int C_MyMixProfileGenreNextButton = 2131165395;
			
			// aapt resource value: 0x7f0500d4
			public const int C_MyMixProfileGenreSelectedTextPlural = 2131165396;
			
			// aapt resource value: 0x7f0500d5
			public const int C_MyMixProfileGenreSelectedTextSingular = 2131165397;
			
			// aapt resource value: 0x7f0500d6
			public const int C_MyMixProfileGenresHelpText = 2131165398;
			
			// aapt resource value: 0x7f0500d7
			public const int C_MyMixProfileHeading = 2131165399;
			
			// aapt resource value: 0x7f0500d8
			public const int C_MyMixProfilePreparing1Text = 2131165400;
			
			// aapt resource value: 0x7f0500d9
			public const int C_MyMixProfilePreparing2Text = 2131165401;
			
			// aapt resource value: 0x7f0500da
			public const int C_MyMixProfilePreparing3Text = 2131165402;
			
			// aapt resource value: 0x7f0500db
			public const int C_MyMixProfilePreparing4Text = 2131165403;
			
			// aapt resource value: 0x7f0500dc
			public const int C_MyMixProfilePreparing5Text = 2131165404;
			
			// aapt resource value: 0x7f0500dd
			public const int C_MyMixProfilePreparing6Text = 2131165405;
			
			// aapt resource value: 0x7f0500e5
			public const int C_NPSDelightfulMomentDialogueBody = 2131165413;
			
			// aapt resource value: 0x7f0500e6
			public const int C_NPSDelightfulMomentDialogueHeading = 2131165414;
			
			// aapt resource value: 0x7f0500e7
			public const int C_NPSViewEmailFieldText = 2131165415;
			
			// aapt resource value: 0x7f0500e8
			public const int C_NPSViewEmailText = 2131165416;
			
			// aapt resource value: 0x7f0500e9
			public const int C_NPSViewHighRatingText = 2131165417;
			
			// aapt resource value: 0x7f0500ea
			public const int C_NPSViewIntroText = 2131165418;
			
			// aapt resource value: 0x7f0500eb
			public const int C_NPSViewLegalText = 2131165419;
			
			// aapt resource value: 0x7f0500ec
			public const int C_NPSViewLowRatingText = 2131165420;
			
			// aapt resource value: 0x7f0500ed
			public const int C_NPSViewScoreFieldText = 2131165421;
			
			// aapt resource value: 0x7f0500ee
			public const int C_NPSViewScoreText = 2131165422;
			
			// aapt resource value: 0x7f0500ef
			public const int C_NPSViewTapDescriptionText = 2131165423;
			
			// aapt resource value: 0x7f0500f0
			public const int C_NPSViewThanksText = 2131165424;
			
			// aapt resource value: 0x7f0500de
			public const int C_NetworkIssueErrorText = 2131165406;
			
			// aapt resource value: 0x7f0500df
			public const int C_NetworkIssueErrorTitle = 2131165407;
			
			// aapt resource value: 0x7f0500e0
			public const int C_NetworkUnavailableErrorText = 2131165408;
			
			// aapt resource value: 0x7f0500e1
			public const int C_NetworkUnavailableErrorTitle = 2131165409;
			
			// aapt resource value: 0x7f0500e2
			public const int C_NoButton = 2131165410;
			
			// aapt resource value: 0x7f0500e3
			public const int C_NotNowButton = 2131165411;
			
			// aapt resource value: 0x7f0500e4
			public const int C_NowPlayingEmptyMessage = 2131165412;
			
			// aapt resource value: 0x7f0500f1
			public const int C_OfflineDiskFullErrorBody = 2131165425;
			
			// aapt resource value: 0x7f0500f2
			public const int C_OfflineExpiryPlural = 2131165426;
			
			// aapt resource value: 0x7f0500f3
			public const int C_OfflineExpirySingular = 2131165427;
			
			// aapt resource value: 0x7f0500f4
			public const int C_OfflineExpiryText = 2131165428;
			
			// aapt resource value: 0x7f0500f5
			public const int C_OfflineHelpBody = 2131165429;
			
			// aapt resource value: 0x7f0500f6
			public const int C_OfflineHelpLink = 2131165430;
			
			// aapt resource value: 0x7f0500f7
			public const int C_OfflineHelpTitle = 2131165431;
			
			// aapt resource value: 0x7f0500f8
			public const int C_OfflineHelpUnlimitedBody = 2131165432;
			
			// aapt resource value: 0x7f0500f9
			public const int C_OfflineLimitReachedBody = 2131165433;
			
			// aapt resource value: 0x7f0500fa
			public const int C_OfflineLimitReachedTitle = 2131165434;
			
			// aapt resource value: 0x7f0500fb
			public const int C_OfflineRefreshRequiredBody = 2131165435;
			
			// aapt resource value: 0x7f0500fc
			public const int C_OfflineRefreshRequiredTitle = 2131165436;
			
			// aapt resource value: 0x7f0500fd
			public const int C_OfflineViewHowTo = 2131165437;
			
			// aapt resource value: 0x7f0500fe
			public const int C_OfflineViewIntro = 2131165438;
			
			// aapt resource value: 0x7f0500ff
			public const int C_OfflineViewTitle = 2131165439;
			
			// aapt resource value: 0x7f050100
			public const int C_OkButton = 2131165440;
			
			// aapt resource value: 0x7f050101
			public const int C_OpenSourceLink = 2131165441;
			
			// aapt resource value: 0x7f050102
			public const int C_Overview1Body = 2131165442;
			
			// aapt resource value: 0x7f050103
			public const int C_Overview1Title = 2131165443;
			
			// aapt resource value: 0x7f050104
			public const int C_Overview2Body = 2131165444;
			
			// aapt resource value: 0x7f050105
			public const int C_Overview2Title = 2131165445;
			
			// aapt resource value: 0x7f050106
			public const int C_Overview3Body = 2131165446;
			
			// aapt resource value: 0x7f050107
			public const int C_Overview3Title = 2131165447;
			
			// aapt resource value: 0x7f050108
			public const int C_PinToStartButton = 2131165448;
			
			// aapt resource value: 0x7f050109
			public const int C_PinToStartContextMenu = 2131165449;
			
			// aapt resource value: 0x7f05003d
			public const int C_PlayMeButton = 2131165245;
			
			// aapt resource value: 0x7f05010f
			public const int C_PlayMeNameButton = 2131165455;
			
			// aapt resource value: 0x7f05010a
			public const int C_PlayerBuySongContextMenu = 2131165450;
			
			// aapt resource value: 0x7f05010b
			public const int C_PlayerKebabHighQuality = 2131165451;
			
			// aapt resource value: 0x7f05010c
			public const int C_PlayerKebabHighQualityOff = 2131165452;
			
			// aapt resource value: 0x7f05010d
			public const int C_PlayerKebabHighQualityOn = 2131165453;
			
			// aapt resource value: 0x7f05010e
			public const int C_PlayerMenuHeader = 2131165454;
			
			// aapt resource value: 0x7f050110
			public const int C_PrivacyPolicyLink = 2131165456;
			
			// aapt resource value: 0x7f050111
			public const int C_RadioDataChargeWarningBody = 2131165457;
			
			// aapt resource value: 0x7f050112
			public const int C_RadioDataChargeWarningTitle = 2131165458;
			
			// aapt resource value: 0x7f050113
			public const int C_RecentlyPlayed = 2131165459;
			
			// aapt resource value: 0x7f050114
			public const int C_RefreshButton = 2131165460;
			
			// aapt resource value: 0x7f050115
			public const int C_RefreshContextMenu = 2131165461;
			
			// aapt resource value: 0x7f050116
			public const int C_RemoveButton = 2131165462;
			
			// aapt resource value: 0x7f050117
			public const int C_RemoveContextMenu = 2131165463;
			
			// aapt resource value: 0x7f050118
			public const int C_RetryButton = 2131165464;
			
			// aapt resource value: 0x7f050119
			public const int C_RetryContextMenu = 2131165465;
			
			// aapt resource value: 0x7f05011a
			public const int C_SearchViewNoInternetError = 2131165466;
			
			// aapt resource value: 0x7f05011b
			public const int C_SecureConnectionErrorText = 2131165467;
			
			// aapt resource value: 0x7f05011c
			public const int C_SecureConnectionErrorTitle = 2131165468;
			
			// aapt resource value: 0x7f05011d
			public const int C_SeeAllLink = 2131165469;
			
			// aapt resource value: 0x7f05011e
			public const int C_SendButton = 2131165470;
			
			// aapt resource value: 0x7f05011f
			public const int C_SendLogsButton = 2131165471;
			
			// aapt resource value: 0x7f050120
			public const int C_SendLogsFailedBody = 2131165472;
			
			// aapt resource value: 0x7f050121
			public const int C_SendLogsSuccessBody = 2131165473;
			
			// aapt resource value: 0x7f050122
			public const int C_SendLogsTitle = 2131165474;
			
			// aapt resource value: 0x7f050123
			public const int C_ServiceErrorText = 2131165475;
			
			// aapt resource value: 0x7f050124
			public const int C_ServiceErrorTitle = 2131165476;
			
			// aapt resource value: 0x7f050125
			public const int C_ServiceTermsLink = 2131165477;
			
			// aapt resource value: 0x7f050126
			public const int C_SettingsAudioQualityBody = 2131165478;
			
			// aapt resource value: 0x7f050127
			public const int C_SettingsAudioQualityHeading = 2131165479;
			
			// aapt resource value: 0x7f050128
			public const int C_SettingsAudioQualityOverMobile = 2131165480;
			
			// aapt resource value: 0x7f050129
			public const int C_SettingsAudioQualityOverWiFi = 2131165481;
			
			// aapt resource value: 0x7f05012b
			public const int C_SettingsLanguagesDescription = 2131165483;
			
			// aapt resource value: 0x7f05012c
			public const int C_SettingsLanguagesTitle = 2131165484;
			
			// aapt resource value: 0x7f05012d
			public const int C_SettingsMenuItem = 2131165485;
			
			// aapt resource value: 0x7f05012e
			public const int C_SettingsNewslettersText = 2131165486;
			
			// aapt resource value: 0x7f05012f
			public const int C_SettingsNewslettersTitle = 2131165487;
			
			// aapt resource value: 0x7f050130
			public const int C_SettingsViewAboutTitle = 2131165488;
			
			// aapt resource value: 0x7f050131
			public const int C_SettingsViewDataCollectionDescription = 2131165489;
			
			// aapt resource value: 0x7f050132
			public const int C_SettingsViewDataCollectionSwitch = 2131165490;
			
			// aapt resource value: 0x7f050133
			public const int C_SettingsViewDataCollectionTitle = 2131165491;
			
			// aapt resource value: 0x7f050134
			public const int C_SettingsViewFeedbackTitle = 2131165492;
			
			// aapt resource value: 0x7f050135
			public const int C_SettingsViewHelpTitle = 2131165493;
			
			// aapt resource value: 0x7f050136
			public const int C_SettingsViewLocationTitle = 2131165494;
			
			// aapt resource value: 0x7f050137
			public const int C_SettingsViewTitle = 2131165495;
			
			// aapt resource value: 0x7f05012a
			public const int C_Settingsbutton = 2131165482;
			
			// aapt resource value: 0x7f050138
			public const int C_SigninLink = 2131165496;
			
			// aapt resource value: 0x7f050139
			public const int C_SignoutButton = 2131165497;
			
			// aapt resource value: 0x7f05013a
			public const int C_SignupLink = 2131165498;
			
			// aapt resource value: 0x7f05013b
			public const int C_SkipButton = 2131165499;
			
			// aapt resource value: 0x7f05003e
			public const int C_SkipLimitDialogBody = 2131165246;
			
			// aapt resource value: 0x7f05003f
			public const int C_SkipLimitDialogTitle = 2131165247;
			
			// aapt resource value: 0x7f05013c
			public const int C_StoreReviewDialogueBody = 2131165500;
			
			// aapt resource value: 0x7f05013d
			public const int C_StoreReviewDialogueHeading = 2131165501;
			
			// aapt resource value: 0x7f05013e
			public const int C_TakeMixOfflineButton = 2131165502;
			
			// aapt resource value: 0x7f05013f
			public const int C_TakeMixOfflineContextMenu = 2131165503;
			
			// aapt resource value: 0x7f050140
			public const int C_TermsChangedDialogueBody = 2131165504;
			
			// aapt resource value: 0x7f050141
			public const int C_TermsChangedDialogueHeading = 2131165505;
			
			// aapt resource value: 0x7f050142
			public const int C_ThumbsDownDialogText = 2131165506;
			
			// aapt resource value: 0x7f050143
			public const int C_ThumbsDownDialogTitle = 2131165507;
			
			// aapt resource value: 0x7f050144
			public const int C_ThumbsUpDialogText = 2131165508;
			
			// aapt resource value: 0x7f050145
			public const int C_ThumbsUpDialogTitle = 2131165509;
			
			// aapt resource value: 0x7f050146
			public const int C_TourNextButton = 2131165510;
			
			// aapt resource value: 0x7f050147
			public const int C_UnexpectedErrorCode = 2131165511;
			
			// aapt resource value: 0x7f050148
			public const int C_UnexpectedErrorText = 2131165512;
			
			// aapt resource value: 0x7f050149
			public const int C_UnexpectedErrorTitle = 2131165513;
			
			// aapt resource value: 0x7f05014a
			public const int C_UnsupportedDeviceBody = 2131165514;
			
			// aapt resource value: 0x7f05014b
			public const int C_UnsupportedDeviceTitle = 2131165515;
			
			// aapt resource value: 0x7f05014c
			public const int C_UnsupportedTerritoryBody = 2131165516;
			
			// aapt resource value: 0x7f05014d
			public const int C_UnsupportedTerritoryTitle = 2131165517;
			
			// aapt resource value: 0x7f05014e
			public const int C_UpdateButton = 2131165518;
			
			// aapt resource value: 0x7f05014f
			public const int C_UpgradeDialogBody = 2131165519;
			
			// aapt resource value: 0x7f050150
			public const int C_UpgradeDialogCheckBoxLabel = 2131165520;
			
			// aapt resource value: 0x7f050151
			public const int C_UpgradeDialogTitle = 2131165521;
			
			// aapt resource value: 0x7f050152
			public const int C_WelcomeBackBody = 2131165522;
			
			// aapt resource value: 0x7f050153
			public const int C_WelcomeBackHeading = 2131165523;
			
			// aapt resource value: 0x7f050154
			public const int C_WhyAdvertsFooterText = 2131165524;
			
			// aapt resource value: 0x7f050155
			public const int C_WhyAdvertsOverlayText = 2131165525;
			
			// aapt resource value: 0x7f050156
			public const int DownloadingMixNotificationTitle = 2131165526;
			
			// aapt resource value: 0x7f050157
			public const int ExternalApplicationName = 2131165527;
			
			// aapt resource value: 0x7f050039
			public const int Hello = 2131165241;
			
			// aapt resource value: 0x7f050158
			public const int HomeViewMixesPromo = 2131165528;
			
			// aapt resource value: 0x7f050159
			public const int IOS_HideButton = 2131165529;
			
			// aapt resource value: 0x7f05015a
			public const int IOS_HomeEmptyBody = 2131165530;
			
			// aapt resource value: 0x7f05015b
			public const int IOS_HomeEmptyHeading = 2131165531;
			
			// aapt resource value: 0x7f05015c
			public const int IOS_HomeHeading = 2131165532;
			
			// aapt resource value: 0x7f05015d
			public const int IOS_MixesFeaturedView = 2131165533;
			
			// aapt resource value: 0x7f05015e
			public const int IOS_MyMixArtistsBackButton = 2131165534;
			
			// aapt resource value: 0x7f05015f
			public const int IOS_MyMixProfileBackButton = 2131165535;
			
			// aapt resource value: 0x7f050160
			public const int IOS_NPSViewTapDescriptionText = 2131165536;
			
			// aapt resource value: 0x7f050161
			public const int IOS_OfflineViewLearnMorePageBackTitle = 2131165537;
			
			// aapt resource value: 0x7f050162
			public const int IOS_SeeAllLink = 2131165538;
			
			// aapt resource value: 0x7f050163
			public const int IOS_SettingsViewLocationInstruction = 2131165539;
			
			// aapt resource value: 0x7f050164
			public const int IOS_TabsCreate = 2131165540;
			
			// aapt resource value: 0x7f050165
			public const int IOS_TabsDownloaded = 2131165541;
			
			// aapt resource value: 0x7f050166
			public const int IOS_TabsHomeLabel = 2131165542;
			
			// aapt resource value: 0x7f050167
			public const int IOS_TabsMyMix = 2131165543;
			
			// aapt resource value: 0x7f050168
			public const int NokiaStoreApplicationDescription1 = 2131165544;
			
			// aapt resource value: 0x7f050169
			public const int NokiaStoreApplicationDescription2 = 2131165545;
			
			// aapt resource value: 0x7f05016a
			public const int NokiaStoreApplicationDescription3 = 2131165546;
			
			// aapt resource value: 0x7f05016b
			public const int NokiaStoreApplicationKeywords = 2131165547;
			
			// aapt resource value: 0x7f05016c
			public const int NokiaStoreApplicationName = 2131165548;
			
			// aapt resource value: 0x7f05016d
			public const int NokiaStoreDefaultReleaseNotes = 2131165549;
			
			// aapt resource value: 0x7f05016e
			public const int NowPlayingFormatString = 2131165550;
			
			// aapt resource value: 0x7f05016f
			public const int PlayerDownloadMenuTitle = 2131165551;
			
			// aapt resource value: 0x7f050170
			public const int RadioDataChargeWarningBody1 = 2131165552;
			
			// aapt resource value: 0x7f050171
			public const int RadioDataChargeWarningBody2 = 2131165553;
			
			// aapt resource value: 0x7f050172
			public const int RadioDataChargeWarningTitle = 2131165554;
			
			// aapt resource value: 0x7f050173
			public const int RadioRoamingDataChargeWarningBody = 2131165555;
			
			// aapt resource value: 0x7f050174
			public const int RadioRoamingDataChargeWarningTitle = 2131165556;
			
			// aapt resource value: 0x7f050177
			public const int W8_LocationViewChangeSettingPrompt = 2131165559;
			
			// aapt resource value: 0x7f050178
			public const int W8_OfflineHelpBody = 2131165560;
			
			// aapt resource value: 0x7f050179
			public const int W8_OfflineHelpUnlimitedBody = 2131165561;
			
			// aapt resource value: 0x7f05017a
			public const int W8_OfflineViewHowTo = 2131165562;
			
			// aapt resource value: 0x7f05017b
			public const int W8_SettingsViewOptions = 2131165563;
			
			// aapt resource value: 0x7f05017d
			public const int WP_DownloadErrorMixNeedsPowerBody = 2131165565;
			
			// aapt resource value: 0x7f05017e
			public const int WP_DownloadErrorMixNeedsWiFiBody = 2131165566;
			
			// aapt resource value: 0x7f05017f
			public const int WP_DownloadErrorPowerOrResourcesBody = 2131165567;
			
			// aapt resource value: 0x7f050180
			public const int WP_DownloadStateNeedsPower = 2131165568;
			
			// aapt resource value: 0x7f050181
			public const int WP_DownloadStateNeedsWiFi = 2131165569;
			
			// aapt resource value: 0x7f050182
			public const int WP_DownloadStatePowerOrResources = 2131165570;
			
			// aapt resource value: 0x7f050183
			public const int WP_LocationViewToggleOff = 2131165571;
			
			// aapt resource value: 0x7f050184
			public const int WP_LocationViewToggleOn = 2131165572;
			
			// aapt resource value: 0x7f050186
			public const int WP_GarvaToMainTitle = 2131165574;
			
			// aapt resource value: 0x7f050185
			public const int WP_MixesMainTitle = 2131165573;
			
			// aapt resource value: 0x7f050187
			public const int WP_NewsletterToggleOff = 2131165575;
			
			// aapt resource value: 0x7f050188
			public const int WP_NewsletterToggleOn = 2131165576;
			
			// aapt resource value: 0x7f050189
			public const int WP_OfflineMainTitle = 2131165577;
			
			// aapt resource value: 0x7f05018a
			public const int WP_SettingsViewAccountSubtext = 2131165578;
			
			// aapt resource value: 0x7f05018b
			public const int WP_SettingsViewFeedbackSubtext = 2131165579;
			
			// aapt resource value: 0x7f05018c
			public const int WP_SettingsViewHelpSubtext = 2131165580;
			
			// aapt resource value: 0x7f05018d
			public const int WP_SettingsViewVersionSubtext = 2131165581;
			
			// aapt resource value: 0x7f050175
			public const int W_DownloadErrorDataLimitBody = 2131165557;
			
			// aapt resource value: 0x7f050176
			public const int W_DownloadStateDataLimit = 2131165558;
			
			// aapt resource value: 0x7f05017c
			public const int WelcomeViewBody = 2131165564;
			
			// aapt resource value: 0x7f05018e
			public const int X_LicenceAgreementsBody = 2131165582;
			
			// aapt resource value: 0x7f05018f
			public const int X_NPSViewHighRatingText = 2131165583;
			
			// aapt resource value: 0x7f050190
			public const int X_NPSViewLowRatingText = 2131165584;
			
			// aapt resource value: 0x7f050006
			public const int abc_action_bar_home_description = 2131165190;
			
			// aapt resource value: 0x7f050007
			public const int abc_action_bar_home_description_format = 2131165191;
			
			// aapt resource value: 0x7f050008
			public const int abc_action_bar_home_subtitle_description_format = 2131165192;
			
			// aapt resource value: 0x7f050009
			public const int abc_action_bar_up_description = 2131165193;
			
			// aapt resource value: 0x7f05000a
			public const int abc_action_menu_overflow_description = 2131165194;
			
			// aapt resource value: 0x7f05000b
			public const int abc_action_mode_done = 2131165195;
			
			// aapt resource value: 0x7f05000c
			public const int abc_activity_chooser_view_see_all = 2131165196;
			
			// aapt resource value: 0x7f05000d
			public const int abc_activitychooserview_choose_application = 2131165197;
			
			// aapt resource value: 0x7f05000e
			public const int abc_searchview_description_clear = 2131165198;
			
			// aapt resource value: 0x7f05000f
			public const int abc_searchview_description_query = 2131165199;
			
			// aapt resource value: 0x7f050010
			public const int abc_searchview_description_search = 2131165200;
			
			// aapt resource value: 0x7f050011
			public const int abc_searchview_description_submit = 2131165201;
			
			// aapt resource value: 0x7f050012
			public const int abc_searchview_description_voice = 2131165202;
			
			// aapt resource value: 0x7f050013
			public const int abc_shareactionprovider_share_with = 2131165203;
			
			// aapt resource value: 0x7f050014
			public const int abc_shareactionprovider_share_with_application = 2131165204;
			
			// aapt resource value: 0x7f050015
			public const int abc_toolbar_collapse_description = 2131165205;
			
			// aapt resource value: 0x7f050018
			public const int accept = 2131165208;
			
			// aapt resource value: 0x7f05001f
			public const int common_android_wear_notification_needs_update_text = 2131165215;
			
			// aapt resource value: 0x7f05002c
			public const int common_android_wear_update_text = 2131165228;
			
			// aapt resource value: 0x7f05002a
			public const int common_android_wear_update_title = 2131165226;
			
			// aapt resource value: 0x7f050028
			public const int common_google_play_services_enable_button = 2131165224;
			
			// aapt resource value: 0x7f050027
			public const int common_google_play_services_enable_text = 2131165223;
			
			// aapt resource value: 0x7f050026
			public const int common_google_play_services_enable_title = 2131165222;
			
			// aapt resource value: 0x7f050021
			public const int common_google_play_services_error_notification_requested_by_msg = 2131165217;
			
			// aapt resource value: 0x7f050025
			public const int common_google_play_services_install_button = 2131165221;
			
			// aapt resource value: 0x7f050023
			public const int common_google_play_services_install_text_phone = 2131165219;
			
			// aapt resource value: 0x7f050024
			public const int common_google_play_services_install_text_tablet = 2131165220;
			
			// aapt resource value: 0x7f050022
			public const int common_google_play_services_install_title = 2131165218;
			
			// aapt resource value: 0x7f050030
			public const int common_google_play_services_invalid_account_text = 2131165232;
			
			// aapt resource value: 0x7f05002f
			public const int common_google_play_services_invalid_account_title = 2131165231;
			
			// aapt resource value: 0x7f050020
			public const int common_google_play_services_needs_enabling_title = 2131165216;
			
			// aapt resource value: 0x7f05002e
			public const int common_google_play_services_network_error_text = 2131165230;
			
			// aapt resource value: 0x7f05002d
			public const int common_google_play_services_network_error_title = 2131165229;
			
			// aapt resource value: 0x7f05001d
			public const int common_google_play_services_notification_needs_installation_title = 2131165213;
			
			// aapt resource value: 0x7f05001e
			public const int common_google_play_services_notification_needs_update_title = 2131165214;
			
			// aapt resource value: 0x7f05001c
			public const int common_google_play_services_notification_ticker = 2131165212;
			
			// aapt resource value: 0x7f050031
			public const int common_google_play_services_unknown_issue = 2131165233;
			
			// aapt resource value: 0x7f050033
			public const int common_google_play_services_unsupported_text = 2131165235;
			
			// aapt resource value: 0x7f050032
			public const int common_google_play_services_unsupported_title = 2131165234;
			
			// aapt resource value: 0x7f050034
			public const int common_google_play_services_update_button = 2131165236;
			
			// aapt resource value: 0x7f05002b
			public const int common_google_play_services_update_text = 2131165227;
			
			// aapt resource value: 0x7f050029
			public const int common_google_play_services_update_title = 2131165225;
			
			// aapt resource value: 0x7f050037
			public const int common_open_on_phone = 2131165239;
			
			// aapt resource value: 0x7f050035
			public const int common_signin_button_text = 2131165237;
			
			// aapt resource value: 0x7f050036
			public const int common_signin_button_text_long = 2131165238;
			
			// aapt resource value: 0x7f05001b
			public const int create_calendar_message = 2131165211;
			
			// aapt resource value: 0x7f05001a
			public const int create_calendar_title = 2131165210;
			
			// aapt resource value: 0x7f050019
			public const int decline = 2131165209;
			
			// aapt resource value: 0x7f050040
			public const int library_name = 2131165248;
			
			// aapt resource value: 0x7f050000
			public const int mr_media_route_button_content_description = 2131165184;
			
			// aapt resource value: 0x7f050001
			public const int mr_media_route_chooser_searching = 2131165185;
			
			// aapt resource value: 0x7f050002
			public const int mr_media_route_chooser_title = 2131165186;
			
			// aapt resource value: 0x7f050003
			public const int mr_media_route_controller_disconnect = 2131165187;
			
			// aapt resource value: 0x7f050004
			public const int mr_system_route_name = 2131165188;
			
			// aapt resource value: 0x7f050005
			public const int mr_user_route_category_name = 2131165189;
			
			// aapt resource value: 0x7f050017
			public const int store_picture_message = 2131165207;
			
			// aapt resource value: 0x7f050016
			public const int store_picture_title = 2131165206;
			
			// aapt resource value: 0x7f050038
			public const int wallet_buy_button_place_holder = 2131165240;
			
			static String()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String()
			{
			}
		}
	}
}
#pragma warning restore 1591
