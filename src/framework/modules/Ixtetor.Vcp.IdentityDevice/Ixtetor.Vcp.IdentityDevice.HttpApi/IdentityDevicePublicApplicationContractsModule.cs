/*
 * Declares an empty module that inherits the base configuration hooks unchanged.
 */
using Ixtetor.Vcp.Modularity;

namespace Ixtetor.Vcp.IdentityDevice;

public class IdentityDevicePublicApplicationContractsModule : VcpModule
{
}
