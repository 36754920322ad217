/*
 * Holds the plugin's XML settings: credentials, the Yandex Eda base address and order source
 * names. Address and source names each pair an XmlIgnore property with a serializable wrapper. The
 * wrapper yields null when the value equals its default, and restores the default when the element
 * is missing or empty. As a result, stock values are not written to the file, and a file without
 * them loads with the defaults.
 */
using System;
using System.Xml.Serialization;

namespace Brarovo.Front.Api.DeliveryCourierCode.Core.Configs
{
    [Serializable]
    [XmlRoot("Config")]
    public class Config
    {
        public Config()
        {
            ClientId = string.Empty;
            ClientSecret = string.Empty;
            YandexEdaBaseAddress = DefaultYandexBaseAddress;    
            OrderSourceNames =  DefaultOrderSourceNames;    
        }

        [XmlIgnore]
        public string YandexEdaBaseAddress { get; set; }

        [XmlElement("YandexEdaBaseAddress")]
        public string YandexEdaBaseAddressSerializable
        {
            // A null return makes XmlSerializer skip the element; any other string, even
            // whitespace, is written as is.
            get => YandexEdaBaseAddress == DefaultYandexBaseAddress 
                ? null 
                : YandexEdaBaseAddress;
            set => YandexEdaBaseAddress = string.IsNullOrEmpty(value) 
                ? DefaultYandexBaseAddress 
                : value;
        }

        [XmlElement]
        public string ClientId { get; set; }
        
        [XmlElement]
        public string ClientSecret { get; set; }

        [XmlIgnore]
        public string OrderSourceNames { get; set; }
        
        [XmlElement("OrderSourceNames")]
        public string OrderSourceNamesSerializable
        {
            get => OrderSourceNames == DefaultOrderSourceNames
                ? null
                : OrderSourceNames;
            set => OrderSourceNames = string.IsNullOrEmpty(value)
                ? DefaultOrderSourceNames
                : value;
        }

        #region constants

        private const string DefaultYandexBaseAddress = "https://dc-partner.eda.yandex.net";
        private const string DefaultOrderSourceNames = "Яндекс еда, delivery_club";

        #endregion
    }
}
