/*
 * Declares only a static readonly field of its own type, left null.
 */
using System.ServiceModel;
using System.ServiceModel.Configuration;

namespace Common.Tools
{
    internal sealed class DriveServiceClientScope
    {
        internal static readonly DriveServiceClientScope versionList;
    }
}
