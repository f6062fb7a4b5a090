/*
 * Extension methods that create, capture and apply ParameterSet objects for indicators and trade
 * systems, given either as info descriptors or as live instances. Default and current sets both
 * hold a clone of the source's Properties collection, not the collection itself. Current sets also
 * get an Id from global::Model.DomainEntity.CheckNode() and a UTC creation time. Each ApplytSet
 * first looks up the set's Id in the owner's ParameterSets and throws DomainException when the
 * lookup gives null. Only after that check does it copy the set's parameter states into the
 * target's Properties.
 */
using System;
using GarsaVik.Model.Client.DataAccess;
using GarsaVik.Model.Exceptions;
using GarsaVik.Model.Programming;
using GarsaVik.Model.Programming.Indicators;
using GarsaVik.Model.Programming.TradeSystems;

namespace GarsaVik.Model.Client.Development.ProgramManagement
{
    public static class ParameterSetExt
    {
        public static ParameterSet GetDefaultSet(this IndicatorInfo info)
        {
            return GetDefaultParameterSet(info.Properties);
        }

        public static ParameterSet GetDefaultSet(this TradeSystemInfo info)
        {
            return GetDefaultParameterSet(info.Properties);
        }

        public static ParameterSet ExtractCurrentSet(this TradeSystemInfo info, string name, string description)
        {
            return CreateParameterSet(name, description, info.Properties);
        }

        public static ParameterSet ExtractCurrentSet(this TradeSystem tradeSystem, string name, string description)
        {
            return CreateParameterSet(name, description, tradeSystem.Properties);
        }

        public static ParameterSet ExtractCurrentSet(this IndicatorInfo info, string name, string description)
        {
            return CreateParameterSet(name, description, info.Properties);
        }

        public static ParameterSet ExtractCurrentSet(this Indicator indicator, string name, string description)
        {
            return CreateParameterSet(name, description, indicator.Properties);
        }

        public static void ApplytSet(this TradeSystemInfo info, ParameterSet set)
        {
            // A set not listed among the owner's available sets is refused before any parameter
            // changes.
            if (info.ParameterSets[set.Id] == null)
                throw new DomainException("Cant find applying set in available sets");
            ApplySet(info.Properties, set);
        }

        public static void ApplytSet(this TradeSystem tradeSystem, ParameterSet set)
        {
            if (tradeSystem.Info.ParameterSets[set.Id] == null)
                throw new DomainException("Cant find applying set in available sets");
            ApplySet(tradeSystem.Properties, set);
        }

        public static void ApplytSet(this IndicatorInfo info, ParameterSet set)
        {
            if (info.ParameterSets[set.Id] == null)
                throw new DomainException("Cant find applying set in available sets");
            ApplySet(info.Properties, set);
        }

        public static void ApplytSet(this Indicator indicator, ParameterSet set)
        {
            if (indicator.Info.ParameterSets[set.Id] == null)
                throw new DomainException("Cant find applying set in available sets");
            ApplySet(indicator.Properties, set);
        }

        /// <summary>
        /// Goes through the state array instead of swapping the collection, so the target keeps its
        /// own ParameterCollection instance and only takes on the values.
        /// </summary>
        private static void ApplySet(ParameterCollection collection, ParameterSet set)
        {
            var state = ((IStateful<ParameterState[]>)set.Parameters).GetState();
            ((IStateful<ParameterState[]>)collection).SetState(state);
        }

        private static ParameterSet GetDefaultParameterSet(ParameterCollection collection)
        {
            // The clone keeps the new default set from sharing the live Properties collection with
            // its owner.
            return new ParameterSet((ParameterCollection)collection.Clone());
        }

        private static ParameterSet CreateParameterSet(string name, string description, ParameterCollection collection)
        {
            // The timestamp is taken with DateTime.UtcNow, so CreationDate is in UTC.
            return new ParameterSet(global::Model.DomainEntity.CheckNode(), name, description, DateTime.UtcNow, 
                (ParameterCollection)collection.Clone());
        }
    }
}
