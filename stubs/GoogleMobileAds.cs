// Stand-in for Google Mobile Ads: not Google's, only the types that Ad.cs's interfaces name. Nothing calls an ad.
namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
	}

	public class AdSize
	{
	}
}
