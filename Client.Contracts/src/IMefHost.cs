namespace Client.Contracts {
    /// <summary>
    /// The MEF host: composes the imports of a part that was created outside the container.
    /// </summary>
    public interface IMefHost {
        void ShowResource(object part);
    }
}
