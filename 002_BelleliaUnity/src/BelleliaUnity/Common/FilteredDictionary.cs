/*
 * Keeps a live, read-only view of the source dictionary's entries that pass a filter delegate. The
 * constructor subscribes to the source's add, remove and update events and then copies each
 * matching entry into a private store. The three handlers keep that store in step and re-raise the
 * events for listeners of the view. Reads and enumeration use only the private store, so the view
 * follows the source only through those events.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace BelleliaUnity.Common
{
	/// <summary>
	/// Filtered dictionary which mirrors source dictionary with filter.
	/// Used for participants participant filter.
	/// </summary>
	public sealed class FilteredDictionary<TK, T> : IReadOnlyDictionary<TK, T>
		where T : class, IKeyedItemNotifyPropertyChanged<TK>
	{
		public delegate bool FilterDelegate(TK key, T value);

		readonly FilterDelegate _filter;
		readonly ReadWriteDictionary<TK, T, T> _items;
		readonly IReadOnlyDictionary<TK, T> _source;

		public event EventHandler<ValueEventArg<TK, T>> AfterValueUpdated;
		public event EventHandler<KeyEventArg<TK>> AfterKeyAdded;
		public event EventHandler<KeyEventArg<TK>> BeforeKeyRemoved;

		public FilteredDictionary(IReadOnlyDictionary<TK, T> source, FilterDelegate filter)
		{
			_items = new ReadWriteDictionary<TK, T, T>();
			_source = source;

			// Subscribing before the initial scan lets additions raised during it reach the
			// handler, and that handler skips keys the scan has already stored.
			_source.AfterValueUpdated += SourceOnAfterValueUpdated;
			_source.AfterKeyAdded += SourceOnAfterKeyAdded;
			_source.BeforeKeyRemoved += SourceOnBeforeKeyRemoved;

			_filter = filter;
			foreach (TK key in _source.Keys)
			{
				if (_filter(key, _source[key]))
				{
					_items[key] = _source[key];
				}
			}
		}

		void SourceOnBeforeKeyRemoved(object sender, KeyEventArg<TK> keyEventArg)
		{
			// Keys the filter rejected were never stored, so their removal is not forwarded; the
			// event fires before removal so listeners can still read the entry.
			if (_items.ContainsKey(keyEventArg.Key))
			{
				BeforeKeyRemoved?.Invoke(this, keyEventArg);
				_items.Remove(keyEventArg.Key);
			}
		}

		void SourceOnAfterKeyAdded(object sender, KeyEventArg<TK> keyEventArg)
		{
			// A repeated add notification for a stored key raises no second AfterKeyAdded.
			if (!_items.ContainsKey(keyEventArg.Key))
			{
				if (_filter(keyEventArg.Key, _source[keyEventArg.Key]))
				{
					_items[keyEventArg.Key] = _source[keyEventArg.Key];
					AfterKeyAdded?.Invoke(this, keyEventArg);
				}
			}
		}

		/// <summary>
		/// An update can move a key across the filter: newly matching keys raise an add, keys no
		/// longer matching raise a remove, and only keys that stay in the view raise AfterValueUpdated.
		/// </summary>
		void SourceOnAfterValueUpdated(object sender, ValueEventArg<TK, T> valueEventArg)
		{
			// The filter sees the updated value from the event, while the stored value is read
			// back from the source.
			bool filtered = _filter(valueEventArg.Key, valueEventArg.Value);
			bool contained = _items.ContainsKey(valueEventArg.Key);
			if (filtered && !contained)
			{
				_items[valueEventArg.Key] = _source[valueEventArg.Key];
				AfterKeyAdded?.Invoke(this, new KeyEventArg<TK>(valueEventArg.Key));
			}
			else if (!filtered && contained)
			{
				BeforeKeyRemoved?.Invoke(this, new KeyEventArg<TK>(valueEventArg.Key));
				_items.Remove(valueEventArg.Key);
			}
			else if (contained)
			{
				AfterValueUpdated?.Invoke(this, valueEventArg);
			}
		}

		public ICollection<TK> Keys => _items.Keys;

		public T this[TK key] => _items[key];

		public bool ContainsKey(TK key)
		{
			return _items.ContainsKey(key);
		}

		public int Count => _items.Count;

		/// <summary>
		/// Enumerates the stored values, not key-value pairs.
		/// </summary>
		public IEnumerator<T> GetEnumerator()
		{
			return _items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return ((IEnumerable)_items).GetEnumerator();
		}
	}
}
