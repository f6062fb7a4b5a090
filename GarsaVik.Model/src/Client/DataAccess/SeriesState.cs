/*
 * Serializable record of one plotted series of an indicator: its key and name plus drawing
 * settings such as width, color, line style, dash style, marker character and pixel shift.
 */
using System;
using System.Runtime.Serialization;

using GarsaVik.Model.Programming.Indicators;

namespace GarsaVik.Model.Client.DataAccess
{
    [Serializable, DataContract]
    public sealed class SeriesState
    {
        [DataMember]
        public String Key { get; set; }
        [DataMember]
        public String Name { get; set; }
        [DataMember]
        public int Width { get; set; }
        /// <summary>
        /// The color is stored as text rather than a color structure.
        /// </summary>
        [DataMember]
        public string Color { get; set; }
        [DataMember]
        public SeriesStyle Style { get; set; }
        [DataMember]
        public LineDashStyle DashStyle { get; set; }
        [DataMember]
        public CharCode CharCode { get; set; }
        [DataMember]
        public Int32 PixelShift { get; set; }
    }
}
