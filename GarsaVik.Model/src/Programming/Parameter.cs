/*
 * Describes one settable parameter of a program or indicator, built from a member marked with
 * ParameterAttribute, copied from another parameter, or restored from a ParameterState. The
 * constructors fill the metadata (name, limits, mask, grouping) and the Value, and only a
 * parameter created with a program is bound to that program's member. Every Value assignment
 * converts the input to Type and writes it through to the bound member. Each assignment raises
 * Changed. GetState and SetState turn the parameter into a state and back, with Value saved as a
 * string and converted again on restore.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using GarsaVik.Model.Client.DataAccess;
using GarsaVik.Model.Client.Reflection;

namespace GarsaVik.Model.Programming
{
    public class Parameter : Marshallable, IStateful<ParameterState>
    {
        private readonly PropertyFieldInfo _propertyFieldInfo;
        private readonly ProgramBase _program;
        private object _value;

        internal Parameter(PropertyFieldInfo propertyFieldInfo, ProgramBase program = null)
        {
            // A member without the attribute cannot become a parameter, so construction fails with
            // ArgumentException.
            var param = propertyFieldInfo.GetCustomAttribute<ParameterAttribute>();
            if (param == null)
            {
                throw new ArgumentException("Parameter must be marked with ParameterAttribute", nameof(propertyFieldInfo));
            }
            _propertyFieldInfo = propertyFieldInfo;
            _program = program;

            // Name falls back to the member name, but Key is always the member name, so renaming
            // never breaks lookup by Key.
            Name = !string.IsNullOrEmpty(param.Name) ? (param.Name) : propertyFieldInfo.Name;
            // Type must be set before the GetValueIfExists calls below, because they convert to
            // Type.
            Type = propertyFieldInfo.PropertyFieldType;
            DefaultValue = GetValueIfExists(param.DefaultValue, Type);
            MinValue = GetValueIfExists(param.MinValue, Type);
            MaxValue = GetValueIfExists(param.MaxValue, Type);
            Mask = param.Mask;
            Increment = GetValueIfExists(param.Increment, Type);
            Order = param.Order;
            GroupId = param.GroupId;
            Header = param.Header;
            Postfix = param.Postfix;
            IsLot = param.IsLot;
            Key = propertyFieldInfo.Name;
            // A bound parameter starts from the program's current member value, and an unbound one
            // starts from DefaultValue.
            Value = _program != null ? GetValueIfExists(_propertyFieldInfo.GetValue(_program), Type) : DefaultValue;
        }

        /// <summary>
        /// Rebinds a copy of another parameter to a different program instance, keeping its
        /// metadata and current value.
        /// </summary>
        internal Parameter(Parameter other, ProgramBase program)
        {
            if (program == null)
            {
                throw new ArgumentNullException("program");
            }
            _program = program;

            Key = other.Key;
            Name = other.Name;
            DefaultValue = other.DefaultValue;
            MinValue = other.MinValue;
            MaxValue = other.MaxValue;
            Mask = other.Mask;
            Increment = other.Increment;
            Order = other.Order;
            GroupId = other.GroupId;
            Header = other.Header;
            Postfix = other.Postfix;
            IsLot = other.IsLot;
            // The member is looked up again by Key on the new program's runtime type, and
            // _propertyFieldInfo and Type must be set before Value, whose setter uses both.
            _propertyFieldInfo = program.GetType().GetPropertyField(Key, BindingFlags.Instance | BindingFlags.Public);
            Type = _propertyFieldInfo.PropertyFieldType;
            // Because _program is now set, this assignment also writes the copied value into the
            // new program's member.
            Value = other.Value;
        }

        /// <summary>
        /// The result is unbound: without a program and member info, Value is only stored here.
        /// </summary>
        public Parameter(ParameterState state)
        {
            ((IStateful<ParameterState>)this).SetState(state);
        }

        /// <summary>
        /// Copies through a state round trip, so the copy is unbound even if the model was bound,
        /// and Value comes back converted from its string form.
        /// </summary>
        public Parameter(Parameter model) : this(((IStateful<ParameterState>)model).GetState())
        {
        }

        protected Parameter()
        {
        }

        public string Name { get; private set; }
        public string Header { get; private set; }
        public string Postfix { get; private set; }
        public bool IsLot { get; private set; }
        public object DefaultValue { get; private set; }
        public object MinValue { get; private set; }
        public object MaxValue { get; private set; }
        public string Mask { get; private set; }
        public object Increment { get; private set; }
        public int Order { get; private set; }
        public string GroupId { get; private set; }

        public Type Type { get; private set; }
        public string Key { get; private set; }

        public object Value
        {
            get { return _value; }
            set
            {
                // Null becomes the type's default, for example 0 for int, and stays null for
                // reference types.
                value = value ?? GetDefaultValue(Type);
                try
                {
                    if (Type.IsEnum)
                    {
                        // Enums are parsed from their text, so a stored name such as the ToString
                        // output of an enum value converts back.
                        _value = Enum.Parse(Type, value.ToString());
                    }
                    else
                    {
                        // For example, with Type int, "12" gives 12, and 3.7 gives 4 because
                        // Convert rounds.
                        var convertedValue = Convert.ChangeType(value, Type);
                        _value = convertedValue;
                    }
                }
                catch (Exception e)
                {
                    // Only format and cast failures fall back to the default: "abc" for an int
                    // gives 0, while 1e20 throws OverflowException to the caller.
                    if (!(e is FormatException) && !(e is InvalidCastException))
                    {
                        throw;
                    }
                    _value = GetDefaultValue(Type);
                }
                if (_program != null)
                {
                    _propertyFieldInfo.SetValue(_program, _value);
                }
                // Changed is raised on every assignment, even when the value did not change.
                OnChanged();
            }
        }

        private object GetDefaultValue(Type type)
        {
            if (!type.IsValueType)
            {
                return null;
            }
            // Gives the zero-initialized value, such as 0 or false.
            return Activator.CreateInstance(type);
        }

        public event EventHandler Changed;

        protected void OnChanged()
        {
            var handler = Changed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Unlike Value, SetName and SetHeader do not raise Changed.
        /// </summary>
        public void SetName(string name)
        {
            Name = name;
        }

        public void SetHeader(string header)
        {
            Header = header;
        }

        /// <summary>
        /// Merges the state into this parameter instead of replacing it: a null or empty string,
        /// Order 0 or IsLot false is skipped, so a state can never clear a field or reset these to
        /// their defaults.
        /// </summary>
        void IStateful<ParameterState>.SetState(ParameterState state)
        {
            if (state == null)
            {
                throw new ArgumentNullException("state");
            }
            if (!string.IsNullOrEmpty(state.Key))
            {
                Key = state.Key;
            }
            // An existing Name wins, and the state's name only fills an empty one.
            if (!string.IsNullOrEmpty(state.Name) && string.IsNullOrEmpty(Name))
            {
                Name = state.Name;
            }
            if (state.DefaultValue != null)
            {
                DefaultValue = state.DefaultValue;
            }
            if (state.Increment != null)
            {
                Increment = state.Increment;
            }
            if (state.MinValue != null)
            {
                MinValue = state.MinValue;
            }
            if (state.MaxValue != null)
            {
                MaxValue = state.MaxValue;
            }
            if (state.Mask != null)
            {
                Mask = state.Mask;
            }
            if (state.Order != 0)
            {
                Order = state.Order;
            }
            if (state.GroupId != null)
            {
                GroupId = state.GroupId;
            }
            if (state.Header != null)
            {
                Header = state.Header;
            }
            if (state.Postfix != null)
            {
                Postfix = state.Postfix;
            }
            if (state.IsLot)
            {
                IsLot = state.IsLot;
            }
            if (state.TypeName != null)
            {
                // If the type name cannot be resolved, it is looked up in the loaded assemblies,
                // then the short name after the last dot among the indicator types of the
                // Model.Programming assembly.
                Type = Type.GetType(state.TypeName);
                // The first fallback takes the first loaded assembly that can resolve the full
                // name.
                if (Type == null)
                {
                    foreach (var loadedAssembly in AppDomain.CurrentDomain.GetAssemblies())
                    {
                        Type = loadedAssembly.GetType(state.TypeName);
                        if (Type != null)
                        {
                            break;
                        }
                    }
                }
                if (Type == null)
                {
                    // For example, TypeName "A.B.Foo" is tried as
                    // GarsaVik.Model.Programming.Indicators.Foo.
                    var arr = state.TypeName.Split('.');
                    var assembly = System.Reflection.Assembly.Load("Model.Programming");
                    Type = assembly.GetType("GarsaVik.Model.Programming.Indicators." + arr[arr.Length - 1]);
                }
            }
            // Type is resolved above before this assignment, so the saved string is converted to
            // the right type, such as "12" to 12.
            if (state.Value != null)
            {
                Value = state.Value;
            }
            // This is raised in addition to the setter's own Changed, so restoring a value raises
            // Changed twice.
            OnChanged();
        }

        ParameterState IStateful<ParameterState>.GetState()
        {
            // Value is saved as its ToString text, while the limits and default keep their object
            // form.
            return new ParameterState
                   {
                       Key = Key,
                       Value = Value != null ? Value.ToString() : null,
                       Name = Name,
                       Header = Header,
                       DefaultValue = DefaultValue,
                       Increment = Increment,
                       MinValue = MinValue,
                       MaxValue = MaxValue,
                       Mask = Mask,
                       Order = Order,
                       GroupId = GroupId,
                       Postfix = Postfix,
                       IsLot = IsLot,
                       TypeName = Type.FullName
                   };
        }

        protected bool Equals(Parameter other)
        {
            // Only Value, Type and Key are compared, so parameters that differ only in Name,
            // limits or grouping are equal.
            return Equals(Value, other.Value) && Type == other.Type && string.Equals(Key, other.Key);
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
            // Requires exactly the same runtime type, so a derived parameter never equals a base
            // one.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((Parameter)obj);
        }

        /// <summary>
        /// Uses the same members as Equals: Value, Type and Key.
        /// </summary>
        public override int GetHashCode()
        {
            // The multiply-and-xor can overflow, and unchecked lets it wrap instead of throwing.
            unchecked
            {
                var hashCode = (Value != null ? Value.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Key != null ? Key.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Type != null ? Type.GetHashCode() : 0);
                return hashCode;
            }
        }

        public static bool operator ==(Parameter left, Parameter right)
        {
            // object.Equals handles nulls: two nulls are equal, and one null is unequal.
            return Equals(left, right);
        }

        public static bool operator !=(Parameter left, Parameter right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Converts attribute or state values to Type the same way as the Value setter, but returns
        /// null when the input is null or cannot be converted, for example MinValue "x" for an int.
        /// Errors other than format and cast errors still propagate.
        /// </summary>
        private object GetValueIfExists(object value, Type type)
        {
            if (value == null)
            {
                return null;
            }
            try
            {
                return Type.IsEnum
                    ? Enum.Parse(Type, value.ToString())
                    : Convert.ChangeType(value, Type);
            }
            catch(Exception e)
            {
                if (!(e is FormatException) && !(e is InvalidCastException))
                {
                    throw;
                }
            }
            return null;
        }
    }
}
