/*
 * Int-backed quote proxy commands. None is zero, the default value.
 */
using System;

namespace Proxy.Api.Ouotes.Enum
{
  public enum Command : int
  {
    None = 0,
    UnsubscribeAllInstruments = 1
  }
}
