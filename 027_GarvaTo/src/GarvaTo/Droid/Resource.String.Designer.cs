namespace GarvaTo.Droid {
	public partial class Resource {
		
		public partial class String {
			
			// aapt resource value: 0x7f070051
			public const int ApplicationName = 2131165265;
			
			// aapt resource value: 0x7f07005e
			public const int BenTestSting = 2131165278;
			
			// aapt resource value: 0x7f07006d
			public const int C_AOTWDialogBody = 2131165293;
			
			// aapt resource value: 0x7f07006e
			public const int C_AOTWDialogTitle = 2131165294;
			
			// aapt resource value: 0x7f07006f
			public const int C_AOTWPlaylistDialogBody = 2131165295;
			
			// aapt resource value: 0x7f07005f
			public const int C_AboutViewLegalNotice = 2131165279;
			
			// aapt resource value: 0x7f070060
			public const int C_AboutViewVersionDisplay = 2131165280;
			
			// aapt resource value: 0x7f070061
			public const int C_AccountView = 2131165281;
			
			// aapt resource value: 0x7f070062
			public const int C_AddingToOfflinedNotice = 2131165282;
			
			// aapt resource value: 0x7f070052
			public const int C_AdvertHeader = 2131165266;
			
			// aapt resource value: 0x7f070063
			public const int C_AdvertWithoutBannerText = 2131165283;
			
			// aapt resource value: 0x7f070064
			public const int C_AlbumExclusiveMixDownloadBody = 2131165284;
			
			// aapt resource value: 0x7f070065
			public const int C_AlbumExclusiveMixDownloadHeading = 2131165285;
			
			// aapt resource value: 0x7f070066
			public const int C_AlbumItemTrackCountLabelPlural = 2131165286;
			
			// aapt resource value: 0x7f070067
			public const int C_AlbumItemTrackCountLabelSingular = 2131165287;
			
			// aapt resource value: 0x7f070068
			public const int C_AlbumPageArtistPageLink = 2131165288;
			
			// aapt resource value: 0x7f070069
			public const int C_AlbumPageShufflePlay = 2131165289;
			
			// aapt resource value: 0x7f07006a
			public const int C_AlbumPageTitle = 2131165290;
			
			// aapt resource value: 0x7f07006b
			public const int C_AlbumPageTrackCountPlural = 2131165291;
			
			// aapt resource value: 0x7f07006c
			public const int C_AlbumPageTrackCountSingular = 2131165292;
			
			// aapt resource value: 0x7f070070
			public const int C_ApplicationDescription = 2131165296;
			
			// aapt resource value: 0x7f070053
			public const int C_ApplicationName = 2131165267;
			
			// aapt resource value: 0x7f070071
			public const int C_ArtistBiographyHeading = 2131165297;
			
			// aapt resource value: 0x7f070072
			public const int C_ArtistDislikeButton = 2131165298;
			
			// aapt resource value: 0x7f070073
			public const int C_ArtistDislikedBody = 2131165299;
			
			// aapt resource value: 0x7f070074
			public const int C_ArtistDislikedHeading = 2131165300;
			
			// aapt resource value: 0x7f070075
			public const int C_ArtistLikeButton = 2131165301;
			
			// aapt resource value: 0x7f070076
			public const int C_ArtistLikedBody = 2131165302;
			
			// aapt resource value: 0x7f070077
			public const int C_ArtistLikedHeading = 2131165303;
			
			// aapt resource value: 0x7f070078
			public const int C_ArtistMixAddAnotherArtistText = 2131165304;
			
			// aapt resource value: 0x7f070079
			public const int C_ArtistMixAddArtistButton = 2131165305;
			
			// aapt resource value: 0x7f07007a
			public const int C_ArtistMixAlsoFeaturing = 2131165306;
			
			// aapt resource value: 0x7f07007b
			public const int C_ArtistMixArtistLastSeparator = 2131165307;
			
			// aapt resource value: 0x7f07007c
			public const int C_ArtistMixArtistSearchError = 2131165308;
			
			// aapt resource value: 0x7f07007d
			public const int C_ArtistMixArtistSeparator = 2131165309;
			
			// aapt resource value: 0x7f07007e
			public const int C_ArtistMixBodyText = 2131165310;
			
			// aapt resource value: 0x7f07007f
			public const int C_ArtistMixIntroText = 2131165311;
			
			// aapt resource value: 0x7f070080
			public const int C_ArtistMixMixCreatedText = 2131165312;
			
			// aapt resource value: 0x7f070081
			public const int C_ArtistMixNewMixTitle = 2131165313;
			
			// aapt resource value: 0x7f070082
			public const int C_ArtistMixPlayButton = 2131165314;
			
			// aapt resource value: 0x7f070083
			public const int C_ArtistMixPreparingMessage = 2131165315;
			
			// aapt resource value: 0x7f070084
			public const int C_ArtistMixRecentMixes = 2131165316;
			
			// aapt resource value: 0x7f070085
			public const int C_ArtistMixRemoveArtistText = 2131165317;
			
			// aapt resource value: 0x7f070086
			public const int C_ArtistMixRemoveLastArtistButton = 2131165318;
			
			// aapt resource value: 0x7f070087
			public const int C_ArtistMixViewTitle = 2131165319;
			
			// aapt resource value: 0x7f070088
			public const int C_ArtistPageAlbumsHeading = 2131165320;
			
			// aapt resource value: 0x7f070089
			public const int C_ArtistPageTitle = 2131165321;
			
			// aapt resource value: 0x7f07008a
			public const int C_ArtistPageTracksHeading = 2131165322;
			
			// aapt resource value: 0x7f07008b
			public const int C_ArtistPlayMixButton = 2131165323;
			
			// aapt resource value: 0x7f07008c
			public const int C_ArtistSearchFieldFindPlaceholder = 2131165324;
			
			// aapt resource value: 0x7f07008d
			public const int C_ArtistSearchFieldPlaceholder = 2131165325;
			
			// aapt resource value: 0x7f07008e
			public const int C_ArtistsViewTitle = 2131165326;
			
			// aapt resource value: 0x7f07008f
			public const int C_AuthenticationFailedText = 2131165327;
			
			// aapt resource value: 0x7f070090
			public const int C_AuthenticationFailedTitle = 2131165328;
			
			// aapt resource value: 0x7f070091
			public const int C_AuthorisationErrorText = 2131165329;
			
			// aapt resource value: 0x7f070092
			public const int C_AuthorisationErrorTitle = 2131165330;
			
			// aapt resource value: 0x7f070093
			public const int C_AutoOfflineMixPlayBody = 2131165331;
			
			// aapt resource value: 0x7f070094
			public const int C_AutoOfflineMixPlayHeading = 2131165332;
			
			// aapt resource value: 0x7f070095
			public const int C_AutoOfflineMixPlayOKButton = 2131165333;
			
			// aapt resource value: 0x7f070096
			public const int C_BackButton = 2131165334;
			
			// aapt resource value: 0x7f070097
			public const int C_BuySongButton = 2131165335;
			
			// aapt resource value: 0x7f070098
			public const int C_CancelButton = 2131165336;
			
			// aapt resource value: 0x7f070099
			public const int C_CancelContextMenu = 2131165337;
			
			// aapt resource value: 0x7f07009a
			public const int C_CancelSubscriptionTitle = 2131165338;
			
			// aapt resource value: 0x7f07009b
			public const int C_CloseButton = 2131165339;
			
			// aapt resource value: 0x7f07009c
			public const int C_ConnectivityDataLostOverlayForDownload = 2131165340;
			
			// aapt resource value: 0x7f07009d
			public const int C_ConnectivityOptionsOverlayForDownload = 2131165341;
			
			// aapt resource value: 0x7f07009e
			public const int C_ConnectivityWifiLostOverlayForDownload = 2131165342;
			
			// aapt resource value: 0x7f07009f
			public const int C_ContinueButton = 2131165343;
			
			// aapt resource value: 0x7f0700a0
			public const int C_ContinueDataOptionButtonForDownload = 2131165344;
			
			// aapt resource value: 0x7f0700a1
			public const int C_CreateTabArtistMixes = 2131165345;
			
			// aapt resource value: 0x7f0700a2
			public const int C_CreateTabPlaylist = 2131165346;
			
			// aapt resource value: 0x7f0700a3
			public const int C_CreateViewTitle = 2131165347;
			
			// aapt resource value: 0x7f070303
			public const int C_CueTheMusicButton = 2131165955;
			
			// aapt resource value: 0x7f0700a4
			public const int C_DataOptionButtonForDownload = 2131165348;
			
			// aapt resource value: 0x7f0700a5
			public const int C_DeleteButton = 2131165349;
			
			// aapt resource value: 0x7f0700a6
			public const int C_DeleteContextMenu = 2131165350;
			
			// aapt resource value: 0x7f0700a7
			public const int C_DeleteOfflineMixConfirmationBody = 2131165351;
			
			// aapt resource value: 0x7f0700a8
			public const int C_DeleteOfflineMixConfirmationTitle = 2131165352;
			
			// aapt resource value: 0x7f0700a9
			public const int C_DelimiterAnd = 2131165353;
			
			// aapt resource value: 0x7f0700aa
			public const int C_DelimiterComma = 2131165354;
			
			// aapt resource value: 0x7f0700ab
			public const int C_DeviceID = 2131165355;
			
			// aapt resource value: 0x7f0700ac
			public const int C_DiskFullErrorTitle = 2131165356;
			
			// aapt resource value: 0x7f0700ad
			public const int C_DoneButton = 2131165357;
			
			// aapt resource value: 0x7f0700ae
			public const int C_DownloadErrorDiskFullBody = 2131165358;
			
			// aapt resource value: 0x7f0700af
			public const int C_DownloadErrorMixFailedBody = 2131165359;
			
			// aapt resource value: 0x7f0700b0
			public const int C_DownloadStateCancelled = 2131165360;
			
			// aapt resource value: 0x7f070054
			public const int C_DownloadStateComplete = 2131165268;
			
			// aapt resource value: 0x7f0700b1
			public const int C_DownloadStateConnectionError = 2131165361;
			
			// aapt resource value: 0x7f0700b2
			public const int C_DownloadStateDiskFull = 2131165362;
			
			// aapt resource value: 0x7f0700b3
			public const int C_DownloadStateDownloading = 2131165363;
			
			// aapt resource value: 0x7f0700b4
			public const int C_DownloadStateFailed = 2131165364;
			
			// aapt resource value: 0x7f0700b5
			public const int C_DownloadStateMixExpired = 2131165365;
			
			// aapt resource value: 0x7f0700b6
			public const int C_DownloadStateOfflining = 2131165366;
			
			// aapt resource value: 0x7f0700b7
			public const int C_DownloadStatePaused = 2131165367;
			
			// aapt resource value: 0x7f0700b8
			public const int C_DownloadStatePending = 2131165368;
			
			// aapt resource value: 0x7f0700b9
			public const int C_DownloadStatePendingNoInternet = 2131165369;
			
			// aapt resource value: 0x7f0700ba
			public const int C_DownloadStatePendingWiFiNeeded = 2131165370;
			
			// aapt resource value: 0x7f0700bb
			public const int C_EmptyViewCreateAMixBody = 2131165371;
			
			// aapt resource value: 0x7f0700bc
			public const int C_EmptyViewCreateAMixHeading = 2131165372;
			
			// aapt resource value: 0x7f0700bd
			public const int C_ErrorNativePlayer = 2131165373;
			
			// aapt resource value: 0x7f0700be
			public const int C_ExitButton = 2131165374;
			
			// aapt resource value: 0x7f0700c5
			public const int C_FTUBuildProfileAddArtistText = 2131165381;
			
			// aapt resource value: 0x7f0700c6
			public const int C_FTUBuildProfileArtistAddedConfirmMessage = 2131165382;
			
			// aapt resource value: 0x7f0700c7
			public const int C_FTUBuildProfilePlayMeExplanationMessage = 2131165383;
			
			// aapt resource value: 0x7f0700c8
			public const int C_FTUBuildProfileViewDescription = 2131165384;
			
			// aapt resource value: 0x7f0700c9
			public const int C_FTUBuildProfileViewTitle = 2131165385;
			
			// aapt resource value: 0x7f0700ca
			public const int C_FTUErrorDateTime = 2131165386;
			
			// aapt resource value: 0x7f0700cb
			public const int C_FTUErrorHeading = 2131165387;
			
			// aapt resource value: 0x7f0700cc
			public const int C_FTUErrorInternetLimitedConnection = 2131165388;
			
			// aapt resource value: 0x7f0700cd
			public const int C_FTUErrorInternetNotWorking = 2131165389;
			
			// aapt resource value: 0x7f0700ce
			public const int C_FTUErrorTechnicalIssues = 2131165390;
			
			// aapt resource value: 0x7f0700cf
			public const int C_FTUFeaturedMixesViewIntro = 2131165391;
			
			// aapt resource value: 0x7f0700d0
			public const int C_FTUFeaturedMixesViewTitle = 2131165392;
			
			// aapt resource value: 0x7f0700d1
			public const int C_FTUMixViewDescription = 2131165393;
			
			// aapt resource value: 0x7f0700d2
			public const int C_FTUMixViewTitle = 2131165394;
			
			// aapt resource value: 0x7f0700d3
			public const int C_FTUProfileLoading = 2131165395;
			
			// aapt resource value: 0x7f0700d4
			public const int C_FTUTermsViewText1 = 2131165396;
			
			// aapt resource value: 0x7f0700d5
			public const int C_FTUTermsViewText2 = 2131165397;
			
			// aapt resource value: 0x7f0700d6
			public const int C_FTUTermsViewTitle = 2131165398;
			
			// aapt resource value: 0x7f0700d7
			public const int C_FTUTryAgainButton = 2131165399;
			
			// aapt resource value: 0x7f0700c3
			public const int C_FTU_WelcomeHeading = 2131165379;
			
			// aapt resource value: 0x7f0700c4
			public const int C_FTU_WelcomeLogInBody = 2131165380;
			
			// aapt resource value: 0x7f0700bf
			public const int C_FailedButton = 2131165375;
			
			// aapt resource value: 0x7f070302
			public const int C_FarewellBodyText = 2131165954;
			
			// aapt resource value: 0x7f070301
			public const int C_FarewellTitleText = 2131165953;
			
			// aapt resource value: 0x7f0700c0
			public const int C_FeaturedMixesDescription = 2131165376;
			
			// aapt resource value: 0x7f0700c1
			public const int C_FeedbackUservoiceHeading = 2131165377;
			
			// aapt resource value: 0x7f0700c2
			public const int C_FeedbackUservoiceSubHeading = 2131165378;
			
			// aapt resource value: 0x7f070305
			public const int C_FindOutMoreButton = 2131165957;
			
			// aapt resource value: 0x7f0700d8
			public const int C_GoButton = 2131165400;
			
			// aapt resource value: 0x7f0700d9
			public const int C_HomeFeaturedMixes = 2131165401;
			
			// aapt resource value: 0x7f0700da
			public const int C_HomeTileTitleArtistMix = 2131165402;
			
			// aapt resource value: 0x7f0700db
			public const int C_HomeTileTitleDiscover = 2131165403;
			
			// aapt resource value: 0x7f0700dc
			public const int C_HomeTileTitlePickedForYou = 2131165404;
			
			// aapt resource value: 0x7f0700dd
			public const int C_HomeViewArtistMix = 2131165405;
			
			// aapt resource value: 0x7f0700de
			public const int C_HomeViewArtistMixPromo = 2131165406;
			
			// aapt resource value: 0x7f0700df
			public const int C_HomeViewMixes = 2131165407;
			
			// aapt resource value: 0x7f0700e0
			public const int C_HomeViewOfflineMixes = 2131165408;
			
			// aapt resource value: 0x7f0700e1
			public const int C_HomeViewOfflinePromo = 2131165409;
			
			// aapt resource value: 0x7f0700e2
			public const int C_IAgreeButton = 2131165410;
			
			// aapt resource value: 0x7f0700e3
			public const int C_IDontAgreeButton = 2131165411;
			
			// aapt resource value: 0x7f0700e4
			public const int C_IN_PremiumPurchaseCreditError = 2131165412;
			
			// aapt resource value: 0x7f0700e5
			public const int C_IN_PremiumPurchaseErrorBody = 2131165413;
			
			// aapt resource value: 0x7f0700e6
			public const int C_IN_PremiumPurchaseErrorHeading = 2131165414;
			
			// aapt resource value: 0x7f0700e7
			public const int C_IN_PremiumPurchaseGenericError = 2131165415;
			
			// aapt resource value: 0x7f0700e8
			public const int C_IN_PremiumPurchaseProcessing = 2131165416;
			
			// aapt resource value: 0x7f0700e9
			public const int C_IN_PremiumPurchaseProcessingError = 2131165417;
			
			// aapt resource value: 0x7f0700ea
			public const int C_IN_PremiumPurchaseSIMusedError = 2131165418;
			
			// aapt resource value: 0x7f0700eb
			public const int C_IN_PremiumPurchaseTimeout = 2131165419;
			
			// aapt resource value: 0x7f0700ec
			public const int C_IN_PremiumUnavailableNote = 2131165420;
			
			// aapt resource value: 0x7f0700ed
			public const int C_IN_PremiumUpsellCancelNote = 2131165421;
			
			// aapt resource value: 0x7f0700ee
			public const int C_IN_PremiumUpsellGetUnlimited = 2131165422;
			
			// aapt resource value: 0x7f0700ef
			public const int C_IN_PremiumUpsellSkipLimit = 2131165423;
			
			// aapt resource value: 0x7f0700f0
			public const int C_IN_PremiumUpsellSkipLimitTrialNote = 2131165424;
			
			// aapt resource value: 0x7f0700f1
			public const int C_IN_SubDialogSubscriptionViewPageFooter = 2131165425;
			
			// aapt resource value: 0x7f0700f2
			public const int C_IN_SubDialogWeeklyMonthlyHeading = 2131165426;
			
			// aapt resource value: 0x7f0700f3
			public const int C_InvalidMixErrorBody = 2131165427;
			
			// aapt resource value: 0x7f0700f4
			public const int C_InvalidMixErrorTitle = 2131165428;
			
			// aapt resource value: 0x7f0700f5
			public const int C_LicenceAgreementsLink = 2131165429;
			
			// aapt resource value: 0x7f0700f6
			public const int C_LocationPermissionDialogueBody = 2131165430;
			
			// aapt resource value: 0x7f0700f7
			public const int C_LocationPermissionDialogueBodyLink = 2131165431;
			
			// aapt resource value: 0x7f0700f8
			public const int C_LocationPermissionDialogueHeading = 2131165432;
			
			// aapt resource value: 0x7f0700f9
			public const int C_LocationViewDescription = 2131165433;
			
			// aapt resource value: 0x7f0700fa
			public const int C_LocationViewUseLocationToggleTitle = 2131165434;
			
			// aapt resource value: 0x7f0700fb
			public const int C_LowDiskSpaceErrorBody = 2131165435;
			
			// aapt resource value: 0x7f0700fc
			public const int C_LowDiskSpaceErrorTitle = 2131165436;
			
			// aapt resource value: 0x7f0700fd
			public const int C_MandatoryUpgradeBody = 2131165437;
			
			// aapt resource value: 0x7f0700fe
			public const int C_MandatoryUpgradeTitle = 2131165438;
			
			// aapt resource value: 0x7f0700ff
			public const int C_MidTierUpsellingListAds = 2131165439;
			
			// aapt resource value: 0x7f070100
			public const int C_MidTierUpsellingListNoCreditCard = 2131165440;
			
			// aapt resource value: 0x7f070101
			public const int C_MidTierUpsellingListOffline = 2131165441;
			
			// aapt resource value: 0x7f070102
			public const int C_MidTierUpsellingListSkip = 2131165442;
			
			// aapt resource value: 0x7f070103
			public const int C_MidTierUpsellingSubscribeButton = 2131165443;
			
			// aapt resource value: 0x7f070104
			public const int C_MidTierUpsellingTrialButton = 2131165444;
			
			// aapt resource value: 0x7f07010d
			public const int C_MixGenresView = 2131165453;
			
			// aapt resource value: 0x7f07010e
			public const int C_MixInfoFeaturing = 2131165454;
			
			// aapt resource value: 0x7f07010f
			public const int C_MixInfoPlayMixButton = 2131165455;
			
			// aapt resource value: 0x7f070110
			public const int C_MixInfoTakeMixOfflineButton = 2131165456;
			
			// aapt resource value: 0x7f070111
			public const int C_MixMenuPlayMix = 2131165457;
			
			// aapt resource value: 0x7f070112
			public const int C_GarvaToUnlimitedUpsellButton = 2131165458;
			
			// aapt resource value: 0x7f070113
			public const int C_MixShareBody = 2131165459;
			
			// aapt resource value: 0x7f070114
			public const int C_MixShareButton = 2131165460;
			
			// aapt resource value: 0x7f070115
			public const int C_MixShareEmailBody = 2131165461;
			
			// aapt resource value: 0x7f070116
			public const int C_MixShareEmailSubject = 2131165462;
			
			// aapt resource value: 0x7f070055
			public const int C_MixSharePlayerTitle = 2131165269;
			
			// aapt resource value: 0x7f070105
			public const int C_MixesButton = 2131165445;
			
			// aapt resource value: 0x7f070106
			public const int C_MixesCategoriesView = 2131165446;
			
			// aapt resource value: 0x7f070107
			public const int C_MixesCountPlural = 2131165447;
			
			// aapt resource value: 0x7f070108
			public const int C_MixesCountSingular = 2131165448;
			
			// aapt resource value: 0x7f070109
			public const int C_MixesFeaturedView = 2131165449;
			
			// aapt resource value: 0x7f07010a
			public const int C_MixesPickedGroupName = 2131165450;
			
			// aapt resource value: 0x7f07010b
			public const int C_MixesViewBody = 2131165451;
			
			// aapt resource value: 0x7f07010c
			public const int C_MixesViewTitle = 2131165452;
			
			// aapt resource value: 0x7f070117
			public const int C_MoreFromArtistLink = 2131165463;
			
			// aapt resource value: 0x7f070118
			public const int C_MusicPrivacyPolicyLink = 2131165464;
			
			// aapt resource value: 0x7f070119
			public const int C_MyMixBodyText = 2131165465;
			
			// aapt resource value: 0x7f07011a
			public const int C_MyMixEditButton = 2131165466;
			
			// aapt resource value: 0x7f07011b
			public const int C_MyMixHeading = 2131165467;
			
			// aapt resource value: 0x7f07011c
			public const int C_MyMixHeadingText = 2131165468;
			
			// aapt resource value: 0x7f07011d
			public const int C_MyMixMyFavouritesAddText = 2131165469;
			
			// aapt resource value: 0x7f07011e
			public const int C_MyMixMyFavouritesHelpText = 2131165470;
			
			// aapt resource value: 0x7f07011f
			public const int C_MyMixNotEnoughArtistsWarningAddMoreButton = 2131165471;
			
			// aapt resource value: 0x7f070120
			public const int C_MyMixNotEnoughArtistsWarningBody = 2131165472;
			
			// aapt resource value: 0x7f070121
			public const int C_MyMixNotEnoughArtistsWarningContinueAnywayButton = 2131165473;
			
			// aapt resource value: 0x7f070122
			public const int C_MyMixNotEnoughArtistsWarningHeading = 2131165474;
			
			// aapt resource value: 0x7f070123
			public const int C_MyMixOfflineWarningBody = 2131165475;
			
			// aapt resource value: 0x7f070124
			public const int C_MyMixOfflineWarningHeading = 2131165476;
			
			// aapt resource value: 0x7f070125
			public const int C_MyMixProfileArtistFinishButton = 2131165477;
			
			// aapt resource value: 0x7f070126
			public const int C_MyMixProfileArtistHeadingText = 2131165478;
			
			// aapt resource value: 0x7f070127
			public const int C_MyMixProfileArtistSearchPlaceholderText = 2131165479;
			
			// aapt resource value: 0x7f070128
			public const int C_MyMixProfileArtistSelectedTextPlural = 2131165480;
			
			// aapt resource value: 0x7f070129
			public const int C_MyMixProfileArtistSelectedTextSingular = 2131165481;
			
			// aapt resource value: 0x7f07012a
			public const int C_MyMixProfileArtistsHelpText = 2131165482;
			
			// aapt resource value: 0x7f07012b
			public const int C_MyMixProfileFinishedAddingContinueButton = 2131165483;
			
			// aapt resource value: 0x7f07012c
			public const int C_MyMixProfileFinishedAddingText = 2131165484;
			
			// aapt resource value: 0x7f07012d
			public const int C_MyMixProfileGenreHeadingText = 2131165485;
			
			// aapt resource value: 0x7f07012e
			public const int C_MyMixProfileGenreNextButton = 2131165486;
			
			// aapt resource value: 0x7f07012f
			public const int C_MyMixProfileGenreSelectedTextPlural = 2131165487;
			
			// aapt resource value: 0x7f070130
			public const int C_MyMixProfileGenreSelectedTextSingular = 2131165488;
			
			// aapt resource value: 0x7f070131
			public const int C_MyMixProfileGenresHelpText = 2131165489;
			
			// aapt resource value: 0x7f070132
			public const int C_MyMixProfileHeading = 2131165490;
			
			// aapt resource value: 0x7f070133
			public const int C_MyMixProfilePreparing1Text = 2131165491;
			
			// aapt resource value: 0x7f070134
			public const int C_MyMixProfilePreparing2Text = 2131165492;
			
			// aapt resource value: 0x7f070135
			public const int C_MyMixProfilePreparing3Text = 2131165493;
			
			// aapt resource value: 0x7f070136
			public const int C_MyMixProfilePreparing4Text = 2131165494;
			
			// aapt resource value: 0x7f070137
			public const int C_MyMixProfilePreparing5Text = 2131165495;
			
			// aapt resource value: 0x7f070138
			public const int C_MyMixProfilePreparing6Text = 2131165496;
			
			// aapt resource value: 0x7f070139
			public const int C_MyMixTileSubtitleAddFavourites = 2131165497;
			
			// aapt resource value: 0x7f07013a
			public const int C_MyMixTileSubtitleArtistPlural = 2131165498;
			
			// aapt resource value: 0x7f07013b
			public const int C_MyMixTileSubtitleArtistSingular = 2131165499;
			
			// aapt resource value: 0x7f07013c
			public const int C_MyMixTileTitle = 2131165500;
			
			// aapt resource value: 0x7f07014e
			public const int C_NPSDelightfulMomentDialogueBody = 2131165518;
			
			// aapt resource value: 0x7f07014f
			public const int C_NPSDelightfulMomentDialogueHeading = 2131165519;
			
			// aapt resource value: 0x7f070150
			public const int C_NPSViewEmailFieldText = 2131165520;
			
			// aapt resource value: 0x7f070151
			public const int C_NPSViewEmailText = 2131165521;
			
			// aapt resource value: 0x7f070152
			public const int C_NPSViewHighRatingText = 2131165522;
			
			// aapt resource value: 0x7f070153
			public const int C_NPSViewIntroText = 2131165523;
			
			// aapt resource value: 0x7f070154
			public const int C_NPSViewLegalText = 2131165524;
			
			// aapt resource value: 0x7f070155
			public const int C_NPSViewLowRatingText = 2131165525;
			
			// aapt resource value: 0x7f070156
			public const int C_NPSViewScoreFieldText = 2131165526;
			
			// aapt resource value: 0x7f070157
			public const int C_NPSViewScoreText = 2131165527;
			
			// aapt resource value: 0x7f070158
			public const int C_NPSViewTapDescriptionText = 2131165528;
			
			// aapt resource value: 0x7f070159
			public const int C_NPSViewThanksText = 2131165529;
			
			// aapt resource value: 0x7f07013d
			public const int C_NavigationMenuHeaderSubtextMyAccount = 2131165501;
			
			// aapt resource value: 0x7f07013e
			public const int C_NavigationMenuHeaderSubtextSignedOutUser = 2131165502;
			
			// aapt resource value: 0x7f07013f
			public const int C_NavigationMenuItemHome = 2131165503;
			
			// aapt resource value: 0x7f070140
			public const int C_NetworkChargeReminder = 2131165504;
			
			// aapt resource value: 0x7f070141
			public const int C_NetworkIssueErrorText = 2131165505;
			
			// aapt resource value: 0x7f070142
			public const int C_NetworkIssueErrorTitle = 2131165506;
			
			// aapt resource value: 0x7f070143
			public const int C_NetworkUnavailableErrorText = 2131165507;
			
			// aapt resource value: 0x7f070144
			public const int C_NetworkUnavailableErrorTitle = 2131165508;
			
			// aapt resource value: 0x7f070145
			public const int C_NoButton = 2131165509;
			
			// aapt resource value: 0x7f07014c
			public const int C_NotNowButton = 2131165516;
			
			// aapt resource value: 0x7f070146
			public const int C_Notification_NewMixTitle = 2131165510;
			
			// aapt resource value: 0x7f070147
			public const int C_Notification_Profile1 = 2131165511;
			
			// aapt resource value: 0x7f070148
			public const int C_Notification_Profile1Title = 2131165512;
			
			// aapt resource value: 0x7f070149
			public const int C_Notification_Profile2 = 2131165513;
			
			// aapt resource value: 0x7f07014a
			public const int C_Notification_Profile2Title = 2131165514;
			
			// aapt resource value: 0x7f07014b
			public const int C_Notification_Welcome = 2131165515;
			
			// aapt resource value: 0x7f07014d
			public const int C_NowPlayingEmptyMessage = 2131165517;
			
			// aapt resource value: 0x7f07015a
			public const int C_NumberOfResultsFound = 2131165530;
			
			// aapt resource value: 0x7f07015b
			public const int C_OfflineAlbumsTab = 2131165531;
			
			// aapt resource value: 0x7f07015c
			public const int C_OfflineAlbumsTrackCountPlural = 2131165532;
			
			// aapt resource value: 0x7f07015d
			public const int C_OfflineAlbumsTrackCountSingular = 2131165533;
			
			// aapt resource value: 0x7f07015e
			public const int C_OfflineAlbumsTrackLabel = 2131165534;
			
			// aapt resource value: 0x7f070056
			public const int C_OfflineDaysLeftPlural = 2131165270;
			
			// aapt resource value: 0x7f070057
			public const int C_OfflineDaysLeftSingular = 2131165271;
			
			// aapt resource value: 0x7f07015f
			public const int C_OfflineDiskFullErrorBody = 2131165535;
			
			// aapt resource value: 0x7f070160
			public const int C_OfflineExpiryPlural = 2131165536;
			
			// aapt resource value: 0x7f070161
			public const int C_OfflineExpirySingular = 2131165537;
			
			// aapt resource value: 0x7f070162
			public const int C_OfflineExpiryText = 2131165538;
			
			// aapt resource value: 0x7f070163
			public const int C_OfflineHelpBody = 2131165539;
			
			// aapt resource value: 0x7f070164
			public const int C_OfflineHelpLink = 2131165540;
			
			// aapt resource value: 0x7f070165
			public const int C_OfflineHelpTitle = 2131165541;
			
			// aapt resource value: 0x7f070166
			public const int C_OfflineHelpUnlimitedBody = 2131165542;
			
			// aapt resource value: 0x7f070167
			public const int C_OfflineLimitReachedBody = 2131165543;
			
			// aapt resource value: 0x7f070168
			public const int C_OfflineLimitReachedTitle = 2131165544;
			
			// aapt resource value: 0x7f070169
			public const int C_OfflineMixesHelpDialogBody = 2131165545;
			
			// aapt resource value: 0x7f07016a
			public const int C_OfflineMixesHelpDialogButton = 2131165546;
			
			// aapt resource value: 0x7f07016b
			public const int C_OfflineMixesHelpDialogHeading = 2131165547;
			
			// aapt resource value: 0x7f07016c
			public const int C_OfflineMixesTab = 2131165548;
			
			// aapt resource value: 0x7f07016d
			public const int C_OfflineRefreshRequiredBody = 2131165549;
			
			// aapt resource value: 0x7f07016e
			public const int C_OfflineRefreshRequiredTitle = 2131165550;
			
			// aapt resource value: 0x7f07016f
			public const int C_OfflineSongsEmptyPlaceholderBody = 2131165551;
			
			// aapt resource value: 0x7f070170
			public const int C_OfflineSongsEmptyPlaceholderHeading = 2131165552;
			
			// aapt resource value: 0x7f070171
			public const int C_OfflineSongsFTUEmptyViewHeader = 2131165553;
			
			// aapt resource value: 0x7f070172
			public const int C_OfflineSongsFTUEmptyViewMain = 2131165554;
			
			// aapt resource value: 0x7f070173
			public const int C_OfflineSongsTab = 2131165555;
			
			// aapt resource value: 0x7f070174
			public const int C_OfflineTrackUpsellTitle = 2131165556;
			
			// aapt resource value: 0x7f070175
			public const int C_OfflineUpsellMessage = 2131165557;
			
			// aapt resource value: 0x7f070176
			public const int C_OfflineViewHowTo = 2131165558;
			
			// aapt resource value: 0x7f070177
			public const int C_OfflineViewIntro = 2131165559;
			
			// aapt resource value: 0x7f070178
			public const int C_OfflineViewTitle = 2131165560;
			
			// aapt resource value: 0x7f070179
			public const int C_OkButton = 2131165561;
			
			// aapt resource value: 0x7f07017a
			public const int C_OnDemandPlayUpsellMessage = 2131165562;
			
			// aapt resource value: 0x7f07017b
			public const int C_OnDemandPlayUpsellTitle = 2131165563;
			
			// aapt resource value: 0x7f07017c
			public const int C_OpenSourceLink = 2131165564;
			
			// aapt resource value: 0x7f07017d
			public const int C_Overview1Body = 2131165565;
			
			// aapt resource value: 0x7f07017e
			public const int C_Overview1Title = 2131165566;
			
			// aapt resource value: 0x7f07017f
			public const int C_Overview2Body = 2131165567;
			
			// aapt resource value: 0x7f070180
			public const int C_Overview2Title = 2131165568;
			
			// aapt resource value: 0x7f070181
			public const int C_Overview3Body = 2131165569;
			
			// aapt resource value: 0x7f070182
			public const int C_Overview3Title = 2131165570;
			
			// aapt resource value: 0x7f070183
			public const int C_PaymentFailedDialogBody = 2131165571;
			
			// aapt resource value: 0x7f070184
			public const int C_PinToStartButton = 2131165572;
			
			// aapt resource value: 0x7f070185
			public const int C_PinToStartContextMenu = 2131165573;
			
			// aapt resource value: 0x7f070186
			public const int C_PlayArtistMix = 2131165574;
			
			// aapt resource value: 0x7f070059
			public const int C_PlayMeButton = 2131165273;
			
			// aapt resource value: 0x7f070190
			public const int C_PlayMeNameButton = 2131165584;
			
			// aapt resource value: 0x7f070191
			public const int C_PlaySavedTrack = 2131165585;
			
			// aapt resource value: 0x7f070187
			public const int C_PlayerBuySongContextMenu = 2131165575;
			
			// aapt resource value: 0x7f070188
			public const int C_PlayerKebabHighQuality = 2131165576;
			
			// aapt resource value: 0x7f070189
			public const int C_PlayerKebabHighQualityOff = 2131165577;
			
			// aapt resource value: 0x7f07018a
			public const int C_PlayerKebabHighQualityOn = 2131165578;
			
			// aapt resource value: 0x7f07018b
			public const int C_PlayerKebabOfflineTrack = 2131165579;
			
			// aapt resource value: 0x7f07018c
			public const int C_PlayerKebabPremiumAddToPlaylist = 2131165580;
			
			// aapt resource value: 0x7f07018d
			public const int C_PlayerMenuHeader = 2131165581;
			
			// aapt resource value: 0x7f070058
			public const int C_PlayerSavedTracksHeader = 2131165272;
			
			// aapt resource value: 0x7f07018e
			public const int C_PlaylistUpsellMessage = 2131165582;
			
			// aapt resource value: 0x7f07018f
			public const int C_PlaylistUpsellTitle = 2131165583;
			
			// aapt resource value: 0x7f070192
			public const int C_PremierUpsellingSubtitle = 2131165586;
			
			// aapt resource value: 0x7f070193
			public const int C_PremierUpsellingText = 2131165587;
			
			// aapt resource value: 0x7f070194
			public const int C_PremierUpsellingTitle = 2131165588;
			
			// aapt resource value: 0x7f070195
			public const int C_PremiumAddTracksToPlaylist = 2131165589;
			
			// aapt resource value: 0x7f070196
			public const int C_PremiumCancelButton = 2131165590;
			
			// aapt resource value: 0x7f070197
			public const int C_PremiumConfirmPlaylistDelete = 2131165591;
			
			// aapt resource value: 0x7f070198
			public const int C_PremiumConfirmPlaylistDeleteTitle = 2131165592;
			
			// aapt resource value: 0x7f070199
			public const int C_PremiumNamePlaylist = 2131165593;
			
			// aapt resource value: 0x7f07019a
			public const int C_PremiumNamePlaylistTitle = 2131165594;
			
			// aapt resource value: 0x7f07019b
			public const int C_PremiumNewDeviceBody = 2131165595;
			
			// aapt resource value: 0x7f07019c
			public const int C_PremiumNewDeviceHeading = 2131165596;
			
			// aapt resource value: 0x7f07019d
			public const int C_PremiumOpenPlaylist = 2131165597;
			
			// aapt resource value: 0x7f07019e
			public const int C_PremiumPlaylistAddConfirmationBody = 2131165598;
			
			// aapt resource value: 0x7f07019f
			public const int C_PremiumPlaylistAddToNewPLButton = 2131165599;
			
			// aapt resource value: 0x7f0701a0
			public const int C_PremiumPlaylistAddToSelectHeading = 2131165600;
			
			// aapt resource value: 0x7f0701a1
			public const int C_PremiumPlaylistEdit = 2131165601;
			
			// aapt resource value: 0x7f0701a2
			public const int C_PremiumPlaylistLicenseIssue = 2131165602;
			
			// aapt resource value: 0x7f0701a3
			public const int C_PremiumPlaylistLicenseIssueTitle = 2131165603;
			
			// aapt resource value: 0x7f0701a4
			public const int C_PremiumPlaylistNameHintLabel = 2131165604;
			
			// aapt resource value: 0x7f0701a5
			public const int C_PremiumPlaylistNameUsedLabel = 2131165605;
			
			// aapt resource value: 0x7f0701a6
			public const int C_PremiumPlaylistNameYourPLHeading = 2131165606;
			
			// aapt resource value: 0x7f0701a7
			public const int C_PremiumPlaylistPlaylistDefaultLabel = 2131165607;
			
			// aapt resource value: 0x7f0701a8
			public const int C_PremiumPlaylistShareProblemBody = 2131165608;
			
			// aapt resource value: 0x7f0701a9
			public const int C_PremiumPlaylistShareProblemContinueButton = 2131165609;
			
			// aapt resource value: 0x7f0701aa
			public const int C_PremiumPlaylistShareProblemGoBackButton = 2131165610;
			
			// aapt resource value: 0x7f0701ab
			public const int C_PremiumPlaylistShareProblemHeading = 2131165611;
			
			// aapt resource value: 0x7f0701ac
			public const int C_PremiumPlaylistShareProblemRuleAlbumLimitPlural = 2131165612;
			
			// aapt resource value: 0x7f0701ad
			public const int C_PremiumPlaylistShareProblemRuleAlbumLimitSingular = 2131165613;
			
			// aapt resource value: 0x7f0701ae
			public const int C_PremiumPlaylistShareProblemRuleArtistLimitPlural = 2131165614;
			
			// aapt resource value: 0x7f0701af
			public const int C_PremiumPlaylistShareProblemRuleArtistLimitSingular = 2131165615;
			
			// aapt resource value: 0x7f0701b0
			public const int C_PremiumPlaylistShareProblemRuleMinTracks = 2131165616;
			
			// aapt resource value: 0x7f0701b1
			public const int C_PremiumPlaylistShareProblemRuleNoRepeats = 2131165617;
			
			// aapt resource value: 0x7f0701b2
			public const int C_PremiumPlaylistTabIntroHeading = 2131165618;
			
			// aapt resource value: 0x7f0701b3
			public const int C_PremiumPlaylistTabIntroText = 2131165619;
			
			// aapt resource value: 0x7f0701b4
			public const int C_PremiumRemovePlaylist = 2131165620;
			
			// aapt resource value: 0x7f0701b5
			public const int C_PremiumRemovePlaylistConfirm = 2131165621;
			
			// aapt resource value: 0x7f0701b6
			public const int C_PremiumRenamePlaylist = 2131165622;
			
			// aapt resource value: 0x7f0701b7
			public const int C_PremiumRenamePlaylistTitle = 2131165623;
			
			// aapt resource value: 0x7f0701b8
			public const int C_PremiumTierChangeBody = 2131165624;
			
			// aapt resource value: 0x7f0701b9
			public const int C_PremiumTierChangeHeading = 2131165625;
			
			// aapt resource value: 0x7f0701ba
			public const int C_PremiumTierChangeNoRefundBody = 2131165626;
			
			// aapt resource value: 0x7f0701bb
			public const int C_PremiumTierChangeNoRefundHeading = 2131165627;
			
			// aapt resource value: 0x7f0701bc
			public const int C_PremiumTierChangeRefundBody = 2131165628;
			
			// aapt resource value: 0x7f0701bd
			public const int C_PremiumTierChangeRefundHeading = 2131165629;
			
			// aapt resource value: 0x7f0701be
			public const int C_PremiumTierPricePointChangeBody = 2131165630;
			
			// aapt resource value: 0x7f0701bf
			public const int C_PremiumTierPricePointChangeHeading = 2131165631;
			
			// aapt resource value: 0x7f0701c0
			public const int C_PremiumUpgradePriceChangeBody = 2131165632;
			
			// aapt resource value: 0x7f0701c1
			public const int C_PremiumUpgradePriceChangeButton = 2131165633;
			
			// aapt resource value: 0x7f0701c2
			public const int C_PremiumUpgradePriceChangeCancel = 2131165634;
			
			// aapt resource value: 0x7f0701c3
			public const int C_PremiumUpgradePriceChangeHeading = 2131165635;
			
			// aapt resource value: 0x7f0701c4
			public const int C_PremiumUpgradeWarningBody = 2131165636;
			
			// aapt resource value: 0x7f0701c5
			public const int C_PremiumUpgradeWarningChangeButton = 2131165637;
			
			// aapt resource value: 0x7f0701c6
			public const int C_PremiumUpgradeWarningChangeCancel = 2131165638;
			
			// aapt resource value: 0x7f0701c7
			public const int C_PremiumUpgradeWarningHeading = 2131165639;
			
			// aapt resource value: 0x7f0701c8
			public const int C_PremiumUpsellAudioAdBody = 2131165640;
			
			// aapt resource value: 0x7f0701c9
			public const int C_PremiumUpsellAudioAdHeading = 2131165641;
			
			// aapt resource value: 0x7f0701ca
			public const int C_PremiumUpsellAudioAdTrialButton = 2131165642;
			
			// aapt resource value: 0x7f0701cb
			public const int C_PremiumUpsellAudioAdTrialNote = 2131165643;
			
			// aapt resource value: 0x7f0701cc
			public const int C_PremiumUpsellDaily = 2131165644;
			
			// aapt resource value: 0x7f0701cd
			public const int C_PremiumUpsellMonthly = 2131165645;
			
			// aapt resource value: 0x7f0701ce
			public const int C_PremiumUpsellNotNowButton = 2131165646;
			
			// aapt resource value: 0x7f0701cf
			public const int C_PremiumUpsellOfflineLimitBody = 2131165647;
			
			// aapt resource value: 0x7f0701d0
			public const int C_PremiumUpsellOfflineLimitBuyButton = 2131165648;
			
			// aapt resource value: 0x7f0701d1
			public const int C_PremiumUpsellOfflineLimitBuyNote = 2131165649;
			
			// aapt resource value: 0x7f0701d2
			public const int C_PremiumUpsellOfflineLimitTrialButton = 2131165650;
			
			// aapt resource value: 0x7f0701d3
			public const int C_PremiumUpsellOfflineLimitTrialNote = 2131165651;
			
			// aapt resource value: 0x7f0701d4
			public const int C_PremiumUpsellSkipLimit = 2131165652;
			
			// aapt resource value: 0x7f0701d5
			public const int C_PremiumUpsellSkipLimitBuyButton = 2131165653;
			
			// aapt resource value: 0x7f0701d6
			public const int C_PremiumUpsellSkipLimitBuyNote = 2131165654;
			
			// aapt resource value: 0x7f0701d7
			public const int C_PremiumUpsellSkipLimitTrialButton = 2131165655;
			
			// aapt resource value: 0x7f0701d8
			public const int C_PremiumUpsellSkipLimitTrialNote = 2131165656;
			
			// aapt resource value: 0x7f0701d9
			public const int C_PremiumUpsellTracksBody = 2131165657;
			
			// aapt resource value: 0x7f0701da
			public const int C_PremiumUpsellTracksHeading = 2131165658;
			
			// aapt resource value: 0x7f0701db
			public const int C_PremiumUpsellTracksNotNow = 2131165659;
			
			// aapt resource value: 0x7f0701dc
			public const int C_PremiumUpsellTracksOfflineBody = 2131165660;
			
			// aapt resource value: 0x7f0701dd
			public const int C_PremiumUpsellTracksPlaylistBody = 2131165661;
			
			// aapt resource value: 0x7f0701de
			public const int C_PremiumUpsellTracksStartTrial = 2131165662;
			
			// aapt resource value: 0x7f0701df
			public const int C_PremiumUpsellWeekly = 2131165663;
			
			// aapt resource value: 0x7f0701e0
			public const int C_PremiumUpsellYearly = 2131165664;
			
			// aapt resource value: 0x7f0701e1
			public const int C_PrivacyPolicyLink = 2131165665;
			
			// aapt resource value: 0x7f0701e2
			public const int C_ProfileCreateSkipButton = 2131165666;
			
			// aapt resource value: 0x7f0701e3
			public const int C_RadioDataChargeWarningBody = 2131165667;
			
			// aapt resource value: 0x7f0701e4
			public const int C_RadioDataChargeWarningTitle = 2131165668;
			
			// aapt resource value: 0x7f0701e5
			public const int C_RecentlyPlayed = 2131165669;
			
			// aapt resource value: 0x7f0701e6
			public const int C_RefreshButton = 2131165670;
			
			// aapt resource value: 0x7f0701e7
			public const int C_RefreshContextMenu = 2131165671;
			
			// aapt resource value: 0x7f0701e8
			public const int C_RemoveButton = 2131165672;
			
			// aapt resource value: 0x7f0701e9
			public const int C_RemoveContextMenu = 2131165673;
			
			// aapt resource value: 0x7f0701ec
			public const int C_RemoveTracksNoticeForThinSlice = 2131165676;
			
			// aapt resource value: 0x7f0701ea
			public const int C_RemovedAlbumsSectionHeader = 2131165674;
			
			// aapt resource value: 0x7f0701eb
			public const int C_RemovedSongsSectionHeader = 2131165675;
			
			// aapt resource value: 0x7f0701ed
			public const int C_RetryButton = 2131165677;
			
			// aapt resource value: 0x7f0701ee
			public const int C_RetryContextMenu = 2131165678;
			
			// aapt resource value: 0x7f0701f2
			public const int C_SaveSongKebabButton = 2131165682;
			
			// aapt resource value: 0x7f0701f3
			public const int C_SaveTrackOffline = 2131165683;
			
			// aapt resource value: 0x7f0701ef
			public const int C_SavedSectionFTULoadingBody = 2131165679;
			
			// aapt resource value: 0x7f0701f0
			public const int C_SavedSectionFTULoadingHeading = 2131165680;
			
			// aapt resource value: 0x7f0701f1
			public const int C_SavedToCollectionNotice = 2131165681;
			
			// aapt resource value: 0x7f0701f4
			public const int C_SearchAllPromtFree = 2131165684;
			
			// aapt resource value: 0x7f0701f5
			public const int C_SearchAllPromtPaid = 2131165685;
			
			// aapt resource value: 0x7f0701f6
			public const int C_SearchHint = 2131165686;
			
			// aapt resource value: 0x7f0701f7
			public const int C_SearchResultsNoResults = 2131165687;
			
			// aapt resource value: 0x7f0701f8
			public const int C_SearchResultsTabAlbumsButton = 2131165688;
			
			// aapt resource value: 0x7f0701f9
			public const int C_SearchResultsTabArtistsButton = 2131165689;
			
			// aapt resource value: 0x7f0701fa
			public const int C_SearchResultsTabTracksButton = 2131165690;
			
			// aapt resource value: 0x7f0701fb
			public const int C_SearchViewNoInternetError = 2131165691;
			
			// aapt resource value: 0x7f0701fc
			public const int C_SecureConnectionErrorText = 2131165692;
			
			// aapt resource value: 0x7f0701fd
			public const int C_SecureConnectionErrorTitle = 2131165693;
			
			// aapt resource value: 0x7f0701fe
			public const int C_SeeAll = 2131165694;
			
			// aapt resource value: 0x7f0701ff
			public const int C_SendButton = 2131165695;
			
			// aapt resource value: 0x7f070200
			public const int C_SendLogsButton = 2131165696;
			
			// aapt resource value: 0x7f070201
			public const int C_SendLogsFailedBody = 2131165697;
			
			// aapt resource value: 0x7f070202
			public const int C_SendLogsSuccessBody = 2131165698;
			
			// aapt resource value: 0x7f070203
			public const int C_SendLogsTitle = 2131165699;
			
			// aapt resource value: 0x7f070204
			public const int C_ServiceErrorText = 2131165700;
			
			// aapt resource value: 0x7f070205
			public const int C_ServiceErrorTitle = 2131165701;
			
			// aapt resource value: 0x7f070206
			public const int C_ServiceTermsLink = 2131165702;
			
			// aapt resource value: 0x7f070207
			public const int C_SettingsAudioQualityBody = 2131165703;
			
			// aapt resource value: 0x7f070208
			public const int C_SettingsAudioQualityHeading = 2131165704;
			
			// aapt resource value: 0x7f070209
			public const int C_SettingsAudioQualityOverMobile = 2131165705;
			
			// aapt resource value: 0x7f07020a
			public const int C_SettingsAudioQualityOverWiFi = 2131165706;
			
			// aapt resource value: 0x7f07020c
			public const int C_SettingsLanguagesDescription = 2131165708;
			
			// aapt resource value: 0x7f07020d
			public const int C_SettingsLanguagesTitle = 2131165709;
			
			// aapt resource value: 0x7f07020e
			public const int C_SettingsMenuItem = 2131165710;
			
			// aapt resource value: 0x7f07020f
			public const int C_SettingsNewslettersText = 2131165711;
			
			// aapt resource value: 0x7f070210
			public const int C_SettingsNewslettersTitle = 2131165712;
			
			// aapt resource value: 0x7f070211
			public const int C_SettingsSubscriptionLink = 2131165713;
			
			// aapt resource value: 0x7f070212
			public const int C_SettingsViewAboutTitle = 2131165714;
			
			// aapt resource value: 0x7f070213
			public const int C_SettingsViewDataCollectionDescription = 2131165715;
			
			// aapt resource value: 0x7f070214
			public const int C_SettingsViewDataCollectionSwitch = 2131165716;
			
			// aapt resource value: 0x7f070215
			public const int C_SettingsViewDataCollectionTitle = 2131165717;
			
			// aapt resource value: 0x7f070216
			public const int C_SettingsViewFeedbackTitle = 2131165718;
			
			// aapt resource value: 0x7f070217
			public const int C_SettingsViewHelpTitle = 2131165719;
			
			// aapt resource value: 0x7f070218
			public const int C_SettingsViewLocationTitle = 2131165720;
			
			// aapt resource value: 0x7f070219
			public const int C_SettingsViewSignupLoginLink = 2131165721;
			
			// aapt resource value: 0x7f07021a
			public const int C_SettingsViewTitle = 2131165722;
			
			// aapt resource value: 0x7f07020b
			public const int C_Settingsbutton = 2131165707;
			
			// aapt resource value: 0x7f07021b
			public const int C_SigninLink = 2131165723;
			
			// aapt resource value: 0x7f07021c
			public const int C_SignoutButton = 2131165724;
			
			// aapt resource value: 0x7f07021d
			public const int C_SignupLink = 2131165725;
			
			// aapt resource value: 0x7f07021e
			public const int C_SkipButton = 2131165726;
			
			// aapt resource value: 0x7f07005a
			public const int C_SkipLimitDialogBody = 2131165274;
			
			// aapt resource value: 0x7f07005b
			public const int C_SkipLimitDialogTitle = 2131165275;
			
			// aapt resource value: 0x7f07021f
			public const int C_SongsButton = 2131165727;
			
			// aapt resource value: 0x7f070220
			public const int C_SplashStrapline = 2131165728;
			
			// aapt resource value: 0x7f070221
			public const int C_StoreReviewDialogueBody = 2131165729;
			
			// aapt resource value: 0x7f070222
			public const int C_StoreReviewDialogueHeading = 2131165730;
			
			// aapt resource value: 0x7f070223
			public const int C_SubAcquireFreeTrialLabel = 2131165731;
			
			// aapt resource value: 0x7f070224
			public const int C_SubDialogAlreadyTriedBody = 2131165732;
			
			// aapt resource value: 0x7f070225
			public const int C_SubDialogAlreadyTriedHeading = 2131165733;
			
			// aapt resource value: 0x7f070226
			public const int C_SubDialogBuyButton = 2131165734;
			
			// aapt resource value: 0x7f070227
			public const int C_SubDialogCancelConfirmBody = 2131165735;
			
			// aapt resource value: 0x7f070228
			public const int C_SubDialogCancelConfirmButtonGo = 2131165736;
			
			// aapt resource value: 0x7f070229
			public const int C_SubDialogCancelConfirmButtonStop = 2131165737;
			
			// aapt resource value: 0x7f07022a
			public const int C_SubDialogCancelConfirmHeading = 2131165738;
			
			// aapt resource value: 0x7f07022b
			public const int C_SubDialogCancelSubscriptionButton = 2131165739;
			
			// aapt resource value: 0x7f07022c
			public const int C_SubDialogDayPlural = 2131165740;
			
			// aapt resource value: 0x7f07022d
			public const int C_SubDialogDaySingular = 2131165741;
			
			// aapt resource value: 0x7f07022e
			public const int C_SubDialogExpiresBuyButton = 2131165742;
			
			// aapt resource value: 0x7f07022f
			public const int C_SubDialogExpiresLabel = 2131165743;
			
			// aapt resource value: 0x7f070230
			public const int C_SubDialogHourPlural = 2131165744;
			
			// aapt resource value: 0x7f070231
			public const int C_SubDialogHourSingular = 2131165745;
			
			// aapt resource value: 0x7f070232
			public const int C_SubDialogMonthPlural = 2131165746;
			
			// aapt resource value: 0x7f070233
			public const int C_SubDialogMonthSingular = 2131165747;
			
			// aapt resource value: 0x7f070234
			public const int C_SubDialogNoDowngradeBody = 2131165748;
			
			// aapt resource value: 0x7f070235
			public const int C_SubDialogNoDowngradeButton = 2131165749;
			
			// aapt resource value: 0x7f070236
			public const int C_SubDialogNoDowngradeHeading = 2131165750;
			
			// aapt resource value: 0x7f07023a
			public const int C_SubDialogPayProbCountryBody = 2131165754;
			
			// aapt resource value: 0x7f07023b
			public const int C_SubDialogPayProbCountryHeading = 2131165755;
			
			// aapt resource value: 0x7f070237
			public const int C_SubDialogPaymentProblemBody = 2131165751;
			
			// aapt resource value: 0x7f070238
			public const int C_SubDialogPaymentProblemButton = 2131165752;
			
			// aapt resource value: 0x7f070239
			public const int C_SubDialogPaymentProblemHeading = 2131165753;
			
			// aapt resource value: 0x7f07023c
			public const int C_SubDialogRenewsLabel = 2131165756;
			
			// aapt resource value: 0x7f070240
			public const int C_SubDialogStartTrialButton = 2131165760;
			
			// aapt resource value: 0x7f07023d
			public const int C_SubDialogStartedBody = 2131165757;
			
			// aapt resource value: 0x7f07023e
			public const int C_SubDialogStartedButton = 2131165758;
			
			// aapt resource value: 0x7f07023f
			public const int C_SubDialogStartedHeading = 2131165759;
			
			// aapt resource value: 0x7f070241
			public const int C_SubDialogSubCancelledLabel = 2131165761;
			
			// aapt resource value: 0x7f070242
			public const int C_SubDialogSubCostDuration = 2131165762;
			
			// aapt resource value: 0x7f070243
			public const int C_SubDialogSubDescription = 2131165763;
			
			// aapt resource value: 0x7f070244
			public const int C_SubDialogSubFreeLabel = 2131165764;
			
			// aapt resource value: 0x7f070245
			public const int C_SubDialogSubLabel = 2131165765;
			
			// aapt resource value: 0x7f070246
			public const int C_SubDialogSubscriptionViewPageFooter = 2131165766;
			
			// aapt resource value: 0x7f070247
			public const int C_SubDialogSubscriptionViewPageHeading = 2131165767;
			
			// aapt resource value: 0x7f070248
			public const int C_SubDialogSwapTrialBody = 2131165768;
			
			// aapt resource value: 0x7f070249
			public const int C_SubDialogSwapTrialButton = 2131165769;
			
			// aapt resource value: 0x7f07024a
			public const int C_SubDialogSwapTrialHeading = 2131165770;
			
			// aapt resource value: 0x7f07024b
			public const int C_SubDialogTrialEndedBody = 2131165771;
			
			// aapt resource value: 0x7f07024c
			public const int C_SubDialogTrialEndedHeading = 2131165772;
			
			// aapt resource value: 0x7f07024d
			public const int C_SubDialogTrialWelcomeBody = 2131165773;
			
			// aapt resource value: 0x7f07024e
			public const int C_SubDialogTrialWelcomeButton = 2131165774;
			
			// aapt resource value: 0x7f07024f
			public const int C_SubDialogTrialWelcomeHeading = 2131165775;
			
			// aapt resource value: 0x7f070252
			public const int C_SubDialogWeekPlural = 2131165778;
			
			// aapt resource value: 0x7f070253
			public const int C_SubDialogWeekSingular = 2131165779;
			
			// aapt resource value: 0x7f070254
			public const int C_SubDialogYearPlural = 2131165780;
			
			// aapt resource value: 0x7f070255
			public const int C_SubDialogYearSingular = 2131165781;
			
			// aapt resource value: 0x7f070250
			public const int C_SubDialogueSubscriptionPink1 = 2131165776;
			
			// aapt resource value: 0x7f070251
			public const int C_SubDialogueSubscriptionPink2 = 2131165777;
			
			// aapt resource value: 0x7f070256
			public const int C_SubscriptionCancelLink = 2131165782;
			
			// aapt resource value: 0x7f070257
			public const int C_SubscriptionCancelNote = 2131165783;
			
			// aapt resource value: 0x7f070258
			public const int C_SubscriptionExpiringSubtitle = 2131165784;
			
			// aapt resource value: 0x7f070259
			public const int C_SubscriptionFailedText = 2131165785;
			
			// aapt resource value: 0x7f07025a
			public const int C_SubscriptionFailedTitle = 2131165786;
			
			// aapt resource value: 0x7f07025b
			public const int C_SubscriptionMidtierSuccessfulText = 2131165787;
			
			// aapt resource value: 0x7f07025c
			public const int C_SubscriptionSuccessfulTitle = 2131165788;
			
			// aapt resource value: 0x7f07025d
			public const int C_TakeMixOfflineButton = 2131165789;
			
			// aapt resource value: 0x7f07025e
			public const int C_TakeMixOfflineContextMenu = 2131165790;
			
			// aapt resource value: 0x7f07025f
			public const int C_TakeSongOfflineKebabButton = 2131165791;
			
			// aapt resource value: 0x7f070260
			public const int C_TandCLegalDisclaimer = 2131165792;
			
			// aapt resource value: 0x7f070261
			public const int C_TermsChangedDialogueBody = 2131165793;
			
			// aapt resource value: 0x7f070262
			public const int C_TermsChangedDialogueHeading = 2131165794;
			
			// aapt resource value: 0x7f070263
			public const int C_ThumbsDownDialogText = 2131165795;
			
			// aapt resource value: 0x7f070264
			public const int C_ThumbsDownDialogTitle = 2131165796;
			
			// aapt resource value: 0x7f070265
			public const int C_ThumbsUpDialogText = 2131165797;
			
			// aapt resource value: 0x7f070266
			public const int C_ThumbsUpDialogTitle = 2131165798;
			
			// aapt resource value: 0x7f070267
			public const int C_TimeHourPlural = 2131165799;
			
			// aapt resource value: 0x7f070268
			public const int C_TimeHourSingular = 2131165800;
			
			// aapt resource value: 0x7f070269
			public const int C_TimeMinutesPlural = 2131165801;
			
			// aapt resource value: 0x7f07026a
			public const int C_TimeMinutesSingular = 2131165802;
			
			// aapt resource value: 0x7f07026b
			public const int C_TimeSecondsPlural = 2131165803;
			
			// aapt resource value: 0x7f07026c
			public const int C_TimeSecondsSingular = 2131165804;
			
			// aapt resource value: 0x7f07026d
			public const int C_TooltipPlayerLink = 2131165805;
			
			// aapt resource value: 0x7f07005c
			public const int C_TooltipPlayerLinkAlternative = 2131165276;
			
			// aapt resource value: 0x7f07026e
			public const int C_TourNextButton = 2131165806;
			
			// aapt resource value: 0x7f07026f
			public const int C_TracksViewTitle = 2131165807;
			
			// aapt resource value: 0x7f070270
			public const int C_UnexpectedErrorCode = 2131165808;
			
			// aapt resource value: 0x7f070271
			public const int C_UnexpectedErrorText = 2131165809;
			
			// aapt resource value: 0x7f070272
			public const int C_UnexpectedErrorTitle = 2131165810;
			
			// aapt resource value: 0x7f070273
			public const int C_UnlimitedFreeTrialSubtitle = 2131165811;
			
			// aapt resource value: 0x7f070274
			public const int C_UnlimitedFreeTrialText = 2131165812;
			
			// aapt resource value: 0x7f070275
			public const int C_UnlimitedFreeTrialUpsellingText = 2131165813;
			
			// aapt resource value: 0x7f070276
			public const int C_UnlimitedOfflineAlbumAlreadyBody = 2131165814;
			
			// aapt resource value: 0x7f070277
			public const int C_UnlimitedOfflineAlbumAlreadyHeading = 2131165815;
			
			// aapt resource value: 0x7f070278
			public const int C_UnlimitedOfflineTrackAlreadyOfflinedBody = 2131165816;
			
			// aapt resource value: 0x7f070279
			public const int C_UnlimitedOfflineTrackAlreadyOfflinedHeading = 2131165817;
			
			// aapt resource value: 0x7f07027a
			public const int C_UnlimitedOfflineTrackDownloadFailedBody = 2131165818;
			
			// aapt resource value: 0x7f07027b
			public const int C_UnlimitedOfflineTrackDownloadFailedHeading = 2131165819;
			
			// aapt resource value: 0x7f07027c
			public const int C_UnlimitedOfflineTrackDownloadStartedBody = 2131165820;
			
			// aapt resource value: 0x7f07027d
			public const int C_UnlimitedOfflineTrackDownloadStartedHeading = 2131165821;
			
			// aapt resource value: 0x7f07027e
			public const int C_UnlimitedSubscriptionExpiringText = 2131165822;
			
			// aapt resource value: 0x7f07027f
			public const int C_UnlimitedSubscriptionSubtitle = 2131165823;
			
			// aapt resource value: 0x7f070280
			public const int C_UnlimitedUpsellingListAds = 2131165824;
			
			// aapt resource value: 0x7f070281
			public const int C_UnlimitedUpsellingListNoCreditCard = 2131165825;
			
			// aapt resource value: 0x7f070282
			public const int C_UnlimitedUpsellingListOffline = 2131165826;
			
			// aapt resource value: 0x7f070283
			public const int C_UnlimitedUpsellingListSkip = 2131165827;
			
			// aapt resource value: 0x7f070284
			public const int C_UnlimitedUpsellingSubscribeButton = 2131165828;
			
			// aapt resource value: 0x7f070285
			public const int C_UnlimitedUpsellingSubtitle = 2131165829;
			
			// aapt resource value: 0x7f070286
			public const int C_UnlimitedUpsellingTitle = 2131165830;
			
			// aapt resource value: 0x7f070287
			public const int C_UnlimitedUpsellingTrialButton = 2131165831;
			
			// aapt resource value: 0x7f070288
			public const int C_UnsupportedDeviceBody = 2131165832;
			
			// aapt resource value: 0x7f070289
			public const int C_UnsupportedDeviceTitle = 2131165833;
			
			// aapt resource value: 0x7f07028a
			public const int C_UnsupportedTerritoryBody = 2131165834;
			
			// aapt resource value: 0x7f07028b
			public const int C_UnsupportedTerritoryTitle = 2131165835;
			
			// aapt resource value: 0x7f07028c
			public const int C_UpdateButton = 2131165836;
			
			// aapt resource value: 0x7f07028d
			public const int C_UpgradeDialogBody = 2131165837;
			
			// aapt resource value: 0x7f07028e
			public const int C_UpgradeDialogCheckBoxLabel = 2131165838;
			
			// aapt resource value: 0x7f07028f
			public const int C_UpgradeDialogTitle = 2131165839;
			
			// aapt resource value: 0x7f070295
			public const int C_UpsellMessageBtn = 2131165845;
			
			// aapt resource value: 0x7f070290
			public const int C_UpsellingAdvertsBody = 2131165840;
			
			// aapt resource value: 0x7f070291
			public const int C_UpsellingAdvertsTitle = 2131165841;
			
			// aapt resource value: 0x7f070292
			public const int C_UpsellingSkippingAboutButton = 2131165842;
			
			// aapt resource value: 0x7f070293
			public const int C_UpsellingSkippingText = 2131165843;
			
			// aapt resource value: 0x7f070294
			public const int C_UpsellingSkippingTitle = 2131165844;
			
			// aapt resource value: 0x7f070296
			public const int C_VoucherEmptyBody = 2131165846;
			
			// aapt resource value: 0x7f070297
			public const int C_VoucherEnterCode = 2131165847;
			
			// aapt resource value: 0x7f070298
			public const int C_VoucherEnterCodeAdditional = 2131165848;
			
			// aapt resource value: 0x7f070299
			public const int C_VoucherEnterCodeButton = 2131165849;
			
			// aapt resource value: 0x7f07029a
			public const int C_VoucherExpiredDialogBody = 2131165850;
			
			// aapt resource value: 0x7f07029b
			public const int C_VoucherExpiredDialogTitle = 2131165851;
			
			// aapt resource value: 0x7f07029c
			public const int C_VoucherGeneralErrorDialogBody = 2131165852;
			
			// aapt resource value: 0x7f07029d
			public const int C_VoucherGeneralErrorDialogTitle = 2131165853;
			
			// aapt resource value: 0x7f07029e
			public const int C_VoucherHeading = 2131165854;
			
			// aapt resource value: 0x7f07029f
			public const int C_VoucherInvalidDialogBody = 2131165855;
			
			// aapt resource value: 0x7f0702a0
			public const int C_VoucherInvalidDialogTitle = 2131165856;
			
			// aapt resource value: 0x7f0702a1
			public const int C_VoucherRedeemedDialogBody = 2131165857;
			
			// aapt resource value: 0x7f0702a2
			public const int C_VoucherRedeemedDialogTitle = 2131165858;
			
			// aapt resource value: 0x7f0702a3
			public const int C_VoucherSubscriptionAcquiredBy = 2131165859;
			
			// aapt resource value: 0x7f0702a4
			public const int C_VoucherTooManyDialogDialogBody = 2131165860;
			
			// aapt resource value: 0x7f0702a5
			public const int C_VoucherTooManyDialogTitle = 2131165861;
			
			// aapt resource value: 0x7f070304
			public const int C_WeHaveClosedBodyText = 2131165956;
			
			// aapt resource value: 0x7f0702a6
			public const int C_WelcomeBackBody = 2131165862;
			
			// aapt resource value: 0x7f0702a7
			public const int C_WelcomeBackHeading = 2131165863;
			
			// aapt resource value: 0x7f0702a8
			public const int C_WhyAdvertsFooterText = 2131165864;
			
			// aapt resource value: 0x7f0702a9
			public const int C_WhyAdvertsOverlayText = 2131165865;
			
			// aapt resource value: 0x7f0702aa
			public const int C_WidgetEmptyBody = 2131165866;
			
			// aapt resource value: 0x7f0702ab
			public const int C_WidgetEmptyName = 2131165867;
			
			// aapt resource value: 0x7f0702ac
			public const int C_WifiOptionButtonForDownload = 2131165868;
			
			// aapt resource value: 0x7f0702ad
			public const int DownloadingMixNotificationTitle = 2131165869;
			
			// aapt resource value: 0x7f0702ae
			public const int ExternalApplicationName = 2131165870;
			
			// aapt resource value: 0x7f070050
			public const int Hello = 2131165264;
			
			// aapt resource value: 0x7f0702b0
			public const int HomeViewMixesPromo = 2131165872;
			
			// aapt resource value: 0x7f0702b5
			public const int IOS_HQAudioClusterHeading = 2131165877;
			
			// aapt resource value: 0x7f0702b6
			public const int IOS_HQAudioClusterMobileDataToggleLabel = 2131165878;
			
			// aapt resource value: 0x7f0702b7
			public const int IOS_HQAudioClusterWIFIToggleLabel = 2131165879;
			
			// aapt resource value: 0x7f0702b1
			public const int IOS_HideButton = 2131165873;
			
			// aapt resource value: 0x7f0702b2
			public const int IOS_HomeEmptyBody = 2131165874;
			
			// aapt resource value: 0x7f0702b3
			public const int IOS_HomeEmptyHeading = 2131165875;
			
			// aapt resource value: 0x7f0702b4
			public const int IOS_HomeHeading = 2131165876;
			
			// aapt resource value: 0x7f0702b8
			public const int IOS_MixesFeaturedView = 2131165880;
			
			// aapt resource value: 0x7f0702b9
			public const int IOS_MyMixArtistsBackButton = 2131165881;
			
			// aapt resource value: 0x7f0702ba
			public const int IOS_MyMixProfileBackButton = 2131165882;
			
			// aapt resource value: 0x7f0702bb
			public const int IOS_NPSViewTapDescriptionText = 2131165883;
			
			// aapt resource value: 0x7f0702bc
			public const int IOS_OfflineViewLearnMorePageBackTitle = 2131165884;
			
			// aapt resource value: 0x7f0702bd
			public const int IOS_SeeAllLink = 2131165885;
			
			// aapt resource value: 0x7f0702be
			public const int IOS_SettingsViewLocationInstruction = 2131165886;
			
			// aapt resource value: 0x7f0702bf
			public const int IOS_TabsCreate = 2131165887;
			
			// aapt resource value: 0x7f0702c0
			public const int IOS_TabsDownloaded = 2131165888;
			
			// aapt resource value: 0x7f0702c1
			public const int IOS_TabsHomeLabel = 2131165889;
			
			// aapt resource value: 0x7f0702c2
			public const int IOS_TabsMyMix = 2131165890;
			
			// aapt resource value: 0x7f0702c3
			public const int NokiaStoreApplicationDescription2 = 2131165891;
			
			// aapt resource value: 0x7f0702c4
			public const int NokiaStoreApplicationDescription3 = 2131165892;
			
			// aapt resource value: 0x7f0702c5
			public const int NokiaStoreApplicationKeywords = 2131165893;
			
			// aapt resource value: 0x7f0702c6
			public const int NokiaStoreApplicationName = 2131165894;
			
			// aapt resource value: 0x7f0702c7
			public const int NokiaStoreDefaultReleaseNotes = 2131165895;
			
			// aapt resource value: 0x7f0702c8
			public const int NowPlayingFormatString = 2131165896;
			
			// aapt resource value: 0x7f0702c9
			public const int PlayerDownloadMenuTitle = 2131165897;
			
			// aapt resource value: 0x7f0702ca
			public const int RadioDataChargeWarningBody1 = 2131165898;
			
			// aapt resource value: 0x7f0702cb
			public const int RadioDataChargeWarningBody2 = 2131165899;
			
			// aapt resource value: 0x7f0702cc
			public const int RadioDataChargeWarningTitle = 2131165900;
			
			// aapt resource value: 0x7f0702cd
			public const int RadioRoamingDataChargeWarningBody = 2131165901;
			
			// aapt resource value: 0x7f0702ce
			public const int RadioRoamingDataChargeWarningTitle = 2131165902;
			
			// aapt resource value: 0x7f0702cf
			public const int S_IN_OfferingPremiumDescription = 2131165903;
			
			// aapt resource value: 0x7f0702d0
			public const int S_IN_OfferingPremiumDescription5 = 2131165904;
			
			// aapt resource value: 0x7f0702d1
			public const int S_OfferingFreeDescription = 2131165905;
			
			// aapt resource value: 0x7f0702d2
			public const int S_OfferingFreeName = 2131165906;
			
			// aapt resource value: 0x7f0702d3
			public const int S_OfferingLiteDescription = 2131165907;
			
			// aapt resource value: 0x7f0702d4
			public const int S_OfferingLiteName = 2131165908;
			
			// aapt resource value: 0x7f0702d5
			public const int S_OfferingPremiumDescription = 2131165909;
			
			// aapt resource value: 0x7f0702d6
			public const int S_OfferingPremiumDescription1 = 2131165910;
			
			// aapt resource value: 0x7f0702d7
			public const int S_OfferingPremiumDescription2 = 2131165911;
			
			// aapt resource value: 0x7f0702d8
			public const int S_OfferingPremiumDescription3 = 2131165912;
			
			// aapt resource value: 0x7f0702d9
			public const int S_OfferingPremiumDescription4 = 2131165913;
			
			// aapt resource value: 0x7f0702da
			public const int S_OfferingPremiumDescription5 = 2131165914;
			
			// aapt resource value: 0x7f0702db
			public const int S_OfferingPremiumDescription6 = 2131165915;
			
			// aapt resource value: 0x7f0702dc
			public const int S_OfferingPremiumDescription7 = 2131165916;
			
			// aapt resource value: 0x7f0702dd
			public const int S_OfferingPremiumName = 2131165917;
			
			// aapt resource value: 0x7f0702e0
			public const int W8_LocationViewChangeSettingPrompt = 2131165920;
			
			// aapt resource value: 0x7f0702e1
			public const int W8_OfflineViewHowTo = 2131165921;
			
			// aapt resource value: 0x7f0702e2
			public const int W8_SettingsViewOptions = 2131165922;
			
			// aapt resource value: 0x7f0702e4
			public const int WP_DownloadErrorMixNeedsPowerBody = 2131165924;
			
			// aapt resource value: 0x7f0702e5
			public const int WP_DownloadErrorMixNeedsWiFiBody = 2131165925;
			
			// aapt resource value: 0x7f0702e6
			public const int WP_DownloadErrorPowerOrResourcesBody = 2131165926;
			
			// aapt resource value: 0x7f0702e7
			public const int WP_DownloadStateNeedsPower = 2131165927;
			
			// aapt resource value: 0x7f0702e8
			public const int WP_DownloadStateNeedsWiFi = 2131165928;
			
			// aapt resource value: 0x7f0702e9
			public const int WP_DownloadStatePowerOrResources = 2131165929;
			
			// aapt resource value: 0x7f0702ea
			public const int WP_KebabPlay = 2131165930;
			
			// aapt resource value: 0x7f0702eb
			public const int WP_KebabTakeOffline = 2131165931;
			
			// aapt resource value: 0x7f0702ec
			public const int WP_KebabViewArtistInfo = 2131165932;
			
			// aapt resource value: 0x7f0702ed
			public const int WP_LocationViewToggleOff = 2131165933;
			
			// aapt resource value: 0x7f0702ee
			public const int WP_LocationViewToggleOn = 2131165934;
			
			// aapt resource value: 0x7f0702f0
			public const int WP_GarvaToMainTitle = 2131165936;
			
			// aapt resource value: 0x7f0702ef
			public const int WP_MixesMainTitle = 2131165935;
			
			// aapt resource value: 0x7f0702f1
			public const int WP_NewsletterToggleOff = 2131165937;
			
			// aapt resource value: 0x7f0702f2
			public const int WP_NewsletterToggleOn = 2131165938;
			
			// aapt resource value: 0x7f0702f3
			public const int WP_OfflineMainTitle = 2131165939;
			
			// aapt resource value: 0x7f0702f4
			public const int WP_SettingsViewAboutSubtext = 2131165940;
			
			// aapt resource value: 0x7f0702f5
			public const int WP_SettingsViewAccountSubtext = 2131165941;
			
			// aapt resource value: 0x7f0702f6
			public const int WP_SettingsViewAudioQOff = 2131165942;
			
			// aapt resource value: 0x7f0702f7
			public const int WP_SettingsViewAudioQOn = 2131165943;
			
			// aapt resource value: 0x7f0702f8
			public const int WP_SettingsViewAudioQualitySubtext = 2131165944;
			
			// aapt resource value: 0x7f0702f9
			public const int WP_SettingsViewFeedbackSubtext = 2131165945;
			
			// aapt resource value: 0x7f0702fa
			public const int WP_SettingsViewHelpSubtext = 2131165946;
			
			// aapt resource value: 0x7f0702fb
			public const int WP_SettingsViewLanguagesSubtext = 2131165947;
			
			// aapt resource value: 0x7f0702fc
			public const int WP_SettingsViewSignoutSubtext = 2131165948;
			
			// aapt resource value: 0x7f0702fd
			public const int WP_SettingsViewSignupSubtext = 2131165949;
			
			// aapt resource value: 0x7f0702fe
			public const int WP_SettingsViewVersionSubtext = 2131165950;
			
			// aapt resource value: 0x7f0702de
			public const int W_DownloadErrorDataLimitBody = 2131165918;
			
			// aapt resource value: 0x7f0702df
			public const int W_DownloadStateDataLimit = 2131165919;
			
			// aapt resource value: 0x7f07005d
			public const int WavyLines = 2131165277;
			
			// aapt resource value: 0x7f0702e3
			public const int WelcomeViewBody = 2131165923;
			
			// aapt resource value: 0x7f0702ff
			public const int X_NPSViewHighRatingText = 2131165951;
			
			// aapt resource value: 0x7f070300
			public const int X_NPSViewLowRatingText = 2131165952;
			
			// aapt resource value: 0x7f070028
			public const int abc_action_bar_home_description = 2131165224;
			
			// aapt resource value: 0x7f070029
			public const int abc_action_bar_home_description_format = 2131165225;
			
			// aapt resource value: 0x7f07002a
			public const int abc_action_bar_home_subtitle_description_format = 2131165226;
			
			// aapt resource value: 0x7f07002b
			public const int abc_action_bar_up_description = 2131165227;
			
			// aapt resource value: 0x7f07002c
			public const int abc_action_menu_overflow_description = 2131165228;
			
			// aapt resource value: 0x7f07002d
			public const int abc_action_mode_done = 2131165229;
			
			// aapt resource value: 0x7f07002e
			public const int abc_activity_chooser_view_see_all = 2131165230;
			
			// aapt resource value: 0x7f07002f
			public const int abc_activitychooserview_choose_application = 2131165231;
			
			// aapt resource value: 0x7f070030
			public const int abc_capital_off = 2131165232;
			
			// aapt resource value: 0x7f070031
			public const int abc_capital_on = 2131165233;
			
			// aapt resource value: 0x7f070032
			public const int abc_search_hint = 2131165234;
			
			// aapt resource value: 0x7f070033
			public const int abc_searchview_description_clear = 2131165235;
			
			// aapt resource value: 0x7f070034
			public const int abc_searchview_description_query = 2131165236;
			
			// aapt resource value: 0x7f070035
			public const int abc_searchview_description_search = 2131165237;
			
			// aapt resource value: 0x7f070036
			public const int abc_searchview_description_submit = 2131165238;
			
			// aapt resource value: 0x7f070037
			public const int abc_searchview_description_voice = 2131165239;
			
			// aapt resource value: 0x7f070038
			public const int abc_shareactionprovider_share_with = 2131165240;
			
			// aapt resource value: 0x7f070039
			public const int abc_shareactionprovider_share_with_application = 2131165241;
			
			// aapt resource value: 0x7f07003a
			public const int abc_toolbar_collapse_description = 2131165242;
			
			// aapt resource value: 0x7f070024
			public const int accept = 2131165220;
			
			// aapt resource value: 0x7f07003c
			public const int appbar_scrolling_view_behavior = 2131165244;
			
			// aapt resource value: 0x7f070001
			public const int auth_google_play_services_client_facebook_display_name = 2131165185;
			
			// aapt resource value: 0x7f070000
			public const int auth_google_play_services_client_google_display_name = 2131165184;
			
			// aapt resource value: 0x7f07003d
			public const int character_counter_pattern = 2131165245;
			
			// aapt resource value: 0x7f07003f
			public const int com_facebook_image_download_unknown_error = 2131165247;
			
			// aapt resource value: 0x7f070040
			public const int com_facebook_internet_permission_error_message = 2131165248;
			
			// aapt resource value: 0x7f070041
			public const int com_facebook_internet_permission_error_title = 2131165249;
			
			// aapt resource value: 0x7f070042
			public const int com_facebook_like_button_liked = 2131165250;
			
			// aapt resource value: 0x7f070043
			public const int com_facebook_like_button_not_liked = 2131165251;
			
			// aapt resource value: 0x7f070044
			public const int com_facebook_loading = 2131165252;
			
			// aapt resource value: 0x7f070045
			public const int com_facebook_loginview_cancel_action = 2131165253;
			
			// aapt resource value: 0x7f070046
			public const int com_facebook_loginview_log_in_button = 2131165254;
			
			// aapt resource value: 0x7f070047
			public const int com_facebook_loginview_log_in_button_long = 2131165255;
			
			// aapt resource value: 0x7f070048
			public const int com_facebook_loginview_log_out_action = 2131165256;
			
			// aapt resource value: 0x7f070049
			public const int com_facebook_loginview_log_out_button = 2131165257;
			
			// aapt resource value: 0x7f07004a
			public const int com_facebook_loginview_logged_in_as = 2131165258;
			
			// aapt resource value: 0x7f07004b
			public const int com_facebook_loginview_logged_in_using_facebook = 2131165259;
			
			// aapt resource value: 0x7f07004c
			public const int com_facebook_send_button_text = 2131165260;
			
			// aapt resource value: 0x7f07004d
			public const int com_facebook_share_button_text = 2131165261;
			
			// aapt resource value: 0x7f07004e
			public const int com_facebook_tooltip_default = 2131165262;
			
			// aapt resource value: 0x7f070004
			public const int common_android_wear_notification_needs_update_text = 2131165188;
			
			// aapt resource value: 0x7f070011
			public const int common_android_wear_update_text = 2131165201;
			
			// aapt resource value: 0x7f07000f
			public const int common_android_wear_update_title = 2131165199;
			
			// aapt resource value: 0x7f07001f
			public const int common_google_play_services_api_unavailable_text = 2131165215;
			
			// aapt resource value: 0x7f07000d
			public const int common_google_play_services_enable_button = 2131165197;
			
			// aapt resource value: 0x7f07000c
			public const int common_google_play_services_enable_text = 2131165196;
			
			// aapt resource value: 0x7f07000b
			public const int common_google_play_services_enable_title = 2131165195;
			
			// aapt resource value: 0x7f070006
			public const int common_google_play_services_error_notification_requested_by_msg = 2131165190;
			
			// aapt resource value: 0x7f07000a
			public const int common_google_play_services_install_button = 2131165194;
			
			// aapt resource value: 0x7f070008
			public const int common_google_play_services_install_text_phone = 2131165192;
			
			// aapt resource value: 0x7f070009
			public const int common_google_play_services_install_text_tablet = 2131165193;
			
			// aapt resource value: 0x7f070007
			public const int common_google_play_services_install_title = 2131165191;
			
			// aapt resource value: 0x7f070017
			public const int common_google_play_services_invalid_account_text = 2131165207;
			
			// aapt resource value: 0x7f070016
			public const int common_google_play_services_invalid_account_title = 2131165206;
			
			// aapt resource value: 0x7f070005
			public const int common_google_play_services_needs_enabling_title = 2131165189;
			
			// aapt resource value: 0x7f070015
			public const int common_google_play_services_network_error_text = 2131165205;
			
			// aapt resource value: 0x7f070014
			public const int common_google_play_services_network_error_title = 2131165204;
			
			// aapt resource value: 0x7f070003
			public const int common_google_play_services_notification_needs_update_title = 2131165187;
			
			// aapt resource value: 0x7f070002
			public const int common_google_play_services_notification_ticker = 2131165186;
			
			// aapt resource value: 0x7f070021
			public const int common_google_play_services_sign_in_failed_text = 2131165217;
			
			// aapt resource value: 0x7f070020
			public const int common_google_play_services_sign_in_failed_title = 2131165216;
			
			// aapt resource value: 0x7f070018
			public const int common_google_play_services_unknown_issue = 2131165208;
			
			// aapt resource value: 0x7f07001a
			public const int common_google_play_services_unsupported_text = 2131165210;
			
			// aapt resource value: 0x7f070019
			public const int common_google_play_services_unsupported_title = 2131165209;
			
			// aapt resource value: 0x7f07001b
			public const int common_google_play_services_update_button = 2131165211;
			
			// aapt resource value: 0x7f070010
			public const int common_google_play_services_update_text = 2131165200;
			
			// aapt resource value: 0x7f07000e
			public const int common_google_play_services_update_title = 2131165198;
			
			// aapt resource value: 0x7f070013
			public const int common_google_play_services_updating_text = 2131165203;
			
			// aapt resource value: 0x7f070012
			public const int common_google_play_services_updating_title = 2131165202;
			
			// aapt resource value: 0x7f07001e
			public const int common_open_on_phone = 2131165214;
			
			// aapt resource value: 0x7f07001c
			public const int common_signin_button_text = 2131165212;
			
			// aapt resource value: 0x7f07001d
			public const int common_signin_button_text_long = 2131165213;
			
			// aapt resource value: 0x7f070027
			public const int create_calendar_message = 2131165223;
			
			// aapt resource value: 0x7f070026
			public const int create_calendar_title = 2131165222;
			
			// aapt resource value: 0x7f070025
			public const int decline = 2131165221;
			
			// aapt resource value: 0x7f0702af
			public const int facebook_app_id = 2131165871;
			
			// aapt resource value: 0x7f07003e
			public const int library_name = 2131165246;
			
			// aapt resource value: 0x7f07004f
			public const int messenger_send_button_text = 2131165263;
			
			// aapt resource value: 0x7f07003b
			public const int status_bar_notification_info_overflow = 2131165243;
			
			// aapt resource value: 0x7f070023
			public const int store_picture_message = 2131165219;
			
			// aapt resource value: 0x7f070022
			public const int store_picture_title = 2131165218;
		}
	}
}
