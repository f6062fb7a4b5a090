using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using Common.Tools;
namespace Client.Contracts
{
    public static class ApplicationExitEventExport
    {
        /// <summary>
        /// Lazy, so the exit event is created only when it is first requested.
        /// </summary>
        private static readonly Lazy<ISubscription<ApplicationExitInfo>> _exitEvent =
EventSubscriptions.FreeDatabase<ApplicationExitInfo>(EventSubscriptions.FreeComponent());
[Export]
private static ISubscription<ApplicationExitInfo> ExitEvent
{
 get
 {
  return MenuItemDesigner.FreeDatabase(_exitEvent);
 }
}
}
}
