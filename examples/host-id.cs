#:project ../006_NokiaAnalyticsIdentifiers/Nokia.Analytics.Identifiers.csproj
// Prints this device's analytics host identifier; the first run creates and stores it, later runs
// read the same value back (data folder: WINRT_DATA_DIR, see README "Stand-ins").
using System;
using Nokia.Analytics.Identifiers;

Console.WriteLine(await NMAIdentifiers.GeneratedHostId());
