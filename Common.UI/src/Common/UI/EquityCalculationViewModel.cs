/*
 * Holds three flags, M1, H1 and D1, with no change notification, so a bound view sees only the
 * values read when binding; H1 starts true, the others false.
 */
namespace Common.UI
{
	internal sealed class EquityCalculationViewModel
	{
		private bool m1;

		private bool d1;

		private bool h1 = true;

		public bool M1
		{
			get
			{
				return m1;
			}
			set
			{
				m1 = value;
			}
		}

		public bool H1
		{
			get
			{
				return h1;
			}
			set
			{
				h1 = value;
			}
		}

		public bool D1
		{
			get
			{
				return d1;
			}
			set
			{
				d1 = value;
			}
		}
	}

}
