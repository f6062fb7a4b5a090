/*
 * Holds the name of one instrument category in one culture, on top of BaseLocalizableDTO, which
 * supplies CultureID and Timestamp. The timestamp constructor hands a row version to the base, and
 * ToString reports the category, culture, name and timestamp.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace GarsaVik.Common.Contracts.Client.DTO
{
    [DebuggerDisplay("{Name} ID:'{ID}' LocationID:'{LocationID}'")]
    [KnownType(typeof(BaseLocalizableDTO))]
    [DataContract]
    public class InstrumentsCategoryLocalizationDTO : BaseLocalizableDTO
    {
        #region Constructors
        public InstrumentsCategoryLocalizationDTO()
        {
            /*пустое тело*/
        }

        public InstrumentsCategoryLocalizationDTO(byte[] timestamp)
            : base(timestamp)
        {
            /*пустое тело*/
        }
        #endregion

        #region Properties
        /// <summary>
        /// Идентификатор категории инструментов, для которых задана локализация
        /// </summary>
        [DataMember]
        public Guid CategoryID { get; set; }
        /// <summary>
        /// Название категории на конкретном языке
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        #endregion

        public override string ToString()
        {
            // Timestamp is passed to string.Format as an object, so its text is whatever that
            // value's ToString returns.
            return string.Format("InstrumentsCategoryID: {0}, CultureID: {1}, Name: {2}, Timestamp: {3}",
                CategoryID,
                CultureID,
                Name,
                Timestamp);
        }
    }
}
