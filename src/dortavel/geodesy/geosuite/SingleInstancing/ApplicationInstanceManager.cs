using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace dortavel.geodesy.geosuite.SingleInstancing
{
    /// <summary>
    /// Keeps one running instance per user session: the first start listens on a local port derived from
    /// the instance name, the user and the display (X11; none on Windows); a later start finds the port
    /// taken, sends its arguments there and is told to end.
    /// </summary>
    public static class ApplicationInstanceManager
    {
        /// <summary>
        /// Returns true for the first instance, whose callback then receives the arguments of every later
        /// start (on a background thread). Returns false when a running instance took this start's
        /// arguments. When the port is held by another program, the start counts as the first.
        /// </summary>
        public static bool CreateSingleInstance(string name, EventHandler<InstanceCallbackEventArgs> callback)
        {
            string key = name + "|" + Environment.UserName + "|" + Environment.GetEnvironmentVariable("DISPLAY");
            int port = GetPort(key);
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            try
            {
                listener.Start();
            }
            catch (SocketException)
            {
                // Relative file names are resolved here, where they were given.
                string[] args = Environment.GetCommandLineArgs().Skip(1)
                    .Select(arg => File.Exists(arg) || Directory.Exists(arg) ? Path.GetFullPath(arg) : arg).ToArray();
                return !SendArguments(port, key, args);
            }
            Thread thread = new Thread(() => Listen(listener, key, callback));
            thread.IsBackground = true;
            thread.Name = "SingleInstance " + name;
            thread.Start();
            return true;
        }

        private static int GetPort(string key)
        {
            // string.GetHashCode may differ between runtimes and processes: a fixed sum is used instead.
            int hash = 17;
            foreach (char c in key)
                hash = unchecked(hash * 31 + c);
            return 20000 + (int)((uint)hash % 10000);
        }

        private static bool SendArguments(int port, string key, string[] args)
        {
            try
            {
                using (TcpClient client = new TcpClient())
                {
                    client.Connect(IPAddress.Loopback, port);
                    NetworkStream stream = client.GetStream();
                    BinaryWriter writer = new BinaryWriter(stream);
                    writer.Write(key);
                    writer.Write(args.Length);
                    foreach (string arg in args)
                        writer.Write(arg);
                    writer.Flush();
                    // The running instance answers once it has taken the arguments.
                    return new BinaryReader(stream).ReadBoolean();
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static void Listen(TcpListener listener, string key, EventHandler<InstanceCallbackEventArgs> callback)
        {
            while (true)
            {
                try
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    {
                        client.ReceiveTimeout = 10000;
                        NetworkStream stream = client.GetStream();
                        BinaryReader reader = new BinaryReader(stream);
                        if (reader.ReadString() != key)
                            continue;
                        string[] args = new string[reader.ReadInt32()];
                        for (int i = 0; i < args.Length; i++)
                            args[i] = reader.ReadString();
                        if (callback != null)
                            callback(null, new InstanceCallbackEventArgs(args));
                        new BinaryWriter(stream).Write(true);
                        // The later start closes first, so the port is not held up after the program ends.
                        stream.ReadByte();
                    }
                }
                catch (Exception)
                {
                    // A broken message or a failing callback leaves the listener running.
                }
            }
        }
    }
}
