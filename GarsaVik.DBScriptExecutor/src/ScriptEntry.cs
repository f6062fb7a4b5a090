/*
 * Holds two numeric keys and five texts for one script and defines how entries sort. CompareTo
 * orders by the two numbers and then by two of the texts. ConnectBookmark derives a key from two
 * other texts.
 */
using System;
using System.Data.SqlClient;

namespace GarsaVik.DBScriptExecutor
{
    /// <summary>
    /// Script entry used for ordering and comparing scripts
    /// </summary>
    public struct ScriptEntry : IComparable<ScriptEntry>
    {
        public readonly int versionList;
        public readonly int previousOutput;
        public readonly string logDisposed;
        public readonly string @lock;
        public readonly string childLog;
        public readonly string rootCaption;
        public readonly string messageToken;

        public ScriptEntry(int versionList, int previousOutput, string logDisposed,
            string @lock, string childLog, string rootCaption, string messageToken)
        {
            this.versionList = versionList;
            this.previousOutput = previousOutput;
            this.logDisposed = logDisposed;
            this.@lock = @lock;
            this.childLog = childLog;
            this.rootCaption = rootCaption;
            this.messageToken = messageToken;
        }

        /// <summary>
        /// Key built from two of the entry's texts
        /// </summary>
        public string ConnectBookmark
        {
            get
            {
                // Built from rootCaption and messageToken, neither of which takes part in
                // CompareTo.
                return ActionResolverFunctionType.FreeDatabase(this.rootCaption, this.messageToken);
            }
        }

        /// <summary>
        /// Compares two entries for sorting
        /// </summary>
        /// <param name="y">Entry to compare with</param>
        public int CompareTo(ScriptEntry y)
        {
            // Only versionList, previousOutput, logDisposed and @lock are compared. Entries that
            // differ only in childLog, rootCaption or messageToken therefore compare as 0, and a
            // sort gives no defined order among them.
            if (
                this.versionList == y.versionList &&
                this.previousOutput == y.previousOutput &&
                this.logDisposed == y.logDisposed
                &&
                this.@lock == y.@lock
            )
                return 0;


            // Ordering is by versionList first, then previousOutput, then name and extension.
            if (this.versionList > y.versionList)
                return 1;

            // Example: an entry with keys (1, 5) against one with (2, 0) returns -1 here, before
            // previousOutput is looked at.
            if (this.versionList < y.versionList)
                return -1;

            if (this.previousOutput > y.previousOutput)
                return 1;

            if (this.previousOutput < y.previousOutput)
                return -1;

            // Ordinal comparison uses raw char codes and ignores culture, so "B" (0x42) sorts
            // before "a" (0x61).
            int textOrder = string.CompareOrdinal(this.logDisposed, y.logDisposed);
            if (textOrder != 0)
                return textOrder;

            return string.CompareOrdinal(this.@lock, y.@lock);
        }

    }
}
