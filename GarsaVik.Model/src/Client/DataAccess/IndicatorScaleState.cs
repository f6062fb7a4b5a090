using System;
using System.Runtime.Serialization;

namespace GarsaVik.Model.Client.DataAccess
{
    /// <summary>
    /// Контейнер с параметрами о шкале индикатора
    /// </summary>
    [Serializable]
    [DataContract]
    public class IndicatorScaleState
    {
        /// <summary>
        /// Public parameterless constructor, kept so serializers can build an instance before
        /// filling the members.
        /// </summary>
        public IndicatorScaleState()
        {
        }

        /// <summary>
        /// Определяет максимальное значение вывода Y координаты на шакле индикатора
        /// </summary>
        [DataMember]
        public decimal MaxScale { get; set; }

        /// <summary>
        /// Определяет минимальное значение вывода Y координаты на шакле индикатора
        /// </summary>
        [DataMember]
        public decimal MinScale { get; set; }

        /// <summary>
        /// Свойство, указывающее активна ли верхняя граница шкалы или нет
        /// </summary>
        [DataMember]
        public bool MaxScaleEnabled { get; set; }

        /// <summary>
        /// Свойство, указывающее активна ли нижняя граница шкалы или нет
        /// </summary>
        [DataMember]
        public bool MinScaleEnabled { get; set; }
    }
}
