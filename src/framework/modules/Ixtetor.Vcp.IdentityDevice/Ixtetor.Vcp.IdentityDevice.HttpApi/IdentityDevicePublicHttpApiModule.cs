/*
 * Registers the public identity-device HTTP API as a module. It depends on the application
 * contracts and MVC modules and adds this assembly's controllers to MVC during pre-configuration.
 * It also has the identity-device localization resource inherit texts from the shared UI resource.
 */
using Ixtetor.Vcp.Modularity;
using Ixtetor.Vcp.AspNetCore.Mvc;
using Ixtetor.Vcp.Localization;
using Ixtetor.Vcp.IdentityDevice.Localization;
using Localization.Resources.VcpUi;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.DependencyInjection;

namespace Ixtetor.Vcp.IdentityDevice;

[DependsOn(
    typeof(IdentityDevicePublicApplicationContractsModule),
    typeof(VcpAspNetCoreMvcIdentityDeviceModule),
    typeof(VcpAspNetCoreMvcModule)
)]
public class IdentityDevicePublicHttpApiModule : VcpModule
{
    public override void PreConfigureServices(ServiceConfigurationContext context)
    {
        PreConfigure<IMvcBuilder>(mvcBuilder =>
        {
            mvcBuilder.AddApplicationPartIfNotExists(typeof(IdentityDevicePublicHttpApiModule).Assembly);
        });
    }

    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        Configure<VcpLocalizationOptions>(options =>
        {
            // Keys missing from IdentityDeviceResource fall back to VcpUiResource.
            options.Resources
                .Get<IdentityDeviceResource>()
                .AddBaseTypes(
                    typeof(VcpUiResource)
                );
        });
    }
}
