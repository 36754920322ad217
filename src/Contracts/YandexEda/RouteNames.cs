/*
 * Holds relative route templates for the token and code-validation calls; {orderId} is a
 * placeholder to fill per order.
 */
namespace Brarovo.Front.Api.DeliveryCourierCode.Contracts.YandexEda
{
    public class RouteNames
    {
        public const string GetAuth = "oauth2/token";
        public const string ValidateCourierCode = "/platform/orders/{orderId}/codes/validate";
    }
}
