/*
 * Supplies a fixed issuer, key and token lifetime through IAccessTokenServer. The parameterless
 * constructor keeps the field defaults, including a 300-second lifetime, and the other constructor
 * replaces all three values.
 */
using System;

namespace BelleliaUnity.Test
{
	public class TestAccessTokenServer : IAccessTokenServer
	{
		readonly string _issuer = "sample_static";
		readonly string _key = "YOUR_SECRET_KEY";
		readonly TimeSpan _expirationTimeSpan = TimeSpan.FromSeconds(300);

		public TestAccessTokenServer()
		{
		}

		public TestAccessTokenServer(string issuer, string key, TimeSpan expirationTimeSpan)
		{
			_issuer = issuer;
			_key = key;
			_expirationTimeSpan = expirationTimeSpan;
		}

		public string Issuer => _issuer;
		public string Key => _key;
		public TimeSpan ExpirationTimeSpan => _expirationTimeSpan;
	}
}
