/*
 * Keeps an off-screen bitmap the size of the block's rectangle, draws the chart into it, and hands
 * it to the given Graphics during PaintBlock, together with the rectangle's two position values.
 * Scroll and scale handlers write the origin and rates into the shared CoordinateConverter and
 * only set needUpdate, so the redraw waits for the next PaintBlock. UpdateRectangle, OpenDialog
 * and every change raised by the render context redraw at once. RepaintBlock converts the screen
 * rectangle through CoordinateConverter and asks the context to draw. It does this into the bitmap
 * and, on a second path, into a surface made from the native handle in bufferHdc. The bitmap only
 * exists after UpdateRectangle has run, so until then nothing is drawn into it.
 */
namespace Client.Chart
{
    #region 命名空间

    using System;
    using System.Drawing;
    using System.Windows;

    using Client.Contracts;
    #endregion

    using Client.ViewModel;

    using Common.UI;

    using GarsaVik.Client.LayoutControls.Libraries;

    /// <summary>
    ///  表示缓冲绘图图形位图类型
    /// </summary>
    internal sealed class BufferedRenderBlock : ChartRenderBlockBase, IChartDrawingSurface
    {
        #region 常量与字段


        /// <summary>
        /// 布局介质图形
        /// </summary>
        private Bitmap mediaPixels;

        /// <summary>
        /// 绘制图表矩阵
        /// </summary>
        private IRenderItem context;

        /// <summary>
        /// 画布控件
        /// </summary>
        private readonly ChartRenderControl layout;

        /// <summary>
        /// 绘制矩形
        /// </summary>
        private Rect mapRect;
        /// <summary>
        /// 边框颜色
        /// </summary>
        private Color borderColor;

        /// <summary>
        /// 需要更新
        /// </summary>
        private bool needUpdate = true;

        /// <summary>
        /// 图表的图面
        /// </summary>
        private IntPtr bufferHdc = IntPtr.Zero;

        #endregion

        #region 构造方法

        /// <summary>
        /// 当前类的构造方法
        /// </summary>
        public BufferedRenderBlock(ChartRenderControl layout)
            : base(layout)
        {
            // The control is kept so that the border colour can be taken from it on the next line.
            this.layout = layout;
            // Read once here; every later repaint draws its border in this same colour, because no
            // other shown code assigns the field.
            this.borderColor = OptionsConverter.FreeDatabase(this.layout);
        }

        #endregion

        #region 属性

        /// <summary>
        /// 视图图表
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
                    // Detach from the old context first, so it does not keep calling RepaintBlock
                    // on this surface.
                    this.context.versionList -= this.OnContextChanged;
                }

                this.context = value;

                if (this.context != null)
                {
                    // Each change in the context redraws the buffers straight away through
                    // OnContextChanged.
                    this.context.versionList += this.OnContextChanged;
                }
            }
        }

        /// <summary>
        /// 判读
        /// </summary>
        public Guid SectionId
        {
            get
            {
                // This surface has no section id of its own, so every call reports Guid.Empty,
                // unlike ChartRenderBlock, which returns the id it was built with.
                return Guid.Empty;
            }
        }

        /// <summary>
        /// 重构
        /// </summary>
        /// <param name="rectangle">
        /// 矩形
        /// </param>
        /// <param name="graphics">
        /// 图面
        /// </param>
        public override void PaintBlock(Rect rectangle, Graphics graphics)
        {
            // 检测交叉部分
            if (ResourceStream.FreeDatabase(ref this.mapRect, rectangle))
            {
                // 检测更新
                if (this.needUpdate)
                {
                    // The bitmap is redrawn before anything is copied, so that a scroll or scale
                    // change made since the last paint shows up in this paint.
                    this.RepaintBlock();
                }

                // 检测缓冲图面
                if (MemoryResolver.FreeDatabase(this.bufferHdc, IntPtr.Zero))
                {
                    // 获取窗体图面
                    var formGraphics = NodeContext.FreeDatabase(graphics);

                    // 拷贝位图图面
                    NativeMethods.BitBlt(
                        this.bufferHdc,
                        0,
                        0,
                        (int)ControlTable.FreeDatabase(ref this.mapRect),
                        (int)ViewEventArgs.FreeDatabase(ref this.mapRect),
                        formGraphics,
                        (int)NetworkType.FreeDatabase(ref this.mapRect),
                        (int)FileEventArgs.FreeDatabase(ref this.mapRect),
                        NativeMethods.RasterOperations.SRCCOPY);

                    // 释放窗体图面
                    DatabaseResolver.FreeDatabase(graphics, formGraphics);
                }

                // 检测布局图形
                if (this.mediaPixels != null)
                {
                    // 重构介质
                    DockingPaneEditor.FreeDatabase(
                        graphics,
                        this.mediaPixels,
                        (int)NetworkType.FreeDatabase(ref this.mapRect),
                        (int)FileEventArgs.FreeDatabase(ref this.mapRect));
                }
            }
        }

        /// <summary>
        /// The sender itself carries the new value and must be a BitmapEventArgs, or the cast
        /// throws InvalidCastException. The value is truncated to int, and the redraw waits for the
        /// next PaintBlock.
        /// </summary>
        public void OnOriginXChanged(object sender, EventArgs e)
        {
            // 属性滚动更新
            CoordinateConverter.OriginX = (int)((BitmapEventArgs)sender).SelectContext;

            // 刷新
            this.MarkDirty();
        }

        /// <summary>
        /// Same pattern as the X handler, but it reads CheckEmulator into OriginY.
        /// </summary>
        public void OnOriginYChanged(object sender, EventArgs e)
        {
            CoordinateConverter.OriginY = (int)((BitmapEventArgs)sender).CheckEmulator;


            // 刷新
            this.MarkDirty();
        }

        /// <summary>
        /// The rate is kept as a double, with no truncation. NotifyUpdate only sets needUpdate,
        /// exactly as MarkDirty does.
        /// </summary>
        public void OnXRateChanged(object sender, EventArgs e)
        {
            // 属性滚动更新
            CoordinateConverter.XRate = ((BitmapEventArgs)sender).QuoteStub;

            // 合成图表
            this.NotifyUpdate();
        }

        public void OnYRateChanged(object sender, EventArgs e)
        {
            // 属性滚动更新
            CoordinateConverter.YRate = ((BitmapEventArgs)sender).ListComponent;

            // 合成图表
            this.NotifyUpdate();
        }

        /// <summary>
        /// Redraws at once, whatever needUpdate holds.
        /// </summary>
        public void OpenDialog(object sender, EventArgs e)
        {
            // 绘制图表
            this.RepaintBlock();
        }

        /// <summary>
        /// Only marks the block dirty; the next PaintBlock redraws it.
        /// </summary>
        public void PrintAction(object sender, EventArgs e)
        {
            // 保存属性
            this.needUpdate = true;
        }

        /// <summary>
        /// Order matters: the rectangle is stored and passed to CoordinateConverter first, because
        /// RepaintBlock converts mapRect through the converter and draws into the new bitmap.
        /// </summary>
        public override void UpdateRectangle(Rect rectangle)
        {
            this.mapRect = rectangle;

            // 属性滚动更新
            CoordinateConverter.SetMapRect(rectangle);

            // 重构图表矩阵位图
            if (this.mediaPixels != null)
            {
                // The old bitmap is disposed before it is replaced, so a resize does not leave it
                // undisposed.
                this.mediaPixels.Dispose();
            }

            // The new bitmap is sized from the same two rectangle values that BlockBounds uses as
            // width and height.
            this.mediaPixels = ReferenceLayout.FreeDatabase(
                (int)ControlTable.FreeDatabase(ref rectangle),
                (int)ViewEventArgs.FreeDatabase(ref rectangle));

            // 刷新图表
            this.MarkDirty();

            // 绘制图表
            this.RepaintBlock();
        }

        /// <summary>
        /// The rectangle as last stored by UpdateRectangle, with no conversion.
        /// </summary>
        public Rect ScreenRect
        {
            get
            {
                return this.mapRect;
            }
        }

        public override Rectangle BlockBounds
        {
            get
            {
                // Each value is cast to int, which truncates, so an x of 10.7 becomes 10.
                return new Rectangle(
                    (int)NetworkType.FreeDatabase(ref this.mapRect),
                    (int)FileEventArgs.FreeDatabase(ref this.mapRect),
                    (int)ControlTable.FreeDatabase(ref this.mapRect),
                    (int)ViewEventArgs.FreeDatabase(ref this.mapRect));
            }
        }

        public Rect VisibleLogicRect
        {
            get
            {
                // A copy is taken because the check below receives it by ref, which leaves mapRect
                // itself untouched.
                Rect viewRect = this.mapRect;

                if (PackageResolver.FreeDatabase(ref viewRect))
                {
                    // When that check holds, the result comes from ServerTable.FreeDatabase()
                    // instead of the coordinate conversion.
                    return ServerTable.FreeDatabase();
                }

                // Otherwise the screen rectangle is converted with the current origin and rates.
                return CoordinateConverter.ScreenToLogicRect(this.mapRect);
            }
        }

        #endregion

        #region 方法

        /// <summary>
        /// 刷新
        /// </summary>
        private void MarkDirty()
        {
            // 标记为更新
            this.needUpdate = true;
        }

        /// <summary>
        /// 绘制
        /// </summary>
        private void RepaintBlock()
        {
            // 检测介质图形
            if (this.mediaPixels != null)
            {
                // 获取图形
                var native = VectorType.FreeDatabase(this.mediaPixels);

                // try/finally releases the graphics even if drawing throws.
                try
                {
                    // 重构图面
                    SetCanvas(native);

                    // 绘制视图边框
                    OutlineFactory.FreeDatabase(native, this.borderColor);

                    // 获取图表矩形
                    Rect chartRect = this.mapRect;

                    // 转换显示矩形
                    Rect viewRect = CoordinateConverter.ScreenToLogicRect(chartRect);

                    // 重绘
                    this.context.HideDrive(viewRect, this.mapRect, this);
                }
                finally
                {
                    // 释放图形
                    if (native != null)
                    {
                        // The release is skipped when no graphics object was returned.
                        DialogSerializer.FreeDatabase(native);
                    }
                }

                // 重置
                this.needUpdate = false;
            }

            // 检测缓冲图面
            if (MemoryResolver.FreeDatabase(this.bufferHdc, IntPtr.Zero))
            {
                // 获取布局图形
                var graphics = ComponentQueue.FreeDatabase(this.bufferHdc);

                // Same sequence as the bitmap path, drawn onto the surface made from bufferHdc.
                try
                {
                    // 重构图面
                    SetCanvas(graphics);

                    // 绘制视图边框
                    OutlineFactory.FreeDatabase(graphics, this.borderColor);

                    // 获取图表矩形
                    Rect chartRect = this.mapRect;

                    // 转换显示矩形
                    Rect viewRect = CoordinateConverter.ScreenToLogicRect(chartRect);

                    // 重绘
                    this.context.HideDrive(viewRect, this.mapRect, this);
                }
                finally
                {
                    // 释放图形
                    if (graphics != null)
                    {
                        // Released here, as in the bitmap path.
                        DialogSerializer.FreeDatabase(graphics);
                    }
                }

                // 重置
                this.needUpdate = false;
            }
        }

        /// <summary>
        /// 通知更新
        /// </summary>
        private void NotifyUpdate()
        {
            // Same effect as MarkDirty.
            this.needUpdate = true;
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
            // A context change redraws at once, instead of only marking the block dirty.
            this.RepaintBlock();
        }

        #endregion
    }
}
