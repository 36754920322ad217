/*
 * Captures standard error, where the host's log writes, and checks that each level and the
 * exception overload arrive formatted.
 */
using Brarovo.Front.Api.DeliveryCourierCode.Services;

namespace Brarovo.Front.Api.DeliveryCourierCode.Tests;

public class LogTests
{
    [Fact]
    public void Every_level_reaches_the_host_log()
    {
        var hostLog = new StringWriter();
        var standardError = Console.Error;
        Console.SetError(hostLog);
        try
        {
            var log = new LogDeliveryCourierCodePlugin();
            log.InfoFormat("order {0}", 1);
            log.WarnFormat("order {0} {1}", 1, 2);
            log.ErrorFormat("order {0} {1} {2} {3}", 1, 2, 3, 4);
            log.Error("failed", new TimeoutException("late"));
        }
        finally
        {
            // Restored in finally so that a failing call doesn't leave other tests writing into
            // this writer.
            Console.SetError(standardError);
        }

        var lines = hostLog.ToString().Split(Environment.NewLine);
        Assert.Equal(["INFO order 1", "WARN order 1 2", "ERROR order 1 2 3 4"], lines[..3]);
        // The exception's ToString begins with its type and message; the stack trace after it is
        // not compared.
        Assert.StartsWith("ERROR failed System.TimeoutException: late", lines[3]);
    }
}
