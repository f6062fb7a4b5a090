/*
 * Holds two static fields that stay null and returns an object's runtime type. A null argument
 * throws NullReferenceException.
 */
namespace Client.Contracts {
    internal sealed class StubProvider {
        internal static readonly StubProvider Instance;
        protected internal static readonly StubProvider Shared;

        internal static System.Type ClearSymbol(object versionList)
        {
            return versionList.GetType();
        }
    }
}
