// Stand-in for the Google Mobile Ads (AdMob) Unity plugin's AdRequest (the AdMob SDK is not on this
// machine). A request built with AddTestDevice asks for test ads; only such requests are filled here.
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";

        private readonly List<string> _testDevices;

        private AdRequest(List<string> testDevices)
        {
            _testDevices = testDevices;
        }

        public bool IsTestRequest
        {
            get { return _testDevices.Count > 0; }
        }

        public class Builder
        {
            private readonly List<string> _testDevices = new List<string>();

            public Builder AddTestDevice(string deviceId)
            {
                _testDevices.Add(deviceId);
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest(new List<string>(_testDevices));
            }
        }
    }
}
