// Stand-in for the QuickCPU update server: started as "UpdateServer <port> <latest version>", it serves until the process ends.
using System;
using System.Net;
using System.Threading;

namespace UpdateServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 2 || !int.TryParse(args[0], out int port) || !Version.TryParse(args[1], out Version latest))
            {
                Console.Error.WriteLine("usage: UpdateServer <port> <latest version>");
                return 2;
            }
            UpdateListener listener = new UpdateListener(port, latest);
            listener.Start();
            Console.WriteLine("Update server on http://{0}:{1}/ (latest version {2})", IPAddress.Loopback, port, latest);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
