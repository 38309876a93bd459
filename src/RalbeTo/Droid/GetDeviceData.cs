/*
 * Fetches device details for an identifier string from a SOAP service and returns them
 * synchronously. The constructor builds the client and hooks TestCallback to its completion event;
 * getDeviceDetails starts the asynchronous call and loops until the callback sets isCompleted,
 * then rethrows a stored error or returns IMEData. Every call returns the same IMEData instance,
 * overwritten by each lookup.
 */
using System;
using System.ServiceModel;
using RalbeTo.Interfaces;

[assembly: Xamarin.Forms.Dependency(typeof(RalbeTo.Droid.GetDeviceData))]
namespace RalbeTo.Droid

{

    public class GetDeviceData : Java.Lang.Object, RalbeTo.Interfaces.IGetDeviceData
    {
        /// <summary>
        /// The address comes from the RALBETO_DEVICE_SERVICE_URL environment variable, falling back
        /// to a fixed default when it is unset.
        /// </summary>
        public static readonly EndpointAddress EndPoint = new EndpointAddress(Environment.GetEnvironmentVariable("RALBETO_DEVICE_SERVICE_URL") ?? "http://device-service.example:9896/DeviceData.svc");

        DeviceDataClient _client;
        RalbeTo.Interfaces.IMEData im;
        /// <summary>
        /// Volatile so the waiting loop sees the write made by the callback on another thread.
        /// </summary>
        private volatile bool isCompleted; 
        private Exception lastError;

        public GetDeviceData()
        {
            isCompleted = false;
            InitializeHelloWorldServiceClient();

            im = new RalbeTo.Interfaces.IMEData();

        }
        public IMEData getDeviceDetails(String emi)
        {
            lastError = null;
            // Both flags are reset before the call so a previous result or error cannot end the
            // wait or be rethrown.
            isCompleted = false;
            _client.GetDetailsByIMEINoAsync(emi);

            while (isCompleted != true)
            {
               
            }

            if (lastError != null)
            {
                throw new InvalidOperationException("Device data lookup failed.", lastError);
            }

            return im;
            
        }

        /// <summary>
        /// Contains no await, so it runs to completion inside the constructor and the client is
        /// ready before getDeviceDetails.
        /// </summary>
        private async void InitializeHelloWorldServiceClient()
        {
            var binding = CreateBasicHttp();
            _client = new DeviceDataClient(binding, EndPoint);
            _client.GetDetailsByIMEINoCompleted += TestCallback;           
        }

        public bool taskComplete() {
            return isCompleted;
        }

        private void TestCallback(object sender, GetDetailsByIMEINoCompletedEventArgs e)
        {
            try
            {
                if (e.Result == null)
                {
                    im.SalesrepaccId = 0;
                    im.SyncURL = "";
                    im.CompanyName = "";
                    im.Name = "";
                    isCompleted = true;
                }
                else
                {
                    im.SalesrepaccId = Convert.ToInt32(e.Result.SalesrepAccId.ToString());
                    im.SyncURL = e.Result.SyncURL.ToString();
                    im.CompanyName = e.Result.Company.ToString();
                    im.Name = e.Result.Name;
                    isCompleted = true;
                    
                }
            }
            catch (Exception ex)
            {
                // Any exception while reading the result still marks completion, so the caller's
                // loop ends and it throws the wrapped error.
                lastError = ex;
                isCompleted = true;
            }
        }

        void _client_GetDetailsByIMEINoCompleted(object sender, GetDetailsByIMEINoCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                string strName = e.Error.Message;
            }
            else
            {
                if (!e.Cancelled)
                {   
                    string strName = e.Result.Name;
                }
            }
        }

        static BasicHttpBinding CreateBasicHttp()
        {
            BasicHttpBinding binding = new BasicHttpBinding();
            binding.Name = "basicHttpBinding";
            binding.MaxBufferSize = int.MaxValue;
            // 2147483647 equals int.MaxValue, matching MaxBufferSize; the 30-second timeout
            // applies to send, open and receive.
            binding.MaxReceivedMessageSize = 2147483647;
            TimeSpan timeout = new TimeSpan(0, 0, 30);

            binding.SendTimeout = timeout;
            binding.OpenTimeout = timeout;
            binding.ReceiveTimeout = timeout;
            return binding;
        }

    }


}
