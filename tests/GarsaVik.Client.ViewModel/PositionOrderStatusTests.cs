using System;
using System.Linq;
using GarsaVik.Client.ViewModel.Converters.Types;
using Xunit;

namespace Tests.ViewModel
{
    public class PositionOrderStatusTests
    {
        [Fact]
        public void StatusCellsSortByTheirCommission()
        {
            var cells = new[] { 3.5m, 1.25m, 2m }.Select(c => new PositionOrderStatusItem { Value = c }).ToArray();

            Array.Sort(cells);

            Assert.Equal(new object[] { 1.25m, 2m, 3.5m }, cells.Select(c => c.Value));
        }
    }
}
