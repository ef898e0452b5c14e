/*
 * Pairs one sort key expression with its ascending or descending direction.
 */
using System.Linq.Expressions;

namespace System.Linq.Dynamic
{
	internal class DynamicOrdering
	{
		public Expression Selector;
		public bool Ascending;
	}
}
