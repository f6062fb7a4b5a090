/*
 * Sources of a bar request, numbered from 1: Desktop is 1 and Mobile is 2.
 */
namespace Garsavik.Server.DTO
{
	public enum BarGetCallSource
	{
		Desktop = 1,
		Mobile
	}
}
