/*
 * Moves a position so that a box of the given size stays inside a bounding rectangle. The first
 * two checks handle one axis and the last two handle the other. The position is changed through
 * its reference, and nothing is returned.
 */
namespace Common.UI
{
    using System.Windows;

    public sealed class PositionClamper
    {
        public static void Clamp(ref Point position, Size size, Rect bounds)
        {
            // The far-edge check runs before the near-edge check, so a box larger than the bounds
            // ends up at the near edge: with limits 0 and 100 and a size of 150, position 90 goes
            // to -50 and then to 0.
            if (MethodResolverClientScope.FreeDatabase(ref position) + ReferenceFactoryClientScope.FreeDatabase(ref size) > PcitureSiteClientScope.FreeDatabase(ref bounds))
            {
                DriveProviderClientScope.FreeDatabase(ref position, PcitureSiteClientScope.FreeDatabase(ref bounds) - ReferenceFactoryClientScope.FreeDatabase(ref size));
            }
            if (MethodResolverClientScope.FreeDatabase(ref position) < DockingPaneTokenClientScope.FreeDatabase(ref bounds))
            {
                DriveProviderClientScope.FreeDatabase(ref position, DockingPaneTokenClientScope.FreeDatabase(ref bounds));
            }
            if (TemplateInvokerClientScope.FreeDatabase(ref position) + DatabaseInvokerClientScope.FreeDatabase(ref size) > AssistantTableClientScope.FreeDatabase(ref bounds))
            {
                DeviceOptionsClientScope.FreeDatabase(ref position, AssistantTableClientScope.FreeDatabase(ref bounds) - DatabaseInvokerClientScope.FreeDatabase(ref size));
            }
            if (TemplateInvokerClientScope.FreeDatabase(ref position) < StubAttributeClientScope.FreeDatabase(ref bounds))
            {
                DeviceOptionsClientScope.FreeDatabase(ref position, StubAttributeClientScope.FreeDatabase(ref bounds));
            }
        }
    }
}
