/*
 * Keeps an in-memory list of device records and serves each caller only their own part of it:
 * every operation filters the list by the caller's "sub" claim, read from the current HTTP
 * context. The current device is the record whose DeviceId matches the "device_id" claim.
 * UpdateApnTokenAsync creates that record on its first call, and LogoutCurrentAsync removes it.
 * Lookups by id go through FindDevice, so Get, Delete, Activate, Deactivate, SetMain and
 * UpdateApnTokenById all answer 404 for an id that is unknown or belongs to another user. The list
 * lives as long as the service instance.
 */
using System.Security.Claims;
using Ixtetor.Vcp.Application.Dtos;
using Ixtetor.Vcp.Content;
using Ixtetor.Vcp.IdentityDevice.Shared;
using MiniExcelLibs;

namespace Ixtetor.Vcp.IdentityDevice.Devices;

public interface IMyDevicesAppService
{
    Task<PagedResultDto<MyDeviceDto>> GetListAsync(GetMyDevicesInput input);

    Task<MyDeviceDto> GetAsync(Guid id);

    Task DeleteAsync(Guid id);

    Task<IRemoteStreamContent> GetListAsExcelFileAsync(MyDeviceExcelDownloadDto input);

    Task<DownloadTokenResultDto> GetDownloadTokenAsync();

    Task ActivateAsync(Guid id, UpdateDeviceInput input);

    Task<SetMainDeviceOutput> SetMainRequestAsync(Guid id, UpdateDeviceInput input);

    Task SetMainAsync(Guid id, SetMainDeviceInput input);

    Task DeactivateAsync(Guid id, UpdateDeviceInput input);

    Task UpdateApnTokenAsync(UpdateDeviceApnTokenInput input);

    Task UpdateApnTokenByIdAsync(UpdateDeviceApnTokenByIdInput input);

    Task LogoutCurrentAsync();
}

public record MyDeviceDto(Guid Id, string UserId, string DeviceId)
{
    public bool IsActive { get; set; }

    public bool IsMain { get; set; }

    public string ApnToken { get; set; }
}

public record GetMyDevicesInput;

public record MyDeviceExcelDownloadDto;

public record UpdateDeviceInput;

public record SetMainDeviceInput;

public record SetMainDeviceOutput(string Token);

public record UpdateDeviceApnTokenInput(string ApnToken);

public record UpdateDeviceApnTokenByIdInput(Guid Id, string ApnToken);

public class MyDevicesAppService(IHttpContextAccessor httpContextAccessor) : IMyDevicesAppService
{
    private readonly List<MyDeviceDto> _devices = [];

    /// <summary>
    /// No paging is applied, so TotalCount always equals the number of items; each GetMyDevices
    /// call scans the whole list again.
    /// </summary>
    public async Task<PagedResultDto<MyDeviceDto>> GetListAsync(GetMyDevicesInput input) => new(GetMyDevices().Count, GetMyDevices());

    public async Task<MyDeviceDto> GetAsync(Guid id) => FindDevice(id);

    /// <summary>
    /// FindDevice throws first for a missing id, so Remove is only reached with a record that is in
    /// the list.
    /// </summary>
    public async Task DeleteAsync(Guid id) => _devices.Remove(FindDevice(id));

    public async Task<IRemoteStreamContent> GetListAsExcelFileAsync(MyDeviceExcelDownloadDto input)
    {
        var stream = new MemoryStream();
        // MiniExcel writes the caller's devices into the stream as a workbook.
        stream.SaveAs(GetMyDevices());
        // Rewinds the stream, because the response is read from the current position; without this
        // step the download would be empty.
        stream.Position = 0;
        return new RemoteStreamContent(stream, "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet") { FileDownloadName = "MyDevices.xlsx" };
    }

    /// <summary>
    /// "N" formats the Guid as 32 hex digits with no dashes; the token is not stored here.
    /// </summary>
    public async Task<DownloadTokenResultDto> GetDownloadTokenAsync() => new(Guid.NewGuid().ToString("N"));

    public async Task ActivateAsync(Guid id, UpdateDeviceInput input) => FindDevice(id).IsActive = true;

    public async Task<SetMainDeviceOutput> SetMainRequestAsync(Guid id, UpdateDeviceInput input) => new(Guid.NewGuid().ToString("N"));

    public async Task SetMainAsync(Guid id, SetMainDeviceInput input)
    {
        // Called only for its 404 check, so an unknown id leaves every IsMain flag unchanged.
        FindDevice(id);
        // The records returned are the stored instances, so exactly one of the caller's devices
        // ends up with IsMain set to true and the rest false; other users' devices are not
        // touched.
        GetMyDevices().ForEach(d => d.IsMain = d.Id == id);
    }

    public async Task DeactivateAsync(Guid id, UpdateDeviceInput input) => FindDevice(id).IsActive = false;

    public async Task UpdateApnTokenAsync(UpdateDeviceApnTokenInput input)
    {
        // On a device's first call a record is added with a new Guid, so the second
        // GetCurrentDevice call below finds it.
        if (GetCurrentDevice() == null)
        {
            _devices.Add(new(Guid.NewGuid(), User.FindFirstValue("sub"), User.FindFirstValue("device_id")));
        }
        GetCurrentDevice().ApnToken = input.ApnToken;
    }

    public async Task UpdateApnTokenByIdAsync(UpdateDeviceApnTokenByIdInput input) => FindDevice(input.Id).ApnToken = input.ApnToken;

    /// <summary>
    /// With no current device, Remove receives null, returns false and changes nothing.
    /// </summary>
    public async Task LogoutCurrentAsync() => _devices.Remove(GetCurrentDevice());

    private ClaimsPrincipal User => httpContextAccessor.HttpContext.User;

    /// <summary>
    /// Returns the stored record instances rather than copies, which is why setting a property on a
    /// result persists.
    /// </summary>
    private List<MyDeviceDto> GetMyDevices() => _devices.FindAll(d => d.UserId == User.FindFirstValue("sub"));

    private MyDeviceDto GetCurrentDevice() => GetMyDevices().Find(d => d.DeviceId == User.FindFirstValue("device_id"));

    /// <summary>
    /// The exception carries status code 404.
    /// </summary>
    private MyDeviceDto FindDevice(Guid id) => GetMyDevices().Find(d => d.Id == id) ?? throw new BadHttpRequestException("Device not found", 404);
}
