/*
 * Describes an indicator: identity, display settings, parameters, output series, horizontal
 * levels, scale limits and named parameter sets. An IndicatorInfo is built by reflecting over an
 * Indicator subclass and its attributes, by copying another info while taking parameters, series,
 * levels and groups from an IndicatorState, or by restoring an IndicatorInfoState; the last two
 * paths both run SetProperties. GetState writes what SetState reads back, minus default parameter
 * sets, which are rebuilt. IndicatorLevel is a named value whose saved name is translated between
 * supported cultures on load, and IndicatorLevelAttribute declares levels on a class.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Media;

using GarsaVik.Model.Client.DataAccess;
using GarsaVik.Model.Client.Development.ProgramManagement;
using GarsaVik.Model.Client.Reflection;
using GarsaVik.Model.Collections;
using GarsaVik.Model.Marshalling;
using GarsaVik.Model.Metadata;


namespace GarsaVik.Model.Programming.Indicators {
    /// <summary>
    /// Levels holds the editable current levels and DefaultLevels the ones declared on the type or
    /// copied from a source info; each list gets its own IndicatorLevel objects, so editing a
    /// current level leaves the default untouched.
    /// </summary>
    [Intellisense(false)]
    [DebuggerDisplay("{Name}")]
    public sealed class IndicatorInfo : Marshallable, global::Model.IIdentifiable, IStateful<IndicatorInfoState> {
        private readonly List<IndicatorLevel> _levels = new List<IndicatorLevel>();
        private IndicatorScale _scales = new IndicatorScale();
        /// <summary>
        /// Sets are keyed by Id; every constructor puts the set from GetDefaultSet into the list
        /// before any saved ones.
        /// </summary>
        private readonly IdentityList<ParameterSet> _parameterSets = new IdentityList<ParameterSet>(@set => @set.Id);
        private readonly List<IndicatorLevel> _defaultLevels = new List<IndicatorLevel>();

        // конструктор для создания индикатора из наследника класса Indicator
        public IndicatorInfo(Guid id, bool isStandard, Type type) {
            if (!typeof(Indicator).IsAssignableFrom(type))
                throw new ArgumentException(type.Name + " must be inherited from Indicator", "type");

            // GetCustomAttribute also matches subclasses such as LocalizableIndicatorAttribute, so
            // those satisfy this check.
            var attr = type.GetCustomAttribute<IndicatorAttribute>();
            if (attr == null)
                throw new ArgumentException(type.Name + " must have IndicatorAttribute applied to it", "type");

            Id = id;
            IsStandard = isStandard;
            TypeAssemblyName = type.Assembly.FullName;
            TypeName = type.FullName;
            // A null, empty or whitespace attribute name falls back to the class name, e.g. a name
            // of " " on class Foo gives "Foo".
            Name = !String.IsNullOrWhiteSpace(attr.Name) ? attr.Name : type.Name;
            Location = attr.Location;
            Description = attr.Description;
            LevelsAllowed = attr.LevelsAllowed;
            MinValue = attr.MinValue;
            MaxValue = attr.MaxValue;
            Precision = attr.Precision;
            Version = null;
            Icon = null;

            Properties = new ParameterCollection(type);
            ParametersGroups = new ParametersGroups(type);

            var seriesInfo = new List<SeriesProperties>();
            // Each public instance property or field carrying SeriesAttribute becomes one
            // SeriesProperties; their order matters because SetProperties later applies saved
            // series by position.
            foreach (var member in type.GetPropertyFieldsMarkedWith<SeriesAttribute>(BindingFlags.Public | BindingFlags.Instance))
                seriesInfo.Add(new SeriesProperties(member));
            SeriesProperties = seriesInfo.ToArray();

            // Level attributes, subclasses included, are read only when the indicator allows
            // levels; otherwise both level lists stay empty.
            if (LevelsAllowed) {
                _defaultLevels.Clear();
                var attributes = type.GetCustomAttributes<IndicatorLevelAttribute>();
                foreach (var attribute in attributes) {
                    _levels.Add(new IndicatorLevel(attribute.Name, attribute.Value));
                    _defaultLevels.Add(new IndicatorLevel(attribute.Name, attribute.Value));
                }
            }

            _scales = new IndicatorScale();

            // adding default parameter set
            _parameterSets.Add(this.GetDefaultSet());
        }

        // конструктор функции копирования
        public IndicatorInfo(IndicatorState state, IndicatorInfo indicatorInfo) {
            // Settings come from the source info but Id from the state. Properties and
            // SeriesProperties are still null here, so SetProperties builds new objects from the
            // state rather than sharing the source's; a null state.Parameters leaves Properties
            // null.
            Id = state.IndicatorInfoId;
            IsStandard = indicatorInfo.IsStandard;
            TypeAssemblyName = indicatorInfo.TypeAssemblyName;
            TypeName = indicatorInfo.TypeName;
            Name = indicatorInfo.Name;
            Location = indicatorInfo.Location;
            Description = indicatorInfo.Description;
            LevelsAllowed = indicatorInfo.LevelsAllowed;
            MinValue = indicatorInfo.MinValue;
            MaxValue = indicatorInfo.MaxValue;
            Precision = indicatorInfo.Precision;
            Version = null;
            Icon = null;

            // The source's sets pass through its GetState, which leaves out default sets, so
            // SetProperties adds one fresh default set followed by copies of the named ones.
            ParameterSetState[] parameterSets = ((IStateful<IndicatorInfoState>)indicatorInfo).GetState().ParameterSets;

            // LevelsAllowed is already assigned, so SetProperties takes levels and scales from the
            // state only when the source allows levels.
            SetProperties(state.Parameters, state.Series, state.IndicatorLevels, parameterSets, state.ParametersGroups, state.IndicatorScales);
            // When levels are allowed but the state gave none, the source's defaults are copied
            // into both lists: source defaults 30 and 70 give new 30 and 70 levels in Levels and
            // DefaultLevels. If the state had levels, DefaultLevels stays empty.
            if (!indicatorInfo.LevelsAllowed || _levels.Any())
                return;

            if (!indicatorInfo.DefaultLevels.Any())
                return;

            _defaultLevels.Clear();
            foreach (IndicatorLevel level in indicatorInfo.DefaultLevels) {
                _levels.Add(new IndicatorLevel(level.Name, level.Value));
                _defaultLevels.Add(new IndicatorLevel(level.Name, level.Value));
            }
        }

        /// <summary>
        /// All fields come from SetState; Version and Icon end up null whatever the state held.
        /// </summary>
        public IndicatorInfo(IndicatorInfoState state) {
            ((IStateful<IndicatorInfoState>)this).SetState(state);
            Version = null;
            Icon = null;
        }

        public string TypeAssemblyName { get; private set; }
        public string TypeName { get; private set; }
        public Guid Id { get; private set; }
        public bool IsStandard { get; private set; }
        public string Name { get; set; }
        public string Description { get; private set; }
        public string Version { get; private set; }
        public ParameterCollection Properties { get; private set; }
        public ParametersGroups ParametersGroups { get; private set; }
        public SeriesProperties[] SeriesProperties { get; private set; }
        public IReadOnlyCollection<IndicatorLevel> Levels { get { return _levels; } }
        public IndicatorScale Scales { get { return _scales; } }

        public ImageSource Icon { get; private set; }
        public IndicatorLocation Location { get; private set; }
        public bool LevelsAllowed { get; private set; }
        public double MinValue { get; private set; }
        public double MaxValue { get; private set; }
        public int Precision { get; private set; }

        /// <summary>
        /// Adds the level as given, whatever LevelsAllowed says and even if an equal level is
        /// present.
        /// </summary>
        public void AddLevel(IndicatorLevel level) {
            _levels.Add(level);
        }

        public void RemoveLevel(IndicatorLevel level) {
            _levels.Remove(level);
        }

        /// <summary>
        /// True for indicators defined in the assembly that contains IndicatorInfo itself; SetState
        /// marks these as standard.
        /// </summary>
        public bool IsBuiltIn { get { return TypeAssemblyName == GetType().Assembly.FullName; } }

        public global::Model.IReadOnlyKeyedList<ParameterSet> ParameterSets { get { return _parameterSets; } }

        public void AddParameterSet(ParameterSet set) {
            if (!_parameterSets.Contains(set))
                _parameterSets.Add(set);
        }

        /// <summary>
        /// The default set can never be removed; asking for it, or for a set not in the list,
        /// throws.
        /// </summary>
        public void RemoveParameterSet(ParameterSet set) {
            if (set.IsDefault || !_parameterSets.Contains(set))
                throw new InvalidOperationException("The set is unrelated or default");
            _parameterSets.Remove(set);
        }

        /// <summary>
        /// Returns the mutable list itself, so changes made by callers affect this info.
        /// </summary>
        public List<IndicatorLevel> DefaultLevels { get { return _defaultLevels; } }

        /// <summary>
        /// Applies saved parameters, parameter sets, series, levels, scales and groups for the copy
        /// constructor and SetState; it reads LevelsAllowed, so that must be set before the call.
        /// </summary>
        private void SetProperties(ParameterState[] parameters, SeriesState[] series, IEnumerable<IndicatorLevelState> indicatorLevels,
            ParameterSetState[] parameterSets, ParametersGroupState[] parametersGroupsState, IndicatorScaleState scaleState) {
            // Null leaves Properties as it is; an existing collection is updated in place,
            // otherwise a new one is built.
            if (parameters != null) {
                if (Properties != null)
                    ((IStateful<ParameterState[]>)Properties).SetState(parameters);
                else
                    Properties = new ParameterCollection(parameters);
            }

            // With no saved sets the default set is added to whatever the list holds; otherwise
            // the list is rebuilt as the default set followed by each saved set, so two saved sets
            // give three entries.
            if (parameterSets == null || parameterSets.Length == 0)
                _parameterSets.Add(this.GetDefaultSet());
            else {
                _parameterSets.Clear();
                _parameterSets.Add(this.GetDefaultSet());
                foreach (ParameterSetState set in parameterSets)
                    _parameterSets.Add(new ParameterSet(set));
            }

            // Series are matched by index and extras on either side are ignored: three states for
            // two existing series update two and drop the third. Without existing series, one
            // SeriesProperties is made per state.
            if (series != null) {
                if (SeriesProperties != null) {
                    for (int i = 0; i < series.Length && i < SeriesProperties.Length; i++)
                        ((IStateful<SeriesState>)SeriesProperties[i]).SetState(series[i]);
                } else {
                    SeriesProperties = new SeriesProperties[series.Length];
                    for (int i = 0; i < series.Length && i < SeriesProperties.Length; i++)
                        SeriesProperties[i] = new SeriesProperties(series[i]);
                }
            }

            // Levels are cleared even when not allowed, so such an indicator ends up with none;
            // the scale is replaced only when levels are allowed and a scale state exists.
            _levels.Clear();
            if (LevelsAllowed) {
                if (indicatorLevels != null) {
                    // Each level goes through its state constructor, which maps a saved Max or Min
                    // name to the current culture's text.
                    IEnumerable<IndicatorLevel> list = indicatorLevels.Select(s => new IndicatorLevel(s));
                    _levels.AddRange(list);
                }

                if (scaleState != null) {
                    _scales = new IndicatorScale(scaleState.MaxScaleEnabled, scaleState.MinScaleEnabled, scaleState.MaxScale, scaleState.MinScale);
                }
            }

            if (parametersGroupsState != null) {
                ParametersGroups = new ParametersGroups(parametersGroupsState);
            }
        }

        /// <summary>
        /// Throws on null. Scalar fields, LevelsAllowed among them, are set before SetProperties
        /// because it depends on LevelsAllowed.
        /// </summary>
        void IStateful<IndicatorInfoState>.SetState(IndicatorInfoState state) {
            if (state == null)
                throw new ArgumentNullException("state");
            Id = state.Id;
            IsStandard = state.IsStandard;
            TypeName = state.TypeName;
            TypeAssemblyName = state.TypeAssemblyName;
            Name = state.Name;
            Description = state.Description;
            Version = state.Version;
            Location = state.Location;
            LevelsAllowed = state.LevelsAllowed;
            MinValue = state.MinValue;
            MaxValue = state.MaxValue;
            Precision = state.Precision;

            SetProperties(state.Parameters, state.Series, state.IndicatorLevels, state.ParameterSets, state.ParametersGroups, state.IndicatorScales);

            if (IsBuiltIn)
                IsStandard = true;
        }

        /// <summary>
        /// Default parameter sets are not saved because they are rebuilt on load.
        /// </summary>
        IndicatorInfoState IStateful<IndicatorInfoState>.GetState() {
            // Saves the current Levels only; DefaultLevels are not part of the state. Scales are
            // saved regardless of LevelsAllowed but read back only when levels are allowed.
            // SeriesProperties, Properties and ParametersGroups are dereferenced here.
            var state =
                new IndicatorInfoState {
                    Id = Id,
                    IsStandard = IsStandard,
                    TypeName = TypeName,
                    TypeAssemblyName = TypeAssemblyName,
                    Name = Name,
                    Description = Description,
                    Version = Version,
                    Location = Location,
                    LevelsAllowed = LevelsAllowed,
                    MinValue = MinValue,
                    MaxValue = MaxValue,
                    Precision = Precision,
                    Series = SeriesProperties.Select(series => ((IStateful<SeriesState>)series).GetState()).ToArray(),
                    Parameters = ((IStateful<ParameterState[]>)Properties).GetState(),
                    IndicatorLevels = Levels.Select(l => ((IStateful<IndicatorLevelState>)l).GetState()).ToArray(),
                    IndicatorScales = ((IStateful<IndicatorScaleState>)Scales).GetState(),
                    ParameterSets = ParameterSets.Where(p => !p.IsDefault).Select(p => ((IStateful<ParameterSetState>)p).GetState()).ToArray(),
                    ParametersGroups = ParametersGroups.ToState()
                };
            return state;
        }

        /// <summary>
        /// Replaces the collection instead of updating it, so anything holding or subscribed to the
        /// previous collection keeps the old object.
        /// </summary>
        public void SetParameterCollection(ParameterState[] state) {
            Properties = new ParameterCollection(state);
        }
    }

    /// <summary>
    /// A named level value. Every assignment to Name or Value raises Changed, even when the value
    /// is unchanged.
    /// </summary>
    [Intellisense(false)]
    public sealed class IndicatorLevel : Marshallable, global::Model.IValueObject, IStateful<IndicatorLevelState> {
        private readonly string[] _availableCultures = { "en-US", "de-DE", "fr-FR", "es-ES", "ru-RU", "uk-UA", "kk-KZ" };
        private readonly List<string> _listOfLocalizedLevelNameMin = new List<string>();
        private readonly List<string> _listOfLocalizedLevelNameMax = new List<string>();
        private const string ResourcesFileName = "GarsaVik.Model.Client.ResourcesLocalization.IndicatorResources";
        private const string MaxLevelConst = "Indicator_Level_Max";
        private const string MinLevelConst = "Indicator_Level_Min";
        private string _name;
        private double _value;

        public IndicatorLevel(string name, double value) {
            Name = name;
            Value = value;
        }

        public IndicatorLevel()
            : this(string.Empty, 0) {
        }

        internal IndicatorLevel(IndicatorLevelState state) {
            ((IStateful<IndicatorLevelState>)this).SetState(state);
        }

        public string Name {
            get { return _name; }
            set {
                _name = value;
                OnChanged();
            }
        }

        public double Value {
            get { return _value; }
            set {
                _value = value;
                OnChanged();
            }
        }

        public event EventHandler Changed;

        private void OnChanged() {
            var handler = Changed;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Looks up the Max and Min texts for each listed culture; if any lookup throws, the
        /// invariant-culture texts are appended after whatever was already added.
        /// </summary>
        private void FillLocalizedLevelsName() {
            var resourceManager = new ResourceManager(ResourcesFileName, GetType().Assembly);
            try {
                foreach (string availableCulture in _availableCultures) {
                    _listOfLocalizedLevelNameMax.Add(resourceManager.GetString(MaxLevelConst, new CultureInfo(availableCulture)));
                    _listOfLocalizedLevelNameMin.Add(resourceManager.GetString(MinLevelConst, new CultureInfo(availableCulture)));
                }
            } catch (Exception) {
                _listOfLocalizedLevelNameMax.Add(resourceManager.GetString(MaxLevelConst, CultureInfo.InvariantCulture));
                _listOfLocalizedLevelNameMin.Add(resourceManager.GetString(MinLevelConst, CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// A name equal to the current culture's Max or Min text is kept. Otherwise each other
        /// listed culture is checked, Max before Min, and a match returns the current culture's
        /// text for that key, e.g. the ru-RU Max text read under en-US becomes the en-US Max text.
        /// Any other name passes through unchanged.
        /// </summary>
        private string GetValidLevelName(string levelName) {
            if (!_listOfLocalizedLevelNameMax.Any() || !_listOfLocalizedLevelNameMin.Any())
                FillLocalizedLevelsName();

            var resourceManager = new ResourceManager(ResourcesFileName, GetType().Assembly);
            string maxLevelName = resourceManager.GetString(MaxLevelConst, CultureInfo.CurrentCulture);
            if (maxLevelName == levelName)
                return levelName;

            string minLevelName = resourceManager.GetString(MinLevelConst, CultureInfo.CurrentCulture);
            if (minLevelName == levelName)
                return levelName;

            // Cultures are compared by name, so a current culture outside the list has all seven
            // checked.
            foreach (string cultureName in _availableCultures.Where(c => c != CultureInfo.CurrentCulture.Name)) {
                string level = resourceManager.GetString(MaxLevelConst, new CultureInfo(cultureName));
                if (level == levelName) {
                    return resourceManager.GetString(MaxLevelConst, CultureInfo.CurrentCulture);
                }

                level = resourceManager.GetString(MinLevelConst, new CultureInfo(cultureName));
                if (level == levelName) {
                    return resourceManager.GetString(MinLevelConst, CultureInfo.CurrentCulture);
                }
            }
            return levelName;
        }

        /// <summary>
        /// Throws on null; the saved name is translated to the current culture before assignment.
        /// </summary>
        void IStateful<IndicatorLevelState>.SetState(IndicatorLevelState state) {
            if (state == null)
                throw new ArgumentNullException("state");

            Name = GetValidLevelName(state.Name);
            Value = state.Value;
        }

        /// <summary>
        /// Saves the name as currently held, which is in the culture that was current when it was
        /// loaded or set.
        /// </summary>
        IndicatorLevelState IStateful<IndicatorLevelState>.GetState() {
            return
                new IndicatorLevelState {
                    Name = Name,
                    Value = Value
                };
        }
    }

    /// <summary>
    /// Declares one level on an indicator class; several may be applied, and IndicatorInfo reads
    /// them only when levels are allowed.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class IndicatorLevelAttribute : Attribute {
        private string _name;

        public IndicatorLevelAttribute(double value) {
            Value = value;
        }

        /// <summary>
        /// The name is passed to ParametersLocalizer with StrategyResources; a non-empty result
        /// replaces it, otherwise the raw name is kept.
        /// </summary>
        public string Name {
            get { return _name; }
            set {
                _name = value;
                string localizedValue = ParametersLocalizer.GetLocalizedValue(value, typeof(global::Model.StrategyResources));
                if (!string.IsNullOrEmpty(localizedValue)) {
                    _name = localizedValue;
                }
            }
        }

        public double Value { get; set; }
    }
}
