/*
 * Fetches price bars and bar changes from a bars service, wrapping each request in a task that is
 * created but not started, so the caller must start it before awaiting. Each request uses the bid
 * endpoint only for PriceType.Bid and the ask endpoint for any other price type. It builds the
 * request DTO from the period's type and count and maps the reply to model bars through the DTO
 * extension helpers. Change lists are read page by page, and period packs arrive as bytes that are
 * deserialized, with web failures logged and answered by a fallback list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using GarsaVik.Model.Client;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.MarketData;
using Model.Client;
using NLog;
using Proxy.Api.Bars;
using Proxy.Api.Bars.DTO;
using Proxy.Api.Bars.Enum;
using Proxy.Api.Helpers;

namespace Client.Infrastructure
{
    internal sealed class BarProvider : IBarProvider
    {
        /// <summary>
        /// Логгер инфраструктуры
        /// </summary>
        private static readonly Logger log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Сервис API
        /// </summary>
        private readonly IBarsService api;

        /// <summary>
        /// Создание экземпляра провайдера биржевых данных
        /// </summary>
        /// <param name="apiService">Сервис API</param>
        public BarProvider(IBarsService apiService)
        {
            // A null service is rejected here so that the request methods never reach a null api
            // field.
            if (apiService == null)
            {
                throw new ArgumentNullException(ContextLoaderTreeNodeEditor.FreeDatabase(45));
            }
            // запоминаем сервис
            api = apiService;
        }

        #region IBarProvider

        /// <summary>
        /// Получить набор баров
        /// </summary>
        /// <param name="instrumentId">Идентификатор инструмента</param>
        /// <param name="period">Временной период</param>
        /// <param name="priceType">Тип цены</param>
        /// <param name="rangeDateTimes">Диапазоны дат</param>
        /// <returns>Набор баров</returns>
        public System.Threading.Tasks.Task<IList<Bar>> GetBars(Guid instrumentId, Period period,
            PriceType priceType, IEnumerable<PackageListFunctionType> rangeDateTimes)
        {
            // ReSharper disable once NotResolvedInText
            throw new NotImplementedException(ContextLoaderTreeNodeEditor.FreeDatabase(1));
        }

        /// <summary>
        /// Получить набор бара
        /// </summary>
        /// <param name="instrumentId">Идентификатор инструмента</param>
        /// <param name="period">Временной период</param>
        /// <param name="priceType">Тип цены</param>
        /// <returns>Набор баров</returns>
        public System.Threading.Tasks.Task<Bar> GetBuildingBar(Guid instrumentId, Period period, PriceType priceType)
        {
            // The task is returned unstarted; awaiting it without calling Start means it never
            // completes.
            return new System.Threading.Tasks.Task<Bar>(() =>
            {
                var dto = new BarBuildDto
                {
                    InstrumentId = instrumentId,
                    TimeCount = Convert.ToUInt32(period.Count),
                    TimeFrame = BarDtoExtensions.ToBarPeriod(period.Type)
                };

                // Only PriceType.Bid goes to the bid endpoint; every other price type is treated
                // as ask. The service gets a one-element array, so only the first reply entry
                // matters.
                var barsPackBuildBytes = priceType != PriceType.Bid
                    ? api.GetBuildingAskBars(new[] {dto})
                    : api.GetBuildingBars(new[] {dto});
                // A null first entry yields an empty bar instead of null, so callers receive a Bar
                // object either way.
                return barsPackBuildBytes[0] != null
                    ? BarDtoExtensions.ToModel(barsPackBuildBytes[0].Bar)
                    : GarsaVik.Model.Client.MarketData.Bar.GetEmptyBar();
            });
        }

        /// <summary>
        /// Получить наборы баров заданной длины
        /// </summary>
        /// <param name="instrumentId">Идентификатор инструмента</param>
        /// <param name="period">Временной период</param>
        /// <param name="priceType">Тип цены</param>
        /// <returns>Набор баров</returns>
        public System.Threading.Tasks.Task<IReadOnlyDictionary<Guid, Bar>> GetBuildingBars(Guid[] instrumentId,
            Period period, PriceType priceType)
        {
            return new System.Threading.Tasks.Task<IReadOnlyDictionary<Guid, Bar>>(() =>
            {
                // Time frame and count are converted once, outside the Select, because every
                // instrument in the batch shares the same period.
                var serviceSelectTimeFrame =
                    BarDtoExtensions.ToBarPeriod(period.Type);
                var timeCountPeriod = Convert.ToUInt32(period.Count);

                // One build request is made per instrument id, and all of them go out in a single
                // service call; duplicate ids are passed through unchanged.
                var barsBuildDtos = instrumentId
                    .Select(id =>
                    {
                        var dto = new BarBuildDto
                        {
                            InstrumentId = id,
                            TimeCount = timeCountPeriod,
                            TimeFrame = serviceSelectTimeFrame
                        };
                        return dto;
                    })
                    .ToArray();

                // Same endpoint rule as the single-instrument method with the condition written
                // the other way round: Bid goes to GetBuildingBars, anything else to
                // GetBuildingAskBars.
                var barsPackBuildBytesSet = priceType == PriceType.Bid
                    ? api.GetBuildingBars(barsBuildDtos)
                    : api.GetBuildingAskBars(barsBuildDtos);
                // Keys come from the InstrumentId in each reply entry, not from the request, so
                // instruments the service omits are simply absent; two reply entries with the same
                // id make ToDictionary throw and the task faults.
                return new System.Collections.ObjectModel.ReadOnlyDictionary<Guid, Bar>(barsPackBuildBytesSet.ToDictionary(x => x.InstrumentId,
                    x => BarDtoExtensions.ToModel(x.Bar)));
            });
        }

        /// <summary>
        /// Получить позициионные изменения баров
        /// </summary>
        /// <param name="timestamp">Отметка времени</param>
        /// <param name="priceType">Тип цены</param>
        /// <returns>Массив изменений</returns>
        public System.Threading.Tasks.Task<BarChange[]> GetBarChanges(long timestamp, PriceType priceType)
        {
            return new System.Threading.Tasks.Task<BarChange[]>(() =>
            {
                // Paging starts at offset 0 with pages of up to 500 changes for the given
                // timestamp; this DTO is mutated and reused for every page.
                var queryDataModel = new BarChangesItemDto
                {
                    TimeStamp = timestamp,
                    Limit = 500,
                    Offset = 0
                };

                var records = new List<BarChangedDto>();
                // The loop ends only on an empty page, so a short final page still costs one more
                // request. For example, 1200 changes are read as 500, 500 and 200 at offsets 0,
                // 500 and 1000, then an empty call at offset 1200 stops it.
                while (true)
                {
                    var changesResult =
                        priceType != PriceType.Bid
                            ? api.GetAskBarChanges(queryDataModel)
                            : api.GetBarChanges(queryDataModel);
                    if (!changesResult.Any()) break;

                    // The offset grows by the count actually returned, so the next request
                    // continues where this page ended even when the service returns fewer than the
                    // limit.
                    queryDataModel.Offset += changesResult.Count;
                    records.AddRange(changesResult);
                }

                // All pages are converted to BarChange objects in one pass after the loop.
                return QuoteDtoExtensions.ToBarChanges(records);
            });
        }

        /// <summary>
        /// Получить набор баров через прокси
        /// </summary>
        /// <param name="instrumentId">Id инструмента</param>
        /// <param name="period">Временной период</param>
        /// <param name="priceType">Тип цены</param>
        /// <param name="rangePeriods">Набор периодов</param>
        /// <returns>Набор баров</returns>
        public System.Threading.Tasks.Task<IList<Bar>> GetBarsPackByPeriod(Guid instrumentId, Period period,
            PriceType priceType, IEnumerable<DateFrame> rangePeriods)
        {
            return new System.Threading.Tasks.Task<IList<Bar>>(() =>
            {
                // Date ranges, instrument and period are packed into one DTO, which is reused
                // unchanged if a second attempt is needed.
                var barGetModel = new PeriodBarGetDto
                {
                    DateFrames = BarDtoExtensions.ToDateFrames(rangePeriods),
                    InstrumentId = instrumentId,
                    TimeCount = Convert.ToUInt32(period.Count),
                    TimeFrame = BarDtoExtensions.ToBarPeriod(period.Type)
                };

                var barsPackByteArray = GetBarsPack(priceType, barGetModel);
                // A null result triggers one identical second request; if that is also null, a new
                // empty list is returned.
                return barsPackByteArray ??
                       GetBarsPack(priceType, barGetModel) ?? new List<Bar>();
            });
        }

        /// <summary>
        /// Получить набор баров
        /// </summary>
        /// <param name="priceType">Тип цены</param>
        /// <param name="barGetModel">Настройки запроса</param>
        private IList<Bar> GetBarsPack(PriceType priceType, PeriodBarGetDto barGetModel)
        {
            try
            {
                // The reply is a serialized byte pack rather than DTO objects, chosen by the same
                // bid/ask rule.
                byte[] bars = priceType != PriceType.Bid
                    ? api.GetAskBarsPackByPeriod(barGetModel)
                    : api.GetBarsPackByPeriod(barGetModel);
                // The bytes are deserialized into a list of bar DTOs, which are then mapped to
                // model bars.
                return BarDtoExtensions.ToBars(Serializer<List<BarDto>>.DeserializeBarsPack(bars));
            }
            catch (WebException excpetion)
            {
                // Only WebException is caught; other exception types propagate and fault the
                // calling task.
                log.Debug(ContextLoaderTreeNodeEditor.FreeDatabase(12));
                // Environment.StackTrace records the call stack at the moment of logging, which
                // differs from the exception's own stack logged on the next line.
                log.Debug(Environment.StackTrace);
                log.ErrorException(excpetion.Message, excpetion);
                // Пустой список
                return TemplateHelperTreeNodeEditor.versionList;
            }
        }

        #endregion
    }
}
