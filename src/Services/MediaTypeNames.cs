namespace Brarovo.Front.Api.DeliveryCourierCode.Services
{
    internal static class MediaTypeNames
    {
        /// <summary>
        /// The default mediaType of IHttpCallService.PostAsync.
        /// </summary>
        public const string ApplicationJson = "application/json";
        public const string ApplicationFormUrlEncoded = "application/x-www-form-urlencoded";
    }
}
