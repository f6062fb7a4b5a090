namespace Client.Chart
{
    #region 命名空间

    using System;
    using System.Drawing;
    using System.Windows;

    using Client.Contracts;
    using Client.LayoutControls;
    using Client.ViewModel;

    using Common.UI;

    #endregion

    /// <summary>
    /// 图表画布
    /// </summary>
    internal sealed class ChartRenderBlock : ChartRenderBlockBase, IChartDrawingSurface, PathProvider
    {
        #region 常量与字段

        /// <summary>
        /// 图表上下文
        /// </summary>
        private IRenderItem context;
        /// <summary>
        /// 地图矩形
        /// </summary>
        public Rect blockRect;
        /// <summary>
        /// 是否显示动画
        /// </summary>
        private bool dynamicDisplay;
        /// <summary>
        /// 图表缩放事件
        /// </summary>
        private EventHandler zoomChartEvent;
        /// <summary>
        /// 图表片表识别码
        /// </summary>
        private Guid chartId;
        /// <summary>
        /// 图表需要绘制
        /// </summary>
        private bool needsRepaint = true;

        #endregion

        #region 构造方法

        /// <summary>
        /// 图表画布
        /// </summary>
        /// <param name="layout">
        /// 布局画布
        /// </param>
        /// <param name="chartGuid">
        /// 图表片表ID
        /// </param>
        public ChartRenderBlock(ChartRenderControl layout, Guid chartGuid) : base(layout)
        {
            // Only the identifier is stored; the context, viewport and scale are supplied later
            // through the properties and event handlers, so a new instance draws nothing until a
            // context is set.
            this.chartId = chartGuid;
        }

        #endregion

        #region 属性

        /// <summary>
        /// 图表上下文，可以获取或设置
        /// </summary>
        public IRenderItem RenderContext
        {
            get
            {
                return this.context;
            }
            set
            {
                if (this.context != null)
                {
                    // Detach from the previous context before replacing it, so a context that is
                    // swapped out no longer calls back into this surface and does not keep it
                    // alive.
                    this.context.versionList -= this.OnContextChanged;
                }

                // Assigning the same context twice is harmless: it is unsubscribed first and then
                // subscribed again, so the handler is never attached twice.
                this.context = value;

                if (this.context != null)
                {
                    // After this, every change raised by the context reaches OnContextChanged, which
                    // marks the surface dirty and redraws it; a null value leaves the surface with
                    // no subscription at all.
                    this.context.versionList += this.OnContextChanged;
                }
            }
        }

        /// <summary>
        /// 获取图表片表识别码
        /// </summary>
        public Guid SectionId
        {
            get
            {
                return this.chartId;
            }
            private set
            {
                this.chartId = value;
            }
        }

        /// <summary>
        /// 获取水平方向比例
        /// </summary>
        public double QuoteStub
        {
            get
            {
                return CoordinateConverter.XRate;
            }
        }

        /// <summary>
        /// 获取垂直方向比例
        /// </summary>
        public double ListComponent
        {
            get
            {
                return CoordinateConverter.YRate;
            }
        }

        /// <summary>
        /// 获取或指定图表是否以动态方式显示
        /// </summary>
        public bool IsDynamicDisplay
        {
            get
            {
                return this.dynamicDisplay;
            }
            set
            {
                this.dynamicDisplay = value;
            }
        }

        #endregion

        #region 方法

        /// <summary>
        /// 覆写方法
        /// </summary>
        /// <param name="srcRect">
        /// 原始矩形
        /// </param>
        /// <param name="graphics">
        /// 绘图图面
        /// </param>
        public override void PaintBlock(Rect srcRect, Graphics graphics)
        {
            // 绘制图表
            if (this.context != null)
            {
                // 检测不可见矩形
                if (PackageResolver.FreeDatabase(ref srcRect) == false)
                {
                    // 检测交叉矩形
                    if (ResourceStream.FreeDatabase(ref this.blockRect, srcRect))
                    {
                        // The surface is prepared before the panes draw, so the pane output lands
                        // on top of it rather than being covered by it.
                        this.SetCanvas(graphics);

                        // A copy is taken because the conversion below works on its own value;
                        // blockRect stays the screen rectangle and is passed on unchanged as
                        // the second argument.
                        Rect chartRect = this.blockRect;
                        // CoordinateConverter converts the screen rectangle into chart values, so the
                        // panes receive the visible value range together with the pixel rectangle
                        // to draw into.
                        Rect viewPort = CoordinateConverter.ScreenToLogicRect(chartRect);

                        // 请求上下文绘制
                        this.context.HideDrive(viewPort, this.blockRect, this);
                    }
                }
            }

            // 复位需要绘制
            this.needsRepaint = false;
        }

        /// <summary>
        /// 滚动更新
        /// </summary>
        /// <param name="args">
        /// 滚动参数
        /// </param>
        internal void ApplyScroll(BitmapEventArgs args)
        {
            // 属性滚动更新
            CoordinateConverter.OriginX = (int)args.SelectContext;
            // The horizontal origin and the horizontal scale are both taken from the same scroll
            // arguments, so position and zoom always change together.
            CoordinateConverter.XRate = args.QuoteStub;

            // 更改属性
            if (this.dynamicDisplay)
            {
                // With dynamic display on, the vertical scale is fitted again to the data that is
                // now visible, because scrolling changes which values are on screen.
                this.FitVerticalScale(true);
            }

            // 刷新
            this.MarkDirty();
        }

        /// <summary>
        /// The sender is cast to BitmapEventArgs, so this handler may only be wired to a source
        /// that passes the argument object as the sender; any other sender throws an invalid cast.
        /// </summary>
        public void OnOriginXChanged(object sender, EventArgs e)
        {
            // 属性滚动更新
            CoordinateConverter.OriginX = (int)((BitmapEventArgs)sender).SelectContext;

            // 更改属性
            if (this.dynamicDisplay)
            {
                // Horizontal scrolling changes which data is visible, so the vertical fit is
                // refreshed before the surface is marked for redraw.
                this.FitVerticalScale(true);
            }

            // 刷新
            this.MarkDirty();
        }

        /// <summary>
        /// The vertical origin is set directly and there is no refit, so vertical scrolling moves
        /// the view without changing the vertical scale.
        /// </summary>
        public void OnOriginYChanged(object sender, EventArgs e)
        {
            // The value is truncated to an int because the origin is held in whole pixels.
            CoordinateConverter.OriginY = (int)((BitmapEventArgs)sender).CheckEmulator;

            // 刷新
            this.MarkDirty();
        }

        /// <summary>
        /// A horizontal zoom changes the visible data range, so the vertical scale is refitted when
        /// dynamic display is on.
        /// </summary>
        public void OnXRateChanged(object sender, EventArgs e)
        {
            // 属性滚动更新
            CoordinateConverter.XRate = ((BitmapEventArgs)sender).QuoteStub;

            // 更改属性
            if (this.dynamicDisplay)
            {
                // The refit raises the zoom-completed event when the scale actually changes,
                // because isSync is true.
                this.FitVerticalScale(true);
            }

            // 通知更新
            this.NotifyUpdate();
        }

        /// <summary>
        /// Only the vertical scale is replaced; any vertical fit applied earlier is overwritten
        /// until the next refit.
        /// </summary>
        public void OnYRateChanged(object sender, EventArgs e)
        {
            // 属性滚动更新
            CoordinateConverter.YRate = ((BitmapEventArgs)sender).ListComponent;

            // 通知更新
            this.NotifyUpdate();
        }

        /// <summary>
        /// A repaint is requested only if some earlier step set the dirty flag; otherwise nothing
        /// happens.
        /// </summary>
        public void OpenDialog(object sender, EventArgs e)
        {
            // 绘制图表
            this.RepaintBlock();
        }

        /// <summary>
        /// This handler only marks the surface dirty; the next OpenDialog or context change
        /// performs the repaint.
        /// </summary>
        public void PrintAction(object sender, EventArgs e)
        {
            // 设置需要绘制
            this.needsRepaint = true;
        }

        /// <summary>
        /// 更新矩形
        /// </summary>
        /// <param name="rectangle">
        /// 指定矩形
        /// </param>
        public override void UpdateRectangle(Rect rectangle)
        {
            // The screen rectangle is stored before the converter is updated, because the refit
            // below reads blockRect.
            this.blockRect = rectangle;

            // 渲染属性滚轮
            CoordinateConverter.SetMapRect(rectangle);

            // 更改属性
            if (this.dynamicDisplay)
            {
                // Called with the default isSync value, so a resize that changes the vertical
                // scale also raises the zoom-completed event.
                this.FitVerticalScale();
            }

            // 设置需要绘制
            this.needsRepaint = true;

            // 刷新
            this.MarkDirty();

            // 绘制图表
            this.RepaintBlock();
        }

        /// <summary>
        /// 获取图表窗体矩形
        /// </summary>
        public Rect ScreenRect
        {
            // Returns the screen rectangle exactly as last given to UpdateRectangle, without any
            // conversion.
            get
            {
                return this.blockRect;
            }
        }

        /// <summary>
        /// 最小矩形
        /// </summary>
        public override Rectangle BlockBounds
        {
            // A new Rectangle is built on every read, and each coordinate is truncated to an int.
            get
            {
                return new Rectangle(
                    (int)NetworkType.FreeDatabase(ref this.blockRect),
                    (int)FileEventArgs.FreeDatabase(ref this.blockRect),
                    (int)ControlTable.FreeDatabase(ref this.blockRect),
                    (int)ViewEventArgs.FreeDatabase(ref this.blockRect));
            }
        }

        /// <summary>
        /// 获取视片矩形
        /// </summary>
        public Rect VisibleLogicRect
        {
            // An empty or hidden rectangle gives a fixed result without conversion, which keeps a
            // zero-sized pane out of the value conversion.
            get
            {
                Rect viewRect = this.blockRect;

                if (PackageResolver.FreeDatabase(ref viewRect))
                {
                    return ServerTable.FreeDatabase();
                }

                return CoordinateConverter.ScreenToLogicRect(this.blockRect);
            }
        }

        /// <summary>
        /// 滚动画布
        /// </summary>
        /// <param name="offsetX">
        /// 水平滚动量
        /// </param>
        /// <param name="offsetY">
        /// 垂直滚动量
        /// </param>
        public void ScrollCanvas(int offsetX, int offsetY)
        {
            // The scroll rectangle and the clip rectangle are built from the same bounds, so only
            // content inside the chart area is scrolled and clipped.
            GarsaVik.Client.LayoutControls.Libraries.NativeMethods.RECT chartRect = new GarsaVik.Client.LayoutControls.Libraries.NativeMethods.RECT
            {
                left = (int)DomainStack.FreeDatabase(ref this.blockRect),
                right = (int)StubFactory.FreeDatabase(ref this.blockRect),
                top = (int)ProcessContext.FreeDatabase(ref this.blockRect),
                bottom = (int)DockingPaneEventArgs.FreeDatabase(ref this.blockRect)
            };

            // A separate struct is needed because ScrollWindow takes both rectangles by reference.
            GarsaVik.Client.LayoutControls.Libraries.NativeMethods.RECT viewRect = new GarsaVik.Client.LayoutControls.Libraries.NativeMethods.RECT
            {
                left = (int)DomainStack.FreeDatabase(ref this.blockRect),
                right = (int)StubFactory.FreeDatabase(ref this.blockRect),
                top = (int)ProcessContext.FreeDatabase(ref this.blockRect),
                bottom = (int)DockingPaneEventArgs.FreeDatabase(ref this.blockRect)
            };

            // The window content is moved by offsetX and offsetY pixels; the area uncovered by the
            // move still has to be repainted.
            GarsaVik.Client.LayoutControls.Libraries.NativeMethods.ScrollWindow(ConditionSet.FreeDatabase(this.HostControl), offsetX, offsetY, ref chartRect, ref viewRect);
        }

        /// <summary>
        /// 缩放完成事件
        /// </summary>
        public event EventHandler logAvailable
        {
            // A lock-free add: the combined delegate is stored only if the field still holds the
            // value that was read, otherwise the loop runs again, so concurrent adds are not lost.
            add
            {
                EventHandler eventHandler;
                var zoomAfterEvent = this.zoomChartEvent;

                // The loop retries until CompareExchange reports that no other thread replaced the
                // handler between the read and the write.
                do
                {
                    eventHandler = zoomAfterEvent;
                    var combined = (EventHandler)ViewHelper.FreeDatabase(eventHandler, value);
                    zoomAfterEvent = System.Threading.Interlocked.CompareExchange(ref this.zoomChartEvent, combined, eventHandler);
                }
                while (!ReferenceEquals(zoomAfterEvent, eventHandler));
            }
            // Removal uses the same compare-and-swap loop, so a concurrent add or remove cannot
            // undo this change.
            remove
            {
                EventHandler eventHandler;
                var zoomAfterEvent = this.zoomChartEvent;

                do
                {
                    eventHandler = zoomAfterEvent;
                    var removed = (EventHandler)PageCollection.FreeDatabase(eventHandler, value);
                    zoomAfterEvent = System.Threading.Interlocked.CompareExchange(ref this.zoomChartEvent, removed, eventHandler);
                }
                while (!ReferenceEquals(zoomAfterEvent, eventHandler));
            }
        }

        /// <summary>
        /// 完成绘制
        /// </summary>
        /// <param name="args">
        /// 绘制完成的参数
        /// </param>
        private void RaiseZoomCompleted(EventArgs args)
        {
            // The delegate is copied to a local first, so an unsubscribe on another thread between
            // the null check and the call cannot cause a null invocation.
            EventHandler eventHandler = this.zoomChartEvent;

            if (eventHandler != null)
            {
                FileLoader.FreeDatabase(eventHandler, this, args);
            }
        }

        #endregion

        #region 其他方法

        /// <summary>
        /// 图表切边转换
        /// </summary>
        /// <param name="isSync">
        /// 是否同步
        /// </param>
        public void FitVerticalScale(bool isSync = true)
        {
            // Without a context there is no data to fit, so the scale is left as it is.
            if (this.context != null)
            {
                // A hidden or empty rectangle has no height to fit into, so the fit is skipped.
                if (!PackageResolver.FreeDatabase(ref this.blockRect))
                {
                    // GetVisibleValueRange reads the value range under the current scale, so the fit is
                    // computed from the range visible before any change.
                    DoubleRange zoomChartArgs = this.GetVisibleValueRange();

                    // 动态更改
                    bool changed = CoordinateConverter.AttachOutline(zoomChartArgs);

                    // 设置需要绘制
                    this.needsRepaint = this.needsRepaint || changed;

                    // 触发事件
                    if (changed)
                    {
                        // Passing false changes the scale and the dirty flag silently, without
                        // notifying zoom subscribers.
                        if (isSync)
                        {
                            this.RaiseZoomCompleted(EventArgs.Empty);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 刷新
        /// </summary>
        private void MarkDirty()
        {
            // Marks the surface dirty only; the actual repaint happens in RepaintBlock.
            this.needsRepaint = true;
        }

        /// <summary>
        /// 绘制
        /// </summary>
        private void RepaintBlock()
        {
            // Nothing is repainted unless something has marked the surface dirty, which avoids
            // redundant repaints.
            if (this.needsRepaint)
            {
                // The flag is cleared by PaintBlock once painting has run, not here.
                DriveSet.FreeDatabase(this.HostControl);
            }
        }

        /// <summary>
        /// 通知更新
        /// </summary>
        private void NotifyUpdate()
        {
            // The result is the same as MarkDirty: both only set the dirty flag.
            this.needsRepaint = true;
        }

        /// <summary>
        /// 图表实体更新
        /// </summary>
        /// <param name="sender">
        /// 消息发送者
        /// </param>
        /// <param name="e">
        /// 消息参数
        /// </param>
        private void OnContextChanged(object sender, EventArgs e)
        {
            // With dynamic display on, a data change refits the vertical scale before the redraw.
            if (this.dynamicDisplay)
            {
                this.FitVerticalScale(isSync: true);
            }
            else
            {
                // The result of this call is not used; the call is made only for whatever side
                // effect it has on the context.
                DoubleRange zoomChartArgs = this.GetVisibleValueRange();
            }

            // 设置绘制
            this.needsRepaint = true;

            // 刷新绘制
            this.RepaintBlock();
        }

        /// <summary>
        /// 切边转换存储
        /// </summary>
        /// <returns>
        /// 切边转换数据
        /// </returns>
        private DoubleRange GetVisibleValueRange()
        {
            // 获取图表矩形
            Rect chartRect = this.blockRect;

            // 获取视片矩形
            Rect viewRect = CoordinateConverter.ScreenToLogicRect(chartRect);

            // 定义范围
            return this.context.DisconnectPartition(new DoubleRange(DomainStack.FreeDatabase(ref viewRect), StubFactory.FreeDatabase(ref viewRect)));
        }

        /// <summary>
        /// 释放缓冲区
        /// </summary>
        protected override void DisposeResources()
        {
            // The base buffer is released first, then the context subscription is removed, so the
            // released surface stops receiving redraw requests from the context.
            base.DisposeResources();

            // 释放图表
            if (this.context != null)
            {
                // The context reference itself is kept; only the event subscription is removed.
                this.context.versionList -= this.OnContextChanged;
            }
        }

        #endregion
    }
}
