/*
 * Deserializes the raw response JSON. newUserId stays -1 and newNickname stays empty when the body
 * lacks those keys.
 */
using Newtonsoft.Json;

namespace dalmeTra.BlueMarbleM.Client
{
    public class WebResponseCheckAccount
    {
        public long newUserId = -1;
        public string newNickname = string.Empty;

        public static WebResponseCheckAccount Create(WebResponse.ResponseData response)
        {
            return JsonConvert.DeserializeObject<WebResponseCheckAccount>(response.Json);
        }
    }
}
