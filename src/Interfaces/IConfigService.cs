/*
 * Declares reading and saving of the plugin's Config object.
 */
using Brarovo.Front.Api.DeliveryCourierCode.Core.Configs;

namespace Brarovo.Front.Api.DeliveryCourierCode.Interfaces
{
    internal interface IConfigService
    {
        Config GetConfig();
        
        void SaveConfig(Config config);
    }
}
