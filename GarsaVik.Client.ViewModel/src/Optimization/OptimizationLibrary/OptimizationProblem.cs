/*
 * Runs a simulated-annealing search over a discrete grid in which each parameter name maps to an
 * array of candidate values, and a point is one index per array. Callers alternate GetParameters,
 * which proposes the next point or returns null when the search ends, and SetValue, which takes
 * that point's measured result, accepts or rejects the move against the last accepted point, and
 * cools the temperature. Every result is kept in _list, so a point that comes up again is replayed
 * from there instead of being handed out twice. Maximization negates values, so acceptance always
 * treats lower as better.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GarsaVik.Client.ViewModel.Optimization.OptimizationLibrary
{
    public class OptimizationProblem
    {
        #region Fields
        private readonly Dictionary<string, object[]> _params;
        private readonly Random _random = new Random();
        /// <summary>
        /// 1 for minimization and -1 otherwise; multiplying by it lets one comparison serve both
        /// directions.
        /// </summary>
        private readonly int _problemTypeMultiplyer = 1;
        private ProblemType _problemType;
        private readonly Func<Dictionary<string, object>, double> _targetFunction;
        private Action<Dictionary<string, object>, double> _callback;
        private double _initialTemperature;
        private double _currentTemperature;
        /// <summary>
        /// The last accepted point; it stays null until the first result arrives, and
        /// UpdateCurrentIndexes then starts from a random point.
        /// </summary>
        private Dictionary<string, int> _previousCandidateIndexes;
        /// <summary>
        /// The point most recently proposed; SetValue promotes it to _previousCandidateIndexes when
        /// the move is accepted.
        /// </summary>
        private Dictionary<string, int> _currentCandidateIndexes;
        private Dictionary<string, object> _currentParameterState;
        private double _lastValue;
        /// <summary>
        /// History of measured points paired with their raw, un-negated results; its size is
        /// checked against _totalPointsCount to end the search.
        /// </summary>
        private List<KeyValuePair<Dictionary<string, object>, double>> _list = new List<KeyValuePair<Dictionary<string, object>, double>>();
        /// <summary>
        /// Fallback neighbourhood half-width for short value arrays; it also sizes _qCount.
        /// </summary>
        private int _radius = 2;
        private int _iterationNumber;
        private int _qCount;
        private int _totalPointsCount;
        #endregion
        public OptimizationProblem(IParamsGenerator generator, ProblemType problemType,Func<Dictionary<string, object>, double> targetFunction, int totalCount)
        {
            _params = generator.Params;
            _problemType = problemType;
            _targetFunction = targetFunction;
            _problemTypeMultiplyer = problemType == ProblemType.Minimization ? 1 : -1;
            _totalPointsCount = totalCount;
            // Number of repeats in a row tolerated before a random jump, e.g. 3 parameters with
            // radius 2 give 3 * (2*2 + 1) = 15.
            _qCount = _params.Count * (2*_radius + 1);
            Init();
        }
        private void Init()
        {
            _initialTemperature = GetInitialTemperature();
            _currentTemperature = _initialTemperature;
        }
        private double GetValue(Dictionary<string, object> currentCandidate)
        {
            return _targetFunction(currentCandidate)*_problemTypeMultiplyer;
        }
        internal void SetValue(double result)
        {
            // Below 0.001 the search is over. Starting at 1000 and multiplied by 0.999 per result,
            // that takes about ln(1e-6)/ln(0.999), roughly 13,809 results.
            if (_currentTemperature < 0.001)
            {
                _currentParameterState = null;
                return;
            }
            double _curevntValue = 0;
            // The first result only sets the baseline; it is accepted as is and the temperature is
            // not lowered.
            if (_previousCandidateIndexes == null)
            {
                _lastValue = NormalizeRezult(result)*_problemTypeMultiplyer;
                _previousCandidateIndexes = _currentCandidateIndexes;
                _curevntValue = _lastValue;
            }
            else 
            {
                _curevntValue = NormalizeRezult(result) * _problemTypeMultiplyer; ;
                // A better value is always accepted; a worse one wins with probability
                // exp(-delta/T), e.g. delta 5 gives about 0.995 at T = 1000 but only about 0.0067
                // at T = 1.
                if (_curevntValue < _lastValue
                    || _random.NextDouble() < GetSwapProbability(_lastValue, _curevntValue, _currentTemperature))
                {
                    _previousCandidateIndexes = _currentCandidateIndexes;
                    _lastValue = _curevntValue;
                }
                _currentTemperature = DecreaseTemperature(_currentTemperature, _initialTemperature);
            }
            // Stores the raw result against the state that produced it, so a later repeat of that
            // state can be answered from the history.
            _list.Add(new KeyValuePair<Dictionary<string, object>, double>(_currentParameterState, result));
        }
        private double NormalizeRezult(double result)
        {
            return result;
        }
        internal Dictionary<string, object> GetParameters()
        {
            if (_currentTemperature < 0.001)
            {
                return null;
            }
            // Ends the search once the history holds the requested number of measured points.
            if (_list.Count == _totalPointsCount)
            {
                return null;
            }
            _currentParameterState = CheckParameterState();
            if (_currentParameterState == null)
            {
                return null;
            }
            int count = 0;
            while (true)
            {
                KeyValuePair<Dictionary<string, object>, double> tmp = new KeyValuePair<Dictionary<string, object>, double>();
                // Except over the dictionaries' key/value pairs leaves nothing when every stored
                // pair also appears in the current state, i.e. the proposal equals an already
                // measured point.
                foreach (var item in _list)
                {
                    if (item.Key.Except(_currentParameterState).Count() == 0)
                    {
                        tmp = item;
                        break;
                    }
                }
                // No stored match means the proposal is new, so the loop ends and the point goes
                // out to be measured.
                if (tmp.Key == null)
                {
                    break;
                }
                // The stored entry is taken out because SetValue adds it back with the same value,
                // keeping the history size unchanged while the annealing step still advances.
                _list.Remove(tmp);
                count++;
                // After a full neighbourhood's worth of repeats in a row, jumps to a fresh random
                // point so the loop can escape; the repeated candidate stays measured.
                if (count == _qCount)
                {
                    _list.Add(tmp);
                    _currentCandidateIndexes = GetInitialCandidateIndexes();
                    _currentParameterState = GetNextCandidate(_currentCandidateIndexes);
                    count = 0;
                }
                else
                {
                    // Feeds the stored result through the normal acceptance step instead of
                    // measuring again, then proposes the next point.
                    SetValue(tmp.Value);
                    _currentParameterState = CheckParameterState();
                }
            }

            return _currentParameterState;
        }

        /// <summary>
        /// Proposes a neighbour of the last accepted point, or a random start if no point has been
        /// accepted yet.
        /// </summary>
        private Dictionary<string, object> CheckParameterState()
        {
            UpdateCurrentIndexes();
            return GetNextCandidate(_currentCandidateIndexes);
        }
        private void UpdateCurrentIndexes()
        {
            if (_previousCandidateIndexes == null)
            {
                _currentCandidateIndexes = GetInitialCandidateIndexes();
                return;
            }
            _currentCandidateIndexes = GetNextCandidateIndexes(_previousCandidateIndexes);
        }
        private double ReverseValue(double originalValue)
        {
            return _problemTypeMultiplyer*originalValue;
        }
        /// <summary>
        /// Turns indexes into actual values; the keys come from _params, so every lookup has a
        /// matching array.
        /// </summary>
        private Dictionary<string,object> GetNextCandidate(Dictionary<string, int> indexes)
        {
            var result = new Dictionary<string, object>();
            foreach (var key in indexes.Keys)
            {
                int id = indexes[key];
                result.Add(key, _params[key][id]);
            }
            return result;
        }
        /// <summary>
        /// Each index moves by at most an eighth of its array's length, or by _radius when the
        /// array is shorter than 8. For length 40 the step is 5, so index 2 can become 0 to 7; for
        /// length 5 the step is 2, so index 4 can become 2 to 4. The same index can be drawn again.
        /// </summary>
        private Dictionary<string,int> GetNextCandidateIndexes(Dictionary<string,int> currentCandidateIndex)
        {
            var nextCandidateIndexes = new Dictionary<string, int>();
            foreach (var key in currentCandidateIndex.Keys)
            {
                int length = _params[key].Length;
                int curentIndex = currentCandidateIndex[key];
                int normvalue = length/8;
                if (normvalue == 0)
                {
                    normvalue = _radius;
                }
                int min = Math.Max(0, curentIndex - normvalue);
                int max = Math.Min(curentIndex + normvalue, length - 1);
                // Random.Next excludes its upper bound, hence max + 1: the neighbourhood reaches
                // up as far as down.
                int nextIndex = _random.Next(min, max + 1);
                nextCandidateIndexes.Add(key,nextIndex);
            }
            return nextCandidateIndexes;
        }
        /// <summary>
        /// Draws one uniform index per parameter; Random.Next(n) returns 0 to n-1.
        /// </summary>
        private Dictionary<string,int> GetInitialCandidateIndexes()
        {
            var result = new Dictionary<string,int>();
            foreach (string key in _params.Keys)
            {
                object[] values = _params[key];
                int index = _random.Next(values.Length);
                result.Add(key, index);
            }
            return result;
        }
        private double GetInitialTemperature()
        {
            return 1000;
        }
        private double DecreaseTemperature(double currentTemperature, double initialTemperature)
        {
            return currentTemperature*0.999;
        }
        /// <summary>
        /// A negative delta returns 2, so a draw from [0,1) always passes; otherwise the Metropolis
        /// rule exp(-delta/temperature) applies.
        /// </summary>
        private double GetSwapProbability(double currentValue, double nextValue, double temperature)
        {
            double delta = nextValue - currentValue;
            double result;
            if (delta < 0)
            {
                result = 2;
            }
            else
            {
                result = Math.Exp(-delta/temperature);
            }
            return result;
        }
    }
}
