// Stand-in for Valbeto.Glow's Tracing: writes to the site's log (the host's standard error,
// which scripts/start.sh sends to /tmp/valbeto-site-<port>/mono.log).
using System;

namespace Valbeto.Glow
{
    public static class Tracing
    {
        public static void Log(string message, Exception exception)
        {
            Console.Error.WriteLine("{0:u} {1}{2}{3}", DateTime.UtcNow, message, Environment.NewLine, exception);
        }
    }
}
