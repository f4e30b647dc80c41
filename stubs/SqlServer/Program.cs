// Stands in for Microsoft SQL Server: listens for TDS (the protocol of System.Data.SqlClient) on
// 127.0.0.1 and hands every call on to MariaDB. Settings in App.config: TdsPort, MariaDb, SqlMode.
using System;
using System.Configuration;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServerStub
{
    public static class Program
    {
        public static string MariaDb;
        public static string SqlMode;

        public static void Main(string[] args)
        {
            int port = int.Parse(ConfigurationManager.AppSettings["TdsPort"] ?? "14330");
            MariaDb = ConfigurationManager.AppSettings["MariaDb"];
            SqlMode = ConfigurationManager.AppSettings["SqlMode"] ?? "MSSQL";
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            Session.CreateMsdb();
            listener.Start();
            Console.WriteLine("SQL Server stand-in on 127.0.0.1:" + port + ", handing on to MariaDB");
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                Session session = new Session(client);
                Thread thread = new Thread(session.Run);
                thread.IsBackground = true;
                thread.Start();
            }
        }
    }
}
