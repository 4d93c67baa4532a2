/*
 * Turns ruleset XML into a RuleSet. Parse reads the version attribute on the ruleset element, and
 * only "1.0" is parsed. Any other version, and any parsing error, yields an EmptyRuleSet. Version
 * 1.0 gathers r elements by their type attribute into one rule class per type, in a fixed type
 * order. It then combines the rules with the Or opcode when the op attribute says "or", and with
 * And otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Nokia.DeviceHub.Common;
using Nokia.DeviceHub.Models.Implementation;

namespace Nokia.DeviceHub.ContentProviders.Implementation
{
    public class RuleSetParser : DeviceHubXmlParserBase, IRuleSetParser
    {
        private const string RULE_TAG = "r";
        private const string VALUE_TAG = "v";
        private const string NAME_TAG = "n";
        private const string RULE_TYPE_TAG = "type";
        private const string RULE_SET_OP_CODE = "op";
        private const string RULESET_TAG = "ruleset";
        private const string CONTAINS_RULE_TAG = "contains";
        private const string NOT_CONTAINS_RULE_TAG = "notContains";
        private const string EQUALS_TAG = "equals";
        private const string NOT_EQUALS_TAG = "notEquals";
        private const string SERVICES_TAG = "services";
        private const string NOT_SERVICES_TAG = "notServices";

        private const string VERSION_1_0 = "1.0";

        public RuleSet Parse(string value)
        {            
            try
            {
                var doc = XDocument.Parse(value);

                // GetVersionAttribute and GetAttribute come from DeviceHubXmlParserBase.
                var version = GetVersionAttribute(doc, RULESET_TAG);

                if (version == VERSION_1_0)
                {
                    return Parse_1_0(doc);
                }
                else
                {
                    return new EmptyRuleSet();
                }
            }
            catch
            {
                // Malformed XML, or anything else thrown while parsing, is turned into an empty
                // rule set instead of reaching the caller.
                return new EmptyRuleSet();
            }
        }

        private RuleSet Parse_1_0(XDocument doc)
        {
            var rules = new List<Rule>();
            var opCode = GetAttribute(doc, RULESET_TAG, RULE_SET_OP_CODE);


            // The order of these calls fixes the order of the rules list: all contains rules
            // first, then notContains, equals, notEquals, services, and finally notServices.
            AddToRules(rules, doc, CONTAINS_RULE_TAG, typeof(ContainsRule));
            AddToRules(rules, doc, NOT_CONTAINS_RULE_TAG, typeof(NotContainsRule));
            AddToRules(rules, doc, EQUALS_TAG, typeof(EqualsRule));
            AddToRules(rules, doc, NOT_EQUALS_TAG, typeof(NotEqualsRule));
            AddToRules(rules, doc, SERVICES_TAG, typeof(ServicesRule));
            AddToRules(rules, doc, NOT_SERVICES_TAG, typeof(NotServicesRule));

            return new RuleSet(rules, ParseOpCode(opCode));
        }

        private RuleSet.OpCode ParseOpCode(string opcode)
        {
            // The comparison ignores case, so "OR" and "or" both give Or. A null or any other
            // text, such as "xor", gives And.
            if (opcode != null && opcode.ToLower() == RuleSet.OpCode.Or.ToString().ToLower())
            {
                return RuleSet.OpCode.Or;
            }

            return RuleSet.OpCode.And;
        }

        private void AddToRules(List<Rule> rules, XDocument doc, string ruleName, Type type)
        {
            try
            {
                // Exceptions for one rule type are swallowed here. Rules of that type added before
                // the failure stay in the list, and the remaining types are still processed.
                var ruleContainers = GetRules(doc, ruleName);

                foreach (var ruleContainer in ruleContainers)
                {
                    // The type must derive from Rule and have a parameterless constructor for the
                    // instance to be usable.
                    var rule = Activator.CreateInstance(type) as Rule;
                    rule.Key = ruleContainer.Key;

                    foreach (var value in ruleContainer.Values)
                    {
                        // Each v element's text becomes one value, in document order.
                        rule.Values.Add(value.Value);
                    }

                    rules.Add(rule);
                }
            }
            catch
            {
            }
        }

        private IEnumerable<RuleContainer> GetRules(XDocument doc, string ruleName)
        {
            // The query is deferred. It runs only when AddToRules enumerates it, so any error it
            // raises surfaces inside that method's try. Descendants matches r elements at any
            // depth.
            var result = from query in doc.Descendants(RULE_TAG)
                         where query.Attribute(RULE_TYPE_TAG).Value == ruleName
                         select new RuleContainer
                         {
                             Values = query.Elements(VALUE_TAG),
                             Key = (string)query.Element(NAME_TAG) ?? string.Empty
                         };

            return result;
        }

        /// <summary>
        /// Holds one r element's name and its v elements until a typed rule is built from them.
        /// </summary>
        private class RuleContainer
        {
            public string Key { get; set; }

            public IEnumerable<XElement> Values { get; set; }
        }
    }
}
