using System;
using System.Xml.Linq;

namespace solmetix
{
    /// <summary>
    /// Reads the settings of the config XML. Each getter reads the file again, so a changed file
    /// takes effect at the next call.
    /// </summary>
    class ResourcesFactory
    {
        private String configXMLPath;

        public ResourcesFactory(String configXMLPath)
        {
            this.configXMLPath = configXMLPath;
        }

        /// <summary>
        /// The registration reference number that CallWS asks the registration service for.
        /// </summary>
        public String getRegRefNo()
        {
            return getValue("RegRefNo");
        }

        /// <summary>
        /// The registration service's address, ending in '/'.
        /// </summary>
        public String getRegisterServiceUrl()
        {
            return getValue("RegisterServiceUrl");
        }

        private String getValue(String name)
        {
            return XDocument.Load(configXMLPath).Root.Element(name).Value.Trim();
        }
    }
}
