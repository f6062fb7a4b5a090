/*
 * Keeps a rolling bid/ask tick history capped at 400 records, plus the latest bid, ask and price
 * format. BuildXmlFile fills the history from an IInstrumentHistory. GenerateDeployment appends
 * one record per incoming quote and then signals the X renderer. The X renderer (PcitureEventArgs)
 * and Y renderer (ToolboxTree) are built with this object. They read TicksHistory, Bid, Ask, the
 * styles and ExtractDrive back from it, and the styles come from the chart view model on each
 * access.
 */
using System;
using System.Collections.Generic;
using GarsaVik.Client.Chart.ViewModel.Scales;
using Client.Contracts;
using GarsaVik.Client.Contracts.Chart.Series;
using GarsaVik.Client.Contracts.Chart.Styles;
using GarsaVik.Client.ViewModel.Chart;
using GarsaVik.Model.Client;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.Client.Chart;
using GarsaVik.Model.MarketData;
using Model;
using Model.Client;
using Rectangle = System.Windows.Rect;
using Point = System.Windows.Point;

namespace Client.Chart
{
    /// <summary>
    /// 分笔K线数据集.
    /// </summary>
    internal sealed class MenuSet : ControlTree
    {
        /// <summary>
        /// 窗口记录的Ticks数量.
        /// </summary>
        private const int currentKeywords = 400;
       
        /// <summary>
        /// K线视图模型.
        /// </summary>
        private readonly GarsaVik.Client.ViewModel.Chart.IChartViewModel previousAddress;

        /// <summary>
        /// X轴数据集.
        /// </summary>
        private readonly PcitureEventArgs idCount;

        /// <summary>
        /// Y轴数据集.
        /// </summary>
        private readonly ToolboxTree activeCaption;

        /// <summary>
        /// 交易品种.
        /// </summary>
        private string reasonEnabled;

        /// <summary>
        /// 最新买价.
        /// </summary>
        private double firstColor;

        /// <summary>
        /// 最新卖价.
        /// </summary>
        private double childLock;

        /// <summary>
        /// 记录.
        /// </summary>
        private readonly List<TickRecord> userDataDisposed = new List<TickRecord>();

        public MenuSet(IInstrumentHistory volumeSeries, GarsaVik.Client.ViewModel.Chart.IChartViewModel chart)
        {
            // The renderers are created before the history is filled. BuildXmlFile is public and
            // can later rebuild the history from another source.
            previousAddress = chart;
            idCount = new PcitureEventArgs(this);
            activeCaption = new ToolboxTree(this);
            BuildXmlFile(volumeSeries);
        }

        /// <summary>
        /// 买线样式.
        /// </summary>
        public GarsaVik.Client.Contracts.Chart.Styles.LineStyle BidStyle
        {
            get { return previousAddress.Style.BidStyle; }
        }

        /// <summary>
        /// 卖线样式.
        /// </summary>
        public GarsaVik.Client.Contracts.Chart.Styles.LineStyle AskStyle
        {
            get { return previousAddress.Style.AskStyle; }
        }

        /// <summary>
        /// 买填充样式.
        /// </summary>
        public GarsaVik.Client.Contracts.Chart.Styles.FillStyle BidFillStyle
        {
            get { return previousAddress.Style.BidFillStyle; }
        }

        /// <summary>
        /// 卖填充样式.
        /// </summary>
        public GarsaVik.Client.Contracts.Chart.Styles.FillStyle AskFillStyle
        {
            get { return previousAddress.Style.AskFillStyle; }
        }

        /// <summary>
        /// 最后买价.
        /// </summary>
        public double Bid
        {
            get { return firstColor; }
            private set { firstColor = value; }
        }

        /// <summary>
        /// 最后卖价.
        /// </summary>
        public double Ask
        {
            get { return childLock; }
            private set { childLock = value; }
        }

        /// <summary>
        /// K线视图模型.
        /// </summary>
        public GarsaVik.Client.ViewModel.Chart.IChartViewModel ChartViewModel
        {
            get { return previousAddress; }
        }

        /// <summary>
        /// 记录.
        /// </summary>
        public IList<TickRecord> TicksHistory
        {
            get { return userDataDisposed; }
        }

        /// <summary>
        /// 获取指定高度的锚值.
        /// </summary>
        /// <param name="keywordList">高度.</param>
        /// <returns>锚值.</returns>
        public string ExtractDrive(double keywordList)
        {
            // Formats a price with the stored price format; ToolboxTree uses it for the bid and
            // ask labels.
            return MenuLoader.FreeDatabase(ref keywordList, reasonEnabled);
        }

        /// <summary>
        /// 重新计算记录.
        /// </summary>
        /// <param name="volumeSeries">交易品种.</param>
        public void BuildXmlFile(IInstrumentHistory volumeSeries)
        {
            // Bid and Ask are taken from the instrument's current quote, not from the last tick
            // replayed below.
            reasonEnabled = volumeSeries.Instrument.PriceFormat;
            Ask = volumeSeries.Instrument.Ask.Price;
            Bid = volumeSeries.Instrument.Bid.Price;

            DatabaseCollection.FreeDatabase(userDataDisposed);
            // Each tick changes only its own side, and the other side keeps its last value. Both
            // start at 0.0, so records before the first bid or ask carry 0 there. The renderers
            // skip these, since they draw only prices above zero.
            double bid = 0.0;
            double ask = 0.0;
            foreach (Tick zoneList in volumeSeries.PublishPciture)
            {
                if (zoneList.Type == PriceType.Ask)
                {
                    ask = zoneList.Price;
                }
                else
                {
                    bid = zoneList.Price;
                }

                // After each append, entries at index 0 are trimmed while the history exceeds
                // currentKeywords (400), so only the newest records remain.
                MenuTable.FreeDatabase(userDataDisposed, new TickRecord(bid, ask, zoneList.Time));
                while (NetworkLayout.FreeDatabase(userDataDisposed) > currentKeywords)
                {
                    XmlFileLayout.FreeDatabase(userDataDisposed, 0);
                }
            }
        }

        /// <summary>
        /// 使用独立的价格更新记录.
        /// </summary>
        /// <param name="quote">买价与卖价.</param>
        public void GenerateDeployment(Instrument quote)
        {
            // The stored format is replaced only when ActivitySerializer's check of the two
            // formats returns false.
            if (!ActivitySerializer.FreeDatabase(quote.PriceFormat, reasonEnabled))
            {
                reasonEnabled = quote.PriceFormat;
            }

            Bid = quote.Bid.Price;
            Ask = quote.Ask.Price;
            // The record's time is one of the two sides' times, chosen by DialogContext. Unlike
            // BuildXmlFile, both prices in this record are the current ones.
            DateTime time = DialogContext.FreeDatabase(quote.Bid.Time, quote.Ask.Time)
                                ? quote.Bid.Time
                                : quote.Ask.Time;
            MenuTable.FreeDatabase(userDataDisposed, new TickRecord(Bid, Ask, time));
            while (NetworkLayout.FreeDatabase(userDataDisposed) > currentKeywords)
            {
                XmlFileLayout.FreeDatabase(userDataDisposed, 0);
            }

            // Raises the X renderer's change notification so the chart can redraw with the new
            // record.
            idCount.CloseIcon();
        }

        /// <summary>
        /// X轴数据集.
        /// </summary>
        public override IChartItemRenderer BodyRenderer
        {
            get { return idCount; }
        }

        /// <summary>
        /// Y轴数据集.
        /// </summary>
        public override IChartItemRenderer YAxisRenderer
        {
            get { return activeCaption; }
        }
    }
}
