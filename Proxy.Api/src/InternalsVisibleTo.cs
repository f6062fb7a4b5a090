[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Client.Infrastructure")]
