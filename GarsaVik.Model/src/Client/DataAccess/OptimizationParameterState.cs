using System;
using GarsaVik.Model.Programming.Indicators;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace GarsaVik.Model.Client.DataAccess
{
    /// <summary>
    /// Состояние <see cref="Programming.Parameter"/> для его хранения
    /// </summary>
    [Serializable]
    [DataContract]
    public class OptimizationParameterState<T> : IParameterState, ICloneable where T : struct
    {
        #region Конструкторы
        /// <summary>
        /// Public parameterless constructor, kept for serialization. All nullable bounds start as
        /// null, which means not set.
        /// </summary>
        public OptimizationParameterState()
        {
        }
        #endregion

        #region Свойства
        /// <summary>
        /// Имя или ключ параметра
        /// </summary>
        [DataMember]
        public string Key { get; set; }

        /// <summary>
        /// Значение параметра
        /// </summary>
        [DataMember]
        public T Value { get; set; }

        /// <summary>
        /// Имя параметра, выводимое пользователю
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Стандартное значение параметра
        /// </summary>
        [DataMember]
        public T? DefaultValue { get; set; }

        /// <summary>
        /// Минимальное значение параметра
        /// </summary>
        [DataMember]
        public T? MinValue { get; set; }

        /// <summary>
        /// Максимальное значение параметра
        /// </summary>
        [DataMember]
        public T? MaxValue { get; set; }

        /// <summary>
        /// Маска определяет какие символы могут быть использованы при задании тестового значения параметра
        /// </summary>
        [DataMember]
        public string Mask { get; set; }

        /// <summary>
        /// Инкремент для изменения параметра
        /// </summary>
        [DataMember]
        public T? Increment { get; set; }

        /// <summary>
        /// Определяет порядок отображения параметра
        /// </summary>
        [DataMember]
        public int Order { get; set; }

        /// <summary>
        /// Определяет группу, в которой будет отображаться параметр
        /// </summary>
        [DataMember]
        public string GroupId { get; set; }

        /// <summary>
        /// Определяет заголовок столбца для параметра
        /// </summary>
        [DataMember]
        public string Header { get; set; }


        /// <summary>
        /// Serialized like the other members. Its meaning is not documented here.
        /// </summary>
        [DataMember]
        public string Postfix { get; set; }

        /// <summary>
        /// Определяет имя транслируемого типа
        /// </summary>
        [DataMember]
        public string TypeName { get; set; }

        /// <summary>
        /// Определяет используется ли данный параметр как Lot
        /// </summary>
        [DataMember]
        public bool IsLot { get; set; }

        //------параметры специфичные для оптимизации

        /// <summary>
        /// Используется если значение параметра задается своим списком. Задает значение начала списка. Из всего списка будет доступна только одна ячейка
        /// </summary>
        [DataMember]
        public T? OptimizationCustomStart { get; set; }

        /// <summary>
        /// Значение от куда и начинается оптимизация для данного параметра. Необходимо для установки границ сетки оптимизации
        /// </summary>
        [DataMember]
        public T? OptimizationStart { get; set; }

        /// <summary>
        /// Значение инкремента для перебора значений для параметра в сетке оптимизации
        /// </summary>
        [DataMember]
        public T? OptimizationIncrement { get; set; }

        /// <summary>
        /// Значение до куда указывается для данного параметра выполнять оптимизацию. Необходимо для установки границ сетки оптимизации
        /// </summary>
        [DataMember]
        public T? OptimizationStop { get; set; }

        /// <summary>
        /// Минимальное значение этого параметра.
        /// Нужно для оптимизации.
        /// </summary>
        [DataMember]
        public T? OptimizationMinValue { get; set; }

        /// <summary>
        /// Максимальное значение этого параметра.
        /// Нужно для оптимизации.
        /// </summary>
        [DataMember]
        public T? OptimizationMaxValue { get; set; }
        #endregion

        #region ICloneable Members
        /// <summary>
        /// Shallow copy. Value and the nullable members are copied by value, and strings are
        /// immutable, so the clone shares no mutable state with the original.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
        #endregion
    }
}
