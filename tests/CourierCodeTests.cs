/*
 * Runs the plug-in against the PartnerApi web app, started in the same process on a free loopback
 * port. Each test creates the plug-in, starts the API and points the in-memory config at it with
 * matching credentials. The tests cover the source-name check, valid and wrong codes, token reuse
 * and renewal, and the messages of refused requests.
 */
using Brarovo.Front.Api.DeliveryCourierCode.Core.SimpleIoC;
using Brarovo.Front.Api.DeliveryCourierCode.Exceptions;
using Brarovo.Front.Api.DeliveryCourierCode.Interfaces;
using HostApi;
using Microsoft.AspNetCore.Builder;
using YandexEdaApi;

namespace Brarovo.Front.Api.DeliveryCourierCode.Tests;

/// <summary>
/// The plug-in as the host creates it, with its config pointed at the stand-in API on loopback.
/// </summary>
public class CourierCodeTests : IAsyncLifetime
{
    private static readonly Guid OrderId = Guid.NewGuid();
    private readonly string configsDirectory = Directory.CreateTempSubdirectory().FullName;
    private WebApplication api;
    private DeliveryCourierCodePlugin plugin;

    public async Task InitializeAsync()
    {
        // Set before the plug-in is created, since the test expects config.xml in this directory.
        PluginContext.Integration.ConfigsDirectoryPath = configsDirectory;
        plugin = new DeliveryCourierCodePlugin();
        await StartApi();
    }

    public async Task DisposeAsync() => await api.DisposeAsync();

    private async Task StartApi()
    {
        // Port 0 lets the system choose a free port; after StartAsync, Urls holds the address
        // actually bound.
        api = PartnerApi.Build(["--urls", "http://127.0.0.1:0", "--ClientId", "client", "--ClientSecret", "secret", $"--Orders:{OrderId}", "1234"]);
        await api.StartAsync();
        // The edits are not saved; the plug-in sees them only if GetConfig returns this same
        // object each time.
        var config = ContainerService.Instance.Resolve<IConfigService>().GetConfig();
        config.ClientId = "client";
        config.ClientSecret = "secret";
        config.YandexEdaBaseAddress = api.Urls.Single();
    }

    [Fact]
    public async Task Checks_the_code_of_a_delivery_service_order()
    {
        Assert.True(File.Exists(Path.Combine(configsDirectory, "config.xml")));
        Assert.True(plugin.IsDeliveryServiceOrder("delivery_club"));
        Assert.False(plugin.IsDeliveryServiceOrder("Самовывоз"));
        Assert.True(await plugin.ValidateCourierCode(OrderId, "1234"));
        Assert.False(await plugin.ValidateCourierCode(OrderId, "4321"));
    }

    [Fact]
    public async Task Reuses_the_token_and_gets_a_new_one_when_refused()
    {
        var authorization = ContainerService.Instance.Resolve<IAuthorizationService>();
        await plugin.ValidateCourierCode(OrderId, "1234");
        var token = authorization.AuthorizationToken;
        await plugin.ValidateCourierCode(OrderId, "1234");
        Assert.Same(token, authorization.AuthorizationToken);

        // A restarted API has an empty token table, so the cached token is refused with 401 and
        // Validate fetches a new one; StartApi also points the config at the new port.
        await api.DisposeAsync();
        await StartApi();

        Assert.True(await plugin.ValidateCourierCode(OrderId, "1234"));
        Assert.NotEqual(token.AccessToken, authorization.AuthorizationToken.AccessToken);
    }

    [Fact]
    public async Task Refusals_carry_the_service_message()
    {
        ContainerService.Instance.Resolve<IConfigService>().GetConfig().ClientSecret = "wrong";
        // With no token cached, the token request itself is refused, and its exception reaches the
        // caller with the service's message and no retry.
        var unauthorized = await Assert.ThrowsAsync<UnauthorizedExceptionResult>(() => plugin.ValidateCourierCode(OrderId, "1234"));
        Assert.Equal("Invalid client credentials", unauthorized.Message);

        ContainerService.Instance.Resolve<IConfigService>().GetConfig().ClientSecret = "secret";
        // The failed token request cached nothing, so this call authorizes with the right secret;
        // the empty code then gets a 400 and arrives as ValidateCourierCodeExceptionResult.
        var emptyCode = await Assert.ThrowsAsync<ValidateCourierCodeExceptionResult>(() => plugin.ValidateCourierCode(OrderId, ""));
        Assert.Equal("Code is empty", emptyCode.Message);
        var unknownOrder = Guid.NewGuid();
        var notFound = await Assert.ThrowsAsync<ValidateCourierCodeExceptionResult>(() => plugin.ValidateCourierCode(unknownOrder, "1234"));
        Assert.Equal($"Order {unknownOrder} not found", notFound.Message);
    }
}
