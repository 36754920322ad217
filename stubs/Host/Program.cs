// Stand-in of the POS host program for one check: it gives the plug-in its configs directory,
// creates the plug-in, asks it about one order and prints the answer. The log goes to standard error.
using Brarovo.Front.Api.DeliveryCourierCode;
using HostApi;

if(args.Length != 4)
{
    Console.Error.WriteLine("usage: Host <configs directory> <order id> <order source name> <code>");
    return 2;
}

PluginContext.Integration.ConfigsDirectoryPath = Directory.CreateDirectory(args[0]).FullName;
var plugin = new DeliveryCourierCodePlugin();
if(!plugin.IsDeliveryServiceOrder(args[2]))
{
    Console.WriteLine("not a delivery-service order");
    return 1;
}

try
{
    Console.WriteLine(await plugin.ValidateCourierCode(Guid.Parse(args[1]), args[3]) ? "valid" : "not valid");
    return 0;
}
catch(Exception exception)
{
    Console.WriteLine(exception.Message);
    return 1;
}
