/*
 * Data contract for a saved chart setup: display options, indicators, drawing tools, symbol and
 * timeframe.
 */
using System;
using System.Runtime.Serialization;
using GarsaVik.Model.Client.DataAccess;
using GarsaVik.Model.Client.MarketData;

namespace GarsaVik.Client.ViewModel.Chart
{
    /// <summary>
    /// The empty namespace and fixed Name keep the serialized element name stable even if the class
    /// is renamed.
    /// </summary>
    [DataContract(Namespace = "", Name = "ChartTemplate")]
    public class ChartTemplate
    {
        #region Serialization
        [DataMember]
        public int RatesStyle { get; set; }
        [DataMember]
        public int GridStyle { get; set; }
        [DataMember]
        public bool IsEndShift { get; set; }
        [DataMember]
        public int DataShift { get; set; }
        [DataMember]
        public double ScaleX { get; set; }
        [DataMember]
        public bool Autoscale { get; set; }
        [DataMember]
        public bool Autoscroll { get; set; }
        [DataMember]
        public bool IsShowDays { get; set; }
        [DataMember]
        public bool IsShowVolumes { get; set; }
        [DataMember]
        public bool IsShowAskBidPrice { get; set; }
        private bool? _showIPammStoploss;
        [DataMember]
        public bool IsShowiPammStoploss
        {
            // When this member is absent from the stored data the setter never runs, so the field
            // stays null and the getter reports true.
            get { return _showIPammStoploss == null || _showIPammStoploss.Value; }
            set { _showIPammStoploss = value; }
        }
        /// <summary>
        /// Serialized under the property name exactly as written, so renaming the property changes
        /// the stored key.
        /// </summary>
        [DataMember]
        public IndicatorState[] Indicaotrs { get; set; }
        [DataMember]
        public Guid? Symbol { get; set; }
        /// <summary>
        /// Для пошуку відповідного символа з МУТС на підставі імені символа в графіку
        /// </summary>
        [DataMember]
        public string SymbolString { get; set; }
        [DataMember]
        public Period? Timeframe { get; set; }
        [DataMember]
        public ChartToolState[] Tools { get; set; } 
        #endregion
    }
}
