/*
 * Selects Ask or Bid. Zero has no name, so the default value matches neither.
 */
using System;

namespace Proxy.Api.Ouotes.Enum
{
  public enum EtalonPriceType : int
  {
    Ask = 1,
    Bid = 2,
  }
}
