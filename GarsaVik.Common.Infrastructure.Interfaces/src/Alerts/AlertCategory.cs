/*
 * Declares the alert categories, of which ClientError is the only one.
 */
namespace GarsaVik.Common.Infrastructure.Interfaces.Alerts
{
	public enum AlertCategory { ClientError }
}
