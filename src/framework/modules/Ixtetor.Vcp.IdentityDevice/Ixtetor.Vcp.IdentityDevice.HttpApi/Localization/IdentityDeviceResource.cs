/*
 * Empty class with no members, used only as a type.
 */
namespace Ixtetor.Vcp.IdentityDevice.Localization;

public class IdentityDeviceResource
{
}
