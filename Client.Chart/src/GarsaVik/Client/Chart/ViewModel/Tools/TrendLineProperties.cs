/*
 * Holds the settings of line-based chart tools in two DataContract classes. TrendLineProperties
 * keeps the main line style, ray and arrow flags, chart section id and tool state, and
 * FiboProperties adds a second style and an additional-levels flag. Values are written to
 * IChartToolProperties by ExtractMethod and read back by DisconnectPciture, with colors converted
 * between Win32 integers and media colors. SortSolution deep-copies from another instance,
 * ExtractAction merges from an untyped object, and AttachOutline compares two undo/redo snapshots.
 * Each FiboProperties override runs the base member first and then handles its extended fields.
 */
using System;
using System.Windows;
using System.Windows.Media;
using GarsaVik.Client.Contracts.Chart.Styles;
using GarsaVik.Model.Client.Chart;
using GarsaVik.Model.Programming.Chart;
using System.Runtime.Serialization;
using PropStore = global::Client.Chart.ChartToolsUndoRedoManager.ToolSnapshot;

namespace GarsaVik.Client.Chart.ViewModel.Tools
{
    /// <summary>
    /// 趋势线属性
    /// </summary>
    [DataContract]
    public class TrendLineProperties
    {
        /// <summary>
        /// 趋势线属性事件
        /// </summary>
        public event EventHandler<TrendLineProperties> PropertiesChanged;
        /// <summary>
        /// Second name for PropertiesChanged. Add and remove go straight to it, so handlers
        /// attached through either name share one list and are raised by UnregisterWindow.
        /// </summary>
        public event EventHandler<TrendLineProperties> versionList { add { PropertiesChanged += value; } remove { PropertiesChanged -= value; } }

        private LineStyle style;

        private bool isRay;

        private bool isArrow;

        private Guid? chartSectionId;

        /// <summary>
        /// Has no DataMember attribute, so data contract serialization leaves it out. SortSolution
        /// does not copy it either, but AttachOutline compares it.
        /// </summary>
        private ToolState toolState;

        /// <summary>
        /// 初始化趋势线属性类对象
        /// </summary>
        public TrendLineProperties()
        {
            // New tools start with a dark red line; the other style values keep LineStyle's
            // defaults.
            this.Style = new LineStyle { Color = Color.FromRgb(190, 0, 0) };
        }

        /// <summary>
        /// 初始化趋势线属性类对象
        /// </summary>
        public TrendLineProperties(IChartToolProperties properties)
        {
            // Only the style is read here. IsRay, IsArrow and ChartSectionId keep their defaults
            // until DisconnectPciture or a copy sets them.
            this.Style = new LineStyle
            {
                Color = Win32ColorHelper.DecodeToMediaColor(properties.Color),
                DashStyle = properties.DashStyle,
                Width = properties.Width
            };
        }

        /// <summary>
        /// 初始化趋势线属性类对象
        /// </summary>
        public TrendLineProperties(TrendLineProperties copyFrom)
        {
            // SortSolution is virtual, so when this runs for a FiboProperties the derived override
            // is reached here, before the derived constructor body runs.
            this.SortSolution(copyFrom);
        }


        /// <summary>
        /// 样式信息
        /// </summary>
        [DataMember]
        public LineStyle Style
        {
            get { return style; }
            set { style = value; }
        }

        /// <summary>
        /// 获取或设置一个值指定是否为射线
        /// </summary>
        [DataMember]
        public bool IsRay
        {
            get { return isRay; }
            set { isRay = value; }
        }

        /// <summary>
        /// 获取或设置一个值指定是否带箭头
        /// </summary>
        [DataMember]
        public bool IsArrow
        {
            get { return isArrow; }
            set { isArrow = value; }
        }

        /// <summary>
        /// 所属图表分析组件ID
        /// </summary>
        [DataMember]
        public Guid? ChartSectionId
        {
            get { return chartSectionId; }
            set { chartSectionId = value; }
        }
        /// <summary>
        /// 获取或设置工具的状态
        /// </summary>
        public ToolState ToolState
        {
            get
            {
                return toolState;
            }
            set
            {
                toolState = value;
            }
        }

        /// <summary>
        /// 值复制
        /// </summary>
        public virtual void SortSolution(TrendLineProperties copyFrom)
        {
            // A null section id is stored as Guid.Empty, so a copy always has a value.
            // AttachOutline counts null and Guid.Empty as different.
            this.ChartSectionId = copyFrom.ChartSectionId.HasValue ? copyFrom.ChartSectionId : Guid.Empty;
            this.IsRay = copyFrom.IsRay;
            this.IsArrow = copyFrom.IsArrow;
            // A new LineStyle is made so the copy and its source never share one style object.
            // ToolState is not copied.
            this.Style = new LineStyle
            {
                Color = copyFrom.Style.Color,
                DashStyle = copyFrom.Style.DashStyle,
                Width = copyFrom.Style.Width
            };
        }

        /// <summary>
        /// 判断两个图表工具的属性是否相同
        /// </summary>
        internal virtual bool AttachOutline(PropStore left, PropStore right)
        {
            // Points are compared one by one only when both sides hold the same number of points;
            // differing counts make the tools unequal.
            bool isEqual = left.PointsArray.Length == right.PointsArray.Length;
            for (int i = 0; isEqual && i < right.PointsArray.Length; i++)
            {
                if (!left.PointsArray[i].Equals(right.PointsArray[i]))
                { isEqual = false; break; }
            }
            // Every property check must pass and the point lists must match before the tool states
            // decide the result; any mismatch falls through to false. For example, two snapshots
            // with equal points, styles and null ids but different ToolState values return false.
            if (left.Prop.IsRay == right.Prop.IsRay)
            {
                if (left.Prop.IsArrow == right.Prop.IsArrow)
                {
                    if (left.Prop.Style.Color == right.Prop.Style.Color)
                    {
                        if (left.Prop.Style.DashStyle == right.Prop.Style.DashStyle)
                        {
                            if (left.Prop.Style.Width == right.Prop.Style.Width)
                            {
                                var leftId = left.Prop.ChartSectionId;
                                var rightId = right.Prop.ChartSectionId;
                                if (leftId.HasValue == rightId.HasValue)
                                {
                                    if (!leftId.HasValue || leftId.Value == rightId.Value)
                                    {
                                        if (isEqual)
                                        {
                                            return left.Prop.ToolState == right.Prop.ToolState;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 由扩展属性更新此属性对象
        /// </summary>
        public virtual void ExtractAction(object properties)
        {
            // Input that is not a TrendLineProperties is ignored. The style is updated in place
            // through CopyFrom, keeping this object's LineStyle instance. Only the style and
            // IsArrow are merged; IsRay and ChartSectionId stay as they were.
            var copyFrom = properties as TrendLineProperties;
            if (copyFrom != null)
            {
                Style.CopyFrom(copyFrom.Style);
                IsArrow = copyFrom.IsArrow;
            }
        }

        /// <summary>
        /// 拷贝属性信息到扩展属性类
        /// </summary>
        public virtual void ExtractMethod(IChartToolProperties properties)
        {
            // The media color is encoded to the Win32 integer form used by the extended
            // properties. IsRay and ToolState are not written.
            properties.Color = Win32ColorHelper.EncodeToRGB(this.Style.Color);
            properties.DashStyle = this.Style.DashStyle;
            properties.Width = this.Style.Width;
            properties.ChartSectionId = this.ChartSectionId;
            properties.IsArrow = this.IsArrow;
        }

        /// <summary>
        /// 从扩展属性信息拷贝信息到此属性对象
        /// </summary>
        public virtual void DisconnectPciture(IChartToolProperties properties)
        {
            // Writes into the existing Style object rather than replacing it, so Style must not be
            // null here.
            this.Style.Color = Win32ColorHelper.DecodeToMediaColor(properties.Color);
            this.Style.DashStyle = properties.DashStyle;
            this.Style.Width = properties.Width;
            this.ChartSectionId = properties.ChartSectionId;
            this.IsArrow = properties.IsArrow;
        }

        /// <summary>
        /// 取消注册此属性实例
        /// </summary>
        public void UnregisterWindow(TrendLineProperties instance)
        {
            // The handler is copied to a local first so it cannot turn null between the check and
            // the call. The event is raised with a null sender and the given instance as its
            // argument, and nothing happens when there are no subscribers.
            var handler = this.PropertiesChanged;
            if (handler != null)
                handler(null, instance);
        }
    }

    /// <summary>
    /// 斐波那契属性
    /// </summary>
    [DataContract]
    public class FiboProperties : TrendLineProperties
    {
        private LineStyle style2;

        private bool appliedAdditionalLevels;

        /// <summary>
        /// 初始化斐波那契属性类对象
        /// </summary>
        public FiboProperties()
            : base()
        {
            // The extended lines start blue; the main dark red line is set by the base
            // constructor.
            this.Style2 = new LineStyle { Color = Colors.Blue };
        }

        /// <summary>
        /// 初始化斐波那契属性类对象
        /// </summary>
        public FiboProperties(IChartToolProperties properties)
            : base(properties)
        {
            // The second style comes from the Ext* fields, in the same way the base constructor
            // reads the main style.
            this.Style2 = new LineStyle
            {
                Color = Win32ColorHelper.DecodeToMediaColor(properties.ExtColor),
                DashStyle = properties.ExtDashStyle,
                Width = properties.ExtWidth
            };
            this.AppliedAdditionalLevels = properties.AppliedAdditionalLevels;
        }

        /// <summary>
        /// 初始化斐波那契属性类对象
        /// </summary>
        public FiboProperties(FiboProperties copyFrom)
            : base(copyFrom)
        {
            // The base constructor has already reached this override through its virtual call, so
            // the copy runs a second time here with the same source.
            this.SortSolution(copyFrom);
        }


        /// <summary>
        /// 扩展样式
        /// </summary>
        [DataMember]
        public LineStyle Style2
        {
            get { return style2; }
            set { style2 = value; }
        }

        /// <summary>
        /// 获取或设置一个值指定是否添加了附加线
        /// </summary>
        [DataMember]
        public bool AppliedAdditionalLevels
        {
            get { return appliedAdditionalLevels; }
            set { appliedAdditionalLevels = value; }
        }

        public override void SortSolution(TrendLineProperties copyFrom)
        {
            // copyFrom must be a FiboProperties, because a plain TrendLineProperties makes the
            // cast throw InvalidCastException. Style2 is rebuilt as a new object so it is not
            // shared with the source.
            this.Style2 = new LineStyle
            {
                Color = ((FiboProperties)copyFrom).Style2.Color,
                DashStyle = ((FiboProperties)copyFrom).Style2.DashStyle,
                Width = ((FiboProperties)copyFrom).Style2.Width
            };
            this.AppliedAdditionalLevels = ((FiboProperties)copyFrom).AppliedAdditionalLevels;
            // The base part runs last and copies the main style, the flags and the section id.
            base.SortSolution(copyFrom);
        }

        internal override bool AttachOutline(PropStore left, PropStore right)
        {
            // Base equality is computed first. When both props are FiboProperties, a mismatch in
            // IsRay, Style2 or section id returns false; otherwise the base result stands. If
            // either side is not a FiboProperties, only the base result counts.
            bool result = base.AttachOutline(left, right);
            FiboProperties leftFiboProperties = left.Prop as FiboProperties;
            FiboProperties rightFiboProperties = right.Prop as FiboProperties;
            if (leftFiboProperties != null && rightFiboProperties != null)
            {
                if (leftFiboProperties.IsRay == rightFiboProperties.IsRay)
                {
                    if (leftFiboProperties.Style2.Color == rightFiboProperties.Style2.Color)
                    {
                        if (leftFiboProperties.Style2.DashStyle == rightFiboProperties.Style2.DashStyle)
                        {
                            if (leftFiboProperties.Style2.Width == rightFiboProperties.Style2.Width)
                            {
                                var leftId = leftFiboProperties.ChartSectionId;
                                var rightId = rightFiboProperties.ChartSectionId;
                                if (leftId.HasValue == rightId.HasValue)
                                {
                                    if (!leftId.HasValue || leftId.Value == rightId.Value)
                                    {
                                        return result;
                                    }
                                }
                            }
                        }
                    }
                }
                return false;
            }
            return result;
        }

        public override void ExtractAction(object properties)
        {
            // The base merges the main style and IsArrow first. Style2 is then updated in place
            // and the additional-levels flag is copied, but only when the input is a
            // FiboProperties.
            base.ExtractAction(properties);
            var copyFrom = properties as FiboProperties;
            if (copyFrom != null)
            {
                Style2.CopyFrom(copyFrom.Style2);
                AppliedAdditionalLevels = copyFrom.AppliedAdditionalLevels;
            }
        }

        public override void ExtractMethod(IChartToolProperties properties)
        {
            // After the base writes the main fields, the second style goes to the Ext* fields with
            // its color encoded the same way.
            base.ExtractMethod(properties);
            properties.ExtColor = Win32ColorHelper.EncodeToRGB(this.Style2.Color);
            properties.ExtDashStyle = this.Style2.DashStyle;
            properties.ExtWidth = this.Style2.Width;
            properties.AppliedAdditionalLevels = this.AppliedAdditionalLevels;
        }

        public override void DisconnectPciture(IChartToolProperties properties)
        {
            // Like the base, this changes the existing Style2 object in place, so Style2 must
            // already be set.
            base.DisconnectPciture(properties);
            this.Style2.Color = Win32ColorHelper.DecodeToMediaColor(properties.ExtColor);
            this.Style2.DashStyle = properties.ExtDashStyle;
            this.Style2.Width = properties.ExtWidth;
            this.AppliedAdditionalLevels = properties.AppliedAdditionalLevels;
        }
    }
}
