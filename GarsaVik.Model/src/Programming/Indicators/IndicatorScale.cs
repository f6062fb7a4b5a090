using GarsaVik.Model.Client.DataAccess;
using GarsaVik.Model.Metadata;

namespace GarsaVik.Model.Programming.Indicators
{
    /// <summary>
    /// Upper and lower limits of an indicator's scale, each of which can be switched on or off.
    /// </summary>
    [Intellisense(false)]
    public sealed class IndicatorScale : Marshallable, IStateful<IndicatorScaleState>
    {
        public IndicatorScale()
        {
        }

        public IndicatorScale(bool isMaxEnabled, bool isMinEnabled, decimal maxScale, decimal minScale)
        {
            IsMaxEnabled = isMaxEnabled;
            IsMinEnabled = isMinEnabled;
            MaxScale = maxScale;
            MinScale = minScale;
        }

        public bool IsMaxEnabled { get; set; }

        public bool IsMinEnabled { get; set; }

        public decimal MaxScale { get; set; }

        public decimal MinScale { get; set; }

        void IStateful<IndicatorScaleState>.SetState(IndicatorScaleState state)
        {
            IsMaxEnabled = state.MaxScaleEnabled;
            IsMinEnabled = state.MinScaleEnabled;
            MaxScale = state.MaxScale;
            MinScale = state.MinScale;
        }

        IndicatorScaleState IStateful<IndicatorScaleState>.GetState()
        {
            return new IndicatorScaleState
            {
                MaxScaleEnabled = IsMaxEnabled,
                MinScaleEnabled = IsMinEnabled,
                MaxScale = MaxScale,
                MinScale = MinScale
            };
        }
    }
}
