/*
 * Keyed read-only view of items whose events report added keys, keys about to leave and property
 * changes of held items.
 */
using System;
using System.Collections.Generic;

namespace BelleliaUnity.Common
{
	public interface IReadOnlyDictionary<TK, T> : IEnumerable<T>
	{
		event EventHandler<ValueEventArg<TK, T>> AfterValueUpdated;
		event EventHandler<KeyEventArg<TK>> AfterKeyAdded;
		event EventHandler<KeyEventArg<TK>> BeforeKeyRemoved;

		ICollection<TK> Keys { get; }
		T this[TK key] { get; }
		bool ContainsKey(TK key);
		int Count { get; }
	}
}
