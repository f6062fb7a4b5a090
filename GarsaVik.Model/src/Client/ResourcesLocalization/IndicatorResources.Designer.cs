namespace GarsaVik.Model.Client.ResourcesLocalization {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class IndicatorResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal IndicatorResources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GarsaVik.Model.Client.ResourcesLocalization.IndicatorResources", typeof(IndicatorResources).Assembly);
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
            set {
                resourceCulture = value;
            }
        }
        
        public static string AcceleratorOscillator_Description {
            get {
                return ResourceManager.GetString("AcceleratorOscillator_Description", resourceCulture);
            }
        }
        
        public static string AcceleratorOscillator_Name {
            get {
                return ResourceManager.GetString("AcceleratorOscillator_Name", resourceCulture);
            }
        }
        
        public static string AcceleratorOscillator_Series_Down {
            get {
                return ResourceManager.GetString("AcceleratorOscillator_Series_Down", resourceCulture);
            }
        }
        
        public static string AcceleratorOscillator_Series_Up {
            get {
                return ResourceManager.GetString("AcceleratorOscillator_Series_Up", resourceCulture);
            }
        }
        
        public static string AccumulationDistribution_Description {
            get {
                return ResourceManager.GetString("AccumulationDistribution_Description", resourceCulture);
            }
        }
        
        public static string AccumulationDistribution_Name {
            get {
                return ResourceManager.GetString("AccumulationDistribution_Name", resourceCulture);
            }
        }
        
        public static string Alligator_Description {
            get {
                return ResourceManager.GetString("Alligator_Description", resourceCulture);
            }
        }
        
        public static string Alligator_Name {
            get {
                return ResourceManager.GetString("Alligator_Name", resourceCulture);
            }
        }
        
        public static string Alligator_Parameter_JawsPeriod {
            get {
                return ResourceManager.GetString("Alligator_Parameter_JawsPeriod", resourceCulture);
            }
        }
        
        public static string Alligator_Parameter_JawsShift {
            get {
                return ResourceManager.GetString("Alligator_Parameter_JawsShift", resourceCulture);
            }
        }
        
        public static string Alligator_Parameter_LipsPeriod {
            get {
                return ResourceManager.GetString("Alligator_Parameter_LipsPeriod", resourceCulture);
            }
        }
        
        public static string Alligator_Parameter_LipsShift {
            get {
                return ResourceManager.GetString("Alligator_Parameter_LipsShift", resourceCulture);
            }
        }
        
        public static string Alligator_Parameter_TeethPeriod {
            get {
                return ResourceManager.GetString("Alligator_Parameter_TeethPeriod", resourceCulture);
            }
        }
        
        public static string Alligator_Parameter_TeethShift {
            get {
                return ResourceManager.GetString("Alligator_Parameter_TeethShift", resourceCulture);
            }
        }
        
        public static string Alligator_Series_Jaws {
            get {
                return ResourceManager.GetString("Alligator_Series_Jaws", resourceCulture);
            }
        }
        
        public static string Alligator_Series_Lips {
            get {
                return ResourceManager.GetString("Alligator_Series_Lips", resourceCulture);
            }
        }
        
        public static string Alligator_Series_Teeth {
            get {
                return ResourceManager.GetString("Alligator_Series_Teeth", resourceCulture);
            }
        }
        
        public static string Aroon_Description {
            get {
                return ResourceManager.GetString("Aroon_Description", resourceCulture);
            }
        }
        
        public static string Aroon_Name {
            get {
                return ResourceManager.GetString("Aroon_Name", resourceCulture);
            }
        }
        
        public static string Aroon_Series_Bottom {
            get {
                return ResourceManager.GetString("Aroon_Series_Bottom", resourceCulture);
            }
        }
        
        public static string Aroon_Series_Top {
            get {
                return ResourceManager.GetString("Aroon_Series_Top", resourceCulture);
            }
        }
        
        public static string AroonOscillator_Description {
            get {
                return ResourceManager.GetString("AroonOscillator_Description", resourceCulture);
            }
        }
        
        public static string AroonOscillator_Name {
            get {
                return ResourceManager.GetString("AroonOscillator_Name", resourceCulture);
            }
        }
        
        public static string AverageDirectionalMovement_Description {
            get {
                return ResourceManager.GetString("AverageDirectionalMovement_Description", resourceCulture);
            }
        }
        
        public static string AverageDirectionalMovement_Name {
            get {
                return ResourceManager.GetString("AverageDirectionalMovement_Name", resourceCulture);
            }
        }
        
        public static string AverageDirectionalMovement_Series_NegativeDI {
            get {
                return ResourceManager.GetString("AverageDirectionalMovement_Series_NegativeDI", resourceCulture);
            }
        }
        
        public static string AverageDirectionalMovement_Series_PositiveDI {
            get {
                return ResourceManager.GetString("AverageDirectionalMovement_Series_PositiveDI", resourceCulture);
            }
        }
        
        public static string AverageTrueRange_Description {
            get {
                return ResourceManager.GetString("AverageTrueRange_Description", resourceCulture);
            }
        }
        
        public static string AverageTrueRange_Name {
            get {
                return ResourceManager.GetString("AverageTrueRange_Name", resourceCulture);
            }
        }
        
        public static string AwesomeOscillator_Description {
            get {
                return ResourceManager.GetString("AwesomeOscillator_Description", resourceCulture);
            }
        }
        
        public static string AwesomeOscillator_Name {
            get {
                return ResourceManager.GetString("AwesomeOscillator_Name", resourceCulture);
            }
        }
        
        public static string AwesomeOscillator_Series_Down {
            get {
                return ResourceManager.GetString("AwesomeOscillator_Series_Down", resourceCulture);
            }
        }
        
        public static string AwesomeOscillator_Series_Up {
            get {
                return ResourceManager.GetString("AwesomeOscillator_Series_Up", resourceCulture);
            }
        }
        
        public static string BearsPower_Description {
            get {
                return ResourceManager.GetString("BearsPower_Description", resourceCulture);
            }
        }
        
        public static string BearsPower_Name {
            get {
                return ResourceManager.GetString("BearsPower_Name", resourceCulture);
            }
        }
        
        public static string BollingerBands_Description {
            get {
                return ResourceManager.GetString("BollingerBands_Description", resourceCulture);
            }
        }
        
        public static string BollingerBands_Name {
            get {
                return ResourceManager.GetString("BollingerBands_Name", resourceCulture);
            }
        }
        
        public static string BollingerBands_Parameter_Deviation {
            get {
                return ResourceManager.GetString("BollingerBands_Parameter_Deviation", resourceCulture);
            }
        }
        
        public static string BollingerBands_Series_Bottom {
            get {
                return ResourceManager.GetString("BollingerBands_Series_Bottom", resourceCulture);
            }
        }
        
        public static string BollingerBands_Series_Middle {
            get {
                return ResourceManager.GetString("BollingerBands_Series_Middle", resourceCulture);
            }
        }
        
        public static string BollingerBands_Series_Top {
            get {
                return ResourceManager.GetString("BollingerBands_Series_Top", resourceCulture);
            }
        }
        
        public static string BullsPower_Description {
            get {
                return ResourceManager.GetString("BullsPower_Description", resourceCulture);
            }
        }
        
        public static string BullsPower_Name {
            get {
                return ResourceManager.GetString("BullsPower_Name", resourceCulture);
            }
        }
        
        public static string CamarillaPivot_H1_Series {
            get {
                return ResourceManager.GetString("CamarillaPivot_H1_Series", resourceCulture);
            }
        }
        
        public static string CamarillaPivot_H2_Series {
            get {
                return ResourceManager.GetString("CamarillaPivot_H2_Series", resourceCulture);
            }
        }
        
        public static string CamarillaPivot_H3_Series {
            get {
                return ResourceManager.GetString("CamarillaPivot_H3_Series", resourceCulture);
            }
        }
        
        public static string CamarillaPivot_H4_Series {
            get {
                return ResourceManager.GetString("CamarillaPivot_H4_Series", resourceCulture);
            }
        }
        
        public static string CamarillaPivot_H5_Series {
            get {
                return ResourceManager.GetString("CamarillaPivot_H5_Series", resourceCulture);
            }
        }
        
        public static string CamarillaPivot_L1_Series {
            get {
                return ResourceManager.GetString("CamarillaPivot_L1_Series", resourceCulture);
            }
        }
        
        public static string CamarillaPivot_L2_Series {
            get {
                return ResourceManager.GetString("CamarillaPivot_L2_Series", resourceCulture);
            }
        }
        
        public static string CamarillaPivot_L3_Series {
            get {
                return ResourceManager.GetString("CamarillaPivot_L3_Series", resourceCulture);
            }
        }
        
        public static string CamarillaPivot_L4_Series {
            get {
                return ResourceManager.GetString("CamarillaPivot_L4_Series", resourceCulture);
            }
        }
        
        public static string CamarillaPivot_L5_Series {
            get {
                return ResourceManager.GetString("CamarillaPivot_L5_Series", resourceCulture);
            }
        }
        
        public static string CamarillaPivot_Name {
            get {
                return ResourceManager.GetString("CamarillaPivot_Name", resourceCulture);
            }
        }
        
        public static string ChaikinOscillator_Description {
            get {
                return ResourceManager.GetString("ChaikinOscillator_Description", resourceCulture);
            }
        }
        
        public static string ChaikinOscillator_Name {
            get {
                return ResourceManager.GetString("ChaikinOscillator_Name", resourceCulture);
            }
        }
        
        public static string ChaikinVolatility_Description {
            get {
                return ResourceManager.GetString("ChaikinVolatility_Description", resourceCulture);
            }
        }
        
        public static string ChaikinVolatility_Name {
            get {
                return ResourceManager.GetString("ChaikinVolatility_Name", resourceCulture);
            }
        }
        
        public static string ChaikinVolatility_Parameter_EmaPeriod {
            get {
                return ResourceManager.GetString("ChaikinVolatility_Parameter_EmaPeriod", resourceCulture);
            }
        }
        
        public static string CommodityChannelIndex_Description {
            get {
                return ResourceManager.GetString("CommodityChannelIndex_Description", resourceCulture);
            }
        }
        
        public static string CommodityChannelIndex_Name {
            get {
                return ResourceManager.GetString("CommodityChannelIndex_Name", resourceCulture);
            }
        }
        
        public static string DeMarker_Description {
            get {
                return ResourceManager.GetString("DeMarker_Description", resourceCulture);
            }
        }
        
        public static string DeMarker_Name {
            get {
                return ResourceManager.GetString("DeMarker_Name", resourceCulture);
            }
        }
        
        public static string DetrendedPriceOscillator_Description {
            get {
                return ResourceManager.GetString("DetrendedPriceOscillator_Description", resourceCulture);
            }
        }
        
        public static string DetrendedPriceOscillator_Name {
            get {
                return ResourceManager.GetString("DetrendedPriceOscillator_Name", resourceCulture);
            }
        }
        
        public static string EaseOfMovement_Description {
            get {
                return ResourceManager.GetString("EaseOfMovement_Description", resourceCulture);
            }
        }
        
        public static string EaseOfMovement_Name {
            get {
                return ResourceManager.GetString("EaseOfMovement_Name", resourceCulture);
            }
        }
        
        public static string EaseOfMovement_Parameter_Multiplier {
            get {
                return ResourceManager.GetString("EaseOfMovement_Parameter_Multiplier", resourceCulture);
            }
        }
        
        public static string Envelopes_Description {
            get {
                return ResourceManager.GetString("Envelopes_Description", resourceCulture);
            }
        }
        
        public static string Envelopes_Name {
            get {
                return ResourceManager.GetString("Envelopes_Name", resourceCulture);
            }
        }
        
        public static string Envelopes_Parameter_Deviation {
            get {
                return ResourceManager.GetString("Envelopes_Parameter_Deviation", resourceCulture);
            }
        }
        
        public static string Envelopes_Series_Bottom {
            get {
                return ResourceManager.GetString("Envelopes_Series_Bottom", resourceCulture);
            }
        }
        
        public static string Envelopes_Series_Top {
            get {
                return ResourceManager.GetString("Envelopes_Series_Top", resourceCulture);
            }
        }
        
        public static string FisherTransformOscillator_Description {
            get {
                return ResourceManager.GetString("FisherTransformOscillator_Description", resourceCulture);
            }
        }
        
        public static string FisherTransformOscillator_Name {
            get {
                return ResourceManager.GetString("FisherTransformOscillator_Name", resourceCulture);
            }
        }
        
        public static string FisherTransformOscillator_Parameter_Ma1Method {
            get {
                return ResourceManager.GetString("FisherTransformOscillator_Parameter_Ma1Method", resourceCulture);
            }
        }
        
        public static string FisherTransformOscillator_Parameter_Ma1Period {
            get {
                return ResourceManager.GetString("FisherTransformOscillator_Parameter_Ma1Period", resourceCulture);
            }
        }
        
        public static string FisherTransformOscillator_Parameter_Ma2Method {
            get {
                return ResourceManager.GetString("FisherTransformOscillator_Parameter_Ma2Method", resourceCulture);
            }
        }
        
        public static string FisherTransformOscillator_Parameter_Ma2Period {
            get {
                return ResourceManager.GetString("FisherTransformOscillator_Parameter_Ma2Period", resourceCulture);
            }
        }
        
        public static string FisherTransformOscillator_Series_Down {
            get {
                return ResourceManager.GetString("FisherTransformOscillator_Series_Down", resourceCulture);
            }
        }
        
        public static string FisherTransformOscillator_Series_Fisher {
            get {
                return ResourceManager.GetString("FisherTransformOscillator_Series_Fisher", resourceCulture);
            }
        }
        
        public static string FisherTransformOscillator_Series_Ma1 {
            get {
                return ResourceManager.GetString("FisherTransformOscillator_Series_Ma1", resourceCulture);
            }
        }
        
        public static string FisherTransformOscillator_Series_Ma2 {
            get {
                return ResourceManager.GetString("FisherTransformOscillator_Series_Ma2", resourceCulture);
            }
        }
        
        public static string FisherTransformOscillator_Series_Up {
            get {
                return ResourceManager.GetString("FisherTransformOscillator_Series_Up", resourceCulture);
            }
        }
        
        public static string ForceIndex_Description {
            get {
                return ResourceManager.GetString("ForceIndex_Description", resourceCulture);
            }
        }
        
        public static string ForceIndex_Name {
            get {
                return ResourceManager.GetString("ForceIndex_Name", resourceCulture);
            }
        }
        
        public static string Fractals_Description {
            get {
                return ResourceManager.GetString("Fractals_Description", resourceCulture);
            }
        }
        
        public static string Fractals_Name {
            get {
                return ResourceManager.GetString("Fractals_Name", resourceCulture);
            }
        }
        
        public static string Fractals_Series_Bottom {
            get {
                return ResourceManager.GetString("Fractals_Series_Bottom", resourceCulture);
            }
        }
        
        public static string Fractals_Series_Top {
            get {
                return ResourceManager.GetString("Fractals_Series_Top", resourceCulture);
            }
        }
        
        public static string GatorOscillator_Description {
            get {
                return ResourceManager.GetString("GatorOscillator_Description", resourceCulture);
            }
        }
        
        public static string GatorOscillator_Name {
            get {
                return ResourceManager.GetString("GatorOscillator_Name", resourceCulture);
            }
        }
        
        public static string GatorOscillator_Series_NegativeDown {
            get {
                return ResourceManager.GetString("GatorOscillator_Series_NegativeDown", resourceCulture);
            }
        }
        
        public static string GatorOscillator_Series_NegativeUp {
            get {
                return ResourceManager.GetString("GatorOscillator_Series_NegativeUp", resourceCulture);
            }
        }
        
        public static string GatorOscillator_Series_PositiveDown {
            get {
                return ResourceManager.GetString("GatorOscillator_Series_PositiveDown", resourceCulture);
            }
        }
        
        public static string GatorOscillator_Series_PositiveUp {
            get {
                return ResourceManager.GetString("GatorOscillator_Series_PositiveUp", resourceCulture);
            }
        }
        
        public static string HeikenAshi_CloseSeries {
            get {
                return ResourceManager.GetString("HeikenAshi_CloseSeries", resourceCulture);
            }
        }
        
        public static string HeikenAshi_Description {
            get {
                return ResourceManager.GetString("HeikenAshi_Description", resourceCulture);
            }
        }
        
        public static string HeikenAshi_Name {
            get {
                return ResourceManager.GetString("HeikenAshi_Name", resourceCulture);
            }
        }
        
        public static string HeikenAshi_OpenSeries {
            get {
                return ResourceManager.GetString("HeikenAshi_OpenSeries", resourceCulture);
            }
        }
        
        public static string Ichimoku_Description {
            get {
                return ResourceManager.GetString("Ichimoku_Description", resourceCulture);
            }
        }
        
        public static string Ichimoku_Name {
            get {
                return ResourceManager.GetString("Ichimoku_Name", resourceCulture);
            }
        }
        
        public static string Ichimoku_Parameter_KijunSen {
            get {
                return ResourceManager.GetString("Ichimoku_Parameter_KijunSen", resourceCulture);
            }
        }
        
        public static string Ichimoku_Parameter_SenkouSpan {
            get {
                return ResourceManager.GetString("Ichimoku_Parameter_SenkouSpan", resourceCulture);
            }
        }
        
        public static string Ichimoku_Parameter_TankanSen {
            get {
                return ResourceManager.GetString("Ichimoku_Parameter_TankanSen", resourceCulture);
            }
        }
        
        public static string Ichimoku_Series_ChinkouSpan {
            get {
                return ResourceManager.GetString("Ichimoku_Series_ChinkouSpan", resourceCulture);
            }
        }
        
        public static string Ichimoku_Series_DownKumo {
            get {
                return ResourceManager.GetString("Ichimoku_Series_DownKumo", resourceCulture);
            }
        }
        
        public static string Ichimoku_Series_KijunSen {
            get {
                return ResourceManager.GetString("Ichimoku_Series_KijunSen", resourceCulture);
            }
        }
        
        public static string Ichimoku_Series_TankanSen {
            get {
                return ResourceManager.GetString("Ichimoku_Series_TankanSen", resourceCulture);
            }
        }
        
        public static string Ichimoku_Series_UpKumo {
            get {
                return ResourceManager.GetString("Ichimoku_Series_UpKumo", resourceCulture);
            }
        }
        
        public static string Indicator_Level_Max {
            get {
                return ResourceManager.GetString("Indicator_Level_Max", resourceCulture);
            }
        }
        
        public static string Indicator_Level_Min {
            get {
                return ResourceManager.GetString("Indicator_Level_Min", resourceCulture);
            }
        }
        
        public static string Indicator_Parameter_Method {
            get {
                return ResourceManager.GetString("Indicator_Parameter_Method", resourceCulture);
            }
        }
        
        public static string Indicator_Parameter_Period {
            get {
                return ResourceManager.GetString("Indicator_Parameter_Period", resourceCulture);
            }
        }
        
        public static string Indicator_Parameter_PriceMode {
            get {
                return ResourceManager.GetString("Indicator_Parameter_PriceMode", resourceCulture);
            }
        }
        
        public static string Indicator_Parameter_PricePair {
            get {
                return ResourceManager.GetString("Indicator_Parameter_PricePair", resourceCulture);
            }
        }
        
        public static string Indicator_Parameter_Shift {
            get {
                return ResourceManager.GetString("Indicator_Parameter_Shift", resourceCulture);
            }
        }
        
        public static string Indicator_Series_Main {
            get {
                return ResourceManager.GetString("Indicator_Series_Main", resourceCulture);
            }
        }
        
        public static string KeltnerChannel_Description {
            get {
                return ResourceManager.GetString("KeltnerChannel_Description", resourceCulture);
            }
        }
        
        public static string KeltnerChannel_Name {
            get {
                return ResourceManager.GetString("KeltnerChannel_Name", resourceCulture);
            }
        }
        
        public static string KeltnerChannel_Parameter_Deviation {
            get {
                return ResourceManager.GetString("KeltnerChannel_Parameter_Deviation", resourceCulture);
            }
        }
        
        public static string KeltnerChannel_Series_Lower {
            get {
                return ResourceManager.GetString("KeltnerChannel_Series_Lower", resourceCulture);
            }
        }
        
        public static string KeltnerChannel_Series_Middle {
            get {
                return ResourceManager.GetString("KeltnerChannel_Series_Middle", resourceCulture);
            }
        }
        
        public static string KeltnerChannel_Series_Upper {
            get {
                return ResourceManager.GetString("KeltnerChannel_Series_Upper", resourceCulture);
            }
        }
        
        public static string MACD_Description {
            get {
                return ResourceManager.GetString("MACD_Description", resourceCulture);
            }
        }
        
        public static string MACD_Name {
            get {
                return ResourceManager.GetString("MACD_Name", resourceCulture);
            }
        }
        
        public static string MACD_Parameter_FastEMAPeriod {
            get {
                return ResourceManager.GetString("MACD_Parameter_FastEMAPeriod", resourceCulture);
            }
        }
        
        public static string MACD_Parameter_SlowEMAPeriod {
            get {
                return ResourceManager.GetString("MACD_Parameter_SlowEMAPeriod", resourceCulture);
            }
        }
        
        public static string MACD_Parameter_SMAPeriod {
            get {
                return ResourceManager.GetString("MACD_Parameter_SMAPeriod", resourceCulture);
            }
        }
        
        public static string MACD_Series_Main {
            get {
                return ResourceManager.GetString("MACD_Series_Main", resourceCulture);
            }
        }
        
        public static string MACD_Series_Signal {
            get {
                return ResourceManager.GetString("MACD_Series_Signal", resourceCulture);
            }
        }
        
        public static string MarketFacilitationIndex_Description {
            get {
                return ResourceManager.GetString("MarketFacilitationIndex_Description", resourceCulture);
            }
        }
        
        public static string MarketFacilitationIndex_Name {
            get {
                return ResourceManager.GetString("MarketFacilitationIndex_Name", resourceCulture);
            }
        }
        
        public static string MarketFacilitationIndex_Series_MfiDownVolumeDown {
            get {
                return ResourceManager.GetString("MarketFacilitationIndex_Series_MfiDownVolumeDown", resourceCulture);
            }
        }
        
        public static string MarketFacilitationIndex_Series_MfiDownVolumeUp {
            get {
                return ResourceManager.GetString("MarketFacilitationIndex_Series_MfiDownVolumeUp", resourceCulture);
            }
        }
        
        public static string MarketFacilitationIndex_Series_MfiUpVolumeDown {
            get {
                return ResourceManager.GetString("MarketFacilitationIndex_Series_MfiUpVolumeDown", resourceCulture);
            }
        }
        
        public static string MarketFacilitationIndex_Series_MfiUpVolumeUp {
            get {
                return ResourceManager.GetString("MarketFacilitationIndex_Series_MfiUpVolumeUp", resourceCulture);
            }
        }
        
        public static string MassIndex_Description {
            get {
                return ResourceManager.GetString("MassIndex_Description", resourceCulture);
            }
        }
        
        public static string MassIndex_Name {
            get {
                return ResourceManager.GetString("MassIndex_Name", resourceCulture);
            }
        }
        
        public static string MassIndex_Parameter_PeriodEma {
            get {
                return ResourceManager.GetString("MassIndex_Parameter_PeriodEma", resourceCulture);
            }
        }
        
        public static string MassIndex_Parameter_PeriodEmaOfEma {
            get {
                return ResourceManager.GetString("MassIndex_Parameter_PeriodEmaOfEma", resourceCulture);
            }
        }
        
        public static string MassIndex_Parameter_PeriodSum {
            get {
                return ResourceManager.GetString("MassIndex_Parameter_PeriodSum", resourceCulture);
            }
        }
        
        public static string Momentum_Description {
            get {
                return ResourceManager.GetString("Momentum_Description", resourceCulture);
            }
        }
        
        public static string Momentum_Name {
            get {
                return ResourceManager.GetString("Momentum_Name", resourceCulture);
            }
        }
        
        public static string MoneyFlowIndex_Description {
            get {
                return ResourceManager.GetString("MoneyFlowIndex_Description", resourceCulture);
            }
        }
        
        public static string MoneyFlowIndex_Name {
            get {
                return ResourceManager.GetString("MoneyFlowIndex_Name", resourceCulture);
            }
        }
        
        public static string MovingAverage_Description {
            get {
                return ResourceManager.GetString("MovingAverage_Description", resourceCulture);
            }
        }
        
        public static string MovingAverage_Name {
            get {
                return ResourceManager.GetString("MovingAverage_Name", resourceCulture);
            }
        }
        
        public static string MovingAverageOfOscillator_Description {
            get {
                return ResourceManager.GetString("MovingAverageOfOscillator_Description", resourceCulture);
            }
        }
        
        public static string MovingAverageOfOscillator_Name {
            get {
                return ResourceManager.GetString("MovingAverageOfOscillator_Name", resourceCulture);
            }
        }
        
        public static string OnBalanceVolume_Description {
            get {
                return ResourceManager.GetString("OnBalanceVolume_Description", resourceCulture);
            }
        }
        
        public static string OnBalanceVolume_Name {
            get {
                return ResourceManager.GetString("OnBalanceVolume_Name", resourceCulture);
            }
        }
        
        public static string ParabolicSar_CoefStep {
            get {
                return ResourceManager.GetString("ParabolicSar_CoefStep", resourceCulture);
            }
        }
        
        public static string ParabolicSar_Description {
            get {
                return ResourceManager.GetString("ParabolicSar_Description", resourceCulture);
            }
        }
        
        public static string ParabolicSar_MaxCoef {
            get {
                return ResourceManager.GetString("ParabolicSar_MaxCoef", resourceCulture);
            }
        }
        
        public static string ParabolicSar_Name {
            get {
                return ResourceManager.GetString("ParabolicSar_Name", resourceCulture);
            }
        }
        
        public static string Pivot_Description {
            get {
                return ResourceManager.GetString("Pivot_Description", resourceCulture);
            }
        }
        
        public static string Pivot_Method_Caption {
            get {
                return ResourceManager.GetString("Pivot_Method_Caption", resourceCulture);
            }
        }
        
        public static string Pivot_Name {
            get {
                return ResourceManager.GetString("Pivot_Name", resourceCulture);
            }
        }
        
        public static string Pivot_Resistance_Series_Lower {
            get {
                return ResourceManager.GetString("Pivot_Resistance_Series_Lower", resourceCulture);
            }
        }
        
        public static string Pivot_Resistance_Series_Middle {
            get {
                return ResourceManager.GetString("Pivot_Resistance_Series_Middle", resourceCulture);
            }
        }
        
        public static string Pivot_Resistance_Series_R4 {
            get {
                return ResourceManager.GetString("Pivot_Resistance_Series_R4", resourceCulture);
            }
        }
        
        public static string Pivot_Resistance_Series_Upper {
            get {
                return ResourceManager.GetString("Pivot_Resistance_Series_Upper", resourceCulture);
            }
        }
        
        public static string Pivot_Series {
            get {
                return ResourceManager.GetString("Pivot_Series", resourceCulture);
            }
        }
        
        public static string Pivot_Support_Series_Lower {
            get {
                return ResourceManager.GetString("Pivot_Support_Series_Lower", resourceCulture);
            }
        }
        
        public static string Pivot_Support_Series_Middle {
            get {
                return ResourceManager.GetString("Pivot_Support_Series_Middle", resourceCulture);
            }
        }
        
        public static string Pivot_Support_Series_S4 {
            get {
                return ResourceManager.GetString("Pivot_Support_Series_S4", resourceCulture);
            }
        }
        
        public static string Pivot_Support_Series_Upper {
            get {
                return ResourceManager.GetString("Pivot_Support_Series_Upper", resourceCulture);
            }
        }
        
        public static string PriceChannel_Description {
            get {
                return ResourceManager.GetString("PriceChannel_Description", resourceCulture);
            }
        }
        
        public static string PriceChannel_Name {
            get {
                return ResourceManager.GetString("PriceChannel_Name", resourceCulture);
            }
        }
        
        public static string PriceChannel_Series_Lower {
            get {
                return ResourceManager.GetString("PriceChannel_Series_Lower", resourceCulture);
            }
        }
        
        public static string PriceChannel_Series_Middle {
            get {
                return ResourceManager.GetString("PriceChannel_Series_Middle", resourceCulture);
            }
        }
        
        public static string PriceChannel_Series_Upper {
            get {
                return ResourceManager.GetString("PriceChannel_Series_Upper", resourceCulture);
            }
        }
        
        public static string Programming_AdvisorOrder_None {
            get {
                return ResourceManager.GetString("Programming_AdvisorOrder_None", resourceCulture);
            }
        }
        
        public static string RateOfChangeOscillator_Description {
            get {
                return ResourceManager.GetString("RateOfChangeOscillator_Description", resourceCulture);
            }
        }
        
        public static string RateOfChangeOscillator_Name {
            get {
                return ResourceManager.GetString("RateOfChangeOscillator_Name", resourceCulture);
            }
        }
        
        public static string RegressionLine_Description {
            get {
                return ResourceManager.GetString("RegressionLine_Description", resourceCulture);
            }
        }
        
        public static string RegressionLine_Name {
            get {
                return ResourceManager.GetString("RegressionLine_Name", resourceCulture);
            }
        }
        
        public static string RelativeStrenghtIndex_Description {
            get {
                return ResourceManager.GetString("RelativeStrenghtIndex_Description", resourceCulture);
            }
        }
        
        public static string RelativeStrenghtIndex_Name {
            get {
                return ResourceManager.GetString("RelativeStrenghtIndex_Name", resourceCulture);
            }
        }
        
        public static string RelativeVigorIndex_Description {
            get {
                return ResourceManager.GetString("RelativeVigorIndex_Description", resourceCulture);
            }
        }
        
        public static string RelativeVigorIndex_Name {
            get {
                return ResourceManager.GetString("RelativeVigorIndex_Name", resourceCulture);
            }
        }
        
        public static string RelativeVigorIndex_Series_Main {
            get {
                return ResourceManager.GetString("RelativeVigorIndex_Series_Main", resourceCulture);
            }
        }
        
        public static string RelativeVigorIndex_Series_Signal {
            get {
                return ResourceManager.GetString("RelativeVigorIndex_Series_Signal", resourceCulture);
            }
        }
        
        public static string StandardDeviation_Description {
            get {
                return ResourceManager.GetString("StandardDeviation_Description", resourceCulture);
            }
        }
        
        public static string StandardDeviation_Name {
            get {
                return ResourceManager.GetString("StandardDeviation_Name", resourceCulture);
            }
        }
        
        public static string StochasticOscillator_Description {
            get {
                return ResourceManager.GetString("StochasticOscillator_Description", resourceCulture);
            }
        }
        
        public static string StochasticOscillator_Name {
            get {
                return ResourceManager.GetString("StochasticOscillator_Name", resourceCulture);
            }
        }
        
        public static string StochasticOscillator_Parameter_PeriodD {
            get {
                return ResourceManager.GetString("StochasticOscillator_Parameter_PeriodD", resourceCulture);
            }
        }
        
        public static string StochasticOscillator_Parameter_PeriodK {
            get {
                return ResourceManager.GetString("StochasticOscillator_Parameter_PeriodK", resourceCulture);
            }
        }
        
        public static string StochasticOscillator_Parameter_Slowing {
            get {
                return ResourceManager.GetString("StochasticOscillator_Parameter_Slowing", resourceCulture);
            }
        }
        
        public static string StochasticOscillator_Series_Main {
            get {
                return ResourceManager.GetString("StochasticOscillator_Series_Main", resourceCulture);
            }
        }
        
        public static string StochasticOscillator_Series_Signal {
            get {
                return ResourceManager.GetString("StochasticOscillator_Series_Signal", resourceCulture);
            }
        }
        
        public static string SupportAndResistance_Description {
            get {
                return ResourceManager.GetString("SupportAndResistance_Description", resourceCulture);
            }
        }
        
        public static string SupportAndResistance_Name {
            get {
                return ResourceManager.GetString("SupportAndResistance_Name", resourceCulture);
            }
        }
        
        public static string SupportAndResistance_Series_Bottom {
            get {
                return ResourceManager.GetString("SupportAndResistance_Series_Bottom", resourceCulture);
            }
        }
        
        public static string SupportAndResistance_Series_Top {
            get {
                return ResourceManager.GetString("SupportAndResistance_Series_Top", resourceCulture);
            }
        }
        
        public static string TimeSeriesForecast_Description {
            get {
                return ResourceManager.GetString("TimeSeriesForecast_Description", resourceCulture);
            }
        }
        
        public static string TimeSeriesForecast_Name {
            get {
                return ResourceManager.GetString("TimeSeriesForecast_Name", resourceCulture);
            }
        }
        
        public static string TrendEnvelope_Description {
            get {
                return ResourceManager.GetString("TrendEnvelope_Description", resourceCulture);
            }
        }
        
        public static string TrendEnvelope_Name {
            get {
                return ResourceManager.GetString("TrendEnvelope_Name", resourceCulture);
            }
        }
        
        public static string TrendEnvelope_Parameter_Deviation {
            get {
                return ResourceManager.GetString("TrendEnvelope_Parameter_Deviation", resourceCulture);
            }
        }
        
        public static string TrendPriceChannel_Description {
            get {
                return ResourceManager.GetString("TrendPriceChannel_Description", resourceCulture);
            }
        }
        
        public static string TrendPriceChannel_Name {
            get {
                return ResourceManager.GetString("TrendPriceChannel_Name", resourceCulture);
            }
        }
        
        public static string TrendPriceChannel_Series_Down {
            get {
                return ResourceManager.GetString("TrendPriceChannel_Series_Down", resourceCulture);
            }
        }
        
        public static string TrendPriceChannel_Series_Up {
            get {
                return ResourceManager.GetString("TrendPriceChannel_Series_Up", resourceCulture);
            }
        }
        
        public static string Volumes_Description {
            get {
                return ResourceManager.GetString("Volumes_Description", resourceCulture);
            }
        }
        
        public static string Volumes_Name {
            get {
                return ResourceManager.GetString("Volumes_Name", resourceCulture);
            }
        }
        
        public static string Volumes_Series_Down {
            get {
                return ResourceManager.GetString("Volumes_Series_Down", resourceCulture);
            }
        }
        
        public static string Volumes_Series_Main {
            get {
                return ResourceManager.GetString("Volumes_Series_Main", resourceCulture);
            }
        }
        
        public static string Volumes_Series_Up {
            get {
                return ResourceManager.GetString("Volumes_Series_Up", resourceCulture);
            }
        }
        
        public static string WilliamsPercentRange_Description {
            get {
                return ResourceManager.GetString("WilliamsPercentRange_Description", resourceCulture);
            }
        }
        
        public static string WilliamsPercentRange_Name {
            get {
                return ResourceManager.GetString("WilliamsPercentRange_Name", resourceCulture);
            }
        }
        
        public static string ZigZag_Description {
            get {
                return ResourceManager.GetString("ZigZag_Description", resourceCulture);
            }
        }
        
        public static string ZigZag_ExtBackStep {
            get {
                return ResourceManager.GetString("ZigZag_ExtBackStep", resourceCulture);
            }
        }
        
        public static string ZigZag_ExtDepth {
            get {
                return ResourceManager.GetString("ZigZag_ExtDepth", resourceCulture);
            }
        }
        
        public static string ZigZag_ExtDeviation {
            get {
                return ResourceManager.GetString("ZigZag_ExtDeviation", resourceCulture);
            }
        }
        
        public static string ZigZag_Name {
            get {
                return ResourceManager.GetString("ZigZag_Name", resourceCulture);
            }
        }
    }
}
