/*
 * Carries one token string, which GetDownloadTokenAsync fills with a fresh hex Guid.
 */
namespace Ixtetor.Vcp.IdentityDevice.Shared;

public record DownloadTokenResultDto(string Token);
