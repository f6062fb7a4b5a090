/*
 * Int-backed account kinds with fixed explicit values starting at Demo = 0.
 */
using System;

namespace Proxy.Api.Login.Enum
{
  public enum AccountTypeEnum : int
  {
    Demo = 0,
    Trader = 1,
    Manager = 2,
    Investor = 3
  }
}
