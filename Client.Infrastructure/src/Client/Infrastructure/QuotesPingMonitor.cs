/*
 * Turns ping delays reported by a quotes proxy into a connection status. Assigning ShowResource
 * moves the DelayPing handler from the old proxy to the new one and drops old samples. Each ping
 * then updates a rolling average of up to five samples, and the band it falls in is passed to
 * SetConnectionStatus. Dispose detaches the handler.
 */
using System.Linq;
using GarsaVik.Model.Client.Login.Enums;
using Proxy.Api.Ouotes;

namespace Client.Infrastructure
{
	// ReSharper disable once InconsistentNaming
	internal sealed class QuotesPingMonitor : System.IDisposable
	{
		#region Fields

		private const int MaxPingSamples = 5;
        private readonly GarsaVik.Client.Infrastructure.OperationsDecorator operations;

		private readonly System.Collections.Generic.Queue<long> pingSamples =
			new System.Collections.Generic.Queue<long>(MaxPingSamples);
        private Proxy.Api.Ouotes.IOuotesProxyOperations quotesProxy;

		#endregion

		#region Ctor

		public QuotesPingMonitor(GarsaVik.Client.Infrastructure.OperationsDecorator operations)
		{
			this.operations = operations;
		}

		#endregion

		internal Proxy.Api.Ouotes.IOuotesProxyOperations ShowResource
		{
			get { return quotesProxy; }
			set
			{
				if (quotesProxy != null)
				{
                    quotesProxy.DelayPing -= OnDelayPing;
				}

				quotesProxy = value;

				pingSamples.Clear();

				// The handler is attached without a null check, so the assigned value must not be
				// null.
				quotesProxy.DelayPing += OnDelayPing;
			}
		}


		/// <summary>
		/// Handles the ping event.
		/// </summary>
		/// <param name="ping">The ping value.</param>
		private void OnDelayPing(long ping)
		{
			pingSamples.Enqueue(ping);

			while (pingSamples.Count > MaxPingSamples)
			{
				pingSamples.Dequeue();
			}

			var total = pingSamples.Sum();
			// Integer average of the latest samples; the queue cannot be empty because a sample
			// was just added. For example, 100, 200, 300, 400 and 1500 sum to 2500, giving 500,
			// which is over 200 and yields NormalGood.
			var averagePing = total/pingSamples.Count;
			ConnectionStatus status;

			// Comparisons are strict, so an average of exactly 200 yields NormalHigh.
			if (averagePing > 1400)
			{
				status = ConnectionStatus.Unreacheble;
			}
			else if (averagePing > 1000)
			{
				status = ConnectionStatus.UnreacheblePoor;
			}
			else if (averagePing > 600)
			{
				status = ConnectionStatus.Normal;
            }
            else if (averagePing > 200)
            {
                status = ConnectionStatus.NormalGood;
            }
            else if (averagePing > 100)
            {
                status = ConnectionStatus.NormalHigh;
            }
			else
			{
                status = ConnectionStatus.NormalHight;
			}

			operations.SetConnectionStatus(status);
		}

		public void Dispose()
		{
			if (quotesProxy != null)
			{
                quotesProxy.DelayPing -= OnDelayPing;
                quotesProxy = AspectDesignerTreeNodeEditor.versionList;
			}
		}
	}
}
