// Stand-in for the game's server: a TCP listener on 127.0.0.1 that logs the main and sub id of each frame the
// client sends and, after the client's first frame (the version check), sends it the messages of a file, one a
// line: "main sub body-hex" (decimal ids; the body may be left out or spread over several words; '#' starts a
// comment). A line "wait SECONDS" pauses the sending that long before the messages that follow it (the client
// handles its messages in its frame loop: a round with the player's own action in it needs its phases apart).
// Messages go out as encrypted frames (GameFrame). A line that is none of these throws a FormatException that
// names it. It stops by itself after the seconds given.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

public sealed class GameServer
{
    readonly TcpListener listener;
    // The frames to send, each after a pause (ms; 0 for most).
    readonly List<(int wait, byte[] frame)> frames = new List<(int wait, byte[] frame)>();
    readonly List<TcpClient> clients = new List<TcpClient>();
    Timer timer;
    bool stopped;

    GameServer(int port)
    {
        listener = new TcpListener(IPAddress.Loopback, port);
    }

    // Listens on 127.0.0.1:port (0: a free port) and gives the port; stops after the seconds given.
    public static int Start(int port, string messageFile, int seconds = 60)
    {
        GameServer server = new GameServer(port);
        int count = server.Read(messageFile);
        server.listener.Start();
        int bound = ((IPEndPoint)server.listener.LocalEndpoint).Port;
        Log("listening on 127.0.0.1:" + bound + ", " + count + " messages from " + messageFile + ", stops in " + seconds + " s");
        Thread accept = new Thread(server.Accept);
        accept.IsBackground = true;
        accept.Start();
        server.timer = new Timer(state => server.Stop(), null, seconds * 1000, Timeout.Infinite);
        return bound;
    }

    int Read(string messageFile)
    {
        int wait = 0;
        foreach (string raw in File.ReadAllLines(messageFile))
        {
            string line = raw;
            int comment = line.IndexOf('#');
            if (comment >= 0)
            {
                line = line.Substring(0, comment);
            }
            string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            try
            {
                if (words[0] == "wait" && words.Length == 2)
                {
                    wait += (int)(double.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture) * 1000);
                    continue;
                }
                if (words.Length >= 2)
                {
                    string hex = string.Join(string.Empty, words, 2, words.Length - 2);
                    frames.Add((wait, GameFrame.Encode(uint.Parse(words[0]), uint.Parse(words[1]), Convert.FromHexString(hex))));
                    wait = 0;
                    continue;
                }
            }
            catch (Exception e) when (e is FormatException || e is OverflowException)
            {
            }
            throw new FormatException(messageFile + ": \"" + raw + "\" is not \"main sub body-hex\" nor \"wait SECONDS\"");
        }
        return frames.Count;
    }

    void Accept()
    {
        try
        {
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                lock (clients)
                {
                    if (stopped)
                    {
                        client.Close();
                        return;
                    }
                    clients.Add(client);
                }
                Log("client connected");
                Thread serve = new Thread(() => Serve(client));
                serve.IsBackground = true;
                serve.Start();
            }
        }
        catch (SocketException)
        {
        }
        catch (ObjectDisposedException)
        {
        }
    }

    void Serve(TcpClient client)
    {
        byte[] buffer = new byte[GameFrame.EncryptHeadLength + GameFrame.HeadLength + 65536];
        int count = 0;
        bool sent = false;
        try
        {
            NetworkStream stream = client.GetStream();
            while (true)
            {
                int read = stream.Read(buffer, count, buffer.Length - count);
                if (read <= 0)
                {
                    break;
                }
                count += read;
                uint main;
                uint sub;
                byte[] body;
                int length;
                while ((length = GameFrame.Decode(buffer, count, out main, out sub, out body)) > 0)
                {
                    Log("received main " + main + " sub " + sub + " body " + Convert.ToHexString(body));
                    count -= length;
                    Array.Copy(buffer, length, buffer, 0, count);
                    if (!sent)
                    {
                        sent = true;
                        Thread send = new Thread(() => Send(stream));
                        send.IsBackground = true;
                        send.Start();
                    }
                }
                if (length < 0)
                {
                    Log("bad frame, closing the connection");
                    break;
                }
            }
        }
        catch (IOException)
        {
        }
        catch (ObjectDisposedException)
        {
        }
        client.Close();
        Log("client gone");
    }

    // Sends the messages, pausing where the file says (on its own thread: what the client sends meanwhile is
    // logged as it comes).
    void Send(NetworkStream stream)
    {
        int count = 0;
        try
        {
            foreach ((int wait, byte[] frame) in frames)
            {
                if (wait > 0)
                {
                    Log("sent " + count + " messages, waiting " + wait + " ms");
                    Thread.Sleep(wait);
                }
                stream.Write(frame, 0, frame.Length);
                count++;
            }
            Log("sent " + count + " messages");
        }
        catch (IOException)
        {
        }
        catch (ObjectDisposedException)
        {
        }
    }

    void Stop()
    {
        lock (clients)
        {
            stopped = true;
            listener.Stop();
            foreach (TcpClient client in clients)
            {
                client.Close();
            }
        }
        Log("stopped");
    }

    static void Log(string text)
    {
        Console.WriteLine("GameServer: " + text);
    }
}
