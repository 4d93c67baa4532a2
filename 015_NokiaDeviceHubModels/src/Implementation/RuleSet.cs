/*
 * Combines several rules into one with AND or OR logic. The constructor picks the matching static
 * function once from a table keyed by OpCode, and Matches applies it to a capability. OR stops at
 * the first rule that matches, AND at the first that fails; with no rules OR gives false and AND
 * gives true, while EmptyRuleSet always returns false.
 */
using System;
using System.Collections.Generic;

namespace Nokia.DeviceHub.Models.Implementation
{
    public class RuleSet : IRule
    {
        public enum OpCode
        {
            And,
            Or
        }

        private static Dictionary<OpCode, Func<IReadOnlyList<Rule>, ICapability, bool>> matchFunctions = new Dictionary<OpCode, Func<IReadOnlyList<Rule>, ICapability, bool>>{
            { OpCode.Or, OrMatches },
            { OpCode.And, AndMatches }
        };

        private Func<IReadOnlyList<Rule>, ICapability, bool> matchFunction;

        public RuleSet(List<Rule> inRules, OpCode inOpCode)
        {
            // Keeps the caller's list itself, so later changes to that list affect matching.
            Rules = inRules;
            Operation = inOpCode;
            // An OpCode value outside And and Or makes this lookup throw KeyNotFoundException.
            matchFunction = matchFunctions[Operation];
        }

        public IReadOnlyList<Rule> Rules { get; private set; }
        public OpCode Operation { get; private set; }

        public virtual bool Matches(ICapability capa)
        {
            return matchFunction(Rules, capa);
        }

        private static bool OrMatches(IReadOnlyList<Rule> rules, ICapability capa)
        {
            foreach (var r in rules)
            {
                if (r.Matches(capa))
                {
                    return true;
                }
            }
            return false;
        }

        private static bool AndMatches(IReadOnlyList<Rule> rules, ICapability capa)
        {
            foreach (var r in rules)
            {
                if (!r.Matches(capa))
                {
                    return false;
                }
            }
            return true;
        }
    }

    public class EmptyRuleSet : RuleSet
    {
        public EmptyRuleSet()
            :
            base(new List<Rule>(), RuleSet.OpCode.And)
        {
        }

        public override bool Matches(ICapability capa)
        {
            return false;
        }
    }
}
