// Stand-in for an NTP time server (the game asks one for the time): answers NTP v3 requests over UDP on a background thread.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

/// <summary>Replies with this machine's UTC clock, or FixedTime when set.</summary>
public static class NtpServer
{
    /// <summary>When set, the UTC time every reply carries.</summary>
    public static DateTime? FixedTime;

    private static UdpClient s_Udp;

    public static bool IsRunning
    {
        get { return s_Udp != null; }
    }

    /// <summary>Binds the UDP port and starts answering; does nothing when already running.</summary>
    public static void Start(string address = "127.0.0.1", int port = 123)
    {
        if (s_Udp != null)
        {
            return;
        }
        UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Parse(address), port));
        s_Udp = udp;
        new Thread(() => Serve(udp)) { IsBackground = true, Name = "NtpServer" }.Start();
        Console.WriteLine("[NTP] serving on " + address + ":" + port);
    }

    public static void Stop()
    {
        if (s_Udp != null)
        {
            s_Udp.Close();
            s_Udp = null;
        }
    }

    private static void Serve(UdpClient udp)
    {
        IPEndPoint client = new IPEndPoint(IPAddress.Any, 0);
        while (true)
        {
            byte[] request;
            try
            {
                request = udp.Receive(ref client);
            }
            catch (SocketException)
            {
                return;
            }
            catch (ObjectDisposedException)
            {
                return;
            }
            if (request.Length < 48 || (request[0] & 7) != 3)
            {
                continue;
            }
            byte[] reply = new byte[48];
            reply[0] = 0x1C; // LI 0, version 3, mode 4 (server)
            reply[1] = 1; // stratum 1: a reference clock
            reply[2] = request[2];
            reply[3] = 0xEC; // precision 2^-20 s
            reply[12] = (byte)'L'; reply[13] = (byte)'O'; reply[14] = (byte)'C'; reply[15] = (byte)'L';
            byte[] now = Timestamp(FixedTime ?? DateTime.UtcNow);
            Array.Copy(now, 0, reply, 16, 8); // reference
            Array.Copy(request, 40, reply, 24, 8); // originate = the client's transmit
            Array.Copy(now, 0, reply, 32, 8); // receive
            Array.Copy(now, 0, reply, 40, 8); // transmit
            try
            {
                udp.Send(reply, reply.Length, client);
            }
            catch (ObjectDisposedException)
            {
                return;
            }
        }
    }

    /// <summary>Seconds since 1900 then the fraction of a second, both 32-bit big-endian.</summary>
    private static byte[] Timestamp(DateTime utc)
    {
        TimeSpan since = utc - new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        ulong seconds = (ulong)(since.Ticks / TimeSpan.TicksPerSecond);
        ulong fraction = (ulong)(since.Ticks % TimeSpan.TicksPerSecond) * 0x100000000UL / TimeSpan.TicksPerSecond;
        ulong value = (seconds << 32) | fraction;
        byte[] bytes = new byte[8];
        for (int i = 0; i < 8; i++)
        {
            bytes[i] = (byte)(value >> (56 - 8 * i));
        }
        return bytes;
    }
}
