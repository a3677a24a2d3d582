/*
 * Toast style names for ShowToast; only the default style exists.
 */
namespace dalmeTra.BlueMarbleM.Client.UI
{
    public enum ToastType
    {
        toast_default,
    }
}
