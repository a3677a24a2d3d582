/*
 * Response shape for shop lists; rental products carry only ItemIdx.
 */
namespace dalmeTra.BlueMarbleM.Client
{
    public class WebResponseShopList
    {
        public class RentalProducts
        {
            public int ItemIdx;
        }
    }
}
