/*
 * Legacy layout of a saved chart state, which ChartStateMapper reads when the current-format read
 * is rejected. Its root element is also named ChartState, so one XML document can be offered to
 * both serializers. It has no price type field, which is why the mapper sets Sum on conversion.
 * Each property simply wraps a private field.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using GarsaVik.Model.Client.MarketData;

namespace GarsaVik.Client.DataLayer.Infrastructure.Dapper.Mappers
{
	[DataContract(Name = "ChartState")]
	[XmlRoot(ElementName = "ChartState")]
	public struct ChartStateOld
	{
		private Guid id;
		private Guid instrumentId;
		private PeriodType periodType;
		private int periodCount;
		private IndicatorState[] indicators;
		private string[] tools;
		private string name;

		[DataMember]
		public System.Guid Id
		{
			get { return this.id; }
			set { this.id = value; }
		}

		[DataMember]
		public System.Guid InstrumentId
		{
			get { return this.instrumentId; }
			set { this.instrumentId = value; }
		}

		[DataMember]
		public PeriodType PeriodType
		{
			get { return this.periodType; }
			set { this.periodType = value; }
		}

		[DataMember]
		public int PeriodCount
		{
			get { return this.periodCount; }
			set { this.periodCount = value; }
		}

		/// <summary>
		/// Holds this namespace's legacy IndicatorState entries, not the model type. The mapper
		/// converts them one by one.
		/// </summary>
		[XmlArray(ElementName = "Indicators")]
	    [DataMember]
		public IndicatorState[] Indicators
		{
			get { return this.indicators; }
			set { this.indicators = value; }
		}

		/// <summary>
		/// Copied unchanged into the converted state.
		/// </summary>
		[DataMember]
		public string[] Tools
		{
			get { return this.tools; }
			set { this.tools = value; }
		}

		[DataMember]
		public string Name
		{
			get { return this.name; }
			set { this.name = value; }
		}
	}
}
