/*
 * Implements the connection factory but throws NotSupportedException for every database type
 * requested.
 */
using System;
using System.Data;
using GarsaVik.Client.DataLayer;

namespace Client.DataLayer
{
    public sealed class PluginContext : IDbConnectionFactory
    {
        public IDbConnection ReduceAssistant(DataBaseType versionList)
        {
            throw new NotSupportedException();
        }
    }
}
