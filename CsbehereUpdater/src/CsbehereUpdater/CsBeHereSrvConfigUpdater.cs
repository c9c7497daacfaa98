/*
 * Brings a service configuration file up to date in place. It loads the XML and, under
 * system.serviceModel, adds whatever is missing of these parts: the JSON behavior extensions, the
 * third-party access service behavior with its authorization, the web and corsandjsonformat
 * endpoint behaviors, the third-party basic HTTP binding, and the ThirdPartyAccess service with
 * its json endpoint. It then adds an assembly binding and saves over the same file. Each
 * serviceModel part is first looked up by element name and name attribute, so a part already
 * present is not added again.
 */
using System.Xml;

namespace CsbehereUpdater
{
    static class CsBeHereSrvConfigUpdater
    {
		/// <summary>
		/// thirdpartyaccessadded is true only when the whole csbeheresrv.ThirdPartyAccess service
		/// element is written; finding the service gives false, even if its json endpoint is then
		/// added.
		/// </summary>
		public static void Update(string newconfigfile, out bool thirdpartyaccessadded)
        {
            var configdoc = new XmlDocument();
            configdoc.Load(newconfigfile);
			// The file is expected to hold /configuration/system.serviceModel and, under it,
			// behaviors with serviceBehaviors and a services element; the lookups below use these
			// nodes as found.
			var systemservicenode = configdoc.SelectSingleNode("/configuration/system.serviceModel");
			var extnodes = systemservicenode.SelectSingleNode("extensions");
            // A missing extensions element is created as the first child of system.serviceModel;
            // being new, it has no behaviorExtensions, so the full block is written below.
            if (extnodes == null)
                extnodes = systemservicenode.InsertBefore(configdoc.CreateElement("extensions"), systemservicenode.FirstChild);
            var behextensionsnode = extnodes.SelectSingleNode("behaviorExtensions");
            void ensureextension(string name, string type)
            {
                bool found = false;
                // Only add elements are matched; testing Name first keeps comments and text nodes,
                // whose Attributes is null, away from the name lookup.
                foreach (XmlNode i in behextensionsnode)
                {
                    if (i.Name == "add" && i.Attributes["name"].Value == name)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    var json = configdoc.CreateElement("add");
                    json.SetAttribute("name", name);
                    json.SetAttribute("type", type);
                    behextensionsnode.AppendChild(json);
                }
            }
            // An existing behaviorExtensions gets only the two JSON entries it lacks; a missing
            // one is written with the cross-origin entry as well, three in all.
            if (behextensionsnode != null)
            {
                ensureextension("jsonFormattingBehavior", "csbeheresrv.Services.JSONEndpointBehavior, csbeheresrv");
                ensureextension("jsonErrorBehavior", "csbeheresrv.Services.JSONErrorBehavior, csbeheresrv");
            }
            else
            {                
                // Appending to InnerXml reparses the element's whole content, so its earlier
                // children are replaced by new nodes parsed from their own text.
                extnodes.InnerXml += @"
      <behaviorExtensions>        
        <add name=""crossOriginResourceSharingBehavior"" type=""csbeheresrv.Services.EnableCrossOriginResourceSharingBehavior, csbeheresrv""/>
        <add name=""jsonFormattingBehavior"" type=""csbeheresrv.Services.JSONEndpointBehavior, csbeheresrv""/>
        <add name=""jsonErrorBehavior"" type=""csbeheresrv.Services.JSONErrorBehavior, csbeheresrv""/>
      </behaviorExtensions>
";
            }

            var behaviornode = systemservicenode.SelectSingleNode("behaviors");

            var serbehaviorsnode = behaviornode.SelectSingleNode("serviceBehaviors");
            //csbeheresrv.ThirdPartyAccessBehavior
            bool serviceaccessfound = false; 
            foreach (XmlNode i in serbehaviorsnode)
            {
                // csbeheresrv.ThirdPartyAccessBehavior is the service behavior that the service
                // block added below names as its behaviorConfiguration.
                if (i.Name == "behavior" && i.Attributes["name"].Value == "csbeheresrv.ThirdPartyAccessBehavior")
                {
                    serviceaccessfound = true;
                    // A behavior that already has serviceAuthorization is left as it is; otherwise
                    // the authorization manager and policy are appended, and the search stops
                    // either way.
                    if (i.SelectSingleNode("serviceAuthorization") != null) break;
                    //pridam authorization if needed
                    i.InnerXml += @"
          <serviceAuthorization serviceAuthorizationManagerType=""csbeheresrv.Services.Rest3rdPartyServiceAuthorizationManager,csbeheresrv"">
            <authorizationPolicies>
              <add policyType=""csbeheresrv.Services.CustomAuthorizationPolicy,csbeheresrv""/>
            </authorizationPolicies>
          </serviceAuthorization>
";
                    break;
                }
            }
            // Without that behavior a complete one is added: metadata over HTTP and HTTPS,
            // exception details in faults, the custom user name validator and the same
            // authorization.
            if (!serviceaccessfound)
            {
                serbehaviorsnode.InnerXml += @"
	<behavior name=""csbeheresrv.ThirdPartyAccessBehavior"">
		<serviceMetadata httpGetEnabled=""true"" httpsGetEnabled=""true""/>
		<serviceDebug includeExceptionDetailInFaults=""true""/>
		<serviceCredentials>
			<userNameAuthentication userNamePasswordValidationMode=""Custom"" customUserNamePasswordValidatorType=""csbeheresrv.ThirdPartyUNValidator,csbeheresrv""/>
		</serviceCredentials>
          <!-- jinak se nekontrolujou hesla pri rest a projde vsechno -->
          <serviceAuthorization serviceAuthorizationManagerType=""csbeheresrv.Services.Rest3rdPartyServiceAuthorizationManager,csbeheresrv"">
            <authorizationPolicies>
              <add policyType=""csbeheresrv.Services.CustomAuthorizationPolicy,csbeheresrv""/>
            </authorizationPolicies>
          </serviceAuthorization>
        </behavior>
";
            }
            var endbehaviorsnode = behaviornode.SelectSingleNode("endpointBehaviors");
            // When endpointBehaviors is present, corsandjsonformat and web are each added only
            // when missing; when it is absent, both are written in one new section.
            if (endbehaviorsnode != null)
            {
                bool corsjson = false;
                foreach (XmlNode i in endbehaviorsnode)
                {
                    if (i.Name == "behavior" && i.Attributes["name"].Value == "corsandjsonformat")
                    {
                        corsjson = true;
                        break;
                    }
                }
                if (!corsjson)
                {
                    endbehaviorsnode.InnerXml += @"
    <behavior name=""corsandjsonformat"">
        <webHttp/>
        <crossOriginResourceSharingBehavior />
        <jsonFormattingBehavior />
    </behavior>
";
                }
                bool webbehavior = false;
                // This loop runs after any corsandjsonformat append, so it walks the reparsed
                // children; an existing web behavior gets jsonErrorBehavior unless it already has
                // a child of that name.
                foreach (XmlNode i in endbehaviorsnode)
                {
                    if (i.Name == "behavior" && i.Attributes["name"].Value == "web")
                    {
                        webbehavior = true;
                        bool found = false;
                        foreach (var j in i)
                        {
                            if (((XmlNode)j).Name == "jsonErrorBehavior")
                                found = true;
                        }
                        if (!found)
                            i.InnerXml +=@"
          <jsonErrorBehavior/>
";
                    }
                }
                if (!webbehavior)
                {
                    endbehaviorsnode.InnerXml += @"
        <behavior name=""web"">
          <webHttp/>
          <crossOriginResourceSharingBehavior />
          <jsonErrorBehavior/>
        </behavior>
";
                }
            }
            else
            {
                behaviornode.InnerXml += @"
      <endpointBehaviors>
        <behavior name=""web"">
          <webHttp/>
          <crossOriginResourceSharingBehavior />
          <jsonErrorBehavior/>
        </behavior>
        <behavior name=""corsandjsonformat"">
          <webHttp/>
          <crossOriginResourceSharingBehavior />
          <jsonFormattingBehavior />
        </behavior>
      </endpointBehaviors>      
";
            }

            // Only an existing basicHttpBinding section receives BasicHttpBinding_ThirdParty, the
            // binding that the new service's basic endpoint names; without that section no binding
            // is written.
            var bindings = systemservicenode.SelectSingleNode("bindings/basicHttpBinding");
            if (bindings != null)
            {
                bool tpca = false;
                foreach (XmlNode i in bindings)
                {
                    if (i.Name == "binding" && i.Attributes["name"].Value == "BasicHttpBinding_ThirdParty")
                    {
                        tpca = true;
                        break;
                    }
                }
                if (!tpca)
                {
                    bindings.InnerXml += @"
                <binding name=""BasicHttpBinding_ThirdParty"">
					<security mode=""TransportCredentialOnly"">
						<transport clientCredentialType=""Basic""/>
					</security>
				</binding>";
                }
            }
            var servicesnode = systemservicenode.SelectSingleNode("services");

            bool thirdpartyaccessfound = false;
            foreach (XmlNode i in servicesnode)
            {
                if (i.Name == "service" && i.Attributes["name"].Value == "csbeheresrv.ThirdPartyAccess")
                {
                    thirdpartyaccessfound = true;
                    bool endpointfound = false;
                    foreach (XmlNode j in i)
                    {
                        // An existing json endpoint is kept but pointed at corsandjsonformat; when
                        // the service has none, a webHttpBinding json endpoint with that behavior
                        // is appended.
                        if (j is XmlElement e && e.Name == "endpoint" && e.Attributes["address"].Value == "json")
                        {
                            e.SetAttribute("behaviorConfiguration", "corsandjsonformat");
                            endpointfound = true;
                            break;
                        }
                    } if (endpointfound)
                        break;
                    i.InnerXml += @"<endpoint address=""json"" binding=""webHttpBinding"" contract=""csbeheresrv.IThirdPartyJSONAccess"" behaviorConfiguration=""corsandjsonformat""/>
";
                    break;
                }
            }
            if (!thirdpartyaccessfound)
            {
                // A new service gets three endpoints: basic HTTP with the third-party binding and
                // a localhost DNS identity, metadata exchange, and the json endpoint, all under
                // one base address.
                servicesnode.InnerXml += @"
			<service behaviorConfiguration=""csbeheresrv.ThirdPartyAccessBehavior"" name=""csbeheresrv.ThirdPartyAccess"">
				<endpoint address="""" binding=""basicHttpBinding"" bindingConfiguration=""BasicHttpBinding_ThirdParty"" contract=""csbeheresrv.IThirdPartyAccess"">
					<identity>
						<dns value=""localhost""/>
					</identity>
				</endpoint>
				<endpoint address=""mex"" binding=""mexHttpBinding"" contract=""IMetadataExchange""/>
        <endpoint address=""json"" binding=""webHttpBinding"" contract=""csbeheresrv.IThirdPartyJSONAccess"" behaviorConfiguration=""corsandjsonformat"" />
        <host>
					<baseAddresses>
						<add baseAddress=""http://localhost:43538/csbeheresrv/ThirdPartyAccess/""/>
          </baseAddresses>
				</host>
			</service>
";
                thirdpartyaccessadded = true;
            }
            else
                thirdpartyaccessadded = false;

            ConfigUpdater.EnsureAssemblyBinding(configdoc, "Newtonsoft.Json", @"			
            <dependentAssembly>
				<assemblyIdentity name=""Newtonsoft.Json"" publicKeyToken=""30ad4fe6b2a6aeed"" culture=""neutral"" />
				<bindingRedirect oldVersion=""0.0.0.0-12.0.0.0"" newVersion=""12.0.0.0"" />
			</dependentAssembly>");
 
            // The updated document is written back to the file it was loaded from, so the new
            // config file is changed in place.
            configdoc.Save(newconfigfile);
        }
    }
}
