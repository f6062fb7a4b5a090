/*
 * Proxy lifecycle states. Idle aliases Free at zero, followed by Using, Failed and Disposed.
 */
using System;

namespace Proxy.Api.Ouotes.Enum
{
  public enum State : int
  {
    Free = 0,
    Idle = Free,
    Using = 1,
    Failed = 2,
    Disposed = 3
  }
}
