// Example host; POST /connect/token: the identity server's stand-in.
using System.Security.Claims;
using Ixtetor.Vcp.IdentityDevice.Devices;

var builder = WebApplication.CreateBuilder(args);
// A singleton service keeps one device list that is shared by all requests and users.
builder.Services.AddControllers().Services.AddHttpContextAccessor().AddSingleton<IMyDevicesAppService, MyDevicesAppService>()
    .AddAuthentication().AddBearerToken();
var app = builder.Build();
app.MapControllers();
// Signs in with the bearer-token scheme; userId and deviceId bind from the query string and become
// the sub and device_id claims that the device service filters by.
app.MapPost("/connect/token", (string userId, string deviceId) => Results.SignIn(
    new(new ClaimsIdentity([new("sub", userId), new("device_id", deviceId)], "Bearer"))));
app.Run();
