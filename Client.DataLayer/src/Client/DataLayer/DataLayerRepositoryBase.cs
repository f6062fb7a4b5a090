/*
 * Abstract base that stores an IDbConnectionFactory and an IEventManager from its constructor as
 * protected readonly fields for derived repositories.
 */
using Model;

namespace Client.DataLayer {
    internal abstract class DataLayerRepositoryBase {

        protected readonly IDbConnectionFactory versionList;
        protected readonly IEventManager previousOutput;

        protected DataLayerRepositoryBase(IDbConnectionFactory versionList, IEventManager previousOutput) {
            this.versionList = versionList;
            this.previousOutput = previousOutput;
        }

    }


}
