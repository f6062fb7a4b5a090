using System;
using System.Runtime.Serialization;

namespace GarsaVik.Model.Client.DataAccess
{
    /// <summary>
    /// Контейнер состояния для группы 
    /// </summary>
    [Serializable]
    [DataContract]
    public sealed class ParametersGroupState
    {
        #region Конструкторы
        /// <summary>
        /// Public parameterless constructor, kept for serialization.
        /// </summary>
        public ParametersGroupState()
        {
        }
        #endregion

        #region Свойства
        /// <summary>
        /// Содержит идентификатор группы
        /// </summary>
        [DataMember]
        public string Id { get; set; }

        /// <summary>
        /// Идентификатор родительской группы
        /// </summary>
        [DataMember]
        public string ParentId { get; set; }

        /// <summary>
        /// Содержит заголовок группы
        /// </summary>
        [DataMember]
        public string Title { get; set; }

        /// <summary>
        /// Определяет идентификатор группы для оптимизации, в которой влючаются все параметры, учавствующие в оптимизации
        /// </summary>
        [DataMember]
        public string OptimizationGroupName { get; set; }

        /// <summary>
        /// Содержит наименование необязательного параметра, который определяется как галочка в заголовке группы
        /// </summary>
        [DataMember]
        public string NameOfOptionalParameter { get; set; }

        /// <summary>
        /// Определяет, что хотя бы один параметр в группе должен быть отмечен
        /// </summary>
        [DataMember]
        public bool AtLeastOneIsChecked { get; set; }

        /// <summary>
        /// Порядок
        /// </summary>
        [DataMember]
        public int Order { get; set; }
        #endregion
    }
}
