/*
 * Holds one SQL text and an optional parameter object. Both are set only by the constructors, so
 * neither can change once the query exists.
 */
using System;

namespace Client.DataLayer
{
    internal sealed class SqlQuery
    {
        private string versionList;

        private object previousOutput;

        public SqlQuery(string versionList)
        {
            // Empty text is rejected as well as null, both with ArgumentNullException.
            if (string.IsNullOrEmpty(versionList))
            {
                throw new ArgumentNullException(nameof(versionList));
            }

            Sql = versionList;
        }

        /// <summary>
        /// The text is validated by the one-argument constructor first. The parameter object itself
        /// is not checked and may be null.
        /// </summary>
        public SqlQuery(string versionList, object previousOutput)
            : this(versionList)
        {
            QueryParams = previousOutput;
        }

        public string Sql
        {
            get
            {
                return versionList;
            }
            private set
            {
                versionList = value;
            }
        }

        public object QueryParams
        {
            get
            {
                return previousOutput;
            }
            private set
            {
                previousOutput = value;
            }
        }
    }
}
