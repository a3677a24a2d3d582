/*
 * Callback type that WebRequest invokes once per request.
 */
namespace dalmeTra.BlueMarbleM.Client
{
    public delegate void WebResponseCallback(WebResponse.ResponseData response);
}
