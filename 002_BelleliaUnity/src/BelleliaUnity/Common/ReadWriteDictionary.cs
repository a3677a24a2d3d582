/*
 * Holds keyed items in a private Dictionary and relays their PropertyChanged as AfterValueUpdated
 * while they are held. Adding subscribes and then raises AfterKeyAdded. Removing raises
 * BeforeKeyRemoved while the key is still present, then unsubscribes and deletes it. Writers use
 * the TI indexer, while readers through IReadOnlyDictionary see only T.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace BelleliaUnity.Common
{
	public sealed class ReadWriteDictionary<TK, TI, T> : IReadOnlyDictionary<TK, T>
		where TI : class, T
		where T : class, IKeyedItemNotifyPropertyChanged<TK>
	{
		readonly Dictionary<TK, TI> _items = new Dictionary<TK, TI>();

		public event EventHandler<ValueEventArg<TK, T>> AfterValueUpdated;
		public event EventHandler<KeyEventArg<TK>> AfterKeyAdded;
		public event EventHandler<KeyEventArg<TK>> BeforeKeyRemoved;

		// Setting a held key to another item removes the old one first (listeners see a remove and an
		// add); setting the same item again changes nothing.
		public TI this[TK key]
		{
			get => _items[key];
			set
			{
				if (_items.TryGetValue(key, out TI old))
				{
					if (ReferenceEquals(old, value))
					{
						return;
					}
					Remove(key);
				}
				_items[key] = value;
				// Subscribing once per add is balanced by Remove, so a replaced or removed item
				// stops reporting.
				value.PropertyChanged += ItemOnPropertyChanged;
				AfterKeyAdded?.Invoke(this, new KeyEventArg<TK>(key));
			}
		}

		T IReadOnlyDictionary<TK, T>.this[TK key] => _items[key];

		public bool Remove(TK key)
		{
			if (!_items.TryGetValue(key, out TI item))
			{
				return false;
			}
			BeforeKeyRemoved?.Invoke(this, new KeyEventArg<TK>(key));
			item.PropertyChanged -= ItemOnPropertyChanged;
			return _items.Remove(key);
		}

		void ItemOnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// The event reports the item's own Key, not the key it is stored under.
			T item = (T)sender;
			AfterValueUpdated?.Invoke(this, new ValueEventArg<TK, T>(item.Key, item, e.PropertyName));
		}

		public ICollection<TK> Keys => _items.Keys;

		public bool ContainsKey(TK key)
		{
			return _items.ContainsKey(key);
		}

		public int Count => _items.Count;

		public IEnumerator<T> GetEnumerator()
		{
			return ((IEnumerable<T>)_items.Values).GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
