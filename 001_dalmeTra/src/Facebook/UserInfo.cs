/*
 * Turns one user object from a Facebook Graph API JSON response into string properties, and builds
 * a profile-picture URL from the user's Id. The constructor parses the JSON once and copies each
 * known key into a property. A missing key becomes an empty string. The nested picture.data.url
 * value is pulled out into picture through a chain of re-parses.
 */
using System.Text;
using System.Collections;
using Newtonsoft.Json;


namespace Facebook
{
	public class UserInfo
	{
		public enum ProfileImageSize
		{
			Large,
			Normal,
			Small,
			Square
		}

		public UserInfo (string rawJSON)
		{
			// The raw JSON is parsed once into a non-generic dictionary, and each property below
			// is filled by looking up its Graph key in that dictionary.
			IDictionary resultData = JsonConvert.DeserializeObject<IDictionary>(rawJSON);
			Id            = GetString (resultData,"id");
			Name          = GetString (resultData,"name");
			Link          = GetString (resultData,"link");
			FirstName     = GetString (resultData,"first_name");
			LastName      = GetString (resultData,"last_name");
			MiddleName    = GetString (resultData,"middle_name");
			Gender        = GetString (resultData,"gender");
			picture 		= GetPicture(resultData);
		}

		public string Id            { get; private set; }
		public string Name          { get; private set; }
		public string Link          { get; private set; }
		public string FirstName     { get; private set; }
		public string MiddleName    { get; private set; }
		public string LastName      { get; private set; }
		public string Gender        { get; private set; }   
		public string picture		{ get; private set; }


		/// <summary>
		/// Gets the profile URL for saved userid.
		/// </summary>
		/// <returns>The profile retrieve url</returns>
		/// <param name="size">Size.</param>
		public string GetProfileUrl(ProfileImageSize size = ProfileImageSize.Normal)
		{
			// An enum value with no matching case leaves strSize empty, so the URL then ends in
			// "type=" with no size keyword.
			string strSize = string.Empty;
			switch (size)
			{
			case ProfileImageSize.Large:
				strSize = "large";
				break;
			case ProfileImageSize.Normal:
				strSize = "normal";
				break;
			case ProfileImageSize.Small:
				strSize = "small";
				break;
			case ProfileImageSize.Square:
				strSize = "square";
				break;
			default:
				break;
			}

			StringBuilder sb = new StringBuilder();
			// Id fills the first placeholder and the size keyword fills the second. For example,
			// ProfileImageSize.Small produces a URL ending in "/picture?type=small".
			sb.AppendFormat ("https://graph.facebook.com/{0}/picture?type={1}", Id, strSize);
			return sb.ToString ();
		}


		/// <summary>
		/// A key that is absent returns string.Empty rather than null. A key that is present is
		/// returned as its ToString form.
		/// </summary>
		private string GetString(IDictionary dict, string key)
		{
			if (dict.Contains(key))
			{
				return dict [key].ToString ();
			}
			return string.Empty;
		}

		/// <summary>
		/// The picture value is turned back into text and parsed again, and the same is done for
		/// its data value, before url is read. For example, {"picture":{"data":{"url":"U"}}} yields
		/// "U". If the data or url level is missing, the result is string.Empty.
		/// </summary>
		private string GetPicture(IDictionary dict)
		{
			IDictionary resultPhoto = null;    

			if (dict ["picture"] != null) {
				resultPhoto = JsonConvert.DeserializeObject<IDictionary>(dict ["picture"].ToString());
				if (resultPhoto != null && resultPhoto.Contains ("data")) {
					IDictionary dataResult = null;

					dataResult = JsonConvert.DeserializeObject<IDictionary>(resultPhoto ["data"].ToString());
					if (null != dataResult && dataResult.Contains ("url")) {
						return System.Convert.ToString (dataResult ["url"]);
					}
				}
			}

			return string.Empty;
		}


	}
}
