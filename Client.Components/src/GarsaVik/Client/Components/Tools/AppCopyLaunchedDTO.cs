/*
 * Serializable carrier for a launched copy's process id, color and color-changed flag; it is
 * wrapped in PipeDTO and turned into an AppCopyStateChangedEvent by the reader.
 */
using System;
using GarsaVik.Client.Localization;

namespace GarsaVik.Client.Components.Tools{

    [Serializable]
    public class AppCopyLaunchedDTO {
        public int ProcessId;

        public AppColor ApplicationColor;

        public bool IsColorChanged;

        public AppCopyLaunchedDTO(int processId, AppColor applicationColor, bool isColorChanged) {
            ProcessId = processId;
            ApplicationColor = applicationColor;
            IsColorChanged = isColorChanged;
        }
    }
}
