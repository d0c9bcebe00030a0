/*
 * Contract that supplies REST site settings, either general or for one application type.
 */
using Valbeto.Evolution.Rest.Entities;

namespace Valbeto.Evolution.Rest.Resources.Info
{
    public interface IInfoService
    {
        RestSiteSettings GetSiteSettings();

        RestSiteSettings GetApplicationConfiguration(string applicationType);
    }
}
