using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GarsaVik.Client.ViewModel.Optimization.OptimizationLibrary;
using Xunit;

namespace Tests.ViewModel
{
    public class OptimizationProblemTests
    {
        private sealed class Values : IParamsGenerator
        {
            public Dictionary<string, object[]> Params { get; set; }
        }

        private static OptimizationProblem Problem(ProblemType type, int values, int points)
        {
            var generator = new Values { Params = new Dictionary<string, object[]> { { "Period", Enumerable.Range(0, values).Cast<object>().ToArray() } } };
            return new OptimizationProblem(generator, type, p => (int)p["Period"], points);
        }

        [Fact]
        public void TheNextCandidateLiesAboveAsOftenAsBelow()
        {
            // Ten values give a neighbourhood of one step either way. The second candidate must be
            // able to lie above the first (the upper bound of Random.Next is exclusive).
            int above = 0, below = 0;
            for (var trial = 0; trial < 400; trial++)
            {
                var problem = Problem(ProblemType.Max, 10, 10);
                var first = (int)problem.GetParameters()["Period"];
                problem.SetValue(first);
                var second = (int)problem.GetParameters()["Period"];
                if (first > 0 && first < 9)
                {
                    if (second > first) above++;
                    if (second < first) below++;
                }
            }
            Assert.True(above > 60, "above " + above + ", below " + below);
            Assert.True(below > 60, "above " + above + ", below " + below);
        }

        [Fact]
        public void TheSearchEndsWhenEveryPointIsMeasured()
        {
            var problem = Problem(ProblemType.Max, 10, 10);
            var seen = new HashSet<int>();
            Dictionary<string, object> candidate;
            var runs = 0;
            while ((candidate = problem.GetParameters()) != null && runs++ < 1000)
            {
                seen.Add((int)candidate["Period"]);
                problem.SetValue((int)candidate["Period"]);
            }
            Assert.Null(candidate);
            Assert.Equal(10, seen.Count);
        }

        [Fact]
        public void ACandidateSharingOnlyValuesWithAMeasuredOneIsStillMeasured()
        {
            // A = 1, B = 1, C = 2 and A = 2, B = 1, C = 2 hold the same values but are two points:
            // each is handed out once, and no result of the one stands in for the other.
            var generator = new Values { Params = new Dictionary<string, object[]> { { "A", new object[] { 1, 2 } }, { "B", new object[] { 1 } }, { "C", new object[] { 2 } } } };
            var problem = new OptimizationProblem(generator, ProblemType.Max, null, 2);
            var handedOut = new List<int>();
            Dictionary<string, object> candidate;
            while ((candidate = problem.GetParameters()) != null)
            {
                handedOut.Add((int)candidate["A"]);
                problem.SetValue((int)candidate["A"]);
            }
            Assert.Equal(new[] { 1, 2 }, handedOut.OrderBy(a => a));
        }

        [Fact]
        public void AJumpOutOfAMeasuredNeighbourhoodHandsOutNoPointTwice()
        {
            // The first point's result is far the best, so the search stays around it; once its
            // neighbourhood is measured, the repeats make it jump to a random point.
            var problem = Problem(ProblemType.Max, 16, 16);
            var handedOut = new List<int>();
            Dictionary<string, object> candidate;
            while ((candidate = problem.GetParameters()) != null && handedOut.Count < 32)
            {
                handedOut.Add((int)candidate["Period"]);
                problem.SetValue(handedOut.Count == 1 ? 1e9 : 0);
            }
            Assert.Equal(handedOut.Distinct().Count(), handedOut.Count);
            Assert.Equal(16, handedOut.Count);
        }

        [Fact]
        public void TheSearchEndsWhenItHasCooledAndWritesNoFile()
        {
            var cwd = Directory.GetCurrentDirectory();
            var problem = Problem(ProblemType.Minimization, 3, int.MaxValue);
            Assert.NotNull(problem.GetParameters());
            // Cooling by 0.999 a step from 1000 ends below 0.001 after about 13 800 steps.
            for (var i = 0; i < 14000; i++)
                problem.SetValue(i % 7);
            Assert.Null(problem.GetParameters());
            Assert.Empty(Directory.GetFiles(cwd, "*optimizationMatrix*"));
        }
    }
}
