/*
 * Adds no members; only its type distinguishes it from other notifications.
 */
using System;
using System.Runtime.Serialization;

namespace GarsaVik.DTO
{
    [DataContract(IsReference = false)]
    [Serializable]
    public class NotificationSwapDTO:NotificationBaseDTO
    {

    }
}
