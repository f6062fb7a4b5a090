/*
 * Holds one writable static Task that stays null until some caller assigns it.
 */
using System.Threading.Tasks;

namespace Common.Tools
{
    internal sealed class DeploymentSerializerClientScope
    {
        internal static System.Threading.Tasks.Task versionList;
    }
}
