/*
 * Service module whose Load picks the post notification template in core configuration according
 * to the "6Base" core setting.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.Routing;
using System.Web.Configuration;
using Microsoft.Win32;
using Valbeto.Evolution.Extensibility.Api.Version1;
using Valbeto.Evolution.Extensibility.Version1;
using Valbeto.Evolution.Extensibility.Rest.Version2;
using Valbeto.DynamicConfiguration.Components;
using Valbeto.Evolution.Configuration;
using System.Web.SessionState;
using Valbeto.Evolution.Components;
using Valbeto.Evolution.Extensibility.Storage.Version1;

namespace Valbeto.Evolution.Web.Modules
{
    [SmartAssembly.Attributes.DoNotObfuscate]
	public class WebServiceModule : IServiceModule
	{
		public void Load(IServiceLocator controller)
		{

			// When the core configuration is not found, Load changes nothing.
			var coreConfig = Valbeto.DynamicConfiguration.Components.DynamicConfiguration.Instance[Valbeto.Evolution.ControlPanel.ConfigIds.CoreConfigurationId];
			if (coreConfig != null)
			{
				// Only "1" selects the deluxe template; a missing value or any other value selects
				// the plain one.
				if ("1".Equals(PublicApi.CoreConfig.Get("6Base"), StringComparison.OrdinalIgnoreCase))
					coreConfig.Property("PostNotificationTheme").Value = "Post_New-Deluxe.vm";
				else
					coreConfig.Property("PostNotificationTheme").Value = "Post_New.vm";
			}
		}
	}
}
