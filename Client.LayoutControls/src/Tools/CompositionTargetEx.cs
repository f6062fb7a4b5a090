/*
 * Wraps CompositionTarget.Rendering in a static FrameUpdating event that fires at most once for
 * each distinct RenderingTime. The shared Rendering handler is attached when the first subscriber
 * arrives and detached when the last one leaves, so no per-frame work runs while nobody listens.
 */
using System;
using System.Windows.Media;

namespace GarsaVik.Client.LayoutControls.Tools
{
    public class CompositionTargetEx
    {
        public CompositionTargetEx() { }
        private static TimeSpan _LastRenderingTime = TimeSpan.Zero;

        public static event EventHandler<RenderingEventArgs> FrameUpdating
        {
            add
            {
                if (_FrameUpdating == null)
                    CompositionTarget.Rendering += HandleRendering;

                _FrameUpdating += value;
            }

            remove
            {
                _FrameUpdating -= value;

                if (_FrameUpdating == null)
                    CompositionTarget.Rendering -= HandleRendering;
            }
        }

        private static void HandleRendering(object sender, EventArgs e)
        {
            var args = (RenderingEventArgs)e;

            // Rendering can be raised more than once with the same RenderingTime, and these
            // repeated calls are dropped so subscribers see each frame once.
            if (args.RenderingTime == _LastRenderingTime) return;
            _LastRenderingTime = args.RenderingTime;

            var handler = _FrameUpdating;
            if (handler != null)
                handler(sender, args);
        }
        private static event EventHandler<RenderingEventArgs> _FrameUpdating;
    }
}
