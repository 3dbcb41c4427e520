/*
 * Base class for the public identity-device controllers: it places them in the
 * identity-device-public MVC area and makes IdentityDeviceResource their localization resource.
 */
using Ixtetor.Vcp.AspNetCore.Mvc;
using Ixtetor.Vcp.IdentityDevice.Localization;
using Microsoft.AspNetCore.Mvc;

namespace Ixtetor.Vcp.IdentityDevice;

[Area("identity-device-public")]

public abstract class IdentityDevicePublicController : VcpControllerBase
{
    protected IdentityDevicePublicController()
    {
        LocalizationResource = typeof(IdentityDeviceResource);
    }
}
