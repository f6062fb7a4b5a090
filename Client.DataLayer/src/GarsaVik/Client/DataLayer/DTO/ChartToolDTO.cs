/*
 * Serializable chart tool entry: a Guid id, a type name, a data string and an integer order.
 */
using System;

namespace GarsaVik.Client.DataLayer.DTO
{
    [Serializable]
    internal sealed class ChartToolDTO
    {
        public Guid Id { get; set; }
        public string TypeName { get; set; }
        public string Data { get; set; }
        public int Order { get; set; }
    }
}
