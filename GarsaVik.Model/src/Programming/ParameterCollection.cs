/*
 * Holds an ordered array of Parameter objects and forwards each parameter's Changed to the
 * collection's single Changed event. The array is built from the attribute-marked public instance
 * members of a type, rebound from another collection onto a program instance, or restored from an
 * array of states. Clone and GetState go through ParameterState. Disposal unsubscribes from and
 * disposes every parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GarsaVik.Model.Client.DataAccess;
using GarsaVik.Model.Client.Reflection;

namespace GarsaVik.Model.Programming
{
    public sealed class ParameterCollection : Marshallable, ICloneable, IStateful<ParameterState[]>
    {
        /// <summary>
        /// Backs the Changed event. It is fired whenever any contained parameter raises Changed.
        /// </summary>
        private EventHandler _handler;

        public ParameterCollection()
        {
            Parameters = new Parameter[0];
        }

        /// <summary>
        /// The parameters created here are unbound, so each Value starts at its DefaultValue.
        /// </summary>
        public ParameterCollection(Type indicatorType)
        {
            var parameterList = new List<Parameter>();
            foreach (var propertyFieldInfo in indicatorType.GetPropertyFieldsMarkedWith<ParameterAttribute>(BindingFlags.Instance | BindingFlags.Public))
            {
                var p = new Parameter(propertyFieldInfo);
                parameterList.Add(p);
                p.Changed += PropertyChanged;
            }
            Parameters = parameterList.ToArray();
        }

        /// <summary>
        /// Each parameter is copied and bound to program. A null program makes the Parameter
        /// constructor throw ArgumentNullException.
        /// </summary>
        public ParameterCollection(ParameterCollection other, ProgramBase program)
        {
            var parameterList = new List<Parameter>();
            foreach (var otherParam in other.Parameters)
            {
                var p = new Parameter(otherParam, program);
                parameterList.Add(p);
                p.Changed += PropertyChanged;
            }
            Parameters = parameterList.ToArray();
        }

        /// <summary>
        /// Parameters is still null here, so SetState takes its build branch, and the subscriptions
        /// are added afterwards because SetState does not add them.
        /// </summary>
        public ParameterCollection(ParameterState[] state)
        {
            ((IStateful<ParameterState[]>)this).SetState(state);
            foreach (var p in Parameters)
            {
                p.Changed += PropertyChanged;
            }
        }

        public Parameter[] Parameters { get; private set; }

        public event EventHandler Changed
        {
            add { _handler += value; }
            remove { _handler -= value; }
        }

        public object Clone()
        {
            // The clone goes through a state round trip, so its parameters are unbound and none of
            // this collection's Changed subscribers carry over.
            return new ParameterCollection(((IStateful<ParameterState[]>)this).GetState());
        }

        private void OnChanged()
        {
            var handler = _handler;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void PropertyChanged(object sender, EventArgs e)
        {
            OnChanged();
        }

        protected override void OnDispose()
        {
            if (Parameters != null)
            {
                foreach (var param in Parameters)
                {
                    param.Changed -= PropertyChanged;
                    param.Dispose();
                }
            }
        }

        /// <summary>
        /// With existing parameters, states are merged by Key. States with an unknown Key are
        /// ignored, parameters missing from the state stay unchanged, and each merged parameter's
        /// Changed reaches this collection's event. SingleOrDefault throws if two parameters share
        /// a Key.
        /// </summary>
        void IStateful<ParameterState[]>.SetState(ParameterState[] state)
        {
            if (state == null)
            {
                throw new ArgumentNullException("state");
            }
            if (Parameters != null)
            {
                foreach (var parameterState in state)
                {
                    var p = Parameters.SingleOrDefault(q => q.Key == parameterState.Key);
                    if (p != null)
                    {
                        ((IStateful<ParameterState>)p).SetState(parameterState);
                    }
                }
                return;
            }
            // Without existing parameters, a new array is built in the order of the states.
            Parameters = new Parameter[state.Length];
            for (var i = 0; i < state.Length; i++)
            {
                Parameters[i] = new Parameter(state[i]);
            }
        }

        ParameterState[] IStateful<ParameterState[]>.GetState()
        {
            return Parameters.Select(p => ((IStateful<ParameterState>)p).GetState()).ToArray();
        }

        /// <summary>
        /// Compares pairwise by position using Parameter equality, so the same parameters in a
        /// different order are unequal. A null array on either side is never equal.
        /// </summary>
        private bool Equals(ParameterCollection other)
        {
            if (Parameters == null || other.Parameters == null)
            {
                return false;
            }
            if (Parameters.Length != other.Parameters.Length)
            {
                return false;
            }
            for (int i = 0; i < Parameters.Length; i++)
            {
                if (Parameters[i] != other.Parameters[i])
                {
                    return false;
                }
            }
            return true;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((ParameterCollection)obj);
        }

        public override int GetHashCode()
        {
            if (Parameters == null)
            {
                // A null parameter array hashes to 0.
                return 0;
            }
            return Parameters.GetHashCode();
        }

        public static bool operator ==(ParameterCollection left, ParameterCollection right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(ParameterCollection left, ParameterCollection right)
        {
            return !Equals(left, right);
        }
    }
}
