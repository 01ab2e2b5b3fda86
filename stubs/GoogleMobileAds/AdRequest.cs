// Stand-in for GoogleMobileAds.Api.AdRequest, its Builder and Gender (Google Mobile Ads Unity plugin): holds the request's test devices, keywords and targeting.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
	/// <summary>
	/// The plugin's Gender enum also has Female; this one stops at Male.
	/// </summary>
	public enum Gender
	{
		Unknown,
		Male,
	}

	public class AdRequest
	{
		internal readonly List<string> testDevices;
		readonly List<string> keywords;
		readonly Gender gender;
		readonly DateTime? birthday;
		readonly bool? childDirected;
		readonly Dictionary<string, string> extras;

		AdRequest(Builder b)
		{
			testDevices = new List<string>(b.testDevices);
			keywords = new List<string>(b.keywords);
			gender = b.gender;
			birthday = b.birthday;
			childDirected = b.childDirected;
			extras = new Dictionary<string, string>(b.extras);
		}

		public class Builder
		{
			internal readonly List<string> testDevices = new List<string>();
			internal readonly List<string> keywords = new List<string>();
			internal Gender gender;
			internal DateTime? birthday;
			internal bool? childDirected;
			internal readonly Dictionary<string, string> extras = new Dictionary<string, string>();

			public Builder AddTestDevice(string deviceId)
			{
				testDevices.Add(deviceId);
				return this;
			}

			public Builder AddKeyword(string keyword)
			{
				keywords.Add(keyword);
				return this;
			}

			public Builder SetGender(Gender value)
			{
				gender = value;
				return this;
			}

			public Builder SetBirthday(DateTime value)
			{
				birthday = value;
				return this;
			}

			public Builder TagForChildDirectedTreatment(bool value)
			{
				childDirected = value;
				return this;
			}

			public Builder AddExtra(string key, string value)
			{
				extras[key] = value;
				return this;
			}

			public AdRequest Build()
			{
				return new AdRequest(this);
			}
		}
	}
}
