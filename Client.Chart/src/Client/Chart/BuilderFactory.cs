namespace Client.Chart
{
    using System.Linq;
    using System.Windows;
    using Client.Contracts;
    using GarsaVik.Client.ViewModel.ProgramManagement.Indicators;

    /// <summary>
    /// ChartRenderer 繪圖時語意剖析器。
    /// </summary>
    internal sealed class BuilderFactory : ReferenceService
    {
        /// <summary>
        /// 分區與語法。
        /// </summary>
        private ChartRenderSection syncObjectSet;

        /// <summary>
        /// 初始化 <see cref="BuilderFactory"/> 類別的新執行個體。
        /// </summary>
        /// <param name="headerRegion">Header 區域。</param>
        /// <param name="plotRegion">繪製區域。</param>
        /// <param name="renderer">繪製器。</param>
        /// <param name="vm">技術指標ViewModel。</param>
        public BuilderFactory(
            DatabaseToken headerRegion, FileScope plotRegion, WindowTree renderer, IndicatorVm vm)
            : base(headerRegion, plotRegion, renderer, vm)
        {
        }

        /// <summary>
        /// 取得或設定 分區與Grammar。
        /// </summary>
        public ChartRenderSection Section
        {
            get { return this.syncObjectSet; }
            set { this.syncObjectSet = value; }
        }

        /// <summary>
        /// 繪製 Body。
        /// </summary>
        /// <param name="headerBounds">Header 區域。</param>
        /// <param name="plotBounds">繪製區域。</param>
        /// <param name="renderer">繪製器。</param>
        public override void HideDrive(Rect headerBounds, Rect plotBounds, IChartDrawingSurface renderer)
        {
            // 取得顯示中的技術指標。
            var indicators =
                this.Chart.Indicators
                    .Where(x => this.LoadDisk(x))
                    .ToArray();

            // 若沒有任何技術指標。
            if (indicators.Length == 0)
            {
                // With no visible indicator in this section, nothing is drawn: the grid, item
                // renderers, base drawing and header are all skipped.
                return;
            }

            // 計算格子間距。
            var horzStep = ChartScaleConverter.QuoteEditor(ViewEventArgs.FreeDatabase(ref headerBounds), ViewEventArgs.FreeDatabase(ref plotBounds), idCache.Model.ViewProperties.GridStyle == 1);

            // 更新 Step(若需要時)。
            this.dataHeader.Step = horzStep;

            // 將繪製工作交由 ChartBodyRenderer 處理。
            Size gridSize;
            if (idCache.Model.ViewProperties.GridStyle != 2)
            {
                var plotSize = idCache.ShowProject(headerBounds, plotBounds);
                // Width comes from the plot size; height is the computed grid step.
                gridSize = new Size(ActivatorStream.FreeDatabase(ref plotSize), horzStep);
            }
            else
            {
                // Grid style 2 takes its size from here instead of the plot width and the step.
                gridSize = DatabaseDesigner.FreeDatabase();
            }

            ((OutlineAttribute)idCache.BodyRenderer).HideDrive(
            	headerBounds, 
            	plotBounds, 
            	renderer, 
            	gridSize);

            // 個別繪製
            foreach (var p in this.Chart.ChartItems)
            {
                if (p is IDrawingTool)
                {
                    // Only IDrawingTool items draw their body before the base drawing. Their
                    // header waits for the second pass.
                    p.IndicatorBodyRenderer.HideDrive(headerBounds, plotBounds, renderer);
                }
            }

            // 呼叫基礎實作進行繪圖。
            base.HideDrive(headerBounds, plotBounds, renderer);

            // 記錄所有 Overlapping 技術指標。
            var list = NodeSerializer.FreeDatabase();

            foreach (var item in indicators)
            {
                if (!DeviceSerializer.FreeDatabase(item.Header))
                {
                    // 若已有其它技術指標。
                    if (ToolbarManager.FreeDatabase(list) > 0)
                    {
                        // The separator goes before every name but the first, so two names give
                        // name, separator, name.
                        DialogStack.FreeDatabase(list, OutlineService.FreeDatabase(10215));
                    }

                    // 記錄 Overlapping 技術指標。
                    DialogStack.FreeDatabase(list, item.Header);
                }
            }

            // 繪製 Overlapping 技術指標名稱。
            if (ToolbarManager.FreeDatabase(list) > 0)
            {
                // The header style is set before the names are drawn so the text uses it.
                renderer.SetDrawingTools(this.Chart.Style.HeaderStyle, false);
                renderer.DrawTextAt(new PointSegment(double.NegativeInfinity, double.NegativeInfinity, 4, 4), BuilderQueue.FreeDatabase(list), true);
            }

            // 個別繪製 Header
            foreach (var p in this.Chart.ChartItems)
            {
                if (p is IDrawingTool)
                {
                    p.IndicatorHeaderRenderer.HideDrive(headerBounds, plotBounds, renderer);
                }
                else
                {
                    // Items other than IDrawingTool draw their body only here, after the base
                    // drawing and the name list, so they paint over both. Moving this earlier
                    // changes what ends up on top.
                    p.IndicatorBodyRenderer.HideDrive(headerBounds, plotBounds, renderer);
                    p.IndicatorHeaderRenderer.HideDrive(headerBounds, plotBounds, renderer);
                }
            }

        }

        /// <summary>
        /// 判斷技術指標是否顯示於此區段。
        /// </summary>
        /// <param name="indVm">技術指標ViewModel。</param>
        /// <returns>是否要顯示於此區段。</returns>
        private bool LoadDisk(IndicatorVm indVm)
        {
            if (indVm.IsShowed)
            {
                // Section must be set before drawing. If any indicator is showing, a null Section
                // throws here.
                return NodeEditor.FreeDatabase(indVm.IndicatorModel.SectionId, this.Section.Id);
            }

            return false;
        }
    }
}
