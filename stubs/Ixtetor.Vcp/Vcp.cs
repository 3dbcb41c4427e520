// Plain stand-in for the Ixtetor.Vcp framework (no module system).
using Ixtetor.Vcp.Modularity;
using Microsoft.AspNetCore.Mvc;

namespace Ixtetor.Vcp
{
    public class RemoteServiceAttribute(bool isEnabled) : Attribute
    {
        public string Name { get; set; }
    }
}

namespace Ixtetor.Vcp.Application.Dtos
{
    public record PagedResultDto<T>(int TotalCount, List<T> Items);
}

namespace Ixtetor.Vcp.Content
{
    public interface IRemoteStreamContent;

    public class RemoteStreamContent(Stream stream, string contentType) : FileStreamResult(stream, contentType), IRemoteStreamContent;
}

namespace Ixtetor.Vcp.Modularity
{
    public class DependsOnAttribute(params Type[] dependedTypes) : Attribute;

    public record ServiceConfigurationContext(IServiceCollection Services);

    public abstract class VcpModule
    {
        public virtual void PreConfigureServices(ServiceConfigurationContext context) { }

        public virtual void ConfigureServices(ServiceConfigurationContext context) { }

        protected void PreConfigure<T>(Action<T> configureAction) { }

        protected void Configure<T>(Action<T> configureAction) { }
    }
}

namespace Ixtetor.Vcp.AspNetCore.Mvc
{
    public abstract class VcpControllerBase : ControllerBase
    {
        protected Type LocalizationResource { get; set; }
    }

    public class VcpAspNetCoreMvcModule : VcpModule;

    public class VcpAspNetCoreMvcIdentityDeviceModule : VcpModule;

    public static class VcpMvcBuilderExtensions
    {
        public static void AddApplicationPartIfNotExists(this IMvcBuilder mvcBuilder, System.Reflection.Assembly assembly) { }
    }
}

namespace Ixtetor.Vcp.Localization
{
    public class VcpLocalizationOptions
    {
        public VcpLocalizationOptions Resources => this;

        public VcpLocalizationOptions Get<TResource>() => this;

        public VcpLocalizationOptions AddBaseTypes(params Type[] types) => this;
    }
}

namespace Localization.Resources.VcpUi
{
    public class VcpUiResource;
}
