/*
 * Describes a trade system type by its assembly and type names, display name, description,
 * parameter collection, parameter groups and a list of parameter sets keyed by Id. An instance is
 * built either from a Type by reflection, which requires TradeSystem as a base and a
 * TradeSystemAttribute, or from a TradeSystemInfoState snapshot. GetState and SetState convert to
 * and from that snapshot, and Clone goes through it to build a new instance. Any set whose
 * IsDefault is true cannot be removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GarsaVik.Model.Client.DataAccess;
using GarsaVik.Model.Client.Development.ProgramManagement;
using GarsaVik.Model.Collections;
using GarsaVik.Model.Common.ServiceModel;
using GarsaVik.Model.Component.UI.Model.Protocol;
using GarsaVik.Model.Components.Common;
using GarsaVik.Model.Inspections.Matters.Company;
using GarsaVik.Model.Inspections.Matters.Program;
using GarsaVik.Model.Inspections.Matters.TradingAccount;

namespace GarsaVik.Model.Programming.TradeSystems
{
    /// <summary>
    /// 交易系统参数信息
    /// </summary>
    public sealed class TradeSystemInfo : Marshallable, global::Model.IIdentifiable, ICloneable, IStateful<TradeSystemInfoState>
    {
        public TradeSystemInfo(Guid id, bool isStandard, Type type)
        {
            // The base-type check runs before the attribute is read, so an unrelated type fails
            // with its own message even if it carries the attribute.
            if (!typeof(TradeSystem).IsAssignableFrom(type))
            {
                throw new ArgumentException(type.Name + " must be inherited from TradeSystem", "type");
            }

            var attr = type.GetCustomAttribute<TradeSystemAttribute>();
            if (attr == null)
            {
                throw new ArgumentException(type.Name + " must have TradeSystemInfo applied to it", "type");
            }

            Id = id;
            IsStandard = isStandard;
            TypeAssemblyName = type.Assembly.FullName;
            TypeName = type.FullName;
            // The attribute name is used only if it has visible text; e.g. a type Foo whose
            // attribute Name is " " gets the Name "Foo".
            Name = !string.IsNullOrWhiteSpace(attr.Name) ? attr.Name : type.Name;
            Description = attr.Description;
            Properties = new ParameterCollection(type);
            // Seeds the list with the set from GetDefaultSet, so an instance built from a type
            // starts with one parameter set.
            _parameterSets.Add(this.GetDefaultSet());

            ParametersGroups = new ParametersGroups(type);
        }

        /// <summary>
        /// All fields come from the snapshot through the explicit SetState; a null state throws
        /// ArgumentNullException.
        /// </summary>
        public TradeSystemInfo(TradeSystemInfoState state)
        {
            ((IStateful<TradeSystemInfoState>)this).SetState(state);
        }

        /// <summary>
        /// Replaces the whole collection rather than updating it in place, so code holding the
        /// previous collection no longer sees this instance's parameters.
        /// </summary>
        public void SetParameterCollection(ParameterState[] state)
        {
            Properties = new ParameterCollection(state);
        }

        /// <summary>
        /// Each set is keyed by its Id.
        /// </summary>
        private readonly IdentityList<ParameterSet> _parameterSets =
            new IdentityList<ParameterSet>(@set => @set.Id);

        /// <summary>
        /// 交易系统类型程序集名称
        /// </summary>
        public string TypeAssemblyName { get; private set; }

        /// <summary>
        /// 交易系统类型名称
        /// </summary>
        public string TypeName { get; private set; }

        /// <summary>
        /// 交易系统唯一标识
        /// </summary>
        public Guid Id
        { get; set; }

        /// <summary>
        /// 父节点标识
        /// </summary>
        public Guid ParentId { get; set; }
        /// <summary>
        /// 策略是否为标准模式
        /// </summary>
        public bool IsStandard { get; set; }
        /// <summary>
        /// 系统内置
        /// </summary>
        public bool IsBuiltIn
        {
            // Compares with the assembly that defines TradeSystemInfo itself; a type from any
            // other assembly reports false.
            get { return TypeAssemblyName == GetType().Assembly.FullName; }
        }

        /// <summary>
        /// 交易系统名称
        /// </summary>
        public string Name
        { get; set; }

        /// <summary>
        /// 交易系统描述
        /// </summary> 
        public string Description
        { get; private set; }

        /// <summary>
        /// 交易系统的属性
        /// </summary>
        private ParameterCollection _properties;
        public ParameterCollection Properties
        {
            get { return _properties; }
            private set
            {
                _properties = value;
            }
        }

        public ParametersGroups ParametersGroups { get; private set; }
        public global::Model.IReadOnlyKeyedList<ParameterSet> ParameterSets
        {
            get { return _parameterSets; }
        }

        /// <summary>
        /// 添加参数集
        /// 参数集是系统参数包
        /// </summary>
        public void AddParameterSet(ParameterSet set)
        {
            // Adding a set already in the list does nothing instead of throwing.
            if (!_parameterSets.Contains(set))
            {
                _parameterSets.Add(set);
            }
        }

        /// <summary>
        /// 移除参数集
        /// 参数集是系统参数包
        /// </summary>
        public void RemoveParameterSet(ParameterSet set)
        {
            // Throws InvalidOperationException both for a default set and for a set not in the
            // list, so callers cannot tell the two cases apart by exception type.
            if (set.IsDefault || !_parameterSets.Contains(set))
            {
                throw new InvalidOperationException("The set is unrelated or default");
            }

            _parameterSets.Remove(set);
        }

        void IStateful<TradeSystemInfoState>.SetState(TradeSystemInfoState state)
        {
            if (state == null)
            {
                throw new ArgumentNullException("state");
            }

            Id = state.Id;
            ParentId = state.ParentId;
            IsStandard = state.IsStandard;
            TypeName = state.TypeName;
            TypeAssemblyName = state.TypeAssemblyName;

            Name = state.Name;
            Description = state.Description;

            // With null Parameters in the snapshot the current Properties are kept; otherwise an
            // existing collection is updated in place and a missing one is created.
            if (state.Parameters != null)
            {
                if (Properties != null)
                {
                    ((IStateful<ParameterState[]>)Properties).SetState(state.Parameters);
                }
                else
                {
                    Properties = new ParameterCollection(state.Parameters);
                }
            }

            // Clearing happens regardless of the snapshot, so null ParameterSets leaves the list
            // empty, without even a default set.
            _parameterSets.Clear();

            if (state.ParameterSets != null)
            {
                foreach (var pss in state.ParameterSets)
                {
                    var p = new ParameterSet(pss);
                    _parameterSets.Add(p);
                }
            }

            // A missing groups entry becomes an empty ParametersGroups rather than null, which
            // lets GetState call ToState directly.
            if (state.ParametersGroups != null)
            {
                ParametersGroups = new ParametersGroups((IEnumerable<ParametersGroupState>)state.ParametersGroups);
            }
            else
            {
                ParametersGroups = new ParametersGroups();
            }
        }

        TradeSystemInfoState IStateful<TradeSystemInfoState>.GetState()
        {
            return new TradeSystemInfoState
            {
                Id = Id,
                ParentId = ParentId,
                IsStandard = IsStandard,
                TypeName = TypeName,
                TypeAssemblyName = TypeAssemblyName,
                Name = Name,
                Description = Description,
                Parameters = ((IStateful<ParameterState[]>)Properties).GetState(),
                ParameterSets = ((IEnumerable<ParameterSet>)ParameterSets).Select(p => ((IStateful<ParameterSetState>)p).GetState()).ToArray(),
                ParametersGroups = ParametersGroups.ToState()
            };
        }

        public object Clone()
        {
            // Building the copy from a fresh snapshot gives it the same Id, ParentId, parameters,
            // sets and groups as this instance.
            return new TradeSystemInfo(((IStateful<TradeSystemInfoState>)this).GetState());
        }
    }
}
