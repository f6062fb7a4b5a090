namespace Client.Contracts {
    public delegate void IndicatorsLinkedEventHandler(object sender, IndicatorsLinkedEventArgs e);
}
