/*
 * Named, identified snapshot of a ParameterCollection that converts to and from ParameterSetState.
 * One constructor builds the default set under a fixed Id with the name Default, and IsDefault
 * checks only that Id, so any set carrying it counts as default. The state constructor passes
 * state.Id to the base, and SetState then copies every field and wraps state.Parameters in a new
 * ParameterCollection. GetState asks the collection for its ParameterState array.
 */
using System;
using GarsaVik.Model.Client.DataAccess;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.Programming;

namespace GarsaVik.Model.Client.Development.ProgramManagement
{
    public sealed class ParameterSet : MarshallableEntity, IStateful<ParameterSetState>
    {
        private static readonly Guid DefaultSetId = Guid.Parse("A820E514-A7CE-4C39-A8C7-DFE67BFBB63D");
        private const string DefaultSetName = "Default";

        public ParameterSet(ParameterCollection parameters)
            :base(DefaultSetId)
        {
            Name = DefaultSetName;
            Parameters = parameters;
        }

        public ParameterSet(Guid id, string name, string description, DateTime creationDate, ParameterCollection parameters)
            : base(id)
        {
            Name = name;
            Description = description;
            CreationDate = creationDate;
            Parameters = parameters;
        }

        /// <summary>
        /// Requires a non-null state: state.Id is read for the base call before SetState's own null
        /// check runs.
        /// </summary>
        public ParameterSet(ParameterSetState state)
            : base(state.Id)
        {
            ((IStateful<ParameterSetState>)this).SetState(state);
        }

        public string Name { get; private set; }
        public string Description { get; private set; }
        public DateTime CreationDate { get; private set; }
        public ParameterCollection Parameters { get; private set; }
        public bool IsDefault
        {
            get { return Id == DefaultSetId; }
        }

        void IStateful<ParameterSetState>.SetState(ParameterSetState state)
        {
            if (state == null)
            {
                throw new ArgumentNullException("state");
            }
            // Id is overwritten as well, so applying a state can give the set another identity,
            // including the default one.
            Id = state.Id;
            Name = state.Name;
            Description = state.Description;
            CreationDate = state.CreationDate;
            Parameters = new ParameterCollection(state.Parameters);
        }

        ParameterSetState IStateful<ParameterSetState>.GetState()
        {
            return new ParameterSetState
                       {
                           Id = Id,
                           Name = Name,
                           Description = Description,
                           CreationDate = CreationDate,
                           Parameters = ((IStateful<ParameterState[]>)Parameters).GetState()
                       };
        }
    }
}
