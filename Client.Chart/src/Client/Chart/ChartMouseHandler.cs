/*
 * Supplies a base chart input handler whose mouse and key callbacks all decline the event by
 * returning false, so a derived class overrides only the ones it handles. The constructor argument
 * is kept in a protected field for those overrides, and Dispose goes through the UnregisterWindow
 * hook, which does nothing here.
 */
using System;

namespace Client.Chart
{
    internal class ChartMouseHandler : IDisposable
    {
        protected BitmapEventArgs versionList;

        public ChartMouseHandler(BitmapEventArgs versionList)
        {
            this.versionList = versionList;
        }

        public virtual bool SortSolution(Client.Contracts.ChartMouseEvent versionList)
        {
            return false;
        }

        public virtual bool AttachOutline(Client.Contracts.ChartMouseEvent versionList)
        {
            return false;
        }

        public virtual bool ExtractAction(Client.Contracts.ChartMouseEvent versionList)
        {
            return false;
        }

        public virtual bool ExtractMethod(Client.Contracts.ChartMouseEvent versionList)
        {
            return false;
        }

        public virtual bool DisconnectPciture(Client.Contracts.ChartKeyEvent versionList)
        {
            return false;
        }

        public virtual bool TestVector(Client.Contracts.ChartKeyEvent versionList)
        {
            return false;
        }

        protected virtual void UnregisterWindow()
        {
        }

        #region IDisposable implementation
        public void Dispose()
        {
            UnregisterWindow();
        }
        #endregion
    }
}
