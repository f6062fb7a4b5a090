/*
 * Holds the origin, the two scale rates and the map rectangle that together map chart (logic)
 * values to window pixels and back. Forward mapping is truncate(value × rate) + origin + the
 * rectangle offset, clamped to ±10,000,000 by the Extract methods; UnregisterWindow and
 * DisposeProject invert it without truncation. AttachOutline, CheckDisk and CheckFile refit the Y
 * rate and Y origin so that a value range fills the rectangle, with a negative rate making larger
 * values appear higher. LogicToScreenRect and ScreenToLogicRect apply the point conversions to a
 * rectangle's edges and scale its size by the rates.
 */
namespace Client.Chart
{
    #region 命名空间

    using System.Windows;

    using Client.Contracts;

    #endregion

    /// <summary>
    /// 属性支持器
    /// </summary>
    public sealed class DatabaseOptions
    {
        #region 常字段

        /// <summary>
        /// 边距比例
        /// </summary>
        private const double rate = 0.1;

        /// <summary>
        /// 最大值
        /// </summary>
        private const int max = 10000000;

        /// <summary>
        /// 最小值
        /// </summary>
        private const int min = -10000000;

        /// <summary>
        /// 锁定上限
        /// </summary>
        private const int lockMax = 10000000;

        /// <summary>
        /// 锁定下限
        /// </summary>
        private const int lockMin = -10000000;

        #endregion

        #region 字段

        /// <summary>
        /// 绘图起始x坐标
        /// </summary>
        private int originX;

        /// <summary>
        /// 绘图起始y坐标
        /// </summary>
        private int originY;

        /// <summary>
        /// 地图矩形
        /// </summary>
        private Int32Rect mapRect;

        /// <summary>
        /// x轴比例
        /// </summary>
        private double xRate = 1.0;

        /// <summary>
        /// y轴比例
        /// </summary>
        private double yRate = 1.0;

        #endregion

        #region 构造方法

        /// <summary>
        /// 默认构造器
        /// </summary>
        public DatabaseOptions()
        {
        }

        /// <summary>
        /// 副本构造器
        /// </summary>
        /// <param name="source">
        /// 主体提供器
        /// </param>
        public DatabaseOptions(DatabaseOptions source)
            : this()
        {
            // The map rectangle is not copied; a copy starts with an empty map rectangle until
            // SetMapRect or MapRect sets one.
            this.originX = source.originX;
            // Origin and rates are copied field by field; later changes to either instance do not
            // affect the other.
            this.originY = source.originY;
            this.xRate = source.xRate;
            this.yRate = source.yRate;
        }

        #endregion

        #region 属性

        /// <summary>
        /// 地图矩形
        /// </summary>
        public Int32Rect MapRect
        {
            get
            {
                return this.mapRect;
            }
            // Not validated. When ConditionTree.FreeDatabase gives no positive value for it,
            // AttachOutline, CheckDisk and CheckFile leave the Y scale unchanged.
            set
            {
                this.mapRect = value;
            }
        }

        /// <summary>
        /// 绘图起始x坐标
        /// </summary>
        public int OriginX
        {
            get
            {
                return this.originX;
            }
            set
            {
                this.originX = value;
            }
        }

        /// <summary>
        /// 绘图起始y坐标
        /// </summary>
        public int OriginY
        {
            get
            {
                return this.originY;
            }
            set
            {
                this.originY = value;
            }
        }

        /// <summary>
        /// x轴比例
        /// </summary>
        public double XRate
        {
            // Pixels per logic unit on X. It is divided by in UnregisterWindow and ScreenToLogicRect,
            // so zero gives infinite or NaN results.
            get
            {
                return this.xRate;
            }
            // Stored without checks; a negative value is accepted.
            set
            {
                this.xRate = value;
            }
        }

        /// <summary>
        /// y轴比例
        /// </summary>
        public double YRate
        {
            get
            {
                return this.yRate;
            }
            // The sign chooses the branch in both rectangle conversions: LogicToScreenRect tests
            // it with >= 0.
            set
            {
                this.yRate = value;
            }
        }

        #endregion

        #region 方法

        /// <summary>
        /// 渲染属性集
        /// </summary>
        /// <param name="viewRect">
        /// 可见区域
        /// </param>
        public void SetMapRect(Rect viewRect)
        {
            // 设置地图位置
            this.MapRect = new Int32Rect(
                (int)NetworkType.FreeDatabase(ref viewRect),
                (int)FileEventArgs.FreeDatabase(ref viewRect),
                (int)ControlTable.FreeDatabase(ref viewRect),
                (int)ViewEventArgs.FreeDatabase(ref viewRect));
        }

        /// <summary>
        /// 设置视图原点
        /// </summary>
        /// <param name="x">
        /// 新原点位置
        /// </param>
        /// <param name="y">
        /// 新原点位置
        /// </param>
        public void SetOrigin(int x, int y)
        {
            // The assignment happens only on a change, but the end state is the same as assigning
            // unconditionally.
            if (this.originX != x
                || this.originY != y)
            {
                this.originX = x;
                this.originY = y;
            }
        }

        /// <summary>
        /// 设置比例
        /// </summary>
        /// <param name="xRate">
        /// X轴比例
        /// </param>
        /// <param name="yRate">
        /// Y轴比例
        /// </param>
        public void SetRates(double xRate, double yRate)
        {
            // Both rates are replaced together as soon as either helper-processed difference
            // exceeds double.Epsilon.
            if (ComponentResolver.FreeDatabase(this.xRate - xRate) > double.Epsilon
                || ComponentResolver.FreeDatabase(this.yRate - yRate) > double.Epsilon)
            {
                this.xRate = xRate;
                this.yRate = yRate;
            }
        }

        /// <summary>
        /// 图表切边转换
        /// </summary>
        /// <param name="args">
        /// 图表切边参数
        /// </param>
        public bool AttachOutline(DoubleRange args)
        {
            Int32Rect currentRect = this.mapRect;

            // h, the rectangle measure from ConditionTree.FreeDatabase, must be positive;
            // otherwise nothing changes and the method returns false.
            if (ConditionTree.FreeDatabase(ref currentRect) > 0)
            {
                // A SplitAddin of zero or less would give a zero or negative divisor, so the fit
                // is skipped.
                if (args.SplitAddin > 0)
                {
                    // 取原始地图时该矩形的高度
                    Int32Rect selectedRect = this.MapRect;
                    // The 1.2 factor spreads SplitAddin × 1.2 units over h pixels. For example, h
                    // = 300 and SplitAddin = 50 give YRate = −300 / 60 = −5.
                    this.YRate = -ConditionTree.FreeDatabase(ref selectedRect) / (args.SplitAddin * 1.2);
                    // This puts Max plus a 10% margin at the rectangle's top edge. With Max = 100:
                    // −(int)(105 × −5) = 525, and DisconnectPciture(105) = −525 + 525 + top = top.
                    this.OriginY = -(int)((args.Max + (args.SplitAddin * DatabaseOptions.rate)) * this.YRate);

                    // 属性已经更改
                    return true;
                }
            }

            // The return value lets callers repaint and raise events only when the scale was
            // actually refit.
            return false;
        }

        /// <summary>
        /// 根据逻辑X坐标值取窗口坐标值
        /// </summary>
        /// <param name="logicX">
        /// 逻辑X坐标值
        /// </param>
        /// <returns>
        /// 窗口X坐标值
        /// </returns>
        public int ExtractAction(double logicX)
        {
            // Two helper checks on the value return fixed edges (AssemblyToken plus
            // IconDictionary, or AssemblyToken alone) instead of computing.
            if (PluginInvoker.FreeDatabase(logicX))
            {
                return AssemblyToken.FreeDatabase(ref this.mapRect) + IconDictionary.FreeDatabase(ref this.mapRect);
            }
            else if (PageScope.FreeDatabase(logicX))
            {
                return AssemblyToken.FreeDatabase(ref this.mapRect);
            }

            // 处理大范围值
            double x = logicX * this.xRate;

            // The truncating cast happens before the clamp. For example, logicX = 2.5, xRate = 4,
            // originX = −3 and AssemblyToken = 10 give 10 − 3 + 10 = 17.
            int xMax = (int)x + this.originX + AssemblyToken.FreeDatabase(ref this.mapRect);

            // The clamp bounds only the final sum, keeping it within ±10,000,000.
            if (xMax < DatabaseOptions.lockMin)
            {
                xMax = DatabaseOptions.lockMin;
            }

            if (xMax > DatabaseOptions.lockMax)
            {
                xMax = DatabaseOptions.lockMax;
            }

            // UnregisterWindow(17) with the same values gives back 2.5.
            return xMax;
        }

        /// <summary>
        /// 根据逻辑Y坐标值取窗口坐标值
        /// </summary>
        /// <param name="logicY">
        /// 逻辑Y坐标值
        /// </param>
        /// <returns>
        /// 窗口Y坐标值
        /// </returns>
        public int ExtractMethod(double logicY)
        {
            // DisconnectPciture does not clamp itself, so the clamp is applied here.
            int yMax = DisconnectPciture(logicY);

            if (yMax < DatabaseOptions.lockMin)
            {
                yMax = DatabaseOptions.lockMin;
            }

            if (yMax > DatabaseOptions.lockMax)
            {
                yMax = DatabaseOptions.lockMax;
            }

            return yMax;
        }

        /// <summary>
        /// 根据逻辑值坐标取屏幕值
        /// </summary>
        /// <param name="logic">
        /// 逻辑坐标值
        /// </param>
        /// <returns>
        /// 屏幕坐标值
        /// </returns>
        public int DisconnectPciture(double logic)
        {
            // These edge results mirror the X versions, using BookmarkStack and ConditionTree on
            // the rectangle.
            if (PluginInvoker.FreeDatabase(logic))
            {
                return BookmarkStack.FreeDatabase(ref this.mapRect) + ConditionTree.FreeDatabase(ref this.mapRect);
            }
            else if (PageScope.FreeDatabase(logic))
            {
                return BookmarkStack.FreeDatabase(ref this.mapRect);
            }

            // 处理大范围值
            int y = (int)(logic * this.yRate) + this.originY + BookmarkStack.FreeDatabase(ref this.mapRect);

            // Unclamped, unlike the Extract methods; callers that need the ±10,000,000 bound go
            // through ExtractMethod.
            return y;
        }

        /// <summary>
        /// 根据逻辑X坐标值取窗口坐标值
        /// </summary>
        /// <param name="logicX">
        /// 逻辑X坐标值
        /// </param>
        /// <returns>
        /// 窗口X坐标值
        /// </returns>
        public int ExtractAction(float logicX)
        {
            // The float overload uses the ProjectHelper and XmlFileToken checks instead of those
            // in the double overload, and otherwise computes the same result.
            if (ProjectHelper.FreeDatabase(logicX))
            {
                return AssemblyToken.FreeDatabase(ref this.mapRect) + IconDictionary.FreeDatabase(ref this.mapRect);
            }
            else if (XmlFileToken.FreeDatabase(logicX))
            {
                return AssemblyToken.FreeDatabase(ref this.mapRect);
            }

            // 处理大范围值
            double x = logicX * this.xRate;

            int xMax = (int)x + this.originX + AssemblyToken.FreeDatabase(ref this.mapRect);

            if (xMax < DatabaseOptions.lockMin)
            {
                xMax = DatabaseOptions.lockMin;
            }

            if (xMax > DatabaseOptions.lockMax)
            {
                xMax = DatabaseOptions.lockMax;
            }

            return xMax;
        }

        /// <summary>
        /// 根据逻辑Y坐标值取窗口坐标值
        /// </summary>
        /// <param name="logicY">
        /// 逻辑Y坐标值
        /// </param>
        /// <returns>
        /// 窗口Y坐标值
        /// </returns>
        public int ExtractMethod(float logicY)
        {
            // Float counterpart of ExtractMethod, with the DisconnectPciture arithmetic written
            // inline.
            if (ProjectHelper.FreeDatabase(logicY))
            {
                return BookmarkStack.FreeDatabase(ref this.mapRect) + ConditionTree.FreeDatabase(ref this.mapRect);
            }
            else if (XmlFileToken.FreeDatabase(logicY))
            {
                return BookmarkStack.FreeDatabase(ref this.mapRect);
            }

            // 处理大范围值
            int y = (int)(logicY * this.yRate) + this.originY + BookmarkStack.FreeDatabase(ref this.mapRect);

            // Clamped like the double version.
            if (y < DatabaseOptions.lockMin)
            {
                y = DatabaseOptions.lockMin;
            }

            if (y > DatabaseOptions.lockMax)
            {
                y = DatabaseOptions.lockMax;
            }

            return y;
        }

        /// <summary>
        /// 根据逻辑值点取屏幕值
        /// </summary>
        /// <param name="logicPoint">
        /// 逻辑离散值
        /// </param>
        /// <returns>
        /// 屏幕离散点值
        /// </returns>
        public int ExtractAction(PointSegment logicPoint)
        {
            // ClearSymbol is the logic point, while SortProcess is a pixel offset added without
            // scaling.
            Point logic = logicPoint.ClearSymbol;
            Point offset = logicPoint.SortProcess;

            // 处理x小范围值
            if (PluginInvoker.FreeDatabase(PathManager.FreeDatabase(ref logic)))
            {
                // The offset is added even in the edge cases, so a point can sit a fixed number of
                // pixels beyond the edge.
                return AssemblyToken.FreeDatabase(ref this.mapRect) + IconDictionary.FreeDatabase(ref this.mapRect) + (int)PathManager.FreeDatabase(ref offset);
            }
            else if (PageScope.FreeDatabase(PathManager.FreeDatabase(ref logic)))
            {
                return AssemblyToken.FreeDatabase(ref this.mapRect) + (int)PathManager.FreeDatabase(ref offset);
            }

            // 处理大范围值
            double x = PathManager.FreeDatabase(ref logic) * this.xRate;

            // For example, logic x 2.5, xRate 4, originX −3, AssemblyToken 10 and an offset of 2
            // give 10 − 3 + 10 + 2 = 19.
            int xMax = (int)x + this.originX + AssemblyToken.FreeDatabase(ref this.mapRect) + (int)PathManager.FreeDatabase(ref offset);

            if (xMax < DatabaseOptions.lockMin)
            {
                xMax = DatabaseOptions.lockMin;
            }

            if (xMax > DatabaseOptions.lockMax)
            {
                xMax = DatabaseOptions.lockMax;
            }

            return xMax;
        }

        /// <summary>
        /// 根据逻辑值点取屏幕值
        /// </summary>
        /// <param name="logicPoint">
        /// 逻辑离散值
        /// </param>
        /// <returns>
        /// 屏幕离散点值
        /// </returns>
        public int ExtractMethod(PointSegment logicPoint)
        {
            // Y counterpart of the point overload above; the pixel offset is added unscaled.
            Point logic = logicPoint.ClearSymbol;
            Point offset = logicPoint.SortProcess;

            // 处理y小范围值
            if (PluginInvoker.FreeDatabase(MemoryEditor.FreeDatabase(ref logic)))
            {
                // The edge results add the offset too.
                return BookmarkStack.FreeDatabase(ref this.mapRect) + ConditionTree.FreeDatabase(ref this.mapRect) + (int)MemoryEditor.FreeDatabase(ref offset);
            }
            else if (PageScope.FreeDatabase(MemoryEditor.FreeDatabase(ref logic)))
            {
                return BookmarkStack.FreeDatabase(ref this.mapRect) + (int)MemoryEditor.FreeDatabase(ref offset);
            }

            // 处理大范围值
            int y = (int)(MemoryEditor.FreeDatabase(ref logic) * this.yRate) + this.originY + BookmarkStack.FreeDatabase(ref this.mapRect) + (int)MemoryEditor.FreeDatabase(ref offset);

            if (y < DatabaseOptions.lockMin)
            {
                y = DatabaseOptions.lockMin;
            }

            if (y > DatabaseOptions.lockMax)
            {
                y = DatabaseOptions.lockMax;
            }

            return y;
        }

        /// <summary>
        /// 根据逻辑矩形取屏幕矩形
        /// </summary>
        /// <param name="logicRect">
        /// 逻辑矩形
        /// </param>
        /// <returns>
        /// 屏幕矩形
        /// </returns>
        public Rect LogicToScreenRect(Rect logicRect)
        {
            Rect viewRect;

            // Zero counts as the positive direction here.
            if (this.yRate >= 0)
            {
                // 正向Y轴
                viewRect = new Rect();
                // The position values are cast to float, so the float overloads and their clamping
                // apply.
                PackageType.FreeDatabase(ref viewRect, this.ExtractAction((float)NetworkType.FreeDatabase(ref logicRect)));
                StoreContext.FreeDatabase(ref viewRect, this.ExtractMethod((float)FileEventArgs.FreeDatabase(ref logicRect)));
                // The size is scaled by the rates with no truncation or clamp.
                ContextService.FreeDatabase(ref viewRect, ControlTable.FreeDatabase(ref logicRect) * this.xRate);
                ConditionInfo.FreeDatabase(ref viewRect, ViewEventArgs.FreeDatabase(ref logicRect) * this.yRate);
                return viewRect;
            }
            else
            {
                // 反向Y轴
                double valueYMin = this.ExtractMethod(ProcessContext.FreeDatabase(ref logicRect));
                // With a negative rate, the DockingPaneEventArgs edge maps above the
                // ProcessContext edge. With YRate −5, originY 525 and top 0, values 50 and 100
                // give 275 and 25.
                double valueYMax = this.ExtractMethod(DockingPaneEventArgs.FreeDatabase(ref logicRect));
                Rect logicalRect;
                logicalRect = new Rect();
                PackageType.FreeDatabase(ref logicalRect, this.ExtractAction((float)NetworkType.FreeDatabase(ref logicRect)));
                // The higher screen edge, 25 in that example, becomes the position.
                StoreContext.FreeDatabase(ref logicalRect, valueYMax);
                ContextService.FreeDatabase(ref logicalRect, ControlTable.FreeDatabase(ref logicRect) * this.xRate);
                // The size comes out positive: 275 − 25 = 250.
                ConditionInfo.FreeDatabase(ref logicalRect, valueYMin - valueYMax);
                return logicalRect;
            }
        }
        #endregion

        #region 方法

        /// <summary>
        /// 根据窗口X坐标值取逻辑坐标值
        /// </summary>
        /// <param name="windowX">
        /// 窗口X坐标值
        /// </param>
        /// <returns>
        /// 逻辑X坐标值
        /// </returns>
        public double UnregisterWindow(int windowX)
        {
            // Integer subtraction, then division by a double, so fractions are kept. For example,
            // (17 + 3 − 10) / 4 = 2.5.
            return (windowX - this.originX - AssemblyToken.FreeDatabase(ref this.mapRect)) / this.xRate;
        }

        /// <summary>
        /// 根据窗口Y坐标值取逻辑坐标值
        /// </summary>
        /// <param name="windowY">
        /// 窗口Y坐标值
        /// </param>
        /// <returns>
        /// 逻辑Y坐标值
        /// </returns>
        public double DisposeProject(int windowY)
        {
            // The Y inverse. For example, with YRate −5, originY 525 and top 0, window y 275 gives
            // (275 − 525) / −5 = 50.
            return (windowY - this.originY - BookmarkStack.FreeDatabase(ref this.mapRect)) / this.yRate;
        }

        /// <summary>
        /// 根据屏幕矩形取逻辑矩形
        /// </summary>
        /// <param name="screenRect">
        /// 屏幕矩形
        /// </param>
        /// <returns>
        /// 逻辑矩形
        /// </returns>
        public Rect ScreenToLogicRect(Rect screenRect)
        {
            // Uses > 0 here but >= 0 in LogicToScreenRect, so a zero scale takes the negative branch
            // here.
            Rect viewRect;

            if (this.yRate > 0)
            {
                // 正向Y轴
                viewRect = new Rect();
                PackageType.FreeDatabase(ref viewRect, this.UnregisterWindow((int)NetworkType.FreeDatabase(ref screenRect)));
                StoreContext.FreeDatabase(ref viewRect, this.DisposeProject((int)FileEventArgs.FreeDatabase(ref screenRect)));
                ContextService.FreeDatabase(ref viewRect, ControlTable.FreeDatabase(ref screenRect) / this.xRate);
                ConditionInfo.FreeDatabase(ref viewRect, ViewEventArgs.FreeDatabase(ref screenRect) / this.yRate);
                return viewRect;
            }
            else
            {
                // 反向Y轴
                double valueYMin = this.DisposeProject((int)ProcessContext.FreeDatabase(ref screenRect));
                // The reverse of the LogicToScreenRect example: 275 and 25 give back 50 and 100.
                double valueYMax = this.DisposeProject((int)DockingPaneEventArgs.FreeDatabase(ref screenRect));
                Rect logicalRect;
                logicalRect = new Rect();
                PackageType.FreeDatabase(ref logicalRect, this.UnregisterWindow((int)NetworkType.FreeDatabase(ref screenRect)));
                StoreContext.FreeDatabase(ref logicalRect, valueYMax);
                ContextService.FreeDatabase(ref logicalRect, ControlTable.FreeDatabase(ref screenRect) / this.xRate);
                // The size is the difference of the two converted edges passed through
                // ComponentResolver.FreeDatabase.
                ConditionInfo.FreeDatabase(ref logicalRect, ComponentResolver.FreeDatabase(valueYMin - valueYMax));
                return logicalRect;
            }
        }

        /// <summary>
        /// 根据窗口Y坐标值取逻辑坐标值
        /// </summary>
        /// <param name="windowY">
        /// 窗口Y坐标值
        /// </param>
        /// <param name="yRate">
        /// y轴比例
        /// </param>
        /// <returns>
        /// 逻辑Y坐标值
        /// </returns>
        public double CheckDisk(double windowY, double yRate)
        {
            // Uses the caller's rate instead of the stored one and changes no state; a double
            // windowY is accepted without truncation.
            return (windowY - this.originY - BookmarkStack.FreeDatabase(ref this.mapRect)) / yRate;
        }

        /// <summary>
        /// 图表切边转换
        /// </summary>
        /// <param name="chartMap">
        /// 图表地图
        /// </param>
        /// <returns>
        /// y轴比例
        /// </returns>
        public double CheckDisk(DoubleRange chartMap)
        {
            // Same guards as AttachOutline.
            Int32Rect currentRect = this.mapRect;

            if (ConditionTree.FreeDatabase(ref currentRect) > 0)
            {
                if (chartMap.SplitAddin > 0)
                {
                    // 取原始地图时该矩形的高度
                    Int32Rect selectedRect = this.MapRect;
                    // No 1.2 margin here. For example, h = 300 and SplitAddin = 50 give YRate −6.
                    this.YRate = -ConditionTree.FreeDatabase(ref selectedRect) / chartMap.SplitAddin;
                }
            }

            // Returns the current rate even when the guards skip the update.
            return this.YRate;
        }

        /// <summary>
        /// 图表切边转换
        /// </summary>
        /// <param name="chartMap">
        /// 图表地图
        /// </param>
        /// <returns>
        /// 绘图起始y坐标
        /// </returns>
        public int CheckFile(DoubleRange chartMap)
        {
            // Reads the current YRate, so CheckDisk is called first for the two to match. For
            // example, YRate −6 and Max 100 give OriginY 600, which puts Max at the rectangle's
            // top edge.
            Int32Rect currentRect = this.mapRect;

            if (ConditionTree.FreeDatabase(ref currentRect) > 0)
            {
                if (chartMap.SplitAddin > 0)
                {
                    // 按y轴比例计算起始位置
                    this.OriginY = -(int)(chartMap.Max * this.YRate);
                }
            }

            // Unchanged when the guards fail.
            return this.OriginY;
        }
        #endregion
    }
}
