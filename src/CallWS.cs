using Newtonsoft.Json;
using RestSharp;
using swc_utils;
using System;

namespace solmetix
{
    /// <summary>
    /// Calls the registration web service for one transform file, whose log receives the answer.
    /// </summary>
    class CallWS
    {
        private ResourcesFactory resource;
        private String transformFileName;

        public CallWS(ResourcesFactory resource, String transformFileName)
        {
            this.resource = resource;
            this.transformFileName = transformFileName;
        }

        /// <summary>
        /// GET RegisterInfo for the reference number; regRefNoSource "config" takes it from the
        /// config file, the one source there is. Returns the parsed JSON like the offline branch.
        /// No answer or an error status throws with the status and body.
        /// </summary>
        public object registerInfo(String regRefNoSource)
        {
            RestClient client = new RestClient(resource.getRegisterServiceUrl());
            RestRequest request = new RestRequest("RegisterInfo", Method.GET);
            request.AddQueryParameter("regRefNo", resource.getRegRefNo());
            IRestResponse response = client.Execute(request);

            FileUtil.WriteLog(transformFileName, "Response RegisterInfo : " + response.Content);
            if (!response.IsSuccessful)
            {
                throw new Exception("RegisterInfo failed: " + (int)response.StatusCode + " " + response.StatusDescription
                    + " " + (response.ErrorMessage ?? response.Content));
            }
            return JsonConvert.DeserializeObject<object>(response.Content);
        }
    }
}
