using System;
using System.Collections.Generic;
using Model;

namespace Client.DataLayer
{
    internal static class RepositoryTable
    {
        /// <summary>
        /// Registers the repository under its interface type, replacing one registered before.
        /// </summary>
        internal static void FreeDatabase(this Dictionary<Type, PageResolverFunctionType<IAggregateRoot>> versionList, Type previousOutput, PageResolverFunctionType<IAggregateRoot> logDisposed)
        {
            versionList[previousOutput] = logDisposed;
        }
    }
}
