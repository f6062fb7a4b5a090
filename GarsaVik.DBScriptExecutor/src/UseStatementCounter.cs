using System.Collections.Generic;
using System.IO;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace GarsaVik.DBScriptExecutor
{
    /// <summary>
    /// Analyses script text
    /// </summary>
    sealed class UseStatementCounter
    {

        /// <summary>
        /// Counts the USE statements in a script
        /// </summary>
        /// <param name="script">SQL script text</param>
        /// <returns>Number of USE statements</returns>
        public static int FreeComponent(string script)
        {
            // The script is written into a memory stream so that the parser can read it back
            // through a TextReader.
            MemoryStream stream = DriveTreeFunctionType.FreeDatabase();

            StreamWriter writer = DriveHelperFunctionType.FreeDatabase(stream);

            DomainLoaderFunctionType.FreeDatabase(writer, script);

            // The writer must be flushed before rewinding, or buffered text would never reach the
            // stream and the reader would see a short or empty script.
            RegistryTreeFunctionType.FreeDatabase(writer);

            // Rewinding to position 0 makes the reader start at the first character written.
            StreamTableFunctionType.FreeDatabase(stream, 0);

            StreamReader reader = ToolboxAttributeFunctionType.FreeDatabase(stream);


            // The flag passed here is the parser's initial quoted-identifier setting.
            TSql110Parser parser = CommandSiteFunctionType.FreeDatabase(true);
            IList<ParseError> errors = null;

            // parse script to SQL tree
            TSqlFragment fragment = MenuTreeFunctionType.FreeDatabase(parser, reader, ref errors);

            UseStatementVisitor visitor = new UseStatementVisitor();

            // Walking the tree calls the visitor for every node, so a USE nested inside another
            // statement is counted as well.
            RegistryInvokerFunctionType.FreeDatabase(fragment, visitor);

            return visitor.FreeDatabase();
        }

        /// <summary>
        /// Visitor counting USE statements
        /// </summary>
        internal sealed class UseStatementVisitor : TSqlFragmentVisitor
        {
            private int useStatementCount = 0;

            /// <summary>
            /// Counts a USE statement
            /// </summary>
            /// <param name="node">Visited statement</param>
            public override void ExplicitVisit(UseStatement node)
            {
                // Each visited USE statement adds exactly one, so a script without any returns 0.
                this.useStatementCount++;
            }

            /// <summary>
            /// Returns the number of USE statements found
            /// </summary>
            public int FreeDatabase()
            {
                return this.useStatementCount;
            }

        }



    }
}
