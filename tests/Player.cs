/*
 * Sets up the two processes the tests talk to. Service starts the stub web service once per test
 * class on a free loopback port and waits until it accepts connections. Player starts a new player
 * process on each call, with that port as its http_proxy. Play feeds the whole command script on
 * standard input, closes it and returns everything printed. Entries, Lines and Angles then slice
 * that output into the lines the assertions compare.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Tests
{
    /// <summary>stubs/server with its data, started on a free loopback port and stopped after the tests.</summary>
    public sealed class Service : IDisposable
    {
        /// <summary>
        /// The port is chosen before the process starts, so the same number goes to the service's
        /// --urls and to each player's http_proxy.
        /// </summary>
        public readonly int Port = Player.FreePort();
        readonly Process process;

        public Service()
        {
            process = Process.Start(Player.Dotnet("Server.dll --Logging:LogLevel:Default=Warning --urls http://127.0.0.1:" + Port));
            // Polls every 100 ms by opening a TCP connection; after 30 seconds without a listener
            // the assertion fails the constructor.
            for (var waited = 0; !Listening(Port); waited += 100)
            {
                Assert.True(waited < 30000, "the web service did not start");
                Thread.Sleep(100);
            }
        }

        static bool Listening(int port)
        {
            try
            {
                // A successful connect means the service is listening, and the client is closed at
                // once.
                using var client = new TcpClient("127.0.0.1", port);
                return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        public void Dispose()
        {
            process.Kill();
            // Waiting after the kill makes sure the service has exited before disposal returns.
            process.WaitForExit();
        }
    }

    /// <summary>Runs the player with typed commands, the app reaching the web service through http_proxy.</summary>
    public abstract class Player : IClassFixture<Service>
    {
        protected const string Site = "http://newsapp.example/";
        /// <summary>
        /// Each sequence opens Index, then one list page, then scrolls halfway down it; tests
        /// append taps, pulls or shows.
        /// </summary>
        protected static readonly string[] News = { "send Call_GoTo_Page_Index", "send Call_GoTo_Page_ZiXun", "scroll 0.5" };
        protected static readonly string[] TanSuo = { "send Call_GoTo_Page_Index", "send Call_GoTo_Page_TanSuo", "scroll 0.5" };
        protected static readonly string[] TuPian = { "send Call_GoTo_Page_Index", "send Call_GoTo_Page_TuPian", "scroll 0.5" };
        protected static readonly string[] Video = { "send Call_GoTo_Page_Index", "send Call_GoTo_Page_Video", "scroll 0.5" };
        readonly int port;

        /// <summary>
        /// Through IClassFixture, xUnit gives every test of a class the same Service, so they share
        /// one port.
        /// </summary>
        protected Player(Service service) => port = service.Port;

        protected string Play(params string[] commands) => Play(port, commands);

        protected string Play(IEnumerable<string> commands, params string[] more) => Play(port, commands.Concat(more).ToArray());

        /// <summary>
        /// Static, so a test can point the player at another port, such as one nothing listens on.
        /// </summary>
        protected static string Play(int proxyPort, string[] commands)
        {
            var start = Dotnet("Player.dll");
            start.RedirectStandardInput = start.RedirectStandardOutput = true;
            start.Environment["http_proxy"] = "http://127.0.0.1:" + proxyPort;
            using var player = Process.Start(start);
            player.StandardInput.Write(string.Join("\n", commands) + "\n");
            // Closing standard input ends the script so the player can finish; reading all output
            // before waiting keeps a full output pipe from stalling it.
            player.StandardInput.Close();
            var output = player.StandardOutput.ReadToEnd();
            player.WaitForExit();
            return output;
        }

        internal static ProcessStartInfo Dotnet(string arguments) =>
            new ProcessStartInfo("dotnet", arguments) { WorkingDirectory = AppContext.BaseDirectory };

        internal static int FreePort()
        {
            // Port 0 lets the system pick a free port; the listener stops right away so the
            // service can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>The list entries that show prints, each on one line.</summary>
        protected static string[] Entries(string output) =>
            Regex.Matches(output, "^  entry (.*)$", RegexOptions.Multiline).Select(m => m.Groups[1].Value).ToArray();

        /// <summary>
        /// Splits on \n and keeps the lines that start with the prefix, leading spaces included.
        /// </summary>
        protected static string[] Lines(string output, string prefix) =>
            output.Split('\n').Where(line => line.StartsWith(prefix)).ToArray();

        /// <summary>The angles of the loading spinner that show prints.</summary>
        protected static int[] Angles(string output) =>
            Lines(output, "  Loading ").Select(line => int.Parse(line.Split(' ')[5])).ToArray();
    }
}
