// Stand-in for Microsoft SQL Server, for this project's tests and local runs: listens on 127.0.0.1:<port>, speaks TDS to
// System.Data.SqlClient and keeps the data in one SQLite file, created from db/schema.sql when missing or empty.
// Usage: dotnet SqlServer.dll <port> <database-file> <schema.sql>
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServerStandIn
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 3 || !int.TryParse(args[0], out int port))
            {
                Console.Error.WriteLine("usage: SqlServer <port> <database-file> <schema.sql>");
                return 2;
            }
            System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
            Engine engine;
            try { engine = new Engine(args[1], args[2]); }
            catch (Exception e) { Console.Error.WriteLine("SqlServer stand-in: cannot open database: " + e.Message); return 1; }
            var listener = new TcpListener(IPAddress.Loopback, port);
            try { listener.Start(); }
            catch (SocketException e)
            {
                Console.Error.WriteLine("SqlServer stand-in: cannot listen on 127.0.0.1:" + port + ": " + e.Message);
                return 1;
            }
            Console.WriteLine("SqlServer stand-in listening on 127.0.0.1:" + port + ", database " + args[1]);
            while (true)
            {
                var client = listener.AcceptTcpClient();
                client.NoDelay = true;
                var conn = new TdsConnection(client, engine);
                new Thread(conn.Run) { IsBackground = true }.Start();
            }
        }
    }
}
