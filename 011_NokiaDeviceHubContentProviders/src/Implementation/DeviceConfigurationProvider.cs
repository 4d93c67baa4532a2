/*
 * Builds fixed accessory descriptions in code. For a device-type string it returns a one-element
 * list holding a DeviceConfiguration with display info, icons made of layered images, and a
 * capabilities tree of setting groups, toggles, time pickers or external actions. The device
 * overload asks a GearAccessory wrapper for the type string and passes it to the string overload.
 * That overload tests the string against each known type in turn with case-sensitive equality and
 * returns at the first match. A null, empty or unrecognised type yields an empty list, so every
 * path returns a list and none returns null. Nothing is kept between calls, and every call builds
 * new objects, so a caller may change its result without affecting later calls.
 */
using Nokia.DeviceHub.ContentProviders.DeviceProperties;
using Nokia.DeviceHub.Models;
using Nokia.DeviceHub.Models.AccessWrappers;
using System.Collections.Generic;
namespace Nokia.DeviceHub.ContentProviders.Implementation
{
    /// <summary>
    /// Has no instance fields, only three string constants, so one instance can serve any number of
    /// callers without calls affecting one another. Every configuration is written out in full
    /// inside GetConfiguration(string). Adding a device means adding another equality test and
    /// returned list before the final empty return. The order of the tests does not change any
    /// result, because all the type strings are distinct and matching is exact: "PreciousMini"
    /// fails the "Precious" test and reaches its own branch.
    /// </summary>
    public class DeviceConfigurationProvider
        : IDeviceConfigurationProvider
    {
        /// <summary>
        /// Used as the Usage of an Icon, not as an IconImage's ImageType. The other usage value
        /// seen here, SET, is written as a plain literal with no constant. Precious and
        /// PreciousMini also write the literal DETAIL instead of this constant, so changing the
        /// constant's value would move every other entry's detail icon away from those two.
        /// </summary>
        public const string DEVICE_IMAGE_TYPE_DETAIL = "DETAIL";
        /// <summary>
        /// Every image list in this method starts with exactly one image of this type. Base images
        /// set only ImageType and ImagePathData, never a color or an opacity.
        /// </summary>
        public const string DEVICE_IMAGE_TYPE_BASE = "BASE";
        /// <summary>
        /// Every image of this type follows the base image in its list and carries both an
        /// ImageColor and an ImageOpacity. Both are held as strings, for example "#00AAF7" with
        /// "0.9", or "White" with "0.9".
        /// </summary>
        public const string DEVICE_IMAGE_TYPE_OVERLAY = "OVERLAY";

        /// <summary>
        /// Returns a device configuration for a connected device.
        /// </summary>
        public List<DeviceConfiguration> GetConfiguration(IDevice device)
        {
            // The wrapper is built around the device for this one call and then dropped; only the
            // type string it reports is used. Whatever that string is, including null or a name
            // not listed below, the outcome equals a direct call to the string overload with the
            // same value.
            string deviceType = (new GearAccessory(device)).GetGearAccessoryType();
            // No checks are made at this point; the string overload handles all empty and unknown
            // types.
            return GetConfiguration(deviceType);
        }
        /// <summary>
        /// Compares deviceType with each known type string using C# string ==, which is ordinal and
        /// case-sensitive. For example, "Kuikka" fails the Peltori test and is caught by the second
        /// test, which returns a new list whose only DeviceConfiguration has Pid "Kuikka". Only
        /// exact spelling matches, so "kuikka" or "Kuikka " falls through every test to the empty
        /// list at the end. Each returned Pid repeats the type string that selected it.
        /// </summary>
        public List<DeviceConfiguration> GetConfiguration(string deviceType)
        {
            // Null and "" both return at once. Without this check a null would still fail every ==
            // test below and end in the same empty list, so the result is the same either way; the
            // check only skips the comparisons.
            if (string.IsNullOrEmpty(deviceType))
            {
                // A new list is created on each call, so a caller that adds to it changes only its
                // own copy.
                return new List<DeviceConfiguration>();               
            }
            // Peltori entry. Its detail icon has a base image and two overlays, and its SET icon
            // has the same base image plus a menu overlay. Config allows Reset with ResetDelay 0.
            // It has two groups: a menu-key group with RedialStatus and VoiceUIStatus, and a
            // General group with VoicePromptStatus, VoiceLanguage and MultiConnection.
            if (deviceType == "Peltori")
            {
                // Like every list this method returns, it holds a single DeviceConfiguration. The
                // Help, Maker, CareLink and ClassOfDevice values are written out again in each
                // entry rather than shared, so a change to one entry's copy leaves the others as
                // they were.
                return new List<DeviceConfiguration>() 
                {
                    new DeviceConfiguration{Pid = "Peltori",
                        Info = new Info()
                        {
                           
                            Description = "this is peltori",
                            Maker = "Nokia",
                            Name = "Peltori", 
							Help = "Hjelp",
                            CareLink = "http://accessories.example/accessories_help/bh-940",
                            AccessoryInfoLabel = new AccessoryInfoLabel()
                            {
                               AccNotConnectedDescription = "NLNokiaDeviceHubSettingsNotConnectedText",
                            },                            
                            ClassOfDevice = 2360324,
                            Icons = new List<Icon> { 
                            new Icon { 
                                 // The detail icon's two overlays use the colors #00AAF7 and
                                 // White, both at opacity 0.9.
                                 Usage = DEVICE_IMAGE_TYPE_DETAIL, 
                                 Images = new List<IconImage>{
                                 new IconImage{
                                      // The same base path, PeltoriDetailImage, is set again in
                                      // the SET icon below, so renaming that image means changing
                                      // both places.
                                      ImageType = DEVICE_IMAGE_TYPE_BASE,
                                      ImagePathData = "PeltoriDetailImage"},
                                 new IconImage{
                                     ImageColor = "#00AAF7",
                                     ImageOpacity = "0.9",
                                     ImageType = DEVICE_IMAGE_TYPE_OVERLAY,
                                     ImagePathData = "PeltoriNFCOverlay"},
                                 new IconImage{
                                     ImageColor = "White",
                                     ImageOpacity = "0.9",
                                     ImageType = DEVICE_IMAGE_TYPE_OVERLAY,
                                     ImagePathData = "PeltoriNFCText"}}},
                               new Icon { 
                                    Usage = "SET", 
                                    Images = new List<IconImage>{
                                 new IconImage{
                                     // The SET icon reuses the detail base image and adds one menu
                                     // overlay at opacity 0.6, lower than the 0.9 on the detail
                                     // overlays.
                                     ImageType = DEVICE_IMAGE_TYPE_BASE,
                                     ImagePathData = "PeltoriDetailImage"},
                                 new IconImage{
                                     ImageColor = "#00AAF7",
                                     ImageOpacity = "0.6",
                                     ImageType = DEVICE_IMAGE_TYPE_OVERLAY,
                                     ImagePathData = "PeltoriMenuOverlay"}}}}                                 
                        },                       
                        Capabilities = new Capabilities()
                        {
                            Config = new Config()
                            {
                                Reset = true,
                                ResetDelay = 0,
                                Groups = new List<Group>()
                                {
                                    new Group
                                    {
                                        // Only this group's label sets a Color. Its value,
                                        // #00AAF7, is the same as the menu overlay color in the
                                        // SET icon, while the General group below has no color.
                                        // The choices here list OptionValue 1 before 0, whereas
                                        // Kuikka, Guru and Angel list 0 first for their on/off
                                        // settings, so choice order is chosen per entry. UUid
                                        // restarts at "1" in each group, so a UUid names a
                                        // property only together with its group.
                                        Label = new Label{Color="#00AAF7",Description = "NLNokiaDeviceHubMenuKeyText"},                                       
                                        Properties = new List<Property>()
                                        {
                                            new Property 
                                            {  Description = "NLNokiaDeviceHubDoublePressText",  UUid = "1",PropertyName = "RedialStatus", 
                                                Choices = new List<Choice>{ new Choice{OptionValue = 1, OptionStringId="NLNokiaDeviceHubRedialOptionText" }, new Choice { OptionValue = 0, OptionStringId="NLNokiaDeviceHubDisabledOptionText" } }
                                            },
                                            new Property 
                                            { Description = "NLNokiaDeviceHubLongPressText",  UUid = "2", PropertyName = "VoiceUIStatus",
                                                Choices = new List<Choice>{ new Choice{OptionValue = 1, OptionStringId="NLNokiaDeviceHubVoiceCommandsOptionText" }, new Choice { OptionValue = 0, OptionStringId="NLNokiaDeviceHubDisabledOptionText" } }
                                            }
                                        }
                                    },
                                    new Group
                                    {
                                        Label = new Label{Description = "NLNokiaDeviceHubGeneralText"},
                                        Properties = new List<Property>()
                                        {
                                             new Property 
                                            {  Description = "NLNokiaDeviceHubVoiceFeedbackText",  UUid = "1", PropertyName = "VoicePromptStatus",
                                                Choices = new List<Choice>{ new Choice{OptionValue = 1, OptionStringId="NLNokiaDeviceHubEnabledOptionText" }, new Choice { OptionValue = 0, OptionStringId="NLNokiaDeviceHubDisabledOptionText" } }
                                            },

                                            new Property 
                                            { Description = "NLNokiaDeviceHubVoiceLanguageText",  UUid = "2", PropertyName = "VoiceLanguage",
                                                Choices = new List<Choice>{ new Choice{OptionValue = 1, OptionStringId="NLNokiaDeviceHubVoiceLanguageEnglishText" }, new Choice { OptionValue = 22, OptionStringId="NLNokiaDeviceHubVoiceLanguageChineseText" } }
                                            },

                                            new Property 
                                            {  Description = "NLNokiaDeviceHubConnectMultipleDevicesText",   UUid = "3",  PropertyName = "MultiConnection", 
                                                Choices = new List<Choice>{ new Choice{OptionValue = 1, OptionStringId="NLNokiaDeviceHubOnOptionText" }, new Choice { OptionValue = 0, OptionStringId="NLNokiaDeviceHubOffOptionText" } }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                };                
            }
                    
            // Kuikka entry. It has three groups instead of two: a menu-key group with Button1
            // press actions, a send-key group with RedialStatus and VoiceUIStatus, and a General
            // group with VoicePromptStatus and MultiConnection but no VoiceLanguage. Reset is
            // allowed with ResetDelay 0.
            if (deviceType == "Kuikka")
            {
                // This Config also sets DeviceOverviewProperties to TalkTime, the only entry to
                // use that value; Hendrix and Amanda use PlayBackTime, and the other entries leave
                // it unset.
                return new List<DeviceConfiguration> { new DeviceConfiguration { Pid = "Kuikka",
                    Info = new Info()
                        {
                    
                            Description = "this is Kuikka",
                            Maker = "Nokia",
                            Name = "Kuikka",
							Help = "Hjelp",
                            CareLink = "http://accessories.example/accessories_help/bh-907",
                            AccessoryInfoLabel = new AccessoryInfoLabel()
                            {
                               AccNotConnectedDescription = "NLNokiaDeviceHubSettingsNotConnectedText",
                            },  
                            ClassOfDevice = 2360324,
                            Icons = new List<Icon> 
                            { 
                               new Icon { 
                                    // Every image path in this entry begins with Reaction rather
                                    // than with the type name, unlike Peltori's and Guru's paths,
                                    // which begin with their own Pid.
                                    Usage = DEVICE_IMAGE_TYPE_DETAIL, 
                                    Images = new List<IconImage>{
                                 new IconImage{
                                     // The same base path is repeated in the SET icon below.
                                     ImageType = DEVICE_IMAGE_TYPE_BASE,
                                     ImagePathData = "ReactionDetailImage"},
                                  new IconImage{
                                     ImageColor = "#00AAF7",
                                     ImageOpacity = "0.9",
                                     ImageType = DEVICE_IMAGE_TYPE_OVERLAY,
                                     ImagePathData = "ReactionNFCOverlay"},
                                  new IconImage{
                                     ImageColor = "White",
                                     ImageOpacity = "0.9",
                                     ImageType = DEVICE_IMAGE_TYPE_OVERLAY,
                                     ImagePathData = "ReactionNFCText"}}},
                               new Icon { 
                                    Usage = "SET", 
                                    Images = new List<IconImage>{
                                 new IconImage{
                                     // This SET icon has two overlays, where Peltori's and Guru's
                                     // have one. The first is the menu overlay in #00AAF7; the
                                     // second is a send overlay in #39C930, the same color used by
                                     // the send-key group label further down.
                                     ImageType = DEVICE_IMAGE_TYPE_BASE,
                                     ImagePathData = "ReactionDetailImage"},
                                  new IconImage{
                                     ImageColor = "#00AAF7",
                                     ImageOpacity = "0.6",
                                     ImageType = DEVICE_IMAGE_TYPE_OVERLAY,
                                     ImagePathData = "ReactionMenuOverlay"},
                                   new IconImage{
                                     ImageColor = "#39C930",
                                     ImageOpacity = "0.6",
                                     ImageType = DEVICE_IMAGE_TYPE_OVERLAY,
                                     ImagePathData = "ReactionSendOverlay"}}}}                                 
                        },
                    Capabilities = new Capabilities
                       {
                           Config = new Config
                           {
                               DeviceOverviewProperties = Config.DeviceOverViewPropertyType.TalkTime,
                               Reset = true,
                               ResetDelay = 0,                               
                               Groups = new List<Group>
                               {
                                    new Group
                                    {
                                        // In both Button1 properties, the choice with OptionValue
                                        // 1 has OptionStringId set to null. These are the only
                                        // choices in this method without a string id, so code that
                                        // reads them meets a null OptionStringId for Kuikka alone.
                                        // RedialStatus and VoiceUIStatus, which Peltori places
                                        // under its menu key, sit in Kuikka's separate send-key
                                        // group.
                                        Label = new Label{Color="#00AAF7",Description = "NLNokiaDeviceHubMenuKeyText"},
                                        Properties = new List<Property>()
                                        {
                                            new Property 
                                            {  Description = "NLNokiaDeviceHubDoublePressText", UUid = "1", PropertyName = "Button1DoublePressAction", 
                                                Choices = new List<Choice>{ new Choice{OptionValue = 0, OptionStringId="NLNokiaDeviceHubDisabledOptionText" }, new Choice { OptionValue = 1,OptionStringId=null} }
                                            },
                                            new Property 
                                            { Description = "NLNokiaDeviceHubLongPressText", UUid = "2",PropertyName = "Button1LongPressAction", 
                                                Choices = new List<Choice>{ new Choice{OptionValue = 0, OptionStringId="NLNokiaDeviceHubDisabledOptionText" }, new Choice { OptionValue = 1,OptionStringId=null} }
                                            }
                                        }
                                    },
                                    new Group
                                    {
                                        Label = new Label{Color="#39C930",Description = "NLNokiaDeviceHubSendKeyText"},                                       
                                        Properties = new List<Property>()
                                        {
                                            new Property 
                                            { Description = "NLNokiaDeviceHubDoublePressText", UUid = "1",  PropertyName = "RedialStatus", 
                                                Choices = new List<Choice>{ new Choice{OptionValue = 0, OptionStringId="NLNokiaDeviceHubDisabledOptionText" }, new Choice { OptionValue = 1, OptionStringId="NLNokiaDeviceHubRedialOptionText" } }
                                            },
                                            new Property 
                                            { Description = "NLNokiaDeviceHubLongPressText",  UUid = "2", PropertyName = "VoiceUIStatus",
                                                Choices = new List<Choice>{ new Choice{OptionValue = 0,OptionStringId="NLNokiaDeviceHubDisabledOptionText" }, new Choice { OptionValue = 1,OptionStringId="NLNokiaDeviceHubVoiceCommandsOptionText" } }
                                            }
                                        }
                                    },
                                    new Group
                                    {
                                        Label = new Label{Description = "NLNokiaDeviceHubGeneralText"},
                                        Properties = new List<Property>()
                                        {                                           
                                            new Property 
                                            { Description = "NLNokiaDeviceHubVoiceFeedbackText", UUid = "1",  PropertyName = "VoicePromptStatus",
                                                Choices = new List<Choice>{ new Choice{OptionValue = 0, OptionStringId="NLNokiaDeviceHubDisabledOptionText" }, new Choice { OptionValue = 1, OptionStringId="NLNokiaDeviceHubEnabledOptionText" } }
                                            },
                                            new Property 
                                            { Description = "NLNokiaDeviceHubConnectMultipleDevicesText",  UUid = "2", PropertyName = "MultiConnection", 
                                                Choices = new List<Choice>{ new Choice{OptionValue = 0, OptionStringId="NLNokiaDeviceHubOffOptionText" }, new Choice { OptionValue = 1, OptionStringId="NLNokiaDeviceHubOnOptionText" } }
                                            }
                                        }
                                    }
                               }
                           }
                       }
                }
            };
            }
            // Guru entry. It has the detail and SET icon pair shape used by Peltori, two groups,
            // and a Reset with a nonzero delay. Its VoiceLanguage choices are 0 for the English
            // string id and 1 for the Chinese one, whereas Peltori and Angel use 1 and 22. The
            // value 1 therefore selects English for Peltori and Angel but Chinese for Guru.
            if (deviceType == "Guru")
            {
                // Guru is the only entry whose AccessoryInfoLabel also sets
                // RestartTextDescription. Its Config pairs Reset true with ResetDelay 800, between
                // the 0 used by Peltori, Kuikka, Hendrix and Marley and the 3000 used by Myrsky.
                return new List<DeviceConfiguration> { new DeviceConfiguration { Pid = "Guru",
                    Info = new Info()
                        {
                            Description = "this is Guru",
                            Maker = "Nokia",
                            Name = "Guru",
							Help = "Hjelp",
                            CareLink = "http://accessories.example/accessories_help/bh-121",
                            AccessoryInfoLabel = new AccessoryInfoLabel()
                            {
                               AccNotConnectedDescription = "NLNokiaDeviceHubSettingsNotConnectedText",
                               RestartTextDescription = "NLNokiaDeviceHubRestartAccessoryMessageText",
                            },  
                            ClassOfDevice = 2360324,
                            Icons = new List<Icon> 
                            { 
                                 new Icon { 
                                     // Detail icon with the base image and two overlays, laid out
                                     // as in Peltori.
                                     Usage = DEVICE_IMAGE_TYPE_DETAIL, 
                                     Images = new List<IconImage>{
                                 new IconImage{
                                     // GuruDetailImage serves as the base of both the detail icon
                                     // and the SET icon.
                                     ImageType = DEVICE_IMAGE_TYPE_BASE,
                                     ImagePathData = "GuruDetailImage"},
                                 new IconImage{
                                     ImageColor = "#00AAF7",
                                     ImageOpacity = "0.9",
                                     ImageType = DEVICE_IMAGE_TYPE_OVERLAY,
                                     ImagePathData = "GuruNFCOverlay"},
                                 new IconImage{
                                     ImageColor = "White",
                                     ImageOpacity = "0.9",
                                     ImageType = DEVICE_IMAGE_TYPE_OVERLAY,
                                     ImagePathData = "GuruNFCText"}}},
                                new Icon { 
                                     Usage = "SET", 
                                     Images = new List<IconImage>{
                                 new IconImage{
                                     // The SET icon repeats the detail base and adds a single menu
                                     // overlay at opacity 0.6.
                                     ImageType = DEVICE_IMAGE_TYPE_BASE,
                                     ImagePathData = "GuruDetailImage"},
                                 new IconImage{
                                     ImageColor = "#00AAF7",
                                     ImageOpacity = "0.6",
                                     ImageType = DEVICE_IMAGE_TYPE_OVERLAY,
                                     ImagePathData = "GuruMenuOverlay"}}}}                                                            
                        },
                    Capabilities = new Capabilities
                    {
                        Config = new Config
                        {
                            Reset = true,
                            ResetDelay = 800,
                            Groups = new List<Group>
                               {
                                    new Group
                                    {
                                        // The menu-key group has only one property, VoiceUIStatus,
                                        // and it carries UUid "2"; no property in the group uses
                                        // "1". The General group below likewise uses UUids "2" and
                                        // "3" and has no VoicePromptStatus, so Guru's UUids are
                                        // not numbered from 1 in either group.
                                        Label = new Label{Color="#00AAF7",Description = "NLNokiaDeviceHubMenuKeyText"},                                       
                                        Properties = new List<Property>()
                                        {
                                            new Property 
                                            {  Description = "NLNokiaDeviceHubLongPressText",  UUid = "2",  PropertyName = "VoiceUIStatus",
                                                Choices = new List<Choice>{ new Choice{OptionValue = 0, OptionStringId="NLNokiaDeviceHubDisabledOptionText" }, new Choice { OptionValue = 1, OptionStringId="NLNokiaDeviceHubVoiceCommandsOptionText" } }
                                            },
                                            
                                        }
                                    },
                                    new Group
                                    {
                                        Label = new Label{Description = "NLNokiaDeviceHubGeneralText"},
                                        Properties = new List<Property>()
                                        {

                                            new Property 
                                            { Description = "NLNokiaDeviceHubVoiceLanguageText", UUid = "2",  PropertyName = "VoiceLanguage", 
                                                Choices = new List<Choice>{ new Choice{OptionValue = 0, OptionStringId="NLNokiaDeviceHubVoiceLanguageEnglishText" }, new Choice { OptionValue = 1, OptionStringId="NLNokiaDeviceHubVoiceLanguageChineseText" } }
                                            },

                                            new Property 
                                            { Description = "NLNokiaDeviceHubConnectMultipleDevicesText",  UUid = "3", PropertyName = "MultiConnection", 
                                                Choices = new List<Choice>{ new Choice{OptionValue = 0, OptionStringId="NLNokiaDeviceHubOffOptionText" }, new Choice { OptionValue = 1, OptionStringId="NLNokiaDeviceHubOnOptionText" } }
                                            }
                                        }
                                    }
                               }
                        }
                    }
                }
            };
            }
            // Angel entry. It has no AccessoryInfoLabel, its two icons each hold only a base
            // image, and its Config sets Reset false with no ResetDelay. Its single General group
            // has the same three properties as Peltori's General group, and VoiceLanguage again
            // uses 1 and 22. Its VoicePromptStatus and MultiConnection choices list 0 first.
            if (deviceType == "Angel")
            {
                return new List<DeviceConfiguration> { 
                    new DeviceConfiguration { 
                        // The ClassOfDevice below, 2360324, is the same value used by Peltori,
                        // Kuikka and Guru.
                        Pid = "Angel",
                        Info = new Info()
                        {
                            
                            Description = "this is Angel",
                            Maker = "Nokia",
                            Name = "Angel",
                            Help = "Hjelp",
                            CareLink = "http://accessories.example/accessories_help/bh-222",
                            ClassOfDevice = 2360324,
                            Icons = new List<Icon> {                                 
                                 new Icon { 
                                      // The detail icon has no overlays, so no image in this entry
                                      // sets a color or an opacity.
                                      Usage = DEVICE_IMAGE_TYPE_DETAIL, 													 
                                      Images = new List<IconImage>{
                                 new IconImage{
                                     // AngelDetailImage is the only image path in this entry, used
                                     // by both icons.
                                     ImageType = DEVICE_IMAGE_TYPE_BASE,
                                     ImagePathData = "AngelDetailImage"}}},
                                 new Icon { 
                                      Usage = "SET", 
                                      Images = new List<IconImage>{
                                 new IconImage{
                                     // The SET icon is identical in content to the detail icon
                                     // above; only its Usage differs.
                                     ImageType = DEVICE_IMAGE_TYPE_BASE,
                                     ImagePathData = "AngelDetailImage"}}}}                                 
                        },                        
                        Capabilities = new Capabilities
                        {
                            Config = new Config
                            {
                               Reset = false,
                               Groups = new List<Group>
                               {
                                    new Group
                                    {    
                                        // This is Angel's only group, and like every General group
                                        // in this method its label has no Color.
                                        Label = new Label{Description = "NLNokiaDeviceHubGeneralText"},
                                        Properties = new List<Property>()
                                        {
                                            new Property 
                                            { Description = "NLNokiaDeviceHubVoiceFeedbackText",  UUid = "1",  PropertyName = "VoicePromptStatus",
                                                Choices = new List<Choice>{ new Choice{OptionValue = 0, OptionStringId="NLNokiaDeviceHubDisabledOptionText" }, new Choice { OptionValue = 1, OptionStringId="NLNokiaDeviceHubEnabledOptionText" } }
                                            },

                                            new Property 
                                            { Description = "NLNokiaDeviceHubVoiceLanguageText",  UUid = "2",  PropertyName = "VoiceLanguage", 
                                                Choices = new List<Choice>{ new Choice{OptionValue = 1, OptionStringId="NLNokiaDeviceHubVoiceLanguageEnglishText" }, new Choice { OptionValue = 22, OptionStringId="NLNokiaDeviceHubVoiceLanguageChineseText" } }
                                            },

                                            new Property 
                                            { Description = "NLNokiaDeviceHubConnectMultipleDevicesText",  UUid = "3",  PropertyName = "MultiConnection", 
                                                Choices = new List<Choice>{ new Choice{OptionValue = 0, OptionStringId="NLNokiaDeviceHubOffOptionText" }, new Choice { OptionValue = 1, OptionStringId="NLNokiaDeviceHubOnOptionText" } }
                                            }
                                        }
                                    }
                               }
                            }
                        }
                    }
                };
            }
            // Lulu entry. It sets neither ClassOfDevice nor AccessoryInfoLabel and has only a SET
            // icon. That SET icon carries the NFC overlay and text images, which most other
            // entries put on their detail icon. Config sets Reset false and an AppPicker label in
            // place of Groups.
            if (deviceType == "Lulu")
            {
                return new List<DeviceConfiguration>() 
                {
                    new DeviceConfiguration { 
                        // Pisa below has the same shape, field for field; only the Pid, names,
                        // CareLink and image paths differ.
                        Pid = "Lulu",
                        Info = new Info(){
                            Description = "this is Lulu",
                            Maker = "Nokia",
                            Name = "Lulu",
                            Help = "Hjelp",
                            CareLink = "http://accessories.example/accessories_help/cr-200",
                            Icons = new List<Icon> { 
                                 new Icon { 
                                      // SET is the only usage here; Lulu has no icon with the
                                      // DETAIL usage.
                                      Usage = "SET", 
                                      Images = new List<IconImage>{
                                 new IconImage{
                                     // The base image is followed by the #00AAF7 and White
                                     // overlays at 0.9, the same colors and opacity as the detail
                                     // overlays of other entries.
                                     ImageType = DEVICE_IMAGE_TYPE_BASE,
                                     ImagePathData = "LuluDetailImage"},
                                  new IconImage{
                                     ImageColor = "#00AAF7",
                                     ImageOpacity = "0.9",
                                     ImageType = DEVICE_IMAGE_TYPE_OVERLAY,
                                     ImagePathData = "LuluNFCOverlay"},
                                  new IconImage{
                                     ImageColor = "White",
                                     ImageOpacity = "0.9",
                                     ImageType = DEVICE_IMAGE_TYPE_OVERLAY,
                                     ImagePathData = "LuluNFCText"}}}}
                        },
                        Capabilities = new Capabilities
                        {
                            Config = new Config
                            {
                                Reset = false,
                                AppPicker = new AppConfig
                                { 
                                    Label = new Label{Description = "NLNokiaDeviceHubOnNFCTapText"}
                                }
                            }
                        }                        
                    }
                };
            }
            // Pisa entry, built with the same fields as Lulu: a single SET icon with NFC overlays,
            // no ClassOfDevice, no AccessoryInfoLabel, Reset false, and an AppPicker label with no
            // Groups.
            if (deviceType == "Pisa")
            {
                       return new List<DeviceConfiguration> { 
                    new DeviceConfiguration { 
                        // The CareLink value and the Pisa-prefixed image paths are the only data
                        // besides the names that separate this entry from Lulu.
                        Pid = "Pisa",
                        Info = new Info(){

                            Description = "this is Pisa",
                            Maker = "Nokia",
                            Name = "Pisa",
                            Help = "Hjelp",
                            CareLink = "http://accessories.example/accessories_help/dt-910",
                            Icons = new List<Icon> { 
                                 new Icon { 
                                      // As for Lulu, the NFC overlay images hang off the SET icon
                                      // and no detail icon is defined.
                                      Usage = "SET", 
                                      Images = new List<IconImage>{
                                 new IconImage{
                                     // Each of the three image paths in this entry begins with
                                     // Pisa.
                                     ImageType = DEVICE_IMAGE_TYPE_BASE,
                                     ImagePathData = "PisaDetailImage"},
                                  new IconImage{
                                     ImageColor = "#00AAF7",
                                     ImageOpacity = "0.9",
                                     ImageType = DEVICE_IMAGE_TYPE_OVERLAY,
                                     ImagePathData = "PisaNFCOverlay"},
                                  new IconImage{
                                     ImageColor = "White",
                                     ImageOpacity = "0.9",
                                     ImageType = DEVICE_IMAGE_TYPE_OVERLAY,
                                     ImagePathData = "PisaNFCText"}}}}
                        },
                        Capabilities = new Capabilities
                        {
                            Config = new Config
                            {
                                Reset = false,
                                AppPicker = new AppConfig
                                { 
                                    Label = new Label{Description = "NLNokiaDeviceHubOnNFCTapText"}
                                }
                            }
                        }                        
                    }
                };
            }
            // Hendrix entry. It has ClassOfDevice 2360340, shared with Amanda and Marley and
            // different from the 2360324 of Peltori, Kuikka, Guru and Angel. It has only a detail
            // icon, no Groups, Reset true with ResetDelay 0, and DeviceOverviewProperties set to
            // PlayBackTime.
            if (deviceType == "Hendrix")
            {
                return new List<DeviceConfiguration>{                    
                    new DeviceConfiguration { 
                        // No AccessoryInfoLabel is set, so this entry has none of the label ids
                        // that Peltori, Kuikka, Guru and Myrsky carry.
                        Pid = "Hendrix",
                        Info = new Info(){
                           
                            Description = "this is Hendrix",
                            Maker = "Nokia",
                            Name = "Hendrix",
                            Help = "Hjelp",                            
                            CareLink = "http://accessories.example/accessories_help/md-51w",    
                            ClassOfDevice = 2360340,
                            Icons = new List<Icon> {
                                 new Icon { 
                                      // The detail icon is the only icon; there is no SET icon for
                                      // this device.
                                      Usage = DEVICE_IMAGE_TYPE_DETAIL, 
                                      Images = new List<IconImage>{
                                 new IconImage{
                                     // The base image comes first and is followed by the usual
                                     // pair of NFC overlays at 0.9.
                                     ImageType = DEVICE_IMAGE_TYPE_BASE,
                                     ImagePathData = "HendrixDetailImage"},
                                  new IconImage{
                                     ImageColor = "#00AAF7",
                                     ImageOpacity = "0.9",
                                     ImageType = DEVICE_IMAGE_TYPE_OVERLAY,
                                     ImagePathData = "HendrixNFCOverlay"},
                                  new IconImage{
                                     ImageColor = "White",
                                     ImageOpacity = "0.9",
                                     ImageType = DEVICE_IMAGE_TYPE_OVERLAY,
                                     ImagePathData = "HendrixNFCText"}}}}
                        },
                        Capabilities = new Capabilities
                        {
                            Config = new Config
                            {                                
                                Reset = true,
                                ResetDelay = 0,
                                DeviceOverviewProperties = Config.DeviceOverViewPropertyType.PlayBackTime,

                            }
                        }                        
                    }
                };
            }
            // Amanda entry. It matches Hendrix in its icons, its ClassOfDevice and its
            // PlayBackTime overview. It differs in the Config, which sets Reset false and no
            // ResetDelay.
            if (deviceType == "Amanda")
            {
                return new List<DeviceConfiguration>{                    
                    new DeviceConfiguration { 
                        // As with Hendrix, neither AccessoryInfoLabel nor any settings Groups are
                        // defined.
                        Pid = "Amanda",
                        Info = new Info(){
                            
                            Description = "this is Amanda",
                            Maker = "Nokia",
                            Name = "Amanda",
                            Help = "Hjelp",                            
                            CareLink = "http://accessories.example/accessories_help/md-12w",    
                            ClassOfDevice = 2360340,
                            Icons = new List<Icon> { 
                                 new Icon { 
                                      // This detail icon is the entry's only icon, with a base
                                      // image and two overlays.
                                      Usage = DEVICE_IMAGE_TYPE_DETAIL, 
                                      Images = new List<IconImage>{
                                 new IconImage{
                                     ImageType = DEVICE_IMAGE_TYPE_BASE,
                                     ImagePathData = "AmandaDetailImage"},
                                  new IconImage{
                                     ImageColor = "#00AAF7",
                                     ImageOpacity = "0.9",
                                     ImageType = DEVICE_IMAGE_TYPE_OVERLAY,
                                     ImagePathData = "AmandaNFCOverlay"},
                                  new IconImage{
                                     ImageColor = "White",
                                     ImageOpacity = "0.9",
                                     ImageType = DEVICE_IMAGE_TYPE_OVERLAY,
                                     ImagePathData = "AmandaNFCText"}}}}
                        },
                        Capabilities = new Capabilities
                        {
                            Config = new Config
                            {                                
                                Reset = false,
                               DeviceOverviewProperties = Config.DeviceOverViewPropertyType.PlayBackTime,
                              
                            }
                        }                        
                    }
                };
            }
            // Marley entry. It matches Hendrix's icon layout and ClassOfDevice 2360340 and sets
            // Reset true with ResetDelay 0. It leaves DeviceOverviewProperties unset, where
            // Hendrix and Amanda set PlayBackTime.
            if (deviceType == "Marley")
            {
                return new List<DeviceConfiguration>{                    
                    new DeviceConfiguration { 
                        // The Description written here is in lower case, unlike the capitalized
                        // names used in the Name field and in the other entries' descriptions.
                        Pid = "Marley",
                        Info = new Info(){
                           Description = "this is marley",
                            Maker = "Nokia",
                            Name = "Marley",
                            Help = "Hjelp",                            
                            CareLink = "http://accessories.example/accessories_help/md-100w",    
                            ClassOfDevice = 2360340,
                            Icons = new List<Icon> { 
                                 new Icon { 
                                      // This detail icon is the entry's only icon, with the base
                                      // image and two NFC overlays.
                                      Usage = DEVICE_IMAGE_TYPE_DETAIL, 
                                      Images = new List<IconImage>{
                                 new IconImage{
                                     ImageType = DEVICE_IMAGE_TYPE_BASE,
                                     ImagePathData = "MarleyDetailImage"},
                                  new IconImage{
                                     ImageColor = "#00AAF7",
                                     ImageOpacity = "0.9",
                                     ImageType = DEVICE_IMAGE_TYPE_OVERLAY,
                                     ImagePathData = "MarleyNFCOverlay"},
                                  new IconImage{
                                     ImageColor = "White",
                                     ImageOpacity = "0.9",
                                     ImageType = DEVICE_IMAGE_TYPE_OVERLAY,
                                     ImagePathData = "MarleyNFCText"}}}}
                        },
                        Capabilities = new Capabilities
                        {
                            Config = new Config
                            {                                
                                Reset = true,
                                ResetDelay = 0
                            }
                        }                        
                    }
                };
            }
            // Murano entry. It sets no ClassOfDevice and no AccessoryInfoLabel and has only a
            // detail icon. Its Config holds no Groups and does not set Reset; it sets only an
            // External item whose ExternAction has a button label and a launch action type.
            if (deviceType == "Murano")
            {
                return new List<DeviceConfiguration>{                    
                    new DeviceConfiguration { 
                        // Of the Info fields, only Description, Maker, Name, Help, CareLink and
                        // Icons are set here.
                        Pid = "Murano",
                        Info = new Info(){
                            Description = "this is Murano",
                            Maker = "Nokia",
                            Name = "Murano",
                            Help = "Hjelp",                            
                            CareLink = "http://accessories.example/accessories_help/hd-10",    
                            Icons = new List<Icon> { 
                                 new Icon { 
                                      // This detail icon is the entry's only icon; its closing
                                      // braces follow the last overlay on a separate line, but its
                                      // content matches the other three-image detail icons.
                                      Usage = DEVICE_IMAGE_TYPE_DETAIL, 
                                      Images = new List<IconImage>{
                                 new IconImage{
                                     // MuranoDetailImage is used only once, since no SET icon
                                     // repeats it.
                                     ImageType = DEVICE_IMAGE_TYPE_BASE,
                                     ImagePathData = "MuranoDetailImage"},
                                 new IconImage{
                                     ImageColor = "#00AAF7",
                                     ImageOpacity = "0.9",
                                     ImageType = DEVICE_IMAGE_TYPE_OVERLAY,
                                     ImagePathData = "MuranoNFCOverlay"},
                                  new IconImage{
                                     ImageColor = "White",
                                     ImageOpacity = "0.9",
                                     ImageType = DEVICE_IMAGE_TYPE_OVERLAY,
                                     ImagePathData = "MuranoNFCText"}
                                 }}}
                        },
                        Capabilities = new Capabilities
                        {
                            Config = new Config
                            {
                                External = new External
                                {
                                    Item = new Item
                                    {
                                        Description = "NLNokiaDeviceHubUseProjectMyScreenMessageText",
                                        ExternAction = new ExternAction
                                        {
                                            Label = "NLNokiaDeviceHubSettingsButtonText",
                                            ExternActionValue = string.Empty,
                                            ExternActionType = ExternAction.ExternActionTypeVal.ProjectMyScreenLaunch
                                        }
                                    }
                                }
                            }
                        }
                   }                  
                };
            }
            // Precious entry. Its Maker, Name and Help values differ from those of the other
            // entries, and it has only a detail icon. Its Config leaves Reset unset and holds an
            // External item whose action type is DedicatedAppLaunch, with a get-app description
            // and button label.
            if (deviceType == "Precious")
            {
                return new List<DeviceConfiguration>{
                    new DeviceConfiguration { 
                        // The Description and Name fields hold the same text, not a sentence as in
                        // most other entries.
                        Pid = "Precious",
                        Info = new Info(){
                            Description = "Treasure Tag",
                            Maker = "Microsoft",
                            Name = "Treasure Tag",
                            Help = "Help",                            
                            CareLink = "http://accessories.example/accessories_product/ws-2",
                            Icons = new List<Icon> { 
                                 new Icon { 
                                      // This is the literal DETAIL rather than
                                      // DEVICE_IMAGE_TYPE_DETAIL. Today it has the same value, but
                                      // it will not follow a change to the constant.
                                      Usage = "DETAIL", 
                                      Images = new List<IconImage>{
                                         new IconImage{
                                             // PreciousDetailImage is also the only image of
                                             // PreciousMini below.
                                             ImageType = DEVICE_IMAGE_TYPE_BASE,
                                             ImagePathData = "PreciousDetailImage"},
                                          new IconImage{
                                             ImageColor = "#00AAF7",
                                             ImageOpacity = "0.9",
                                             ImageType = DEVICE_IMAGE_TYPE_OVERLAY,
                                             ImagePathData = "PreciousNFCOverlay"},
                                          new IconImage{
                                             ImageColor = "White",
                                             ImageOpacity = "0.9",
                                             ImageType = DEVICE_IMAGE_TYPE_OVERLAY,
                                             ImagePathData = "PreciousNFCText"}}}}                
                        },
                        Capabilities = new Capabilities
                        {
                            Config = new Config
                            {
                                External = new External
                                {
                                   Item = new Item
                                   {
                                       Description = "NLNokiaDeviceHubGetTreasureTagAppText",
                                       ExternAction = new ExternAction
                                       {
                                           Label = "NLNokiaDeviceHubGetAppButtonText",
                                           ExternActionValue = "00000000-0000-0000-0000-000000000000",
                                           ExternActionType = ExternAction.ExternActionTypeVal.DedicatedAppLaunch
                                       }
                                   }
                                }
                            }
                        }
                    }
                };
            }

            // PreciousMini entry. It has the same External item as Precious, the same CareLink
            // value and the same base image path. Its detail icon drops the two NFC overlays,
            // leaving only the base image.
            if(deviceType == "PreciousMini")
            {
                return new List<DeviceConfiguration>{
                    new DeviceConfiguration { 
                        // Because matching is exact, this branch is reached only by "PreciousMini"
                        // itself; the Precious test above does not match it.
                        Pid = "PreciousMini",
                        Info = new Info(){
                            Description = "Treasure Tag Mini",
                            Maker = "Microsoft",
                            Name = "Treasure Tag Mini",
							Help = "Help",                            
                            CareLink = "http://accessories.example/accessories_product/ws-2",
                            Icons = new List<Icon> { 
                                 new Icon { 
                                      // The literal DETAIL appears here as well, so this entry is
                                      // also unaffected by a change to the
                                      // DEVICE_IMAGE_TYPE_DETAIL constant.
                                      Usage = "DETAIL", 
                                      Images = new List<IconImage>{
                                         new IconImage{
                                             // With no overlays, this icon has no color or opacity
                                             // values.
                                             ImageType = DEVICE_IMAGE_TYPE_BASE,
                                             ImagePathData = "PreciousDetailImage"}}}}
                        },
                        Capabilities = new Capabilities
                        {
                            Config = new Config
                            {
                                External = new External
                                {
                                   Item = new Item
                                   {
                                       Description = "NLNokiaDeviceHubGetTreasureTagAppText",
                                       ExternAction = new ExternAction
                                       {
                                           Label = "NLNokiaDeviceHubGetAppButtonText",
                                           ExternActionValue = "00000000-0000-0000-0000-000000000000",
                                           ExternActionType = ExternAction.ExternActionTypeVal.DedicatedAppLaunch
                                       }
                                   }
                                }
                            }
                        }
                    }
                };
            }

            // Myrsky entry. It has detail and SET icons, an AccessoryInfoLabel, and Reset true
            // with ResetDelay 3000, the largest delay here. Its one unlabeled group mixes property
            // kinds: a four-way choice, three CtrlToggles, a Handle property and two TimeChoice
            // properties. The NotificationApp property depends on the toggle with ID NotifyCtrl,
            // and the two night-mode time properties depend on NightCtrl. In each case the
            // dependency names the toggle by ID and the state by its "true" value string.
            if (deviceType == "Myrsky")
            {
                return new List<DeviceConfiguration>() 
                {
                    new DeviceConfiguration { 
                        // Myrsky is the only entry whose Info sets NoAppPivot.
                        Pid = "Myrsky",
                        Info = new Info()
                        {
                            Description = "this is Myrsky",
                            Maker = "Nokia",
                            Name = "Myrsky",
                            Help = "Hjelp",
                            CareLink = "http://accessories.example/accessories-help/dt-903",
                            AccessoryInfoLabel = new AccessoryInfoLabel()
                            {
                                AccNotConnectedDescription = "NLNokiaDeviceHubSettingsNotConnectedText",
                            },
                            NoAppPivot = string.Empty,                      
                            Icons = new List<Icon> { 
                                 new Icon { 
                                      // Detail icon with a base image and two NFC overlays at 0.9,
                                      // as in Peltori.
                                      Usage = DEVICE_IMAGE_TYPE_DETAIL, 
                                      Images = new List<IconImage>{
                                 new IconImage{
                                     // MyrskyDetailImage is also the base of the SET icon below.
                                     ImageType = DEVICE_IMAGE_TYPE_BASE,
                                     ImagePathData = "MyrskyDetailImage"},
                                  new IconImage{
                                     ImageColor = "#00AAF7",
                                     ImageOpacity = "0.9",
                                     ImageType = DEVICE_IMAGE_TYPE_OVERLAY,
                                     ImagePathData = "MyrskyNFCOverlay"},
                                  new IconImage{
                                     ImageColor = "White",
                                     ImageOpacity = "0.9",
                                     ImageType = DEVICE_IMAGE_TYPE_OVERLAY,
                                     ImagePathData = "MyrskyNFCText"}}},
                                  new Icon { 
                                      Usage = "SET", 
                                      Images = new List<IconImage>{
                                 new IconImage{
                                     // The SET icon adds only the menu overlay at 0.6. The SET
                                     // icon's base path and the detail icon's base path must be
                                     // renamed together.
                                     ImageType = DEVICE_IMAGE_TYPE_BASE,
                                     ImagePathData = "MyrskyDetailImage"},
                                  new IconImage{
                                     ImageColor = "#00AAF7",
                                     ImageOpacity = "0.6",
                                     ImageType = DEVICE_IMAGE_TYPE_OVERLAY,
                                     ImagePathData = "MyrskyMenuOverlay"}}}}                                 
                        }, 
                        Capabilities = new Capabilities
                        {
                            Config = new Config
                            {
                                Reset = true,
                                ResetDelay = 3000,
                                Groups = new List<Group>()
                                {
                                    new Group{Properties = new List<Property>{
                                        new Property{
                                            // The brightness choices run from 3 for high down to 0
                                            // for off. The toggle properties that follow store
                                            // their DefaultValue and state values as the strings
                                            // "true" and "false", not as bools. BatteryNotifyCtrl
                                            // defaults to "true"; NotifyCtrl and NightCtrl default
                                            // to "false". The two night-mode toggle states share
                                            // one message id. Each CtrlToggleDependency repeats a
                                            // toggle ID and the "true" value exactly as written,
                                            // so renaming a toggle ID means editing its dependents
                                            // too. The default start time 22:00 is later than the
                                            // end time 07:00, so the night window runs past
                                            // midnight.
                                            PropertyName = "LightBrightnessMode",
                                            Description = "NLNokiaDeviceHubLightBrightnessText",
                                            UUid = "1234",                                 
                                            Choices = new List<Choice>
                                            {
                                                new Choice{OptionValue = 3, OptionStringId="NLNokiaDeviceHubHighOptionText" },
                                                new Choice { OptionValue = 2, OptionStringId="NLNokiaDeviceHubMediumOptionText" },
                                                new Choice { OptionValue = 1, OptionStringId="NLNokiaDeviceHubLowOptionText" } ,
                                                new Choice { OptionValue = 0, OptionStringId="NLNokiaDeviceHubOffOptionText" }
                                            }
                                        },
                                        new Property{
                                            PropertyName = "LowBatteryNotificationCtrlState",
                                            Description = "NLNokiaDeviceHubLowBatteryText",
                                            UUid = "1",
                                            CtrlToggle = new CtrlToggle { 
                                                ID = "BatteryNotifyCtrl",
                                                DefaultValue = "true",
                                                CtrlToggleStates = new List <CtrlToggleState> { 
                                                    new CtrlToggleState { Value = "true", ToggleMessageID ="NLNokiaDeviceHubOnText" },
                                                    new CtrlToggleState { Value = "false", ToggleMessageID ="NLNokiaDeviceHubOffText" }
                                                }
                                            }                                  
                                        },
                                        new Property{
                                            PropertyName = "NotificationCtrlState",
                                            Description = "NLNokiaDeviceHubNotificationsText",
                                            UUid = "1",
                                            CtrlToggle = new CtrlToggle { 
                                                ID = "NotifyCtrl",
                                                DefaultValue = "false",
                                                CtrlToggleStates = new List <CtrlToggleState> { 
                                                    new CtrlToggleState { Value = "true", ToggleMessageID ="NLNokiaDeviceHubOnToggleText" },
                                                    new CtrlToggleState { Value = "false", ToggleMessageID ="NLNokiaDeviceHubOffToggleText" }
                                                }
                                            }
                                        },
                                        new Property {
                                            PropertyName = "NotificationApp",
                                            Description = "NLNokiaDeviceHubSelectAppText", 
                                            Handle = new Handle {
                                                UUid = "1",
                                                Protocol = "GATT"
                                            },
                                            CtrlToggleDependency = new CtrlToggleDependency{
                                                CtrlToggleID = "NotifyCtrl",
                                                CtrlToggleState = "true"
                                            }
                                        },                                        
                                        new Property{
                                            PropertyName = "NightModeCtrlState",
                                            Description = "NLNokiaDeviceHubNightModeText",
                                            CtrlToggle = new CtrlToggle { 
                                                ID = "NightCtrl",
                                                DefaultValue = "false",
                                                CtrlToggleStates = new List <CtrlToggleState> { 
                                                    new CtrlToggleState { Value = "true", ToggleMessageID ="NLNokiaDeviceHubNightModeMessageText" },
                                                    new CtrlToggleState { Value = "false", ToggleMessageID ="NLNokiaDeviceHubNightModeMessageText" }
                                                }
                                            }
                                        },
                                        new Property {
                                            PropertyName = "NightModeStartTime",
                                            Description = "NLNokiaDeviceHubStartTimeText",
                                            TimeChoice = new TimeChoice{TimeChoiceId = 1, TimeFormatType = "HH-MM", DefaultTime="22:00"},
                                            CtrlToggleDependency = new CtrlToggleDependency{
                                                CtrlToggleID = "NightCtrl",
                                                CtrlToggleState = "true"
                                            }
                                        },
                                        new Property {
                                            PropertyName = "NightModeEndTime",
                                            Description = "NLNokiaDeviceHubEndTimeText",
                                            TimeChoice = new TimeChoice{TimeChoiceId = 1, TimeFormatType = "HH-MM", DefaultTime="07:00"},
                                            CtrlToggleDependency = new CtrlToggleDependency{
                                                CtrlToggleID = "NightCtrl",
                                                CtrlToggleState = "true"
                                            }
                                        }
                                    } }

                                }
                            }
                        }
                    }
                };
            }
            // Any non-empty type string that matched none of the tests above ends here and gets a
            // new empty list, the same result as a null or empty type.
            return new List<DeviceConfiguration>();            
        }
    }
}
