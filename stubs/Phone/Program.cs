// Stand-in for the phone and its OS: the console program.
//   dotnet run --project stubs/Phone [-- --server http://127.0.0.1:PORT] [--storage DIR] [--intent-extras JSON]
// Without --server it starts the stand-in servers (stubs/Servers) in-process on a free loopback
// port; without --storage the app gets a fresh temporary folder; --intent-extras starts the app
// as the tap on a notification does, with these extras on MainActivity's intent (e.g.
// {"title":"T","message":"M","payload":{"ec_action":"garsatra://guides"}}). It prints the first
// screen, then reads one command per line from standard input and prints the next screen after
// each; every screen ends with a line ">". The phone's log goes to phone.log in the storage folder.
using System;
using System.IO;
using DrareTra.Servers;

namespace DrareTra.Phone
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string server = null, storage = null;
            Android.Content.Intent startIntent = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--server")
                    server = args[i + 1];
                else if (args[i] == "--storage")
                    storage = args[i + 1];
                else if (args[i] == "--intent-extras")
                {
                    try
                    {
                        startIntent = PhoneDriver.Extras(args[i + 1], new Android.Content.Intent());
                    }
                    catch (FormatException e)
                    {
                        Console.Error.WriteLine("--intent-extras: " + e.Message);
                        return 2;
                    }
                }
                else
                {
                    Console.Error.WriteLine("usage: Phone [--server http://127.0.0.1:PORT] [--storage DIR] [--intent-extras JSON]");
                    return 2;
                }
            }

            RunningServers servers = null;
            if (server == null)
            {
                servers = StandInServers.Start();
                server = servers.BaseUrl;
            }
            storage = Path.GetFullPath(storage ?? Path.Combine(Path.GetTempPath(), "DrareTra.Phone", Guid.NewGuid().ToString("N")));

            var phone = new PhoneDriver(server, storage, startIntent);
            Console.WriteLine("phone: server " + server + (servers != null ? " (started here)" : "") + ", storage " + storage + ", log " + phone.LogFile);
            Console.Write(phone.Start());
            string output;
            while ((output = phone.Command(Console.ReadLine())) != null)
                Console.Write(output);

            // Off the main thread: its looper no longer runs, and the stop awaits.
            if (servers != null)
                System.Threading.Tasks.Task.Run(servers.Dispose).Wait();
            Environment.Exit(0);
            return 0;
        }
    }
}
