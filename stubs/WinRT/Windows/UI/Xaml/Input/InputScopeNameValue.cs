// Stand-in for the Windows Runtime's Windows.UI.Xaml.Input.InputScopeNameValue.
using System;
namespace Windows.UI.Xaml.Input
{
    public enum InputScopeNameValue
    {
        Default = 0, Url = 1, FullFilePath = 2, FileName = 3, EmailUserName = 4, EmailSmtpAddress = 5, LogOnName = 6, PersonalFullName = 7,
        PersonalNamePrefix = 8, PersonalGivenName = 9, PersonalMiddleName = 10, PersonalSurname = 11, PersonalNameSuffix = 12,
        PostalAddress = 13, PostalCode = 14, AddressStreet = 15, AddressStateOrProvince = 16, AddressCity = 17, AddressCountryName = 18,
        AddressCountryShortName = 19, CurrencyAmountAndSymbol = 20, CurrencyAmount = 21, Date = 22, DateMonth = 23, DateDay = 24,
        DateYear = 25, DateMonthName = 26, DateDayName = 27, Digits = 28, Number = 29, OneChar = 30, Password = 31,
        TelephoneNumber = 32, TelephoneCountryCode = 33, TelephoneAreaCode = 34, TelephoneLocalNumber = 35, Time = 36,
        TimeHour = 37, TimeMinorSec = 38, NumberFullWidth = 39, AlphanumericHalfWidth = 40, AlphanumericFullWidth = 41,
        CurrencyChinese = 42, Bopomofo = 43, Hiragana = 44, KatakanaHalfWidth = 45, KatakanaFullWidth = 46, Hanja = 47,
        PhraseList = -1, RegularExpression = -2, Srgs = -3, Xml = -4,
        Text = 49, Chat = 50, Search = 51, NameOrPhoneNumber = 52, EmailNameOrAddress = 53, Maps = 54, NumericPassword = 55,
        SearchIncremental = 56, ApplicationEnd = 57,
    }
}
