using System;
using System.Linq;
using System.Threading;
using GarsaVik.Client.ViewModel.ProgramManagement.Parameters;
using GarsaVik.Client.ViewModel.ProgramManagement.Parameters.SubTypes;
using GarsaVik.Client.ViewModel.ProgramManagement.Parameters.Types;
using GarsaVik.Model.Client.DataAccess;
using GarsaVik.Model.Programming;
using GarsaVik.Model.Programming.Indicators;
using Xunit;

namespace Tests.ViewModel
{
    public class ProgramParametersTests
    {
        public class Dots
        {
            [Series("Dots", Style = SeriesStyle.Dot, CharCode = CharCode.Circle)]
            public IIndicatorSeries Series { get; set; }
        }

        private static Parameter Model(Type type, object value, bool isLot = false, object min = null, object max = null, object increment = null)
        {
            var state = new ParameterState
            {
                Key = "P", Name = "P", TypeName = type.FullName, Value = value.ToString(), DefaultValue = value, IsLot = isLot,
                MinValue = min, MaxValue = max, Increment = increment
            };
            return new Parameter(state);
        }

        /// <summary>The sweep an optimisation is given; a sweep that does not end within a second fails.</summary>
        private static object[] Sweep(ParameterViewModel parameter)
        {
            object[] states = null;
            Exception error = null;
            var thread = new Thread(() =>
            {
                try { states = parameter.GetStatesForOptimization(); }
                catch (Exception e) { error = e; }
            });
            thread.Start();
            if (!thread.Join(TimeSpan.FromSeconds(1)))
            {
                thread.Abort();
                Assert.True(false, "the sweep does not end");
            }
            if (error != null)
                throw error;
            return states;
        }

        [Fact]
        public void AnIntSweepNearTheMaximumEndsAtTheStop()
        {
            var parameter = new NumberParameter(Model(typeof(int), int.MaxValue - 4))
            {
                IsCheckedInOptimization = true, OptimizationIncrement = 2, OptimizationStop = int.MaxValue
            };

            var values = Sweep(parameter).Cast<OptimizationParameterState<int>>().Select(s => s.Value);

            Assert.Equal(new[] { int.MaxValue - 4, int.MaxValue - 2, int.MaxValue }, values);
        }

        [Fact]
        public void ASweepWhoseFirstStepLandsOnTheStopIncludesTheStop()
        {
            var parameter = new DecimalNumberParameter(Model(typeof(decimal), 1m, increment: 1m))
            {
                IsCheckedInOptimization = true, OptimizationStop = 2m
            };

            var values = Sweep(parameter).Cast<OptimizationParameterState<decimal>>().Select(s => s.Value);

            Assert.Equal(new[] { 1m, 2m }, values);
        }

        [Fact]
        public void ADoubleSweepWithAZeroIncrementGivesTheStartOnly()
        {
            var parameter = new DoubleNumberParameter(Model(typeof(double), 1.5))
            {
                IsCheckedInOptimization = true, OptimizationIncrement = 0, OptimizationStop = 3
            };

            Assert.Single(Sweep(parameter));
        }

        [Fact]
        public void AFloatSweepWithAZeroIncrementGivesTheStartOnly()
        {
            var parameter = new FloatNumberParameter(Model(typeof(float), 1f, increment: 0f))
            {
                IsCheckedInOptimization = true, OptimizationStop = 5f
            };

            Assert.Single(Sweep(parameter));
        }

        [Fact]
        public void AValueOutsideTheLimitsIsRefused()
        {
            var model = Model(typeof(decimal), 5m, min: 1m, max: 10m, increment: 1m);
            var parameter = new DecimalNumberParameter(model);

            parameter.Value = 15m;

            Assert.Equal(5m, parameter.Value);
            Assert.Equal(5m, model.Value);
        }

        [Fact]
        public void ALotValueStandsWhileTheLotListIsEmpty()
        {
            var parameter = new LotsParameter(Model(typeof(decimal), 2.5m, true));

            Assert.Equal(2.5m, parameter.Value);
        }

        [Fact]
        public void OnlyALotParameterGivesALotState()
        {
            var state = ParameterFactory.GetParametersStates(new BoolParameter(Model(typeof(bool), true)));

            Assert.False(state.IsLot);
        }

        [Fact]
        public void RestoringAValueThatMatchesNoItemKeepsThatValue()
        {
            var model = Model(typeof(DayOfWeek), DayOfWeek.Monday);
            var monday = new ListParameterItem("Monday", DayOfWeek.Monday);
            var parameter = new ListParameter(model, monday)
            {
                Items = new System.Collections.ObjectModel.ObservableCollection<IListParameterItem> { monday }
            };

            parameter.SetState(new ParameterState { Value = "9" });

            Assert.Null(parameter.SelectedItem);
            Assert.Equal((DayOfWeek)9, model.Value);
        }

        [Fact]
        public void RestoringNoSymbolWritesNoneToTheSeries()
        {
            var series = new SeriesProperties(typeof(Dots).GetProperty("Series"));
            var symbol = new SymbolSubParameter(series, 0);

            symbol.InitValue(CharCode.None);

            Assert.Null(symbol.SelectedItem);
            Assert.Equal(CharCode.None, series.CharCode);
        }
    }
}
