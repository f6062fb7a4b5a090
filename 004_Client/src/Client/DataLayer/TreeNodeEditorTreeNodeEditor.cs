namespace Client.DataLayer
{
    /// <summary>
    /// A statement's parameter object: Dapper binds each property to the parameter of the same name.
    /// </summary>
    internal sealed class TreeNodeEditorTreeNodeEditor<TInstrumentId, TFrom, TTo>
    {
        public TreeNodeEditorTreeNodeEditor(TInstrumentId instrumentId, TFrom from, TTo to)
        {
            InstrumentId = instrumentId;
            From = from;
            To = to;
        }

        public TInstrumentId InstrumentId { get; }

        public TFrom From { get; }

        public TTo To { get; }
    }
}
