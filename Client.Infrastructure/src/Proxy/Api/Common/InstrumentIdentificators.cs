/*
 * Byte-backed instrument identifiers. Each currency pair from 1 to 44 carries a PriceScale
 * attribute: 3 for every pair quoted against Jpy and 5 for every other pair. The members without
 * explicit values that follow carry no attribute, so any code reading PriceScale must handle it
 * being absent.
 */
namespace Proxy.Api.Common
{
  /// <summary>
  /// The byte base holds the highest value, 72. Zero has no name, so a default value matches no
  /// member.
  /// </summary>
  public enum InstrumentIdentificators : byte
  {
    [PriceScale(5)]
    EurUsd = 1,
    [PriceScale(5)]
    GbpUsd = 2,
    [PriceScale(3)]
    UsdJpy = 3,
    [PriceScale(5)]
    UsdChf = 4,
    [PriceScale(5)]
    AudUsd = 5,
    [PriceScale(5)]
    UsdCad = 6,
    [PriceScale(5)]
    NzdUsd = 7,
    [PriceScale(5)]
    AudCad = 8,
    [PriceScale(5)]
    AudChf = 9,
    [PriceScale(3)]
    AudJpy = 10,
    [PriceScale(5)]
    AudNzd = 11,
    [PriceScale(5)]
    CadChf = 12,
    [PriceScale(3)]
    CadJpy = 13,
    [PriceScale(3)]
    ChfJpy = 14,
    [PriceScale(5)]
    EurAud = 15,
    [PriceScale(5)]
    EurCad = 16,
    [PriceScale(5)]
    EurChf = 17,
    [PriceScale(5)]
    EurGbp = 18,
    [PriceScale(3)]
    EurJpy = 19,
    [PriceScale(5)]
    EurNzd = 20,
    [PriceScale(5)]
    EurDkk = 21,
    [PriceScale(5)]
    GbpAud = 22,
    [PriceScale(5)]
    GbpCad = 23,
    [PriceScale(5)]
    GbpChf = 24,
    [PriceScale(3)]
    GbpJpy = 25,
    [PriceScale(5)]
    GbpNzd = 26,
    [PriceScale(5)]
    NzdCad = 27,
    [PriceScale(5)]
    NzdChf = 28,
    [PriceScale(3)]
    NzdJpy = 29,
    [PriceScale(5)]
    UsdDkk = 30,
    [PriceScale(5)]
    UsdNok = 31,
    [PriceScale(5)]
    EurHuf = 32,
    [PriceScale(3)]
    ZarJpy = 33,
    [PriceScale(5)]
    UsdZar = 34,
    [PriceScale(5)]
    EurPln = 35,
    [PriceScale(3)]
    SgdJpy = 36,
    [PriceScale(5)]
    UsdHkd = 37,
    [PriceScale(5)]
    UsdHuf = 38,
    [PriceScale(5)]
    UsdPln = 39,
    [PriceScale(5)]
    UsdSek = 40,
    [PriceScale(5)]
    UsdSgd = 41,
    [PriceScale(5)]
    UsdTry = 42,
    [PriceScale(5)]
    EurSek = 43,
    [PriceScale(5)]
    EurNok = 44,
    /// <summary>
    /// These members take implicit values that continue from 44, so USDKZT is 45 and EURRURTMM on
    /// the next line is 72. Inserting or reordering a member here renumbers everything after it.
    /// </summary>
    USDKZT, USDRUR, EURRUR, MICEX, USIRXBP, CABFRTBX, KASE, NASDAQ, NYSE, RIH5, SiH5, EurUsdTmH5, EurRurTmH5, RusTmH5,
    Gold, Silver, OIL, Platinum, Palladium, NGAS, GBPUSDMM, GBPJPYMM, EURUSDMM, SI, RI, EURUSDTOD, EURUSDTOM, EURRURTMM,
  }
}
