/*
 * Carries two integer indexes as event data; they are set once by the constructor and handlers can
 * only read them, since both setters are private.
 */
using System;

namespace GarsaVik.Client.LayoutControls.Controls.ExTabControl.Events
{
    public class ExTabOrderChangedEventArgs:EventArgs
    {
        private int mIndex1;
        private int mIndex2;

        /// <summary>
        /// Stores i1 as Index1 and i2 as Index2 in that order, with no range or ordering check, so
        /// equal, negative or reversed values pass through unchanged.
        /// </summary>
        public ExTabOrderChangedEventArgs(int i1, int i2)
        {
            Index1 = i1;
            Index2 = i2;
        }
        public int Index1
        {
            get
            {
                return this.mIndex1;
            }
            private set
            {
                mIndex1 = value;
            }
        }
        public int Index2
        {
            get
            {
                return this.mIndex2;
            }
            private set
            {
                mIndex2 = value;
            }
        }

    }
}
