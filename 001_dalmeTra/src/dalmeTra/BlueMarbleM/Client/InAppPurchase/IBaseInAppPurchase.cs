/*
 * In-app purchase interface with no members.
 */
namespace dalmeTra.BlueMarbleM.Client.InAppPurchase
{
	public interface IBaseInAppPurchase
	{
	}
}
