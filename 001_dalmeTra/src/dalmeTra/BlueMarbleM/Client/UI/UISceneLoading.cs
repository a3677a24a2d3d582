/*
 * Concrete loading screen; the generic base gives it its own Instance.
 */
namespace dalmeTra.BlueMarbleM.Client.UI
{
    public class UISceneLoading : UISceneLoadingBase<UISceneLoading>
    {
    }
}
