/*
 * Holds ResponseData, the parsed outcome that WebRequest hands to each callback.
 */
namespace dalmeTra.BlueMarbleM.Client
{
    public class WebResponse
    {
        public class ResponseData
        {
            public bool Success;
            public int Result;
            public string Message;
            public string Json;
        }
    }
}
