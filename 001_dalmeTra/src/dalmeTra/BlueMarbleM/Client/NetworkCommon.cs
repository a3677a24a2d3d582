namespace dalmeTra.BlueMarbleM.Client
{
    public static class NetworkCommon
    {
        // The values are the login codes the server uses and the indices the change-account buttons pass.
        public enum AccountType
        {
            UNDEFINED = -2,
            UNKNOWN = -1,
            DEVICE = 0,
            GOOGLE = 1,
            FACEBOOK = 2,
            GODLIKE = 3,
            China_MJ = 4,
        }
    }
}
