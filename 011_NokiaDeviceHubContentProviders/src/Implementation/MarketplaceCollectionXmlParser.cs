/*
 * Turns collection XML, given as a string or a stream, into a MarketplaceCollection. It fills the
 * collection's own fields, its product items as MarketplaceApplication objects, and its collection
 * items as nested MarketplaceCollections. The injected rule-set and device-types parsers read the
 * description text. Only documents whose item-list version is "1.0" or blank are parsed. Both
 * public overloads return null for null input, for a different version, or for any exception
 * raised while loading or reading the XML.
 */
namespace Nokia.DeviceHub.ContentProviders.Implementation
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;
    using Nokia.DeviceHub.Models;

    public class MarketplaceCollectionXmlParser : DeviceHubXmlParserBase, IMarketplaceCollectionXmlParser
    {
        #region public members

        public MarketplaceCollectionXmlParser(IRuleSetParser inRulesParser, IDeviceTypesParser inDeviceTypesParser)
        {
            this.rulesParser = inRulesParser;
            this.deviceTypesParser = inDeviceTypesParser;
        }

        /// <summary>
        /// Parses the given string into an instance of IMarketplaceCollection class.
        /// </summary>
        /// <param name="input">Input xml string.</param>
        /// <returns></returns>
        public IMarketplaceCollection Parse(string input)
        {
            // A null string returns null before any XML is touched.
            if (input == null)
            {
                return null;
            }
            // The empty catch turns every failure into a null result. That includes malformed XML
            // and the NullReferenceException thrown when an element expected by Parse_1_0 is
            // missing.
            try
            {
                var xDocument = XDocument.Parse(input);

                return this.Parse(xDocument);
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// Parses the given stream into IMarketplaceCollection instance.
        /// </summary>
        /// <param name="input">Input stream.</param>
        /// <returns></returns>
        public IMarketplaceCollection Parse(Stream input)
        {
            if (input == null)
            {
                return null;
            }

            try
            {
                // The stream is read from its current position. It is not closed here.
                var xDocument = XDocument.Load(input);

                return this.Parse(xDocument);
            }
            catch
            {
            }

            return null;
        }
        #endregion

        #region private members
        /// <summary>
        /// The max-age value is taken as everything after this token in the headers text.
        /// </summary>
        private const string MaxAgeToken = "max-age=";
        /// <summary>
        /// This is the collection validity used when no max-age can be found: 28800 seconds, which
        /// is eight hours.
        /// </summary>
        private const string MaxAgeFallbackSeconds = "28800";

        private IRuleSetParser rulesParser;
        private IDeviceTypesParser deviceTypesParser;

        /// <summary>
        /// Returns an instance of IMarketplaceCollection class after parsing the given xml document.
        /// </summary>
        /// <param name="doc">Document.</param>
        /// <returns></returns>
        private IMarketplaceCollection Parse(XDocument doc)
        {
            var defaultNamespace = doc.Root.GetDefaultNamespace();
            // The version comes from the item-list element in the root's default namespace,
            // through the base class helper.
            var version = this.GetVersionAttribute(doc, defaultNamespace + "item-list");

            // A missing or blank version is treated as 1.0. Any other version makes the whole
            // parse return null.
            if ((version == "1.0") || String.IsNullOrWhiteSpace(version))
            {
                return this.Parse_1_0(doc);

            }

            return null;
        }

        /// <summary>
        /// Return an instance of IMarketplaceCollection class after parsing the given xml using the version 1.0 specific rule set.
        /// </summary>
        /// <param name="doc">XML document.</param>
        /// <returns></returns>
        private IMarketplaceCollection Parse_1_0(XDocument doc)
        {
            var result = new MarketplaceCollection();
            // If there is no collection-results root, the first Element call returns null and the
            // chained call throws, so the caller gets null.
            result.Id = (string)doc.Element("collection-results").Element("id") ?? string.Empty;
            result.Name = (string)doc.Element("collection-results").Element("name") ?? string.Empty;
            result.Description = (string)doc.Element("collection-results").Element("description") ?? string.Empty;
            // The headers element holds the raw response header text that MaxAge is taken from.
            result.MaxAge = (string)doc.Element("collection-results").Element("headers") ?? string.Empty;
            if (result.MaxAge != String.Empty && result.MaxAge.Contains(MaxAgeToken))
            {
                // For "public, max-age=3600" the result is "3600". For "max-age=3600, private" it
                // is "3600, private", because nothing after the number is trimmed.
                result.MaxAge = result.MaxAge.Substring(result.MaxAge.IndexOf(MaxAgeToken) + MaxAgeToken.Length);
            }
            else
            {
                // An empty headers element, or one without "max-age=", falls back to the
                // eight-hour default.
                result.MaxAge = MaxAgeFallbackSeconds;
            }
            
            // Both scans search item elements at any depth in the document, not only the direct
            // children.
            result.Applications = this.Parse_1_0_Applications(doc);
            result.Collections = this.Parse_1_0_Collections(doc);

            // The rule set and the device types are both taken from the description text, not from
            // separate XML elements.
            result.RuleSet = this.rulesParser.Parse(result.Description);

            result.DeviceTypes = this.deviceTypesParser.Parse(result.Description);

            return result;
        }

        /// <summary>
        /// Parses all application items and returns them as a list of IMarketplaceApplication instances.
        /// </summary>
        /// <param name="doc">XML document.</param>
        /// <returns></returns>
        private List<IMarketplaceApplication> Parse_1_0_Applications(XDocument doc)
        {
            var applications = new List<MarketplaceApplication>();

            // An item without a type attribute makes .Value throw, which fails the whole parse.
            // Items with other type values are skipped.
            var applicationItems = from query in doc.Descendants("item")
                                   where query.Attribute("type").Value == "product"
                                   let capabilities = query.Element("capabilities") != null ? query.Element("capabilities").Element("devicehub-capabilities") : null
                                   let appOffer = query.Element("offers") != null ? query.Element("offers").Element("offer") : null
                                   let appDisplayPrice = appOffer != null ? appOffer.Element("display-price") : null
                                   let appPrice = appOffer != null ? appOffer.Element("price") : null
                                   let appName = (string)query.Element("name")
                                   let appDescription = (string)query.Element("description")
                                   let appThumbnailUrl = (string)query.Element("thumbnail")
                                   let appCategory = (string)query.Element("category")
                                   let appMarketplaceId = (string)query.Element("id")
                                   let appVersion = (string)query.Element("version")
                                   let appPublisher = (string)query.Element("publisher")
                                   let appDisplayPriceValue = (string)appDisplayPrice ?? string.Empty
                                   let appPriceValue = (double?)appPrice ?? 0.0
                                   let appRatingCount = (int?)query.Element("rating-count") ?? 0
                                   let appAvgRating = (double?)query.Element("average-rating") ?? 0.0
                                   let appCapabilies = capabilities != null ? capabilities.Descendants("capability-id") : null
                                   select new
                                   {
                                       Name = appName ?? string.Empty,
                                       Description = appDescription ?? string.Empty,
                                       ThumbnailUrl = appThumbnailUrl ?? string.Empty,
                                       Category = appCategory ?? string.Empty,
                                       MarketplaceId = appMarketplaceId ?? string.Empty,
                                       Version = appVersion ?? string.Empty,
                                       Publisher = appPublisher ?? string.Empty,
                                       DisplayPrice = appDisplayPriceValue,
                                       Price = appPriceValue,
                                       RatingCount = appRatingCount,
                                       AverageRating = appAvgRating,
                                       CapabilityIds = appCapabilies
                                   };

            // The query is deferred and runs only here, as the loop enumerates it.
            foreach (var appItem in applicationItems)
            {
                // Every application gets a list of capability IDs. The list is empty when the item
                // has no capabilities section.
                var capaRequirements = new List<string>();

                if (appItem.CapabilityIds != null)
                {
                    foreach (var cap in appItem.CapabilityIds)
                    {
                        capaRequirements.Add(cap.Value);
                    }
                }

                applications.Add(new MarketplaceApplication()
                {
                    Name = appItem.Name,
                    Description = appItem.Description,
                    ThumbnailUrl = appItem.ThumbnailUrl,
                    Category = appItem.Category,
                    MarketplaceId = appItem.MarketplaceId,
                    IdHash = appItem.MarketplaceId.ToUpper().GetHashCode(),
                    Version = appItem.Version,
                    Publisher = appItem.Publisher,
                    DisplayPrice = appItem.DisplayPrice,
                    Price = appItem.Price,
                    RatingCount = appItem.RatingCount,
                    AverageRating = appItem.AverageRating,
                    CapabilityIds = capaRequirements,
                });
            }
            
            // The list is copied into a new list of the interface type that the collection
            // expects.
            return applications.ToList<IMarketplaceApplication>();
        }

        /// <summary>
        /// Parses all collection items and returns them as a list of IMarketplaceCollection instances.
        /// </summary>
        /// <param name="doc">XML document.</param>
        /// <returns></returns>
        private List<IMarketplaceCollection> Parse_1_0_Collections(XDocument doc)
        {
            var subCollections = new List<MarketplaceCollection>();

            // A collection item produces a shallow entry: name, description, ID and rule set. Its
            // applications, subcollections, device types and MaxAge stay null.
            var collectionItems = from query in doc.Descendants("item")
                                  where query.Attribute("type").Value == "collection"
                                  select new
                                  {
                                      Name = (string)query.Element("name") ?? string.Empty,
                                      Description = (string)query.Element("description") ?? string.Empty,
                                      Id = (string)query.Element("id") ?? string.Empty
                                  };

            // Append the subcollections to the returned list of collections
            foreach (var collection in collectionItems)
            {
                // Each subcollection's rule set is parsed from its own description, like the
                // top-level collection's.
                subCollections.Add(new MarketplaceCollection()
                {
                    Name = collection.Name,
                    Description = collection.Description,
                    Id = collection.Id,
                    RuleSet = this.rulesParser.Parse(collection.Description),
                    
                });
            }
            return subCollections.ToList<IMarketplaceCollection>();
        }
        #endregion
    }
}
