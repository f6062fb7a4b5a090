namespace GarsaVik.DBScriptExecutor
{
    public static class ExecutorFactory
    {
        private static NLog.Logger logger = MenuStackFunctionType.FreeDatabase();

        public static IScriptExecutor Create(string connectionString, string databaseType)
        {
            return CreateExecutor(connectionString, databaseType);
        }

        private static IScriptExecutor CreateExecutor(string connectionString, string databaseType)
        {
            if (AspectSiteFunctionType.FreeDatabase(CommandQueueFunctionType.FreeDatabase(databaseType), DialogSerializerFunctionType.FreeDatabase(1)))
            {
                VectorTypeFunctionType.FreeDatabase(ExecutorFactory.logger, DialogSerializerFunctionType.FreeDatabase(24));
                return new SqlServerCeScriptExecutor(connectionString);
            }
            if (AspectSiteFunctionType.FreeDatabase(CommandQueueFunctionType.FreeDatabase(databaseType), DialogSerializerFunctionType.FreeDatabase(67)))
            {
                VectorTypeFunctionType.FreeDatabase(ExecutorFactory.logger, DialogSerializerFunctionType.FreeDatabase(86));
                return new SqlServerScriptExecutor(connectionString);
            }
            if (AspectSiteFunctionType.FreeDatabase(CommandQueueFunctionType.FreeDatabase(databaseType), DialogSerializerFunctionType.FreeDatabase(125)))
            {
                VectorTypeFunctionType.FreeDatabase(ExecutorFactory.logger, DialogSerializerFunctionType.FreeDatabase(146));
                return new PostgreSqlScriptExecutor(connectionString);
            }
            PageSerializerFunctionType.FreeDatabase(ExecutorFactory.logger, DialogSerializerFunctionType.FreeDatabase(187));
            throw new global::DBScriptExecutor.ExecutorExeption(DialogSerializerFunctionType.FreeDatabase(228));
        }
    }
}
