/*
 * Supplies the web store product detail URI, computed lazily with Process from a fixed string
 * literal and cached in _ProductDetailUri. A null or empty result is recomputed on the next read.
 */
using System;
using System.Xml.Serialization;

namespace Nokia.Entertainment.Music.Client.Models.Environment.Xml
{
    internal sealed class WebStoreUriSettings : EnvironmentBase, IWebStoreUriSettings
    {
        private String _ProductDetailUri;

        public string ProductDetailUri
        {
            get
            {
                if (String.IsNullOrEmpty(_ProductDetailUri))
                {
                    _ProductDetailUri = Process("vnDYIgSSpTkFLqUr+RSsPdqFYYnWr+TDchN4981MaKNOEkI9hkgeVFljhxHC6fhksSn3/Ih68OXyVFegFx3VoA==");
                }

                return _ProductDetailUri;
            }
        }
    }
}
