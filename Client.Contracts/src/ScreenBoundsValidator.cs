using System;
using System.Linq;
namespace Client.Contracts
{
    public sealed class ScreenBoundsValidator
    {
private const int Margin = 10;
/// <summary>
/// Selectors are cached on first use and shared by all instances.
/// </summary>
private static System.Func<System.Windows.Forms.Screen, int> leftSelector;
private static System.Func<System.Windows.Forms.Screen, int> rightSelector;
/// <summary>
/// Returns left unchanged while it lies between the leftmost screen edge minus width plus the
/// margin and the rightmost screen edge minus the margin. Otherwise the window is centred, or
/// placed at 0 when it is at least as wide as the area.
/// </summary>
public double GetValidLeft(double left, double width)
{
 System.Windows.Forms.Screen[] screens = Vector.FreeDatabase();
 if (leftSelector == null)
 {
  leftSelector = GetLeft;
 }
 // Keeps at least Margin pixels of the window visible at the left. With a screen edge of 0, a
 // width of 800 and a margin of 10, the minimum is -790.
 double minLeft = screens.Min(leftSelector) - width + Margin;
 System.Windows.Forms.Screen[] allScreens = Vector.FreeDatabase();
 if (rightSelector == null)
 {
  rightSelector = GetRight;
 }
 int maxRight = allScreens.Max(rightSelector) - Margin;
 if (left > maxRight || left < minLeft)
 {
  System.Drawing.Rectangle area = BitmapScope.FreeDatabase(StoreDesigner.FreeDatabase());
  if (width >= BookmarkList.FreeDatabase(ref area))
  {
   return 0.0;
  }
  System.Drawing.Rectangle centerArea = BitmapScope.FreeDatabase(StoreDesigner.FreeDatabase());
  return (BookmarkList.FreeDatabase(ref centerArea) - width) / 2;
 }
 return left;
}
public double SortProcess(double left, double width)
{
 return GetValidLeft(left, width);
}
private static int GetLeft(System.Windows.Forms.Screen screen)
{
 System.Drawing.Rectangle area = BitmapScope.FreeDatabase(screen);
 return PluginToken.FreeDatabase(ref area);
}
private static int GetRight(System.Windows.Forms.Screen screen)
{
 System.Drawing.Rectangle area = BitmapScope.FreeDatabase(screen);
 return ProcessSet.FreeDatabase(ref area);
}
}
}
