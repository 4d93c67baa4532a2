using System.IO;
namespace Nokia.Noa.Sdk.Localization
{
    using System;


    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class StringLibrary
    {
        private static object objLock = new Object();
        private static String[] resourceMan;

        private static System.Globalization.CultureInfo resourceCulture;

        internal StringLibrary()
        {
        }

        /// <summary>
        ///   Returns the cached localized strings, loading them on first use.
        /// </summary>
        public static String[] ResourceManager
        {
            get
            {

                if (object.ReferenceEquals(resourceMan, null))
                {
                    lock (objLock)
                    {
                        if (object.ReferenceEquals(resourceMan, null))
                        {
                            string culture =
                                System.Threading.Thread.CurrentThread.
                                    CurrentUICulture.Name;
                            System.Reflection.Assembly myAssembly =
                                System.Reflection.Assembly.
                                    GetExecutingAssembly();
                            System.Reflection.ManifestResourceInfo info =
                                myAssembly.GetManifestResourceInfo(
                                    string.Format(
                                        "Nokia.Noa.Sdk.Localization.{0}",
                                        culture));
                            if (null == info)
                                culture = "en-US";
                            string localizationStrings =
                                DeCompressLocalizationFile(
                                    culture);
                            if (!string.IsNullOrEmpty(localizationStrings))
                            {
                                resourceMan = localizationStrings.Split(new[]
                                    {
                                        "\r\n"
                                    }, StringSplitOptions.
                                           RemoveEmptyEntries);
                            }

                        }
                    }
                }
                return resourceMan;
            }
        }

        public static string DeCompressLocalizationFile(string culture)
        {
            string localizationStrings = string.Empty;
            try
            {
                var myAssembly = System.Reflection.Assembly.GetExecutingAssembly();
                var myStream = myAssembly.GetManifestResourceStream(string.Format("Nokia.Noa.Sdk.Localization.{0}", culture));
                var sourceMemoryStream = new MemoryStream();
                var zipStream = new Ionic.Zlib.ZlibStream(sourceMemoryStream, Ionic.Zlib.CompressionMode.Decompress, true);
                CopyStream(myStream, zipStream);
                localizationStrings = MemoryStreamToString(sourceMemoryStream);
            }
            catch(Exception e)
            {
                Nokia.Noa.Sdk.Utilities.NoaUtility.SendSystemErrorNacEvent(e);
            }

            return localizationStrings;
        }

        private static string MemoryStreamToString(MemoryStream ms)
        {
            byte[] buffer = ms.ToArray();
            return System.Text.Encoding.Unicode.GetString(buffer, 0, buffer.Length);
        }

        private static void CopyStream(Stream src, Stream dest)
        {
            byte[] buf = new byte[1024];
            int len = src.Read(buf, 0, buf.Length);
            while (len > 0)
            {
                dest.Write(buf, 0, len);
                len = src.Read(buf, 0, buf.Length);
            }
            dest.Flush();
        }

        public static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Returns a localized string represented by {@link LogicalIDs#A100}.
        ///   Maybe more than one phrase for the same LogicalID to provide more information
        /// </summary>
        public static string A100
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A100)];
            }
        }

        public static string A101
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A101)];
            }
        }

        public static string A102
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A102)];
            }
        }

        public static string A103
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A103)];
            }
        }

        public static string A104
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A104)];
            }
        }

        public static string A105
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A105)];
            }
        }

        public static string A106
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A106)];
            }
        }

        public static string A107
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A107)];
            }
        }

        public static string A108
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A108)];
            }
        }

        public static string A109
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A109)];
            }
        }

        public static string A110
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A110)];
            }
        }

        public static string A111
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A111)];
            }
        }

        public static string A112
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A112)];
            }
        }

        public static string A113
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A113)];
            }
        }

        public static string A114
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A114)];
            }
        }

        public static string A115
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A115)];
            }
        }

        public static string A116
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A116)];
            }
        }

        public static string A117
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A117)];
            }
        }

        public static string A118
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A118)];
            }
        }

        public static string A119
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A119)];
            }
        }

        public static string A120
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A120)];
            }
        }

        public static string A121
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A121)];
            }
        }

        public static string A122
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A122)];
            }
        }

        public static string A123
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A123)];
            }
        }

        public static string A124
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A124)];
            }
        }

        public static string A125
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A125)];
            }
        }

        public static string A126
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A126)];
            }
        }

        public static string A127
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A127)];
            }
        }

        public static string A128
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A128)];
            }
        }

        public static string A129
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A129)];
            }
        }

        public static string A130
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A130)];
            }
        }

        public static string A131
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A131)];
            }
        }

        public static string A132
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A132)];
            }
        }

        public static string A133
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A133)];
            }
        }

        public static string A134
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A134)];
            }
        }

        public static string A135
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A135)];
            }
        }

        public static string A136
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A136)];
            }
        }

        public static string A137
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A137)];
            }
        }

        public static string A138
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A138)];
            }
        }

        public static string A139
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A139)];
            }
        }

        public static string A140
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A140)];
            }
        }

        public static string A141
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A141)];
            }
        }

        public static string A142
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A142)];
            }
        }

        public static string A143
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A143)];
            }
        }

        public static string A144
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A144)];
            }
        }

        public static string A145
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A145)];
            }
        }

        public static string A146
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A146)];
            }
        }

        public static string A147
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A147)];
            }
        }

        public static string A148
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A148)];
            }
        }

        public static string A149
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A149)];
            }
        }

        public static string A150
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A150)];
            }
        }

        public static string A151
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A151)];
            }
        }

        public static string A152
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A152)];
            }
        }

        public static string A153
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A153)];
            }
        }

        public static string A154
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A154)];
            }
        }

        public static string A155
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A155)];
            }
        }

        public static string A156
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A156)];
            }
        }

        public static string A157
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A157)];
            }
        }

        public static string A158
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A158)];
            }
        }

        public static string A159
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A159)];
            }
        }

        public static string A160
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A160)];
            }
        }

        public static string A161
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A161)];
            }
        }

        public static string A162
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A162)];
            }
        }

        public static string A163
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A163)];
            }
        }

        public static string A164
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A164)];
            }
        }

        public static string A165
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A165)];
            }
        }

        public static string A166
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A166)];
            }
        }

        public static string A167
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A167)];
            }
        }

        public static string A168
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A168)];
            }
        }

        public static string A169
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A169)];
            }
        }

        public static string A170
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A170)];
            }
        }

        public static string A171
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A171)];
            }
        }

        public static string A172
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A172)];
            }
        }

        public static string A173
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A173)];
            }
        }

        public static string A174
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A174)];
            }
        }

        public static string A175
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A175)];
            }
        }

        public static string A176
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A176)];
            }
        }

        public static string A177
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A177)];
            }
        }

        public static string A178
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A178)];
            }
        }

        public static string A179
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A179)];
            }
        }

        public static string A180
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A180)];
            }
        }

        public static string A181
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A181)];
            }
        }

        public static string A182
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A182)];
            }
        }

        public static string A183
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A183)];
            }
        }

        public static string A184
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A184)];
            }
        }

        public static string A185
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A185)];
            }
        }

        public static string A186
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A186)];
            }
        }

        public static string A187
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A187)];
            }
        }

        public static string A188
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A188)];
            }
        }

        public static string A189
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A189)];
            }
        }

        public static string A190
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A190)];
            }
        }

        public static string A191
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A191)];
            }
        }

        public static string A192
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A192)];
            }
        }

        public static string A193
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A193)];
            }
        }

        public static string A194
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A194)];
            }
        }

        public static string A195
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A195)];
            }
        }

        public static string A196
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A196)];
            }
        }

        public static string A197
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A197)];
            }
        }

        public static string A198
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A198)];
            }
        }

        public static string A199
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A199)];
            }
        }

        public static string A200
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A200)];
            }
        }

        public static string A201
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A201)];
            }
        }

        public static string A202
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A202)];
            }
        }

        public static string A203
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A203)];
            }
        }

        public static string A204
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A204)];
            }
        }

        public static string A205
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A205)];
            }
        }

        public static string A206
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A206)];
            }
        }

        public static string A207
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A207)];
            }
        }

        public static string A208
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A208)];
            }
        }

        public static string A209
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A209)];
            }
        }

        public static string A210
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A210)];
            }
        }

        public static string A211
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A211)];
            }
        }

        public static string A212
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A212)];
            }
        }

        public static string A213
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A213)];
            }
        }

        public static string A214
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A214)];
            }
        }

        public static string A215
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A215)];
            }
        }

        public static string A216
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A216)];
            }
        }

        public static string A217
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A217)];
            }
        }

        public static string A218
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A218)];
            }
        }

        public static string A219
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A219)];
            }
        }

        public static string A220
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A220)];
            }
        }

        public static string A221
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A221)];
            }
        }

        public static string A222
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A222)];
            }
        }

        public static string A223
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A223)];
            }
        }

        public static string A224
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A224)];
            }
        }

        public static string A225
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A225)];
            }
        }

        public static string A226
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A226)];
            }
        }

        public static string A227
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A227)];
            }
        }

        public static string A228
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A228)];
            }
        }

        public static string A229
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A229)];
            }
        }

        public static string A230
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A230)];
            }
        }

        public static string A231
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A231)];
            }
        }

        public static string A232
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A232)];
            }
        }

        public static string A233
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A233)];
            }
        }

        public static string A234
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A234)];
            }
        }

        public static string A235
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A235)];
            }
        }

        public static string A236
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A236)];
            }
        }

        public static string A237
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A237)];
            }
        }

        public static string A238
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A238)];
            }
        }

        public static string A239
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A239)];
            }
        }

        public static string A240
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A240)];
            }
        }

        public static string A241
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A241)];
            }
        }

        public static string A242
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A242)];
            }
        }

        public static string A243
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A243)];
            }
        }
        public static string A244
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A244)];
            }
        }

        public static string A245
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A245)];
            }
        }

        public static string A246
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A246)];
            }
        }

        public static string A247
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A247)];
            }
        }

        public static string A248
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A248)];
            }
        }

        public static string A249
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A249)];
            }
        }

        public static string A250
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A250)];
            }
        }

        public static string A251
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A251)];
            }
        }

        public static string A252
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A252)];
            }
        }

        public static string A253
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A253)];
            }
        }

        public static string A254
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A254)];
            }
        }

        public static string A255
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A255)];
            }
        }

        public static string A256
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A256)];
            }
        }

        public static string A257
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A257)];
            }
        }

        public static string A258
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A258)];
            }
        }

        public static string A259
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A259)];
            }
        }

        public static string A260
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A260)];
            }
        }

        public static string A261
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A261)];
            }
        }

        public static string A262
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A262)];
            }
        }

        public static string A263
        {
            get
            {
                return ResourceManager[Convert.ToInt32(LogicalIDs.A263)];
            }
        }
    }
}
