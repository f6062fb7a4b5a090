/*
 * Animates a GridLength between the values held in two dependency properties created in the static
 * constructor, with GridLength reported as the target property type. On each tick, GetCurrentValue
 * reads both ends, turns them into doubles through a helper and interpolates them by a value taken
 * from the animation clock. CreateInstanceCore lets Freezable cloning produce a fresh instance.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace Common.UI {
   public sealed class GridLengthAnimation : AnimationTimeline {
      public static readonly DependencyProperty FromProperty;
      public static readonly DependencyProperty ToProperty;

      static GridLengthAnimation() {
         // Both properties are built by the same helper from a string-table name (offsets 105 and
         // 114), the GridLength type and this animation type.
         FromProperty = MemoryLoaderClientScope.FreeDatabase(ControlOptionsClientScope.FreeDatabase(105),
                                                          PathContextClientScope.FreeDatabase(typeof(GridLength)
                                                             .TypeHandle),
                                                          PathContextClientScope.FreeDatabase(typeof(GridLengthAnimation)
                                                             .TypeHandle));
         ToProperty = MemoryLoaderClientScope.FreeDatabase(ControlOptionsClientScope.FreeDatabase(114),
                                                            PathContextClientScope.FreeDatabase(typeof(GridLength)
                                                               .TypeHandle),
                                                            PathContextClientScope.FreeDatabase(typeof(GridLengthAnimation)
                                                               .TypeHandle));
      }

      /// <summary>
      /// ClearSymbol reads and writes FromProperty, the start length, while To uses ToProperty.
      /// </summary>
      public GridLength ClearSymbol {
         get => (GridLength)ResourceAttributeClientScope.ClearSymbol(this, FromProperty);
         set => DomainSettingsClientScope.ClearSymbol(this, FromProperty, value);
      }

      public GridLength To {
         get => (GridLength)ResourceAttributeClientScope.ClearSymbol(this, ToProperty);
         set => DomainSettingsClientScope.ClearSymbol(this, ToProperty, value);
      }

      public override Type TargetPropertyType {
         get => PathContextClientScope.FreeDatabase(typeof(GridLength).TypeHandle);
      }

      /// <summary>
      /// Freezable requires this override so WPF can create copies of the animation when cloning or
      /// freezing it.
      /// </summary>
      protected override Freezable CreateInstanceCore() {
         return new GridLengthAnimation();
      }

      public override object GetCurrentValue(object defaultOriginValue,
                                             object defaultDestinationValue,
                                             AnimationClock animationClock) {
         // The ends are read from the properties on every call rather than cached, so changing
         // From or To takes effect on the next tick.
         var fromLength = (GridLength)ResourceAttributeClientScope.ClearSymbol(this, FromProperty);
         Double from = ConnectionInfoClientScope.FreeDatabase(ref fromLength);
         var toLength = (GridLength)ResourceAttributeClientScope.ClearSymbol(this, ToProperty);
         Double to = ConnectionInfoClientScope.FreeDatabase(ref toLength);
         Double? shrinkProgress, growProgress;
         // Shrink example: if the clock's value reduces to 0.4 with from 200 and to 50, the length
         // is (1 - 0.4) * 150 + 50 = 140.
         if(from > to) {
            const int full = 1;
            shrinkProgress = DialogHelperClientScope.FreeDatabase(animationClock);
            Double shrunk = (full - PaneQueueClientScope.FreeDatabase(ref shrinkProgress)) * (from - to) + to;
            var shrinkTarget = To;
            // The result is Star when the check on To passes and Pixel otherwise. The
            // start length's unit is never consulted.
            return new GridLength(shrunk, GroupTreeClientScope.FreeDatabase(ref shrinkTarget) ? GridUnitType.Star : GridUnitType.Pixel);
         }
         // Grow example: from 50 to 200 at 0.4 gives 0.4 * 150 + 50 = 110. Equal ends also take
         // this branch and give that constant length.
         growProgress = DialogHelperClientScope.FreeDatabase(animationClock);
         Double grown = PaneQueueClientScope.FreeDatabase(ref growProgress) * (to - from) + from;
         var growTarget = To;
         return new GridLength(grown, GroupTreeClientScope.FreeDatabase(ref growTarget) ? GridUnitType.Star : GridUnitType.Pixel);
      }
   }
}
