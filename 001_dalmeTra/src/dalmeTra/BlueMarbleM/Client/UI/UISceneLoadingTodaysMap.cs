/*
 * Second loading screen, with an Instance separate from UISceneLoading.
 */
namespace dalmeTra.BlueMarbleM.Client.UI
{
    public class UISceneLoadingTodaysMap : UISceneLoadingBase<UISceneLoadingTodaysMap>
    {
    }
}
