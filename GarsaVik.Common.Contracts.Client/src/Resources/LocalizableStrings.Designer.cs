namespace GarsaVik.Common.Contracts.Client.Resources
{
    using System;
    using System.Collections.Concurrent;
    using System.ComponentModel.Composition;
    using System.Globalization;
    using System.Resources;
    using GarsaVik.Common.Contracts.Client.Global;
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public class LocalizableStrings
    {
        private static ResourceManager _resourceManager;

        private static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(_resourceManager, null))
                {
                    _resourceManager = new ResourceManager(typeof(LocalizableStrings).FullName, typeof(LocalizableStrings).Assembly);
                }

                return _resourceManager;
            }
        }

        private static ILocalizationContext _localizationContext;

        [Import]
        private ILocalizationContext LocalizationContext
        {
            set
            {
                _localizationContext = value;
            }
        }

        private static readonly Lazy<ConcurrentDictionary<Tuple<string, int>, string>> _resourceStringsCache =
            new Lazy<ConcurrentDictionary<Tuple<string, int>, string>>();

        private static ConcurrentDictionary<Tuple<string, int>, string> ResourceStringsCache { get { return _resourceStringsCache.Value; } }

        public static string GetLocalizedTypeName(Type type)
        {
            return type.Name;
        }

        /// <summary>
        /// Возвращает локализованную строку с уникальным идентификатором name. 
        /// </summary>
        public static string GetString(string name)
        {
            int lcid = _localizationContext.GetLCID();
            string result;
            var key = Tuple.Create(name, lcid);
            if (ResourceStringsCache.TryGetValue(key, out result))
            {
                return result;
            }
            result = ResourceManager.GetString(name, new CultureInfo(lcid));
            ResourceStringsCache.TryAdd(key, result);
            return result;
        }

        /// <summary>
        ///   Looks up a localized string similar to Validation error.
        /// </summary>
        public static string ValidationError
        {
            get
            {
                return GetString("ValidationError");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The comment length violate the max comment length.
        /// </summary>
        public static string OrderCommentsLengthViolated
        {
            get
            {
                return GetString("OrderCommentsLengthViolated");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The reject reason length violate the max reject reason length.
        /// </summary>
        public static string RejectReasonLengthViolated
        {
            get
            {
                return GetString("RejectReasonLengthViolated");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Commissions can only be defined if the attached instrument has either a monetary (e.g. cash amount) or a percent commission type.
        /// </summary>
        public static string TradeConditionCommissionConstraint
        {
            get
            {
                return GetString("TradeConditionCommissionConstraint");
            }
        }
    }
}
