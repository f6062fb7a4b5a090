using GarsaVik.Client.Contracts.Chart.Styles;

namespace Client.Chart
{
    internal abstract partial class ChartRenderBlockBase
    {
        /// <summary>
        /// 配置画笔: takes the cached pen at penIndex when it was made for the same line style,
        /// otherwise makes a new pen and caches it, in the same way as ConfigureBrush.
        /// </summary>
        /// <param name="style">线样式。</param>
        /// <param name="convertColor">是否需要转换颜色。</param>
        private void CheckMethod(LineStyle style, bool convertColor)
        {
            if (penIndex < pens.Count && pens[penIndex].Key == style.Id)
            {
                pen = pens[penIndex++].Value;
                return;
            }
            pen = new System.Drawing.Pen(ConvertColor(style.Color, convertColor), style.Width)
            {
                DashStyle = ConvertDashStyle(style.DashStyle)
            };
            var entry = new System.Collections.Generic.KeyValuePair<System.Guid, System.Drawing.Pen>(style.Id, pen);
            if (penIndex < pens.Count)
            {
                pens[penIndex++] = entry;
            }
            else
            {
                pens.Add(entry);
                ++penIndex;
            }
        }
    }
}
