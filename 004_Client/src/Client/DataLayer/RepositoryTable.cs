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
        internal static void FreeDatabase(this Dictionary<Type, PageResolverFunctionType<ViewFunctionType>> versionList, Type previousOutput, PageResolverFunctionType<ViewFunctionType> logDisposed)
        {
            versionList[previousOutput] = logDisposed;
        }
    }
}
