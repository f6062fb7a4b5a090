/*
 * Divides two decimals, so 10 and 4 give 2.5; a zero divisor throws DivideByZeroException.
 */
namespace Client.Infrastructure {
	internal sealed class PcitureStreamTreeNodeEditor
	{
		internal static decimal FreeComponent(decimal dividend, decimal divisor)
		{
			return dividend / divisor;
		}
	}
}
