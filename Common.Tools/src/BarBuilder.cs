/*
 * Builds price bars for a single instrument out of ticks, keeping one current bar per registered
 * BarKey in a dictionary. Keys are registered first with AddBarKey, either with an empty slot or
 * with a given bar; the tick methods then open, extend or roll over the bar of every key, and
 * ShowPane closes bars whose end has passed a given time. Every change to the dictionary and to
 * the event fields happens under one ReaderWriterLockSlim, taken through SlimLockHelper.
 * BarUpdated and BarClosed handlers are called synchronously from inside the write lock.
 */
namespace Common.Tools
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Threading;

    using global::NLog;

    using GarsaVik.Common.Infrastructure.Interfaces.History;
    using GarsaVik.Common.Infrastructure.Interfaces.Tick;
    using GarsaVik.Common.Tools.Helpers;

    /// <summary>
    /// T must be a class with a public parameterless constructor because OpenBar creates each bar
    /// with new T.
    /// </summary>
    [DebuggerDisplay("Instrument {_instrumentID}")]
    internal sealed class BarBuilder<T> : IBarBuilder<T>
        where T : class, IBuildingBar, new()
    {
        /// <summary>
        /// Being static in a generic class, one logger is shared by all builders of the same closed
        /// type T.
        /// </summary>
        private static readonly Logger Log = StoreInfoClientScope.FreeDatabase();
        /// <summary>
        /// Guards _bars and the two private event fields, so subscribing never overlaps tick
        /// processing or expiry.
        /// </summary>
        private readonly ReaderWriterLockSlim _syncLock = new ReaderWriterLockSlim();
        /// <summary>
        /// A key mapped to null is registered but has no open bar, either before its first tick or
        /// after ShowPane expired its bar; the next tick then opens a new one.
        /// </summary>
        private readonly Dictionary<BarKey, T> _bars = new Dictionary<BarKey, T>();
        /// <summary>
        /// Set once by the constructor and compared against each tick's instrument in the
        /// single-tick ConnectBookmark.
        /// </summary>
        private readonly Guid _instrumentID;

        public BarBuilder(System.Guid instrumentID)
        {
            _instrumentID = instrumentID;
            // Message texts in this class come from StoreConverterClientScope.FreeDatabase, which
            // reads a length-prefixed string at the given offset of its table.
            Log.Debug(StoreConverterClientScope.FreeDatabase(2093), instrumentID);
        }

        private event EventHandler<BarEventArgs<T>> BarClosedCore;
        private event EventHandler<BarEventArgs<T>> BarUpdatedCore;

        /// <summary>
        /// Raised when a bar is opened, when a single tick extends it, once per key after a batch,
        /// and when AddBarKey stores a given bar.
        /// </summary>
        public event EventHandler<BarEventArgs<T>> BarUpdated
        {
            add
            {
                using (SlimLockHelper.ConnectBookmark(_syncLock, SlimLockMode.Write))
                {
                    BarUpdatedCore += value;
                }
            }

            remove
            {
                using (SlimLockHelper.ConnectBookmark(_syncLock, SlimLockMode.Write))
                {
                    BarUpdatedCore -= value;
                }
            }
        }

        /// <summary>
        /// Raised with the finished bar when a tick at or past its EndTime rolls it over, or when
        /// ShowPane expires it.
        /// </summary>
        public event EventHandler<BarEventArgs<T>> BarClosed
        {
            add
            {
                using (SlimLockHelper.ConnectBookmark(_syncLock, SlimLockMode.Write))
                {
                    BarClosedCore += value;
                }
            }

            remove
            {
                using (SlimLockHelper.ConnectBookmark(_syncLock, SlimLockMode.Write))
                {
                    BarClosedCore -= value;
                }
            }
        }

        /// <summary>
        /// Snaps a tick time to the start of its bar by counting whole units from
        /// settings.StartTime in steps of PeriodCount. If the unit count is integral, 13 minutes
        /// with PeriodCount 5 gives 13 / 5 * 5 = 10, so the bar starts at StartTime plus 10
        /// minutes.
        /// </summary>
        private static DateTime GetBarStartTime(BarKey settings, DateTime time)
        {
            TimeSpan elapsed = DeviceScopeClientScope.FreeDatabase(time, settings.StartTime);
            switch (settings.Period)
            {
                case BarPeriod.m:
                    double minutes = LineClientScope.FreeDatabase(BuilderStreamClientScope.FreeDatabase(ref elapsed)) / settings.PeriodCount * settings.PeriodCount;
                    var minuteStart = settings.StartTime;
                    DateTime minuteBar = IconContextClientScope.FreeDatabase(ref minuteStart, minutes);
                    // The six-argument DateTime constructor drops milliseconds and yields an
                    // Unspecified Kind; the hour case below also zeroes seconds, and the day case
                    // zeroes minutes and seconds.
                    return new DateTime(CommandOptionsClientScope.FreeDatabase(ref minuteBar), ReferenceManagerClientScope.FreeDatabase(ref minuteBar), FunctionStackClientScope.FreeDatabase(ref minuteBar), NodeConverterClientScope.FreeDatabase(ref minuteBar), DomainScopeClientScope.FreeDatabase(ref minuteBar), AssistantSettingsClientScope.FreeDatabase(ref minuteBar));
                case BarPeriod.H:
                    double hours = LineClientScope.FreeDatabase(DriveClientScope.FreeDatabase(ref elapsed)) / settings.PeriodCount * settings.PeriodCount;
                    var hourStart = settings.StartTime;
                    DateTime hourBar = hourStart.AddHours(hours);
                    return new DateTime(CommandOptionsClientScope.FreeDatabase(ref hourBar), ReferenceManagerClientScope.FreeDatabase(ref hourBar), FunctionStackClientScope.FreeDatabase(ref hourBar), NodeConverterClientScope.FreeDatabase(ref hourBar), DomainScopeClientScope.FreeDatabase(ref hourBar), 0);
                case BarPeriod.D:
                    double days = LineClientScope.FreeDatabase(SolutionContextClientScope.FreeDatabase(ref elapsed)) / settings.PeriodCount * settings.PeriodCount;
                    var dayStart = settings.StartTime;
                    DateTime dayBar = NodeQueueClientScope.FreeDatabase(ref dayStart, days);
                    return new DateTime(CommandOptionsClientScope.FreeDatabase(ref dayBar), ReferenceManagerClientScope.FreeDatabase(ref dayBar), FunctionStackClientScope.FreeDatabase(ref dayBar), NodeConverterClientScope.FreeDatabase(ref dayBar), 0, 0);
                // Any other period value throws, with the period formatted into the message.
                default:
                    throw StreamSetClientScope.FreeDatabase(DockingPaneDesignerClientScope.FreeDatabase(StoreConverterClientScope.FreeDatabase(1288), settings.Period));
            }
        }

        /// <summary>
        /// Opens a new bar from one tick: every price is the tick price, the tick count is 1, and
        /// BarUpdatedCore fires before the bar is returned.
        /// </summary>
        private T OpenBar(BarKey settings, ITickInfo tick)
        {
            T bar = new T
            {
                InstrumentID = PathAttributeClientScope.FreeDatabase(tick),
                BarPeriod = settings.Period,
                PeriodsCount = settings.PeriodCount,
                StartTime = GetBarStartTime(settings, StoreEventArgsClientScope.FreeDatabase(tick)),
                Volume = StubInvokerClientScope.FreeDatabase(tick),
                TicksCount = 1,
                OpenPrice = ConfigEventArgsClientScope.FreeDatabase(tick),
                ClosePrice = ConfigEventArgsClientScope.FreeDatabase(tick),
                MaxPrice = ConfigEventArgsClientScope.FreeDatabase(tick),
                MinPrice = ConfigEventArgsClientScope.FreeDatabase(tick)
            };
            Log.Debug(StoreConverterClientScope.FreeDatabase(1347), bar);
            RaiseBarEvent(bar, BarUpdatedCore);
            return bar;
        }

        /// <summary>
        /// A null handler means no subscribers, and nothing is raised; otherwise this builder is
        /// the sender and the bar is wrapped in a new BarEventArgs.
        /// </summary>
        private void RaiseBarEvent(T bar, EventHandler<BarEventArgs<T>> handler)
        {
            var snapshot = Interlocked.CompareExchange(ref handler, null, null);
            snapshot?.Invoke(this, new BarEventArgs<T>(bar));
        }

        /// <summary>
        /// Feeds one tick to every registered key. A null tick throws, a tick that fails the
        /// instrument check throws, and a tick whose price type isn't Last is logged and dropped.
        /// For a 10:00 bar ending at 10:05, a tick at 10:04:59 extends it, while a tick at 10:05
        /// opens the next bar and then closes the old one.
        /// </summary>
        public void ConnectBookmark(ITickInfo tick)
        {
            if (tick == null)
            {
                throw OptionsOptionsClientScope.FreeDatabase(StoreConverterClientScope.FreeDatabase(203));
            }

            if (PaneLoaderClientScope.FreeDatabase(PathAttributeClientScope.FreeDatabase(tick), _instrumentID))
            {
                throw ToolbarTypeClientScope.FreeDatabase(StoreConverterClientScope.FreeDatabase(203), StoreConverterClientScope.FreeDatabase(1378));
            }

            if (TemplateServiceClientScope.FreeDatabase(tick) != PriceType.Last)
            {
                SolutionEditorClientScope.FreeDatabase(Log, StoreConverterClientScope.FreeDatabase(212));
                return;
            }

            using (SlimLockHelper.ConnectBookmark(_syncLock, SlimLockMode.Write))
            {
	            // The keys are copied first so the loop can reassign dictionary entries without
	            // walking the live key collection.
	            BarKey[] keys = _bars.Keys.ToArray();
                for (int i = 0; i < ActivatorProviderClientScope.FreeComponent(keys); i++)
	            {
                    BarKey key = keys[i];
                    T bar = _bars[key];
                    if (bar == null)
                    {
                        _bars[key] = OpenBar(key, tick);
                    }
                    else if (bar.StartTime > StoreEventArgsClientScope.FreeDatabase(tick))
                    {
                        Log.Error(StoreConverterClientScope.FreeDatabase(1417), bar, tick);
                        // A tick older than the current bar's start is logged and skipped for this
                        // period only; the other periods still get the tick.
                        continue;
                    }
                    else if (bar.EndTime <= StoreEventArgsClientScope.FreeDatabase(tick))
                    {
                        // The new bar goes into the map before BarClosedCore fires, so a handler
                        // reading this instance already sees the next bar for the period.
                        _bars[key] = OpenBar(key, tick);
                        RaiseBarEvent(bar, BarClosedCore);
                    }
                    else
                    {
                        // Volume and tick count accumulate, the close follows the latest price,
                        // and the max and min are combined with the tick price through helpers.
                        bar.Volume += StubInvokerClientScope.FreeDatabase(tick);
                        bar.TicksCount += 1;
                        bar.ClosePrice = ConfigEventArgsClientScope.FreeDatabase(tick);
                        bar.MaxPrice = DeviceListClientScope.FreeDatabase(bar.MaxPrice, ConfigEventArgsClientScope.FreeDatabase(tick));
                        bar.MinPrice = DriveEventArgsClientScope.FreeDatabase(bar.MinPrice, ConfigEventArgsClientScope.FreeDatabase(tick));
                        RaiseBarEvent(bar, BarUpdatedCore);
                    }
	            }
            }
        }

        /// <summary>
        /// Feeds a batch of ticks to every key, key by key. A null or empty batch returns without
        /// raising any event.
        /// </summary>
        public void ConnectBookmark(IEnumerable<ITickInfo> ticks)
        {
            if (ticks == null)
            {
                return;
            }

            // The batch is materialized once, so a lazy sequence isn't enumerated again for each
            // key.
            IList<ITickInfo> tickList = ticks as IList<ITickInfo> ?? ticks.ToList();
            if (!tickList.Any())
            {
                return;
            }

            using (SlimLockHelper.ConnectBookmark(_syncLock, SlimLockMode.Write))
            {
                BarKey[] keys = _bars.Keys.ToArray();
                for (int i = 0; i < ActivatorProviderClientScope.FreeComponent(keys); i++)
                {
                    BarKey key = keys[i];
                    T bar = _bars[key];
                    foreach (ITickInfo tick in PartitionTreeClientScope.FreeDatabase(tickList))
                    {
                        if (bar == null)
                        {
                            bar = _bars[key] = OpenBar(key, tick);
                        }
                        else if (bar.StartTime > StoreEventArgsClientScope.FreeDatabase(tick))
                        {
                            Log.Error(StoreConverterClientScope.FreeDatabase(1417), bar, tick);
                            // An out-of-order tick is skipped for this period only; the rest of
                            // the batch and the other periods are still processed.
                            continue;
                        }
                        else if (bar.EndTime <= StoreEventArgsClientScope.FreeDatabase(tick))
                        {
                            // The finished bar is kept aside because the local is about to be
                            // replaced, and BarClosedCore must get the old one.
                            T closedBar = bar;
                            bar = _bars[key] = OpenBar(key, tick);
                            RaiseBarEvent(closedBar, BarClosedCore);
                        }
                        else
                        {
                            // Inside a batch, ticks change the bar quietly; one BarUpdatedCore is
                            // raised after the loop for each period, instead of one per tick.
                            bar.Volume += StubInvokerClientScope.FreeDatabase(tick);
                            bar.TicksCount += 1;
                            bar.ClosePrice = ConfigEventArgsClientScope.FreeDatabase(tick);
                            bar.MaxPrice = DeviceListClientScope.FreeDatabase(bar.MaxPrice, ConfigEventArgsClientScope.FreeDatabase(tick));
                            bar.MinPrice = DriveEventArgsClientScope.FreeDatabase(bar.MinPrice, ConfigEventArgsClientScope.FreeDatabase(tick));
                        }
                    }

                    // One update is raised per key that has a bar, even if every tick was skipped.
                    // With a 5-minute bar from 10:00 and ticks at 10:01, 10:03 and 10:06, the
                    // first two change it quietly, 10:06 opens the 10:05 bar (raising an update)
                    // and closes 10:00, and this line raises one more update for 10:05.
                    if (bar != null)
                    {
                        RaiseBarEvent(bar, BarUpdatedCore);
                    }
                }
            }
        }

        /// <summary>
        /// Closes every open bar whose EndTime is at or before time; the key stays registered with
        /// a null slot. A bar ending at 10:05 is closed by ShowPane(10:05) but not by
        /// ShowPane(10:04:59).
        /// </summary>
        public void ShowPane(DateTime time)
        {
            BarKey[] expiredKeys;
            using (SlimLockHelper.ConnectBookmark(_syncLock, SlimLockMode.Write))
            {
                // Expiry is measured against the time argument, not the current clock.
                expiredKeys =
                    _bars.Keys.Where(key => IsBarExpired(key, time))
                    .ToArray();

                for (int i = 0; i < ActivatorProviderClientScope.FreeComponent(expiredKeys); i++)
                {
                    BarKey key = expiredKeys[i];
                    T bar = _bars[key];
                    Log.Debug(StoreConverterClientScope.FreeDatabase(1547), bar);
                    // The slot is cleared before BarClosed fires, so handlers already see the key
                    // without a bar.
                    _bars[key] = null;
                    RaiseBarEvent(bar, BarClosedCore);
                }
            }
        }

        /// <summary>
        /// Registers a key with an empty slot; the first tick opens its bar. The guard on settings
        /// throws before any lock is taken.
        /// </summary>
        public void AddBarKey(BarKey settings)
        {
            if (DiskResolverClientScope.FreeComponent(settings, DomainManagerClientScope.versionList))
            {
                throw OptionsOptionsClientScope.FreeDatabase(StoreConverterClientScope.FreeDatabase(418));
            }

            // The lookup runs under an upgradeable read, and the lock is upgraded to write only
            // when the key is new; a duplicate is logged and ignored.
            using (SlimLockHelper.ConnectBookmark(_syncLock, SlimLockMode.UpgradeableRead))
            {
                if (_bars.ContainsKey(settings))
                {
                    Log.Info(StoreConverterClientScope.FreeDatabase(1600), settings, _instrumentID);
                    return;
                }

                using (SlimLockHelper.ConnectBookmark(_syncLock, SlimLockMode.Write))
                {
                    _bars.Add(settings, null);
                    Log.Debug(StoreConverterClientScope.FreeDatabase(1703), settings);
                }
            }
        }

        /// <summary>
        /// Registers a key with a ready bar and raises BarUpdated for it; if the key already
        /// exists, nothing changes and no event is raised.
        /// </summary>
        public void AddBarKey(BarKey settings, T bar)
        {
            if (DiskResolverClientScope.FreeComponent(settings, DomainManagerClientScope.versionList))
            {
                throw OptionsOptionsClientScope.FreeDatabase(StoreConverterClientScope.FreeDatabase(418));
            }

            using (SlimLockHelper.ConnectBookmark(_syncLock, SlimLockMode.UpgradeableRead))
            {
                using (SlimLockHelper.ConnectBookmark(_syncLock, SlimLockMode.Write))
                {
                    if (!_bars.ContainsKey(settings))
                    {
                        _bars.Add(settings, bar);
                        RaiseBarEvent(bar, BarUpdatedCore);
                        Log.Debug(StoreConverterClientScope.FreeDatabase(1703), settings);
                    }
                }
            }
        }

        /// <summary>
        /// Removing a key that isn't there isn't an error; the outcome picks which of two texts is
        /// logged. No BarClosed is raised for the dropped bar.
        /// </summary>
        public void RemoveBarKey(BarKey settings)
        {
            if (DiskResolverClientScope.FreeComponent(settings, DomainManagerClientScope.versionList))
            {
                throw OptionsOptionsClientScope.FreeDatabase(StoreConverterClientScope.FreeDatabase(418));
            }

            bool removed;
            using (SlimLockHelper.ConnectBookmark(_syncLock, SlimLockMode.Write))
            {
                removed = _bars.Remove(settings);
                Log.Info(StoreConverterClientScope.FreeDatabase(1782), settings, _instrumentID, removed ? StoreConverterClientScope.FreeDatabase(1930) : StoreConverterClientScope.FreeDatabase(1897));
            }
        }

        /// <summary>
        /// Looks the key up by Equals under the read lock and returns the stored instance, which
        /// can be null. Later ticks keep changing this same object after the lock is released.
        /// </summary>
        public IBuildingBar GetBar(BarKey settings)
        {
            BarKey key;
            T bar;
            using (SlimLockHelper.ConnectBookmark(_syncLock, SlimLockMode.Read))
            {
                // The match is by the whole key (period, start and count), and a null bar can be
                // returned.
                key = _bars.Keys.Where(k => k.Equals(settings)).FirstOrDefault();

                if (DiskResolverClientScope.FreeComponent(key, DomainManagerClientScope.versionList))
                {
                    // The guard on the looked-up key throws with the requested period in the
                    // message.
                    throw MenuSerializerClientScope.FreeDatabase(DockingPaneDesignerClientScope.FreeDatabase(StoreConverterClientScope.FreeDatabase(1953), settings.Period));
                }

                bar = _bars[key];
            }

            return bar;
        }

        public override string ToString()
        {
            return DockingPaneDesignerClientScope.FreeDatabase(StoreConverterClientScope.FreeDatabase(2010), _instrumentID);
        }

        /// <summary>
        /// Called only from the ShowPane query, under its write lock. The key comes from
        /// _bars.Keys, so the indexer finds it; a null slot counts as not expired.
        /// </summary>
        private bool IsBarExpired(BarKey settings, DateTime time)
        {
            T bar = _bars[settings];
            return bar != null && _bars[settings].EndTime <= time;
        }
    }
}
