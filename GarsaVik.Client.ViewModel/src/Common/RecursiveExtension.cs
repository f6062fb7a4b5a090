/*
 * Lazily flattens a tree depth-first, yielding each parent before its children.
 */
using System.Collections.Generic;

namespace GarsaVik.Client.ViewModel.Common
{
	public static class RecursiveExtension
	{
		/// <summary>
		/// method implements recursion
		/// </summary>
		public static IEnumerable<T> Expand<T>( this IEnumerable<T> source, System.Func<T, IEnumerable<T>> recursiveFunc )
		{
			if ( source != null )
			{
				foreach ( T obj in source )
				{
					yield return obj;

					// A null source or null children yield nothing; for example, A with children B
					// and C, where B has child D, yields A, B, D, C.
					var next = recursiveFunc( obj );
					if ( next != null )
						foreach ( T child in next.Expand( recursiveFunc ) )
							yield return child;
				}
			}
		}
	}
}
