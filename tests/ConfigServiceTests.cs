/*
 * Checks ConfigService on a fresh temporary directory in three stages: the first read writes a
 * default file, a saved value is read back by a new instance, and a broken file is set aside as a
 * backup and replaced.
 */
using Brarovo.Front.Api.DeliveryCourierCode.Core.Configs;
using Brarovo.Front.Api.DeliveryCourierCode.Core.SimpleIoC;
using Brarovo.Front.Api.DeliveryCourierCode.Interfaces;
using Brarovo.Front.Api.DeliveryCourierCode.Services;

namespace Brarovo.Front.Api.DeliveryCourierCode.Tests;

public class ConfigServiceTests
{
    [Fact]
    public void Writes_defaults_reads_saved_values_and_replaces_a_broken_file()
    {
        // Registered first because this test builds ConfigService directly, without the plug-in
        // whose constructor registers the log.
        ContainerService.Instance.Register<ILogDeliveryCourierCodePlugin, LogDeliveryCourierCodePlugin>().AsSingleton();
        var directory = Directory.CreateTempSubdirectory().FullName;
        var path = Path.Combine(directory, "config.xml");

        var service = new ConfigService(directory);
        var config = service.GetConfig();
        var written = File.ReadAllText(path);
        Assert.Contains("<ClientId />", written);
        // Values left at their defaults are absent from the written file, while an empty ClientId
        // is written as an empty element.
        Assert.DoesNotContain("YandexEdaBaseAddress", written);
        Assert.DoesNotContain("OrderSourceNames", written);

        var defaultAddress = config.YandexEdaBaseAddress;
        config.YandexEdaBaseAddress = "http://localhost:5080";
        service.SaveConfig(config);
        Assert.Equal("http://localhost:5080", new ConfigService(directory).GetConfig().YandexEdaBaseAddress);

        File.WriteAllText(path, "<Config><ClientId>");
        Assert.Equal(defaultAddress, new ConfigService(directory).GetConfig().YandexEdaBaseAddress);
        // The broken text is kept unchanged in exactly one backup matching config.xml.*.bak.
        Assert.Equal("<Config><ClientId>", File.ReadAllText(Directory.GetFiles(directory, "config.xml.*.bak").Single()));
        Assert.DoesNotContain("YandexEdaBaseAddress", File.ReadAllText(path));
    }
}
