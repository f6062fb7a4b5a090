/*
 * Bit flags for extra account roles, combinable: None 1, Dealer 2.
 */
using System;

namespace GarsaVik.DTO
{
    [Flags]
    public enum AccountAdditionalRoles: int
    {
        None = 1 << 0,
        Dealer = 1 << 1
    }
}
