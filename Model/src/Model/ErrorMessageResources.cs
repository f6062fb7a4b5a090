/*
 * Exposes localized error message strings as static read-only properties, each backed by one
 * lookup in a single shared ResourceManager. The manager is created on the first read of
 * ResourceManager and kept in resourceMan, and every property getter goes through it. Each getter
 * passes resourceCulture, which stays null until Culture is set; with null, the ResourceManager
 * uses the current thread's CurrentUICulture at the time of the call. The class keeps no copy of
 * any string, so each property read reflects the culture in force at that moment.
 */
namespace Model {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public sealed class ErrorMessageResources {
        
        /// <summary>
        /// Null until ResourceManager is first read; after that it holds the one instance used by
        /// every property getter.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Shared by all properties of this class and separate from the field of the same name in
        /// StrategyResources, so setting one class's Culture leaves the other unchanged.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// Internal, so no code outside the assembly can create an instance; all members are
        /// static, so an instance would carry nothing.
        /// </summary>
        internal ErrorMessageResources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                // Builds the manager only while the field is still null; every later read returns
                // the stored instance.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name comes from WindowTypeFunctionType.FreeDatabase(671), and the
                    // resources are searched in the assembly that defines this class. A missing
                    // resource set does not fail here; it surfaces as a
                    // MissingManifestResourceException when a string is first requested.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(WindowTypeFunctionType.FreeDatabase(671), typeof(ErrorMessageResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            // Returns null until something assigns it.
            get {
                return resourceCulture;
            }
            // Assigning null restores lookups under the thread's CurrentUICulture; the change
            // applies to the next property read, not to strings already returned.
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        /// Like every property below, reads one entry from ResourceManager under resourceCulture;
        /// GetString returns null when no entry with that name exists in the chosen culture or its
        /// fallbacks.
        /// </summary>
        public static string AuthorizationNotAllowed {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(742), resourceCulture);
            }
        }

        public static string BarLimitExceeded {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(789), resourceCulture);
            }
        }

        public static string BuildingBarNotFound {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(822), resourceCulture);
            }
        }

        /// <summary>
        /// Each getter goes through ResourceManager first, so reading any property is enough to
        /// create the shared manager; no separate initialization call is needed.
        /// </summary>
        public static string Connection {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(861), resourceCulture);
            }
        }

        public static string CreateSignalNotAllowed {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(882), resourceCulture);
            }
        }

        public static string Forbidden {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(927), resourceCulture);
            }
        }

        public static string GetSignalsNotAllowed {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(946), resourceCulture);
            }
        }

        public static string InstrumentNotActivated {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(987), resourceCulture);
            }
        }

        public static string InstrumentNotFound {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(1032), resourceCulture);
            }
        }

        /// <summary>
        /// The entry name is whatever WindowTypeFunctionType.FreeDatabase returns for the constant,
        /// not the property name, so renaming a property leaves the entry it reads unchanged.
        /// </summary>
        public static string InternalServerError {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(1069), resourceCulture);
            }
        }

        public static string InvalidBarsOrder {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(1108), resourceCulture);
            }
        }

        public static string InvalidBarsParameters {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(1141), resourceCulture);
            }
        }

        /// <summary>
        /// If the named entry exists but is not a string, GetString throws
        /// InvalidOperationException instead of returning null.
        /// </summary>
        public static string InvalidComment {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(1184), resourceCulture);
            }
        }

        public static string InvalidDateFormat {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(1213), resourceCulture);
            }
        }

        public static string InvalidExpiration {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(1248), resourceCulture);
            }
        }

        public static string InvalidInputParameter {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(1283), resourceCulture);
            }
        }

        public static string InvalidMagicNumber {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(1326), resourceCulture);
            }
        }

        /// <summary>
        /// Read anew on each access, so two reads separated by a change of Culture can return
        /// different text.
        /// </summary>
        public static string InvalidOrderType {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(1363), resourceCulture);
            }
        }

        public static string InvalidPrice {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(1396), resourceCulture);
            }
        }

        public static string InvalidStopLoss {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(1421), resourceCulture);
            }
        }

        public static string InvalidTakeProfit {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(1452), resourceCulture);
            }
        }

        public static string InvalidTimeFrame {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(1487), resourceCulture);
            }
        }

        public static string InvalidTradeSystemId {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(1520), resourceCulture);
            }
        }

        public static string InvalidTradeSystemSessionId {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(1561), resourceCulture);
            }
        }

        /// <summary>
        /// If the resource set for the requested culture lacks this entry, ResourceManager falls
        /// back toward the neutral culture's resources before returning null.
        /// </summary>
        public static string InvalidVolume {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(1616), resourceCulture);
            }
        }

        public static string LimitOrders {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(1643), resourceCulture);
            }
        }

        public static string LimitVolume {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(1666), resourceCulture);
            }
        }

        public static string MarketClosed {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(1689), resourceCulture);
            }
        }

        /// <summary>
        /// The culture argument is read from the static field at call time, so a Culture set by one
        /// thread affects reads made by every other thread through this class.
        /// </summary>
        public static string MaximumAllowableBalanceExceeded {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(1714), resourceCulture);
            }
        }

        public static string NoChanges {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(1777), resourceCulture);
            }
        }

        public static string NoConnectionWithServer {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(1796), resourceCulture);
            }
        }

        public static string NoErrors {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(1841), resourceCulture);
            }
        }

        public static string NoMoney {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(1858), resourceCulture);
            }
        }

        public static string OperationCanceled {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(1873), resourceCulture);
            }
        }

        public static string OrderChanged {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(1908), resourceCulture);
            }
        }

        public static string PositionCantBeModified {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(1933), resourceCulture);
            }
        }

        public static string PriceChanged {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(1978), resourceCulture);
            }
        }

        public static string PriceOff {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(2003), resourceCulture);
            }
        }

        /// <summary>
        /// GetString returns the entry as it is stored; nothing here trims, formats or checks it.
        /// </summary>
        public static string Reject {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(2020), resourceCulture);
            }
        }

        public static string ServerDisablesAt {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(2033), resourceCulture);
            }
        }

        public static string SessionNotFound {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(2066), resourceCulture);
            }
        }

        public static string SignalNotFound {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(2097), resourceCulture);
            }
        }

        public static string Timeout {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(2126), resourceCulture);
            }
        }

        public static string TooManyRequests {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(2141), resourceCulture);
            }
        }

        public static string TradeAccountsNotFound {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(2172), resourceCulture);
            }
        }

        public static string TradeDisabled {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(2215), resourceCulture);
            }
        }

        public static string Unauthorized {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(2242), resourceCulture);
            }
        }

        /// <summary>
        /// Like the others, returns null rather than throwing when the resource set is found but
        /// this entry is absent.
        /// </summary>
        public static string UnknownError {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(2267), resourceCulture);
            }
        }
    }
}
