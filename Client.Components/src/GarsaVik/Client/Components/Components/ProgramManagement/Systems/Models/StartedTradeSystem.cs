/*
 * Serializable record that ties a started trade system's Id to a chart Id and an applied set Id.
 */
using System;
using System.Runtime.Serialization;

namespace GarsaVik.Client.Components.Components.ProgramManagement.Systems.Models
{
   [DataContract]
   public class StartedTradeSystem
   {
       [DataMember]
       public Guid Id { get; set; }
       [DataMember]
       public Guid ChartId { get; set; }
       [DataMember]
       public Guid AppliedSetId { get; set; }
   }
}
