/*
 * Contract for items that expose their own key and raise property changes.
 */
using System.ComponentModel;

namespace BelleliaUnity.Common
{
	public interface IKeyedItemNotifyPropertyChanged<TK> : INotifyPropertyChanged
	{
		TK Key { get; }
	}
}
