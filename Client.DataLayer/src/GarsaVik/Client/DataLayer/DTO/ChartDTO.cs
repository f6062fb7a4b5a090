using System;

namespace GarsaVik.Client.DataLayer.DTO
{
    /// <summary>
    /// Экземпляр DTO для передачи данных о графике надо слоями программы
    /// </summary>
    sealed class ChartDTO
    {
        #region Properties

        /// <summary>
        /// Id
        /// </summary>
        public Guid Id
        { 
            get; 
            set; 
        }
       
        /// <summary>
        /// Id
        /// </summary>
        public Guid InstrumentId
        {
            // The identifier of the instrument the chart is drawn for, separate from the chart's
            // own Id.
            get;
            set;
        }

        /// <summary>
        /// Период
        /// </summary>
        public int Period
        {
            get;
            set;
        }

        /// <summary>
        /// Количество интервалов
        /// </summary>
        public int PeriodCount
        {
            // The number of intervals, kept apart from Period; both are plain integers with no
            // range check here.
            get;
            set;
        }

        /// <summary>
        /// Тип входного сигнала графика
        /// </summary>
        public int PriceType
        {
            // The chart input signal type stored as an integer, so any value passes through
            // unchecked.
            get;
            set;
        }


        /// <summary>
        /// Наименование графика
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Данные о графике
        /// </summary>
        public string Data
        {
            // Chart data carried as a single string; this class applies no format to it.
            get;
            set;
        }
        #endregion
    }
}
