using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
    /// <summary>
    /// ISO 3166-1 alpha-2 country codes. The member names are the codes, so a country setting such as "us"
    /// parses case-insensitively with Enum.Parse; the EnumMember values are the codes sent on the wire.
    /// Brazil and UnitedStates name the two countries whose address forms have their own rules.
    /// </summary>
    [DataContract(Name = "CountryCode", Namespace = ConstPrivate.DataContractNamespace)]
    public enum CountryCode
    {
        /// <summary>Andorra</summary>
        [EnumMember(Value = "AD")]
        AD,

        /// <summary>United Arab Emirates</summary>
        [EnumMember(Value = "AE")]
        AE,

        /// <summary>Afghanistan</summary>
        [EnumMember(Value = "AF")]
        AF,

        /// <summary>Antigua & Barbuda</summary>
        [EnumMember(Value = "AG")]
        AG,

        /// <summary>Anguilla</summary>
        [EnumMember(Value = "AI")]
        AI,

        /// <summary>Albania</summary>
        [EnumMember(Value = "AL")]
        AL,

        /// <summary>Armenia</summary>
        [EnumMember(Value = "AM")]
        AM,

        /// <summary>Angola</summary>
        [EnumMember(Value = "AO")]
        AO,

        /// <summary>Argentina</summary>
        [EnumMember(Value = "AR")]
        AR,

        /// <summary>American Samoa</summary>
        [EnumMember(Value = "AS")]
        AS,

        /// <summary>Austria</summary>
        [EnumMember(Value = "AT")]
        AT,

        /// <summary>Australia</summary>
        [EnumMember(Value = "AU")]
        AU,

        /// <summary>Aruba</summary>
        [EnumMember(Value = "AW")]
        AW,

        /// <summary>Åland Islands</summary>
        [EnumMember(Value = "AX")]
        AX,

        /// <summary>Azerbaijan</summary>
        [EnumMember(Value = "AZ")]
        AZ,

        /// <summary>Bosnia & Herzegovina</summary>
        [EnumMember(Value = "BA")]
        BA,

        /// <summary>Barbados</summary>
        [EnumMember(Value = "BB")]
        BB,

        /// <summary>Bangladesh</summary>
        [EnumMember(Value = "BD")]
        BD,

        /// <summary>Belgium</summary>
        [EnumMember(Value = "BE")]
        BE,

        /// <summary>Burkina Faso</summary>
        [EnumMember(Value = "BF")]
        BF,

        /// <summary>Bulgaria</summary>
        [EnumMember(Value = "BG")]
        BG,

        /// <summary>Bahrain</summary>
        [EnumMember(Value = "BH")]
        BH,

        /// <summary>Burundi</summary>
        [EnumMember(Value = "BI")]
        BI,

        /// <summary>Benin</summary>
        [EnumMember(Value = "BJ")]
        BJ,

        /// <summary>St. Barthélemy</summary>
        [EnumMember(Value = "BL")]
        BL,

        /// <summary>Bermuda</summary>
        [EnumMember(Value = "BM")]
        BM,

        /// <summary>Brunei</summary>
        [EnumMember(Value = "BN")]
        BN,

        /// <summary>Bolivia</summary>
        [EnumMember(Value = "BO")]
        BO,

        /// <summary>Caribbean Netherlands</summary>
        [EnumMember(Value = "BQ")]
        BQ,

        /// <summary>Brazil</summary>
        [EnumMember(Value = "BR")]
        BR,

        /// <summary>Bahamas</summary>
        [EnumMember(Value = "BS")]
        BS,

        /// <summary>Bhutan</summary>
        [EnumMember(Value = "BT")]
        BT,

        /// <summary>Botswana</summary>
        [EnumMember(Value = "BW")]
        BW,

        /// <summary>Belarus</summary>
        [EnumMember(Value = "BY")]
        BY,

        /// <summary>Belize</summary>
        [EnumMember(Value = "BZ")]
        BZ,

        /// <summary>Canada</summary>
        [EnumMember(Value = "CA")]
        CA,

        /// <summary>Cocos (Keeling) Islands</summary>
        [EnumMember(Value = "CC")]
        CC,

        /// <summary>Congo - Kinshasa</summary>
        [EnumMember(Value = "CD")]
        CD,

        /// <summary>Central African Republic</summary>
        [EnumMember(Value = "CF")]
        CF,

        /// <summary>Congo - Brazzaville</summary>
        [EnumMember(Value = "CG")]
        CG,

        /// <summary>Switzerland</summary>
        [EnumMember(Value = "CH")]
        CH,

        /// <summary>Côte d’Ivoire</summary>
        [EnumMember(Value = "CI")]
        CI,

        /// <summary>Cook Islands</summary>
        [EnumMember(Value = "CK")]
        CK,

        /// <summary>Chile</summary>
        [EnumMember(Value = "CL")]
        CL,

        /// <summary>Cameroon</summary>
        [EnumMember(Value = "CM")]
        CM,

        /// <summary>China</summary>
        [EnumMember(Value = "CN")]
        CN,

        /// <summary>Colombia</summary>
        [EnumMember(Value = "CO")]
        CO,

        /// <summary>Costa Rica</summary>
        [EnumMember(Value = "CR")]
        CR,

        /// <summary>Cuba</summary>
        [EnumMember(Value = "CU")]
        CU,

        /// <summary>Cape Verde</summary>
        [EnumMember(Value = "CV")]
        CV,

        /// <summary>Curaçao</summary>
        [EnumMember(Value = "CW")]
        CW,

        /// <summary>Christmas Island</summary>
        [EnumMember(Value = "CX")]
        CX,

        /// <summary>Cyprus</summary>
        [EnumMember(Value = "CY")]
        CY,

        /// <summary>Czechia</summary>
        [EnumMember(Value = "CZ")]
        CZ,

        /// <summary>Germany</summary>
        [EnumMember(Value = "DE")]
        DE,

        /// <summary>Diego Garcia</summary>
        [EnumMember(Value = "DG")]
        DG,

        /// <summary>Djibouti</summary>
        [EnumMember(Value = "DJ")]
        DJ,

        /// <summary>Denmark</summary>
        [EnumMember(Value = "DK")]
        DK,

        /// <summary>Dominica</summary>
        [EnumMember(Value = "DM")]
        DM,

        /// <summary>Dominican Republic</summary>
        [EnumMember(Value = "DO")]
        DO,

        /// <summary>Algeria</summary>
        [EnumMember(Value = "DZ")]
        DZ,

        /// <summary>Ceuta & Melilla</summary>
        [EnumMember(Value = "EA")]
        EA,

        /// <summary>Ecuador</summary>
        [EnumMember(Value = "EC")]
        EC,

        /// <summary>Estonia</summary>
        [EnumMember(Value = "EE")]
        EE,

        /// <summary>Egypt</summary>
        [EnumMember(Value = "EG")]
        EG,

        /// <summary>Western Sahara</summary>
        [EnumMember(Value = "EH")]
        EH,

        /// <summary>Eritrea</summary>
        [EnumMember(Value = "ER")]
        ER,

        /// <summary>Spain</summary>
        [EnumMember(Value = "ES")]
        ES,

        /// <summary>Ethiopia</summary>
        [EnumMember(Value = "ET")]
        ET,

        /// <summary>Finland</summary>
        [EnumMember(Value = "FI")]
        FI,

        /// <summary>Fiji</summary>
        [EnumMember(Value = "FJ")]
        FJ,

        /// <summary>Falkland Islands</summary>
        [EnumMember(Value = "FK")]
        FK,

        /// <summary>Micronesia</summary>
        [EnumMember(Value = "FM")]
        FM,

        /// <summary>Faroe Islands</summary>
        [EnumMember(Value = "FO")]
        FO,

        /// <summary>France</summary>
        [EnumMember(Value = "FR")]
        FR,

        /// <summary>Gabon</summary>
        [EnumMember(Value = "GA")]
        GA,

        /// <summary>United Kingdom</summary>
        [EnumMember(Value = "GB")]
        GB,

        /// <summary>Grenada</summary>
        [EnumMember(Value = "GD")]
        GD,

        /// <summary>Georgia</summary>
        [EnumMember(Value = "GE")]
        GE,

        /// <summary>French Guiana</summary>
        [EnumMember(Value = "GF")]
        GF,

        /// <summary>Guernsey</summary>
        [EnumMember(Value = "GG")]
        GG,

        /// <summary>Ghana</summary>
        [EnumMember(Value = "GH")]
        GH,

        /// <summary>Gibraltar</summary>
        [EnumMember(Value = "GI")]
        GI,

        /// <summary>Greenland</summary>
        [EnumMember(Value = "GL")]
        GL,

        /// <summary>Gambia</summary>
        [EnumMember(Value = "GM")]
        GM,

        /// <summary>Guinea</summary>
        [EnumMember(Value = "GN")]
        GN,

        /// <summary>Guadeloupe</summary>
        [EnumMember(Value = "GP")]
        GP,

        /// <summary>Equatorial Guinea</summary>
        [EnumMember(Value = "GQ")]
        GQ,

        /// <summary>Greece</summary>
        [EnumMember(Value = "GR")]
        GR,

        /// <summary>Guatemala</summary>
        [EnumMember(Value = "GT")]
        GT,

        /// <summary>Guam</summary>
        [EnumMember(Value = "GU")]
        GU,

        /// <summary>Guinea-Bissau</summary>
        [EnumMember(Value = "GW")]
        GW,

        /// <summary>Guyana</summary>
        [EnumMember(Value = "GY")]
        GY,

        /// <summary>Hong Kong SAR China</summary>
        [EnumMember(Value = "HK")]
        HK,

        /// <summary>Honduras</summary>
        [EnumMember(Value = "HN")]
        HN,

        /// <summary>Croatia</summary>
        [EnumMember(Value = "HR")]
        HR,

        /// <summary>Haiti</summary>
        [EnumMember(Value = "HT")]
        HT,

        /// <summary>Hungary</summary>
        [EnumMember(Value = "HU")]
        HU,

        /// <summary>Canary Islands</summary>
        [EnumMember(Value = "IC")]
        IC,

        /// <summary>Indonesia</summary>
        [EnumMember(Value = "ID")]
        ID,

        /// <summary>Ireland</summary>
        [EnumMember(Value = "IE")]
        IE,

        /// <summary>Israel</summary>
        [EnumMember(Value = "IL")]
        IL,

        /// <summary>Isle of Man</summary>
        [EnumMember(Value = "IM")]
        IM,

        /// <summary>India</summary>
        [EnumMember(Value = "IN")]
        IN,

        /// <summary>British Indian Ocean Territory</summary>
        [EnumMember(Value = "IO")]
        IO,

        /// <summary>Iraq</summary>
        [EnumMember(Value = "IQ")]
        IQ,

        /// <summary>Iran</summary>
        [EnumMember(Value = "IR")]
        IR,

        /// <summary>Iceland</summary>
        [EnumMember(Value = "IS")]
        IS,

        /// <summary>Italy</summary>
        [EnumMember(Value = "IT")]
        IT,

        /// <summary>Jersey</summary>
        [EnumMember(Value = "JE")]
        JE,

        /// <summary>Jamaica</summary>
        [EnumMember(Value = "JM")]
        JM,

        /// <summary>Jordan</summary>
        [EnumMember(Value = "JO")]
        JO,

        /// <summary>Japan</summary>
        [EnumMember(Value = "JP")]
        JP,

        /// <summary>Kenya</summary>
        [EnumMember(Value = "KE")]
        KE,

        /// <summary>Kyrgyzstan</summary>
        [EnumMember(Value = "KG")]
        KG,

        /// <summary>Cambodia</summary>
        [EnumMember(Value = "KH")]
        KH,

        /// <summary>Kiribati</summary>
        [EnumMember(Value = "KI")]
        KI,

        /// <summary>Comoros</summary>
        [EnumMember(Value = "KM")]
        KM,

        /// <summary>St. Kitts & Nevis</summary>
        [EnumMember(Value = "KN")]
        KN,

        /// <summary>North Korea</summary>
        [EnumMember(Value = "KP")]
        KP,

        /// <summary>South Korea</summary>
        [EnumMember(Value = "KR")]
        KR,

        /// <summary>Kuwait</summary>
        [EnumMember(Value = "KW")]
        KW,

        /// <summary>Cayman Islands</summary>
        [EnumMember(Value = "KY")]
        KY,

        /// <summary>Kazakhstan</summary>
        [EnumMember(Value = "KZ")]
        KZ,

        /// <summary>Laos</summary>
        [EnumMember(Value = "LA")]
        LA,

        /// <summary>Lebanon</summary>
        [EnumMember(Value = "LB")]
        LB,

        /// <summary>St. Lucia</summary>
        [EnumMember(Value = "LC")]
        LC,

        /// <summary>Liechtenstein</summary>
        [EnumMember(Value = "LI")]
        LI,

        /// <summary>Sri Lanka</summary>
        [EnumMember(Value = "LK")]
        LK,

        /// <summary>Liberia</summary>
        [EnumMember(Value = "LR")]
        LR,

        /// <summary>Lesotho</summary>
        [EnumMember(Value = "LS")]
        LS,

        /// <summary>Lithuania</summary>
        [EnumMember(Value = "LT")]
        LT,

        /// <summary>Luxembourg</summary>
        [EnumMember(Value = "LU")]
        LU,

        /// <summary>Latvia</summary>
        [EnumMember(Value = "LV")]
        LV,

        /// <summary>Libya</summary>
        [EnumMember(Value = "LY")]
        LY,

        /// <summary>Morocco</summary>
        [EnumMember(Value = "MA")]
        MA,

        /// <summary>Monaco</summary>
        [EnumMember(Value = "MC")]
        MC,

        /// <summary>Moldova</summary>
        [EnumMember(Value = "MD")]
        MD,

        /// <summary>Montenegro</summary>
        [EnumMember(Value = "ME")]
        ME,

        /// <summary>St. Martin</summary>
        [EnumMember(Value = "MF")]
        MF,

        /// <summary>Madagascar</summary>
        [EnumMember(Value = "MG")]
        MG,

        /// <summary>Marshall Islands</summary>
        [EnumMember(Value = "MH")]
        MH,

        /// <summary>North Macedonia</summary>
        [EnumMember(Value = "MK")]
        MK,

        /// <summary>Mali</summary>
        [EnumMember(Value = "ML")]
        ML,

        /// <summary>Myanmar (Burma)</summary>
        [EnumMember(Value = "MM")]
        MM,

        /// <summary>Mongolia</summary>
        [EnumMember(Value = "MN")]
        MN,

        /// <summary>Macao SAR China</summary>
        [EnumMember(Value = "MO")]
        MO,

        /// <summary>Northern Mariana Islands</summary>
        [EnumMember(Value = "MP")]
        MP,

        /// <summary>Martinique</summary>
        [EnumMember(Value = "MQ")]
        MQ,

        /// <summary>Mauritania</summary>
        [EnumMember(Value = "MR")]
        MR,

        /// <summary>Montserrat</summary>
        [EnumMember(Value = "MS")]
        MS,

        /// <summary>Malta</summary>
        [EnumMember(Value = "MT")]
        MT,

        /// <summary>Mauritius</summary>
        [EnumMember(Value = "MU")]
        MU,

        /// <summary>Maldives</summary>
        [EnumMember(Value = "MV")]
        MV,

        /// <summary>Malawi</summary>
        [EnumMember(Value = "MW")]
        MW,

        /// <summary>Mexico</summary>
        [EnumMember(Value = "MX")]
        MX,

        /// <summary>Malaysia</summary>
        [EnumMember(Value = "MY")]
        MY,

        /// <summary>Mozambique</summary>
        [EnumMember(Value = "MZ")]
        MZ,

        /// <summary>Namibia</summary>
        [EnumMember(Value = "NA")]
        NA,

        /// <summary>New Caledonia</summary>
        [EnumMember(Value = "NC")]
        NC,

        /// <summary>Niger</summary>
        [EnumMember(Value = "NE")]
        NE,

        /// <summary>Norfolk Island</summary>
        [EnumMember(Value = "NF")]
        NF,

        /// <summary>Nigeria</summary>
        [EnumMember(Value = "NG")]
        NG,

        /// <summary>Nicaragua</summary>
        [EnumMember(Value = "NI")]
        NI,

        /// <summary>Netherlands</summary>
        [EnumMember(Value = "NL")]
        NL,

        /// <summary>Norway</summary>
        [EnumMember(Value = "NO")]
        NO,

        /// <summary>Nepal</summary>
        [EnumMember(Value = "NP")]
        NP,

        /// <summary>Nauru</summary>
        [EnumMember(Value = "NR")]
        NR,

        /// <summary>Niue</summary>
        [EnumMember(Value = "NU")]
        NU,

        /// <summary>New Zealand</summary>
        [EnumMember(Value = "NZ")]
        NZ,

        /// <summary>Oman</summary>
        [EnumMember(Value = "OM")]
        OM,

        /// <summary>Panama</summary>
        [EnumMember(Value = "PA")]
        PA,

        /// <summary>Peru</summary>
        [EnumMember(Value = "PE")]
        PE,

        /// <summary>French Polynesia</summary>
        [EnumMember(Value = "PF")]
        PF,

        /// <summary>Papua New Guinea</summary>
        [EnumMember(Value = "PG")]
        PG,

        /// <summary>Philippines</summary>
        [EnumMember(Value = "PH")]
        PH,

        /// <summary>Pakistan</summary>
        [EnumMember(Value = "PK")]
        PK,

        /// <summary>Poland</summary>
        [EnumMember(Value = "PL")]
        PL,

        /// <summary>St. Pierre & Miquelon</summary>
        [EnumMember(Value = "PM")]
        PM,

        /// <summary>Pitcairn Islands</summary>
        [EnumMember(Value = "PN")]
        PN,

        /// <summary>Puerto Rico</summary>
        [EnumMember(Value = "PR")]
        PR,

        /// <summary>Palestinian Territories</summary>
        [EnumMember(Value = "PS")]
        PS,

        /// <summary>Portugal</summary>
        [EnumMember(Value = "PT")]
        PT,

        /// <summary>Palau</summary>
        [EnumMember(Value = "PW")]
        PW,

        /// <summary>Paraguay</summary>
        [EnumMember(Value = "PY")]
        PY,

        /// <summary>Qatar</summary>
        [EnumMember(Value = "QA")]
        QA,

        /// <summary>Réunion</summary>
        [EnumMember(Value = "RE")]
        RE,

        /// <summary>Romania</summary>
        [EnumMember(Value = "RO")]
        RO,

        /// <summary>Serbia</summary>
        [EnumMember(Value = "RS")]
        RS,

        /// <summary>Russia</summary>
        [EnumMember(Value = "RU")]
        RU,

        /// <summary>Rwanda</summary>
        [EnumMember(Value = "RW")]
        RW,

        /// <summary>Saudi Arabia</summary>
        [EnumMember(Value = "SA")]
        SA,

        /// <summary>Solomon Islands</summary>
        [EnumMember(Value = "SB")]
        SB,

        /// <summary>Seychelles</summary>
        [EnumMember(Value = "SC")]
        SC,

        /// <summary>Sudan</summary>
        [EnumMember(Value = "SD")]
        SD,

        /// <summary>Sweden</summary>
        [EnumMember(Value = "SE")]
        SE,

        /// <summary>Singapore</summary>
        [EnumMember(Value = "SG")]
        SG,

        /// <summary>St. Helena</summary>
        [EnumMember(Value = "SH")]
        SH,

        /// <summary>Slovenia</summary>
        [EnumMember(Value = "SI")]
        SI,

        /// <summary>Svalbard & Jan Mayen</summary>
        [EnumMember(Value = "SJ")]
        SJ,

        /// <summary>Slovakia</summary>
        [EnumMember(Value = "SK")]
        SK,

        /// <summary>Sierra Leone</summary>
        [EnumMember(Value = "SL")]
        SL,

        /// <summary>San Marino</summary>
        [EnumMember(Value = "SM")]
        SM,

        /// <summary>Senegal</summary>
        [EnumMember(Value = "SN")]
        SN,

        /// <summary>Somalia</summary>
        [EnumMember(Value = "SO")]
        SO,

        /// <summary>Suriname</summary>
        [EnumMember(Value = "SR")]
        SR,

        /// <summary>South Sudan</summary>
        [EnumMember(Value = "SS")]
        SS,

        /// <summary>São Tomé & Príncipe</summary>
        [EnumMember(Value = "ST")]
        ST,

        /// <summary>El Salvador</summary>
        [EnumMember(Value = "SV")]
        SV,

        /// <summary>Sint Maarten</summary>
        [EnumMember(Value = "SX")]
        SX,

        /// <summary>Syria</summary>
        [EnumMember(Value = "SY")]
        SY,

        /// <summary>Eswatini</summary>
        [EnumMember(Value = "SZ")]
        SZ,

        /// <summary>Turks & Caicos Islands</summary>
        [EnumMember(Value = "TC")]
        TC,

        /// <summary>Chad</summary>
        [EnumMember(Value = "TD")]
        TD,

        /// <summary>Togo</summary>
        [EnumMember(Value = "TG")]
        TG,

        /// <summary>Thailand</summary>
        [EnumMember(Value = "TH")]
        TH,

        /// <summary>Tajikistan</summary>
        [EnumMember(Value = "TJ")]
        TJ,

        /// <summary>Tokelau</summary>
        [EnumMember(Value = "TK")]
        TK,

        /// <summary>Timor-Leste</summary>
        [EnumMember(Value = "TL")]
        TL,

        /// <summary>Turkmenistan</summary>
        [EnumMember(Value = "TM")]
        TM,

        /// <summary>Tunisia</summary>
        [EnumMember(Value = "TN")]
        TN,

        /// <summary>Tonga</summary>
        [EnumMember(Value = "TO")]
        TO,

        /// <summary>Turkey</summary>
        [EnumMember(Value = "TR")]
        TR,

        /// <summary>Trinidad & Tobago</summary>
        [EnumMember(Value = "TT")]
        TT,

        /// <summary>Tuvalu</summary>
        [EnumMember(Value = "TV")]
        TV,

        /// <summary>Taiwan</summary>
        [EnumMember(Value = "TW")]
        TW,

        /// <summary>Tanzania</summary>
        [EnumMember(Value = "TZ")]
        TZ,

        /// <summary>Ukraine</summary>
        [EnumMember(Value = "UA")]
        UA,

        /// <summary>Uganda</summary>
        [EnumMember(Value = "UG")]
        UG,

        /// <summary>U.S. Outlying Islands</summary>
        [EnumMember(Value = "UM")]
        UM,

        /// <summary>United States</summary>
        [EnumMember(Value = "US")]
        US,

        /// <summary>Uruguay</summary>
        [EnumMember(Value = "UY")]
        UY,

        /// <summary>Uzbekistan</summary>
        [EnumMember(Value = "UZ")]
        UZ,

        /// <summary>Vatican City</summary>
        [EnumMember(Value = "VA")]
        VA,

        /// <summary>St. Vincent & Grenadines</summary>
        [EnumMember(Value = "VC")]
        VC,

        /// <summary>Venezuela</summary>
        [EnumMember(Value = "VE")]
        VE,

        /// <summary>British Virgin Islands</summary>
        [EnumMember(Value = "VG")]
        VG,

        /// <summary>U.S. Virgin Islands</summary>
        [EnumMember(Value = "VI")]
        VI,

        /// <summary>Vietnam</summary>
        [EnumMember(Value = "VN")]
        VN,

        /// <summary>Vanuatu</summary>
        [EnumMember(Value = "VU")]
        VU,

        /// <summary>Wallis & Futuna</summary>
        [EnumMember(Value = "WF")]
        WF,

        /// <summary>Samoa</summary>
        [EnumMember(Value = "WS")]
        WS,

        /// <summary>Kosovo</summary>
        [EnumMember(Value = "XK")]
        XK,

        /// <summary>Yemen</summary>
        [EnumMember(Value = "YE")]
        YE,

        /// <summary>Mayotte</summary>
        [EnumMember(Value = "YT")]
        YT,

        /// <summary>South Africa</summary>
        [EnumMember(Value = "ZA")]
        ZA,

        /// <summary>Zambia</summary>
        [EnumMember(Value = "ZM")]
        ZM,

        /// <summary>Zimbabwe</summary>
        [EnumMember(Value = "ZW")]
        ZW,

        /// <summary>Brazil (same value as BR)</summary>
        [EnumMember(Value = "BR")]
        Brazil = BR,

        /// <summary>United States (same value as US)</summary>
        [EnumMember(Value = "US")]
        UnitedStates = US
    }
}
