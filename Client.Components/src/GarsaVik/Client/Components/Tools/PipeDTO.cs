/*
 * Serializable message sent across the pipes. Each constructor fills one kind of payload and
 * leaves the other fields at their defaults. ProcessPipeMessage checks each field for a value, so
 * only the payload that was set is handled, and a ping sets only IsPing, which the reader skips.
 */
using System;
using System.Collections.Generic;
using GarsaVik.Client.Localization;
using GarsaVik.Model.Client.Login.Enums;
using GarsaVik.DTO;

namespace GarsaVik.Client.Components.Tools{

    [Serializable]
    public class PipeDTO
    {

        public PipeDTO(bool isPing) {
            IsPing = isPing;
        }
        public readonly bool IsPing;

        public readonly bool IsCopyClosed;


        public readonly ConnectionStatus? NewConnectionStatus;

        public PipeDTO(ConnectionStatus newConnectionStatus) {
            NewConnectionStatus = newConnectionStatus;
        }


        public readonly AppCopyLaunchedDTO AppCopyLaunchedDTO;

        public PipeDTO(AppCopyLaunchedDTO appCopyLaunchedDTO) {
            AppCopyLaunchedDTO = appCopyLaunchedDTO;
        }


        public readonly NotificationBaseDTO QuotesNotificationBaseDTO;

        public PipeDTO(NotificationBaseDTO quotesNotificationBaseDTO) {
            QuotesNotificationBaseDTO = quotesNotificationBaseDTO;
        }


        public readonly List<AppColor> AvaibleColors;

        /// <summary>
        /// IsCopyClosed is set only together with the color list and travels with it into
        /// AvailableColorsChangedEvent.
        /// </summary>
        public PipeDTO(List<AppColor> avaibleColors, bool isCopyClosed) {
            AvaibleColors = avaibleColors;
            IsCopyClosed = isCopyClosed;
        }
    }
}
