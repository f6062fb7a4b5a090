using System;
using System.Collections.Generic;

namespace GarsaVik.Model
{
    /// <summary>
    /// Helpers of the chart state repairs.
    /// </summary>
    internal static class Common
    {
        /// <summary>
        /// Ids of the indicators shipped as binaries. None is known to this build.
        /// </summary>
        private static readonly HashSet<Guid> binaryIndicatorIds = new HashSet<Guid>();

        public static bool IsBinaryIndicatorId(Guid indicatorInfoId)
        {
            return binaryIndicatorIds.Contains(indicatorInfoId);
        }

        /// <summary>
        /// The colour as one ARGB value.
        /// </summary>
        public static uint ToUint(System.Windows.Media.Color color)
        {
            return global::Model.Client.EditorFunctionType.FreeComponent(color);
        }

        /// <summary>
        /// The colour text that series states hold: lowercase hex without padding.
        /// </summary>
        public static string FromUint(ref uint color)
        {
            return color.ToString("x");
        }
    }
}
