/*
 * Exposes localized strings whose property names all carry the LR_ prefix, each read through one
 * ResourceManager kept in resourceMan. The manager is built on the first read of ResourceManager,
 * using the base name from WindowTypeFunctionType.FreeDatabase(2292) and the assembly that defines
 * this class. Every getter then asks that manager for one entry under resourceCulture. Culture and
 * resourceCulture belong to this class alone, so they can be set apart from ErrorMessageResources.
 * No string is stored here, and each property read is a fresh lookup.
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
    public sealed class StrategyResources {
        
        /// <summary>
        /// Null until ResourceManager is first read, then reused by every getter.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Passed to each GetString call; its initial value, null, leaves the choice to the calling
        /// thread's CurrentUICulture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// The constructor is internal and there are no instance members, so the class is used only
        /// through its static properties.
        /// </summary>
        internal StrategyResources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                // The manager is constructed only while the field is null, so the first read fixes
                // its base name and assembly.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // GetString throws MissingManifestResourceException if no resource set with
                    // this base name is found for the culture or the neutral fallback; a set that
                    // is found but lacks the entry yields null instead.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(WindowTypeFunctionType.FreeDatabase(2292), typeof(StrategyResources).Assembly);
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
            get {
                return resourceCulture;
            }
            // The new value takes effect on the next property read and changes nothing already
            // returned.
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        /// Each LR_ property performs one lookup whose entry name comes from
        /// WindowTypeFunctionType.FreeDatabase with its own constant; the property name itself
        /// plays no part in the lookup.
        /// </summary>
        public static string LR_Apply_to {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(2347), resourceCulture);
            }
        }


        /// <summary>
        /// This property and the next pass different constants to the same lookup; which entry each
        /// reads depends only on that constant.
        /// </summary>
        public static string LR_Current_quote_higher_than_moving_average {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(2370), resourceCulture);
            }
        }


        public static string LR_Current_quote_lower_than_moving_average {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(2457), resourceCulture);
            }
        }


        public static string LR_Down {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(2542), resourceCulture);
            }
        }

        /// <summary>
        /// Reading any of these properties also creates the shared manager if it does not yet
        /// exist.
        /// </summary>
        public static string LR_Fast_EMA {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(2557), resourceCulture);
            }
        }


        public static string LR_Fisher {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(2580), resourceCulture);
            }
        }


        public static string LR_Generated_signals {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(2599), resourceCulture);
            }
        }


        /// <summary>
        /// Names in this file keep their mixed capitalization, as in
        /// LR_indicator_and_MACD_up_to_down_intersection below; callers must match each name
        /// exactly, since C# member names are case-sensitive.
        /// </summary>
        public static string LR_Indicator_and_MACD_signal_down_to_up_intersection {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(2640), resourceCulture);
            }
        }


        public static string LR_indicator_and_MACD_up_to_down_intersection {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(2745), resourceCulture);
            }
        }


        public static string LR_Indicatorr_for_analysis_not_selected_change_TS_parameters {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(2836), resourceCulture);
            }
        }


        public static string LR_indicators_parameters {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(2957), resourceCulture);
            }
        }


        /// <summary>
        /// Renaming a property such as this one changes only how callers refer to it; the entry it
        /// reads stays tied to its constant.
        /// </summary>
        public static string LR_Intersection_slow_ma_with_fast_ma_down_to_up {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(3006), resourceCulture);
            }
        }


        public static string LR_Intersection_slow_ma_with_fast_ma_up_to_down {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(3101), resourceCulture);
            }
        }


        public static string LR_Intersection_zero_line_with_indicator_line_down_to_up {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(3196), resourceCulture);
            }
        }


        public static string LR_Intersection_zero_line_with_indicator_line_up_to_down {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(3309), resourceCulture);
            }
        }


        public static string LR_Invalid_lot_value {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(3422), resourceCulture);
            }
        }


        /// <summary>
        /// LR_Jaws, LR_Teeth and LR_Lips each come with a _Period and a _Shift property, nine
        /// lookups in all, each with its own constant.
        /// </summary>
        public static string LR_Jaws {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(3463), resourceCulture);
            }
        }


        public static string LR_Jaws_Period {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(3478), resourceCulture);
            }
        }


        public static string LR_Jaws_Shift {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(3507), resourceCulture);
            }
        }

        /// <summary>
        /// The LR_K_ properties that start here form a group of six lookups; like all others here,
        /// they differ only in the constant they pass.
        /// </summary>
        public static string LR_K_and_d_lines_down_to_lower_than_80_percents {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(3534), resourceCulture);
            }
        }


        public static string LR_K_and_D_lines_up_to_higher_80_than_down_to_lower_80_percents {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(3629), resourceCulture);
            }
        }


        public static string LR_K_and_d_lines_up_to_higher_than_20_percents {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(3756), resourceCulture);
            }
        }


        public static string LR_K_line_down_to_lower_than_D_Line_up_to_down {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(3849), resourceCulture);
            }
        }


        public static string LR_K_line_up_to_higher_than_line_D_down_to_up {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(3942), resourceCulture);
            }
        }


        public static string LR_K_lines_down_to_lower_20_than_up_to_higher_80_percents {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(4033), resourceCulture);
            }
        }


        public static string LR_Lips {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(4148), resourceCulture);
            }
        }


        public static string LR_Lips_Period {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(4163), resourceCulture);
            }
        }


        public static string LR_Lips_Shift {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(4192), resourceCulture);
            }
        }

        /// <summary>
        /// LR_Lot, LR_Lot_maximum_value and LR_Lot_minimum_value are three independent lookups;
        /// nothing here relates their texts to each other.
        /// </summary>
        public static string LR_Lot {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(4219), resourceCulture);
            }
        }


        public static string LR_Lot_maximum_value {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(4232), resourceCulture);
            }
        }


        public static string LR_Lot_minimum_value {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(4273), resourceCulture);
            }
        }


        /// <summary>
        /// LR_Ma1, LR_Ma1Method and LR_Ma1Period are mirrored by LR_Ma2, LR_Ma2Method and
        /// LR_Ma2Period, and each of the six passes its own constant.
        /// </summary>
        public static string LR_Ma1 {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(4314), resourceCulture);
            }
        }


        public static string LR_Ma1Method {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(4327), resourceCulture);
            }
        }


        public static string LR_Ma1Period {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(4352), resourceCulture);
            }
        }


        public static string LR_Ma2 {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(4377), resourceCulture);
            }
        }


        public static string LR_Ma2Method {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(4390), resourceCulture);
            }
        }


        public static string LR_Ma2Period {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(4415), resourceCulture);
            }
        }


        /// <summary>
        /// Takes no parameters, so the returned text varies only with the culture and the stored
        /// resources.
        /// </summary>
        public static string LR_MACD_indicator_parameters {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(4440), resourceCulture);
            }
        }


        public static string LR_MACD_SMA {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(4497), resourceCulture);
            }
        }


        /// <summary>
        /// GetString matches entry names case-sensitively by default, so each entry must be stored
        /// under exactly the name the lookup supplies.
        /// </summary>
        public static string LR_Main {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(4520), resourceCulture);
            }
        }


        public static string LR_Max {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(4535), resourceCulture);
            }
        }


        public static string LR_Method {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(4548), resourceCulture);
            }
        }


        public static string LR_Min {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(4567), resourceCulture);
            }
        }


        public static string LR_Moving_average_strategy {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(4580), resourceCulture);
            }
        }


        public static string LR_Order_properties {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(4633), resourceCulture);
            }
        }


        /// <summary>
        /// If a culture-specific resource set lacks this entry, the lookup falls back toward the
        /// neutral resources before returning null.
        /// </summary>
        public static string LR_Period {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(4672), resourceCulture);
            }
        }


        public static string LR_Period_D {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(4691), resourceCulture);
            }
        }


        public static string LR_Period_K {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(4714), resourceCulture);
            }
        }


        public static string LR_Points {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(4737), resourceCulture);
            }
        }


        /// <summary>
        /// After Culture changes, the same property can return text in a different language on its
        /// next read.
        /// </summary>
        public static string LR_Position_closed_by_inverse_signal {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(4756), resourceCulture);
            }
        }


        public static string LR_Position_closing_on_inverse_signal {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(4829), resourceCulture);
            }
        }


        public static string LR_Position_type {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(4904), resourceCulture);
            }
        }


        /// <summary>
        /// A found entry whose value is not a string makes GetString throw
        /// InvalidOperationException instead of returning null.
        /// </summary>
        public static string LR_Price {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(4937), resourceCulture);
            }
        }


        public static string LR_Price_Mode {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(4954), resourceCulture);
            }
        }


        /// <summary>
        /// The three LR_Sample_ properties read separate entries; no code here ties them to any
        /// indicator calculation.
        /// </summary>
        public static string LR_Sample_Alligator {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(4981), resourceCulture);
            }
        }


        public static string LR_Sample_Fisher_Transform_Oscillator {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(5020), resourceCulture);
            }
        }


        public static string LR_Sample_Money_Flow_Index {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(5095), resourceCulture);
            }
        }


        /// <summary>
        /// Strings are returned exactly as stored; any formatting or substitution is left to the
        /// caller.
        /// </summary>
        public static string LR_Shift {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(5148), resourceCulture);
            }
        }


        public static string LR_Slow_EMA {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(5165), resourceCulture);
            }
        }


        public static string LR_Slowdown {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(5188), resourceCulture);
            }
        }


        public static string LR_Stochastic_indicator_parameters {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(5211), resourceCulture);
            }
        }


        public static string LR_Stochastic_strategy {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(5280), resourceCulture);
            }
        }


        /// <summary>
        /// LR_Stop_Loss and LR_Take_Profit are read like every other entry; nothing here connects
        /// them to the stop-loss and take-profit conversions in ExecutionRuleExtensions.
        /// </summary>
        public static string LR_Stop_Loss {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(5325), resourceCulture);
            }
        }


        public static string LR_Take_Profit {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(5350), resourceCulture);
            }
        }


        public static string LR_Teeth {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(5379), resourceCulture);
            }
        }


        public static string LR_Teeth_Period {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(5396), resourceCulture);
            }
        }


        public static string LR_Teeth_Shift {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(5427), resourceCulture);
            }
        }


        public static string LR_Trade_strategy_initalization {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(5456), resourceCulture);
            }
        }


        public static string LR_Trading_strategy_MACD {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(5519), resourceCulture);
            }
        }


        /// <summary>
        /// Because resourceCulture is static, setting Culture from one thread changes the culture
        /// used by reads on every thread.
        /// </summary>
        public static string LR_Up {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(5568), resourceCulture);
            }
        }


        /// <summary>
        /// LR_Use_First_MA, LR_Use_moving_average_1, LR_Use_moving_average_2 and LR_Use_Second_MA
        /// are four separate lookups with separate constants.
        /// </summary>
        public static string LR_Use_First_MA {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(5579), resourceCulture);
            }
        }


        public static string LR_Use_moving_average_1 {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(5610), resourceCulture);
            }
        }


        public static string LR_Use_moving_average_2 {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(5657), resourceCulture);
            }
        }


        /// <summary>
        /// Last property; like the rest, it returns null when the manager finds the resource set
        /// but no entry under the given name.
        /// </summary>
        public static string LR_Use_Second_MA {
            get {
                return ResourceManager.GetString(WindowTypeFunctionType.FreeDatabase(5704), resourceCulture);
            }
        }
    }
}
