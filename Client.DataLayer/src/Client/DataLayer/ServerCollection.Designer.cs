namespace Client.DataLayer
{
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder という ResGen または Visual Studio のようなツールで自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションを指定して ResGen を
    // 実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed class ServerCollection {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ServerCollection() {
        }
        
        /// <summary>
        ///   このクラスで使用されるキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Client.DataLayer.ServerCollection", typeof(ServerCollection).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースの現在のスレッドの CurrentUICulture
        ///   プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   CREATE TABLE [dbo].[SystemVersions] (
        ///    [Id] uniqueidentifier NOT NULL,
        ///    [VersionId] uniqueidentifier NOT NULL,
        ///    [UpdateTime] datetime NOT NULL,
        ///    [Version] varchar(16) NOT NULL,
        ///    CONSTRAINT [SystemVersions_PK] PRIMARY KEY CLUSTERED ([Id] ASC)
        ///)
        ///
        ///ALTER TABLE [dbo].[SystemVersions]
        ///    ADD CONSTRAINT [SystemVersions_UNIQUE_VersionId] UNIQUE NONCLUSTERED ([VersionId] ASC);
        ///
        ///ALTER TABLE [dbo].[SystemVersions]
        ///    ADD CONSTRAINT [SystemVersions_UNIQUE_Version] UNIQUE NONCLUSTERED ([Version] ASC);; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string _0_0_CreateVersionScript {
            get {
                return ResourceManager.GetString("_0 0 CreateVersionScript", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CREATE TABLE [dbo].[Settings] (
        ///    [Id] uniqueidentifier NOT NULL,
        ///    [Key] varchar(512) NOT NULL,
        ///    [Value] nvarchar(512),
        ///    [SelectCount] int NOT NULL,
        ///    CONSTRAINT [Settings_PK] PRIMARY KEY CLUSTERED ([Id] ASC)
        ///)
        ///
        ///ALTER TABLE [dbo].[Settings]
        ///    ADD CONSTRAINT [Settings_UNIQUE_Key] UNIQUE NONCLUSTERED ([Key] ASC);; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string _1_0_CreateSettings {
            get {
                return ResourceManager.GetString("_1 0 CreateSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CREATE TABLE [dbo].[MoneyTransferLogs] (
        ///    [Id] uniqueidentifier NOT NULL,
        ///    [VersionId] uniqueidentifier NOT NULL,
        ///    [UpdateTime] datetime NOT NULL,
        ///    [OccurredTime] datetime NOT NULL,
        ///    [Profit] money NOT NULL,
        ///    [Deposit] money NOT NULL,
        ///    CONSTRAINT [MoneyTransferLogs_PK] PRIMARY KEY CLUSTERED ([Id] ASC)
        ///)
        ///
        ///ALTER TABLE [dbo].[MoneyTransferLogs]
        ///    ADD CONSTRAINT [PostSynchrony_UNIQUE_VersionId] UNIQUE NONCLUSTERED ([VersionId] ASC);
        ///
        ///;; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string _10_0_CreateMoneyTransferLogs {
            get {
                return ResourceManager.GetString("_10 0 CreateMoneyTransferLogs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ALTER TABLE [dbo].[MoneyTransferLogs]
        ///    ADD [AccountId] uniqueidentifier;
        ///
        ///;; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string _10_1_AlterMoneyTransferLogs {
            get {
                return ResourceManager.GetString("_10 1 AlterMoneyTransferLogs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CREATE TABLE [dbo].[Instruments] (
        ///    [Id] uniqueidentifier NOT NULL,
        ///    [VersionId] uniqueidentifier NOT NULL,
        ///    [UpdateTime] datetime NOT NULL,
        ///    [InstrumentType] varchar(64) NOT NULL,
        ///    [InstrumentName] varchar(256) NOT NULL,
        ///    [ApiName] varchar(256) NOT NULL,
        ///    CONSTRAINT [Contracts_PK] PRIMARY KEY CLUSTERED ([Id] ASC)
        ///)
        ///
        ///ALTER TABLE [dbo].[Instruments]
        ///    ADD CONSTRAINT [Contracts_UNIQUE_VersionId] UNIQUE NONCLUSTERED ([VersionId] ASC);
        ///
        ///;; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string _2_0_CreateInstrument {
            get {
                return ResourceManager.GetString("_2 0 CreateInstrument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CREATE TABLE [dbo].[Charts] (
        ///    [Id] uniqueidentifier NOT NULL,
        ///    [VersionId] uniqueidentifier NOT NULL,
        ///    [UpdateTime] datetime NOT NULL,
        ///    [InstrumentId] uniqueidentifier NOT NULL,
        ///    [Span] varchar(32) NOT NULL,
        ///    [MaxDisplayBarCount] int NOT NULL,
        ///    [Depth] int NOT NULL,
        ///    CONSTRAINT [Charts_PK] PRIMARY KEY CLUSTERED ([Id] ASC)
        ///)
        ///
        ///ALTER TABLE [dbo].[Charts]
        ///    ADD CONSTRAINT [Charts_UNIQUE_VersionId] UNIQUE NONCLUSTERED ([VersionId] ASC);
        ///
        ///;; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string _3_0_CreateCharts {
            get {
                return ResourceManager.GetString("_3 0 CreateCharts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CREATE TABLE [dbo].[ChartItems] (
        ///    [Id] uniqueidentifier NOT NULL,
        ///    [VersionId] uniqueidentifier NOT NULL,
        ///    [UpdateTime] datetime NOT NULL,
        ///    [ChartId] uniqueidentifier NOT NULL,
        ///    [ItemName] varchar(32) NOT NULL,
        ///    [ItemType] varchar(64) NOT NULL,
        ///    [OptionValue] varchar(512),
        ///    CONSTRAINT [ChartItems_PK] PRIMARY KEY CLUSTERED ([Id] ASC)
        ///)
        ///
        ///ALTER TABLE [dbo].[ChartItems]
        ///    ADD CONSTRAINT [ChartItems_UNIQUE_VersionId] UNIQUE NONCLUSTERED ([VersionId] ASC);
        ///
        ///;; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string _4_0_CreateChartItems {
            get {
                return ResourceManager.GetString("_4 0 CreateChartItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CREATE TABLE [dbo].[Accounts] (
        ///   [Id] uniqueidentifier NOT NULL,
        ///   [VersionId] uniqueidentifier NOT NULL,
        ///   [UpdateTime] datetime NOT NULL,
        ///   [AccountType] varchar(64) NOT NULL,
        ///   [ApiName] varchar(64) NOT NULL,
        ///   [ApiId] uniqueidentifier NOT NULL,
        ///   CONSTRAINT [Accounts_PK] PRIMARY KEY CLUSTERED ([Id] ASC)
        ///)
        ///
        ///ALTER TABLE [dbo].[Accounts]
        ///   ADD CONSTRAINT [Accounts_UNIQUE_VersionId] UNIQUE NONCLUSTERED ([VersionId] ASC);
        ///
        ///;; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string _5_0_CreateAccounts {
            get {
                return ResourceManager.GetString("_5 0 CreateAccounts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CREATE TABLE [dbo].[ClosedPositions] (
        ///    [Id] uniqueidentifier NOT NULL,
        ///    [VersionId] uniqueidentifier NOT NULL,
        ///    [UpdateTime] datetime NOT NULL,
        ///    [PositionSide] varchar(16) NOT NULL,
        ///    [InstrumentId] uniqueidentifier NOT NULL,
        ///    [Executed] datetime NOT NULL,
        ///    [ExecuteSize] money NOT NULL,
        ///    [ReductionSize] money NOT NULL,
        ///    [State] varchar(64) NOT NULL,
        ///    [RemoveAccountType] varchar(64) NOT NULL,
        ///    [RemoveAccountId] uniqueidentifier NOT NULL,
        ///[StrategyId] uniqueidentifier,
        ///[OrderType] varchar(64),
        ///[PostOnly] bit,
        ///[LossCut] money,
        ///[Profit] money,
        ///[CloseTime] datetime,
        ///[ClosedPrice] money,
        ///[Reduction] money,
        ///    CONSTRAINT [ClosedPositions_PK] PRIMARY KEY CLUSTERED ([Id] ASC)
        ///)
        ///
        ///ALTER TABLE [dbo].[ClosedPositions]
        ///    ADD CONSTRAINT [ClosedPositions_UNIQUE_VersionId] UNIQUE NONCLUSTERED ([VersionId] ASC);
        ///
        ///;; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string _6_0_CreateClosedPositions {
            get {
                return ResourceManager.GetString("_6 0 CreateClosedPositions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ALTER TABLE [dbo].[ClosedPositions]
        ///    ADD [StrategyId] uniqueidentifier,
        ///[OrderType] varchar(64),
        ///[PostOnly] bit,
        ///[LossCut] money,
        ///[Profit] money,
        ///[CloseTime] datetime,
        ///[ClosedPrice] money,
        ///[Reduction] money;
        ///
        ///;; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string _6_1_AlterClosedPositions {
            get {
                return ResourceManager.GetString("_6 1 AlterClosedPositions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CREATE TABLE [dbo].[ClosedOrders] (
        ///    [Id] uniqueidentifier NOT NULL,
        ///    [VersionId] uniqueidentifier NOT NULL,
        ///    [UpdateTime] datetime NOT NULL,
        ///    [Executed] datetime NOT NULL,
        ///    [ExecuteSize] money NOT NULL,
        ///    [ReductionSize] money NOT NULL,
        ///    [State] varchar(64) NOT NULL,
        ///    [RemoveAccountType] varchar(64) NOT NULL,
        ///    [RemoveAccountId] uniqueidentifier NOT NULL,
        ///    CONSTRAINT [ClosedOrders_PK] PRIMARY KEY CLUSTERED ([Id] ASC)
        ///)
        ///
        ///ALTER TABLE [dbo].[ClosedOrders]
        ///    ADD CONSTRAINT [ClosedOrders_UNIQUE_VersionId] UNIQUE NONCLUSTERED ([VersionId] ASC);
        ///
        ///;; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string _7_0_CreateClosedOrders {
            get {
                return ResourceManager.GetString("_7 0 CreateClosedOrders", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CREATE TABLE [dbo].[Conditions] (
        ///    [Id] uniqueidentifier NOT NULL,
        ///    [VersionId] uniqueidentifier NOT NULL,
        ///    [UpdateTime] datetime NOT NULL,
        ///    [Name] varchar(64) NOT NULL,
        ///    [AccountType] varchar(64) NOT NULL,
        ///    [ApiName] varchar(64) NOT NULL,
        ///    [Action] varchar(64) NOT NULL,
        ///    [Position] varchar(16) NOT NULL,
        ///    [DirectionType] varchar(16) NOT NULL,
        ///    [Span] varchar(32) NOT NULL,
        ///    [DevelopEquation] varchar(512),
        ///    [PositionCountValue] decimal(38,10) NOT NULL,
        ///    [ReductionSizeValue] decimal(38,10) NOT NULL,
        ///    [LimitPrice] decimal(38,10) NOT NULL,
        ///    [StopPrice] decimal(38,10) NOT NULL,
        ///    [TimeExpression] varchar(2048) NOT NULL,
        ///    [IndicatorExpression] varchar(2048) NOT NULL,
        ///    [VolumeExpression] varchar(2048) NOT NULL,
        ///    [MinimumRealBody] decimal(38,10) NOT NULL,
        ///    [Week] varchar(2048) NOT NULL,
        ///    CONSTRAINT [Strategys_PK] PRIMARY KEY CLUSTERED ([Id] ASC)
        ///)
        ///
        ///ALTER TABLE [dbo].[Conditions]
        ///    ADD CONSTRAINT [Strategys_UNIQUE_VersionId] UNIQUE NONCLUSTERED ([VersionId] ASC);
        ///
        ///;; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string _8_0_CreateToolsStyle {
            get {
                return ResourceManager.GetString("_8 0 CreateToolsStyle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CREATE TABLE [dbo].[TrailingStops] (
        ///    [Id] uniqueidentifier NOT NULL,
        ///    [VersionId] uniqueidentifier NOT NULL,
        ///    [UpdateTime] datetime NOT NULL,
        ///    [DirectionType] varchar(16) NOT NULL,
        ///    [Span] varchar(32) NOT NULL,
        ///    [TrackValue] decimal(38,10) NOT NULL,
        ///    CONSTRAINT [TrailStops_PK] PRIMARY KEY CLUSTERED ([Id] ASC)
        ///)
        ///
        ///ALTER TABLE [dbo].[TrailingStops]
        ///    ADD CONSTRAINT [TrailStops_UNIQUE_VersionId] UNIQUE NONCLUSTERED ([VersionId] ASC);
        ///
        ///;; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string _9_0_CreateTrailingStops {
            get {
                return ResourceManager.GetString("_9 0 CreateTrailingStops", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ALTER TABLE [dbo].[TrailingStops]
        ///    ADD [SettingsValue] decimal(38,10),
        ///[LossCutValue] decimal(38,10),
        ///[StepValue] decimal(38,10),
        ///[TakeProfitValue] decimal(38,10),
        ///[TimeValue] time;
        ///
        ///;; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string _9_1_AlterTrailingStops {
            get {
                return ResourceManager.GetString("_9 1 AlterTrailingStops", resourceCulture);
            }
        }
    }
}
