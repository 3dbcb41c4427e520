/*
 * Exposes the current user's device operations over HTTP: listing, reading and deleting devices,
 * an Excel export and a download token, activation, deactivation, main-device selection, APN token
 * updates and logging out the current device. Each action binds its route and body values and
 * passes them unchanged to the injected IMyDevicesAppService. It returns that service's task
 * without awaiting it, so all rules, results and errors come from the service.
 */
using System;
using System.Threading.Tasks;
using Ixtetor.Vcp.Application.Dtos;
using Ixtetor.Vcp.Content;
using Ixtetor.Vcp.IdentityDevice.Shared;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Asp.Versioning;

namespace Ixtetor.Vcp.IdentityDevice.Devices;

/// <summary>
/// All actions sit under api/identity-device-public/my-devices, and the Authorize attribute rejects
/// unauthenticated callers before the service is reached.
/// </summary>
[RemoteService(true, Name = "IdentityDevicePublic")]
[ControllerName("MyDevice")]
[Route("api/identity-device-public/my-devices")]
[Authorize]
public class MyDeviceController : IdentityDevicePublicController, IMyDevicesAppService
{
    /// <summary>
    /// Does the actual work; the controller adds only routing, even though it implements the same
    /// interface itself.
    /// </summary>
    private readonly IMyDevicesAppService _devicesAppService;

    public MyDeviceController(IMyDevicesAppService devicesAppService)
    {
        _devicesAppService = devicesAppService;
    }

    /// <summary>
    /// The first four actions are virtual so a derived controller can override them; the rest are
    /// not.
    /// </summary>
    [HttpGet]
    public virtual Task<PagedResultDto<MyDeviceDto>> GetListAsync(GetMyDevicesInput input)
    {
        return _devicesAppService.GetListAsync(input);
    }

    [HttpGet]
    [Route("{id}")]
    public virtual Task<MyDeviceDto> GetAsync(Guid id)
    {
        return _devicesAppService.GetAsync(id);
    }

    [HttpDelete]
    [Route("{id}")]
    public virtual Task DeleteAsync(Guid id)
    {
        return _devicesAppService.DeleteAsync(id);
    }

    [HttpGet]
    [Route("as-excel-file")]
    public virtual Task<IRemoteStreamContent> GetListAsExcelFileAsync(MyDeviceExcelDownloadDto input)
    {
        return _devicesAppService.GetListAsExcelFileAsync(input);
    }

    [HttpGet]
    [Route("download-token")]
    public Task<DownloadTokenResultDto> GetDownloadTokenAsync()
    {
        return _devicesAppService.GetDownloadTokenAsync();
    }

    [HttpPut]
    [Route("{id}/activate")]
    public Task ActivateAsync(Guid id, UpdateDeviceInput input)
    {
        return _devicesAppService.ActivateAsync(id, input);
    }

    /// <summary>
    /// Setting the main device is split into a POST request step that returns SetMainDeviceOutput
    /// and a PUT step that takes SetMainDeviceInput; the controller does not link the two calls.
    /// </summary>
    [HttpPost]
    [Route("{id}/set-main-request")]
    public Task<SetMainDeviceOutput> SetMainRequestAsync(Guid id, UpdateDeviceInput input)
    {
        return _devicesAppService.SetMainRequestAsync(id, input);
    }

    [HttpPut]
    [Route("{id}/set-main")]
    public Task SetMainAsync(Guid id, SetMainDeviceInput input)
    {
        return _devicesAppService.SetMainAsync(id, input);
    }

    [HttpPut]
    [Route("{id}/deactivate")]
    public Task DeactivateAsync(Guid id, UpdateDeviceInput input)
    {
        return _devicesAppService.DeactivateAsync(id, input);
    }

    [HttpPost]
    [Route("apntoken")]
    public Task UpdateApnTokenAsync(UpdateDeviceApnTokenInput input)
    {
        return _devicesAppService.UpdateApnTokenAsync(input);
    }

    [HttpPost]
    [Route("apntoken-by-id")]
    public Task UpdateApnTokenByIdAsync(UpdateDeviceApnTokenByIdInput input)
    {
        return _devicesAppService.UpdateApnTokenByIdAsync(input);
    }

    [HttpPost]
    [Route("logout-current")]
    public Task LogoutCurrentAsync()
    {
        return _devicesAppService.LogoutCurrentAsync();
    }
}
