// Stand-in of the delivery service's partner API, written from the plug-in's calls only. Settings:
// ClientId and ClientSecret that it accepts, TokenLifetimeSeconds (default 3600) and each order's
// courier code as Orders:<order id>=<code>; e.g.
// dotnet run --project stubs/YandexEdaApi -- --urls http://127.0.0.1:5080 --ClientId id --ClientSecret secret --Orders:<order id>=1234
using System.Collections.Concurrent;

namespace YandexEdaApi;

public static class PartnerApi
{
    public static void Main(string[] args) => Build(args).Run();

    public static WebApplication Build(string[] args)
    {
        var app = WebApplication.CreateBuilder(args).Build();
        var settings = app.Configuration;
        var tokens = new ConcurrentDictionary<string, DateTime>();

        app.MapPost("/oauth2/token", async (HttpRequest request) =>
        {
            var form = await request.ReadFormAsync();
            if(form["client_id"] != settings["ClientId"] || form["client_secret"] != settings["ClientSecret"])
            {
                return Error(401, "Invalid client credentials");
            }

            var lifetime = settings.GetValue("TokenLifetimeSeconds", 3600);
            var token = Convert.ToHexString(System.Security.Cryptography.RandomNumberGenerator.GetBytes(16));
            tokens[token] = DateTime.UtcNow.AddSeconds(lifetime);
            return Results.Json(new { access_token = token, expires_in = lifetime, token_type = "bearer" });
        });

        app.MapPost("/platform/orders/{orderId}/codes/validate", (HttpRequest request, string orderId, CodeBody body) =>
        {
            var authorization = request.Headers.Authorization.ToString().Split(' ');
            if(authorization.Length != 2 || !authorization[0].Equals("bearer", StringComparison.OrdinalIgnoreCase)
               || !tokens.TryGetValue(authorization[1], out var expiresAtUtc) || expiresAtUtc <= DateTime.UtcNow)
            {
                return Error(401, "Invalid or expired token");
            }

            if(string.IsNullOrEmpty(body.Code))
            {
                return Error(400, "Code is empty");
            }

            var orderCode = settings[$"Orders:{orderId}"];
            return orderCode == null
                ? Error(404, $"Order {orderId} not found")
                : Results.Json(new { is_valid = body.Code == orderCode });
        });

        return app;
    }

    private static IResult Error(int statusCode, string message) => Results.Json(new { error_message = message }, statusCode: statusCode);

    private record CodeBody(string Code);
}
