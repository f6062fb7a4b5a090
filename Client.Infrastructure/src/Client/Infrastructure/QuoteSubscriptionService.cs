/*
 * Keeps the set of instruments the client wants quotes for and sends that whole set to a quotes
 * proxy. Subscribe and Unsubscribe each return an unstarted task. The task's body edits the
 * requested list under the instrumentIds lock. It then sends the distinct set through
 * ChoiceInstruments, or calls UnsubscribeAllInstruments when nothing is left.
 * subscribedInstruments mirrors what the current proxy was last sent, so Subscribe can skip a call
 * when the set is unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Model.Client;
using Proxy.Api.Ouotes;

namespace Client.Infrastructure
{
    internal sealed class QuoteSubscriptionService : IQuoteService
    {
        #region Fields

        /// <summary>
        /// Holds one entry per subscribe request, duplicates included. Unsubscribe removes one
        /// occurrence per id, so an instrument subscribed twice stays active after a single
        /// unsubscribe.
        /// </summary>
        private readonly List<Guid> instrumentIds = new List<Guid>();
        private readonly List<Guid> subscribedInstruments = new List<Guid>();

        private IOuotesProxyOperations quotesProxy;

        #endregion

        #region Ctor

        public QuoteSubscriptionService() {
            
        }

        #endregion

        public IOuotesProxyOperations QuotesProxy
        {
            get { return quotesProxy; }
            set
            {
                // What was sent went to the previous proxy, so the next request sends the whole set
                // to this one.
                lock (instrumentIds)
                {
                    quotesProxy = value;
                    subscribedInstruments.Clear();
                }
            }
        }

        public IEnumerable<Guid> ActiveInstruments
        {
            get
            {
                lock (instrumentIds)
                {
                    return instrumentIds.Distinct().ToList();
                }
            }
        }

        public Task Subscribe(Guid[] instrumentId)
        {
            // The task is created without being started, so nothing runs until the caller starts
            // it.
            return new Task(() =>
            {
                lock (instrumentIds)
                {
                    instrumentIds.AddRange(instrumentId);

                    // The lock is re-entrant for the same thread, so reading ActiveInstruments
                    // here does not block.
                    var activeInstruments = ActiveInstruments.ToArray();

                    if (!IsSameSubscription(activeInstruments, subscribedInstruments))
                    {
                        // Returning here leaves subscribedInstruments untouched, so a later call
                        // made once a proxy is set still sees a difference and sends the set.
                        if (QuotesProxy == null)
                            return;


                        QuotesProxy.ChoiceInstruments(activeInstruments);
                    }
                    subscribedInstruments.Clear();
                    subscribedInstruments.AddRange(activeInstruments);
                }
            }
            );
        }

        private bool IsSameSubscription(IList<Guid> current, IList<Guid> subscribed)
        {
            // Counts are compared first; membership is then checked for every id.
            if (current.Count != subscribed.Count)
                return false;

            // Both lists hold distinct ids, so equal counts plus containment mean the same set;
            // for example {A,B} against {A,C} fails on B.
            return current.All(subscribed.Contains);
        }

        public Task Unsubscribe(Guid[] instrumentId)
        {
            return new Task(() =>
            {
                lock (instrumentIds)
                {
                    foreach (var item in instrumentId)
                        instrumentIds.Remove(item);

                    // With no proxy the ids are still removed, so the request is deferred rather
                    // than lost.
                    if (QuotesProxy == null)
                        return;

                    subscribedInstruments.Clear();

                    if (ActiveInstruments.Any())
                    {
                        QuotesProxy.ChoiceInstruments(ActiveInstruments.ToArray());

                        subscribedInstruments.AddRange(ActiveInstruments.ToArray());
                    }
                    else
                    {
                        QuotesProxy.UnsubscribeAllInstruments();
                        subscribedInstruments.Clear();
                    }
                }
            }
            );
        }
    }
}
