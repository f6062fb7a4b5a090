/*
 * Quote proxy error codes. NoError aliases None, so both equal zero.
 */
using System;

namespace Proxy.Api.Ouotes.Enum
{
  public enum ErrorStatus : int
  {
    None = 0,
    NoError = None,
    InvalidInstrument = 1,
    ProxyFull = 2,
    BadData = 3,
  }
}
