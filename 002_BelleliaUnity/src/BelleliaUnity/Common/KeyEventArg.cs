/*
 * Event data carrying the key that was added or is being removed.
 */
using System;

namespace BelleliaUnity.Common
{
	public class KeyEventArg<TK> : EventArgs
	{
		public KeyEventArg(TK key)
		{
			Key = key;
		}

		public TK Key { get; }
	}
}
