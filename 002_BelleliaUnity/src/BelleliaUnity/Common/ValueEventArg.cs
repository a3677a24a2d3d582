/*
 * Update event data: the key, plus the changed item and its changed property's name.
 */
namespace BelleliaUnity.Common
{
	public class ValueEventArg<TK, T> : KeyEventArg<TK>
	{
		public ValueEventArg(TK key, T value, string propertyName) : base(key)
		{
			Value = value;
			PropertyName = propertyName;
		}

		public T Value { get; }
		public string PropertyName { get; }
	}
}
