/*
 * Drags a selection from a fixed start position. The press calls DeployProject with
 * DirectoryLayout.FreeDatabase(), and each move calls ListStub with the start and the pointer's
 * truncated Y. Release calls ListMemory. Every method reports the event as handled.
 */
using Client.Contracts;

namespace Client.Chart
{
    internal sealed class SelectionDrag : ChartMouseHandler
    {
        private readonly int startPosition;

        public SelectionDrag(BitmapEventArgs versionList, int position)
            : base(versionList)
        {
            startPosition = position;
        }

        public override bool AttachOutline(ChartMouseEvent args)
        {
            this.versionList.Control.DeployProject(DirectoryLayout.FreeDatabase());
            return true;
        }

        public override bool ExtractMethod(ChartMouseEvent args)
        {
            this.versionList.Control.ListStub(startPosition, (int)args.ShowResource.Y);
            return true;
        }

        public override bool ExtractAction(ChartMouseEvent args)
        {
            this.versionList.Control.ListMemory();
            return true;
        }
    }
}
