namespace Client.Contracts {
    public delegate void ConfigFactory(object sender, IndicatorsLinkedEventArgs e);
}
