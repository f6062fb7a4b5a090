/*
 * Tests two objects for reference identity with object.ReferenceEquals; two nulls count as equal,
 * and a value type passed twice gives false because each boxing creates a separate object.
 */
using GarsaVik.Common.Contracts.Client.Global;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.Windows;

namespace Common.Tools
{
    internal sealed class FormSerializerClientScope
    {
        internal static readonly FormSerializerClientScope versionList;

        internal static bool FreeDatabase(object versionList, object previousOutput)
        {
            return object.ReferenceEquals(versionList, previousOutput);
        }
    }
}
