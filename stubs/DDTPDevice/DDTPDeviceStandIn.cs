// Stand-in for a DDTP device (not the device): it opens a pseudo-terminal pair and answers, on its
// master side, the frames DDTPInterface sends to the slave side (PortName) as to a serial port:
// "<command|?>" is answered "<command|value>" from the stand-in's state, and "<command|value>" sets
// the state and is recorded in Writes. A command it holds no value for gets no answer. Linux only.
// A pseudo-terminal has no modem lines: Mono 6.8's SerialPort.Open sets DTR/RTS and, on Linux 5.13
// and later, fails with ENOTTY there. Under Mono the stand-in therefore maps that one native call
// (MonoPosixHelper's set_signal) to abs, which returns the descriptor it is given, i.e. success;
// every other call of the port (open, termios, read, write, flush, close) stays the real one.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace DDTPDevice
{
    public sealed class DDTPDeviceStandIn : IDisposable
    {
        private const int O_RDWR = 0x2;
        private const int O_NOCTTY = 0x100;
        private const short POLLIN = 0x1;

        private readonly int master;
        private readonly int slave;
        private readonly Thread thread;
        private readonly object stateLock = new object();
        private readonly StringBuilder input = new StringBuilder();
        private volatile bool running = true;

        static DDTPDeviceStandIn()
        {
            if (Type.GetType("Mono.Runtime") != null)
            {
                mono_dllmap_insert(IntPtr.Zero, "MonoPosixHelper", "set_signal", "libMonoPosixHelper.so", "abs");
            }
        }

        public DDTPDeviceStandIn(IDictionary<string, string> state)
        {
            State = new Dictionary<string, string>(state);
            master = posix_openpt(O_RDWR | O_NOCTTY);
            if (master < 0 || grantpt(master) != 0 || unlockpt(master) != 0)
            {
                throw new InvalidOperationException("No pseudo-terminal available");
            }

            var name = new byte[128];
            ptsname_r(master, name, (IntPtr)name.Length);
            PortName = Encoding.ASCII.GetString(name, 0, Array.IndexOf(name, (byte)0));
            // The stand-in keeps the slave side open itself, so the line stays up while the port
            // under test is closed between requests; the line is raw, as a serial port's is.
            slave = open(PortName, O_RDWR | O_NOCTTY);
            var termios = new byte[256];
            tcgetattr(slave, termios);
            cfmakeraw(termios);
            tcsetattr(slave, 0, termios);

            thread = new Thread(Run) { IsBackground = true };
            thread.Start();
        }

        /// <summary>The serial port name to open, e.g. /dev/pts/3.</summary>
        public string PortName { get; }

        /// <summary>The device's values by command.</summary>
        public Dictionary<string, string> State { get; }

        /// <summary>Every write frame received, as "command|value", in order.</summary>
        public List<string> Writes { get; } = new List<string>();

        public string WaitForWrite(string command, int timeoutMs = 5000)
        {
            var end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            while (DateTime.UtcNow < end)
            {
                lock (stateLock)
                {
                    foreach (var write in Writes)
                    {
                        if (write.StartsWith(command + "|", StringComparison.Ordinal))
                        {
                            return write.Substring(command.Length + 1);
                        }
                    }
                }
                Thread.Sleep(20);
            }
            return null;
        }

        private void Run()
        {
            var buffer = new byte[1024];
            var fds = new[] { new PollFd { fd = master, events = POLLIN } };
            while (running)
            {
                fds[0].revents = 0;
                if (poll(fds, 1, 100) <= 0 || (fds[0].revents & POLLIN) == 0)
                {
                    continue;
                }

                var count = read(master, buffer, (IntPtr)buffer.Length).ToInt32();
                if (count <= 0)
                {
                    Thread.Sleep(20);
                    continue;
                }

                input.Append(Encoding.ASCII.GetString(buffer, 0, count));
                HandleFrames();
            }
        }

        private void HandleFrames()
        {
            while (true)
            {
                var text = input.ToString();
                var start = text.IndexOf('<');
                var end = start < 0 ? -1 : text.IndexOf('>', start);
                if (end < 0)
                {
                    return;
                }

                input.Remove(0, end + 1);
                var frame = text.Substring(start + 1, end - start - 1);
                var bar = frame.IndexOf('|');
                if (bar < 0)
                {
                    continue;
                }

                var command = frame.Substring(0, bar);
                var value = frame.Substring(bar + 1);
                string reply = null;
                lock (stateLock)
                {
                    if (value == "?")
                    {
                        if (State.TryGetValue(command, out var current))
                        {
                            reply = "<" + command + "|" + current + ">";
                        }
                    }
                    else
                    {
                        State[command] = value;
                        Writes.Add(command + "|" + value);
                    }
                }

                if (reply != null)
                {
                    var bytes = Encoding.ASCII.GetBytes(reply);
                    write(master, bytes, (IntPtr)bytes.Length);
                }
            }
        }

        public void Dispose()
        {
            running = false;
            thread.Join(1000);
            close(slave);
            close(master);
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct PollFd
        {
            public int fd;
            public short events;
            public short revents;
        }

        [DllImport("libc", SetLastError = true)] private static extern int posix_openpt(int flags);
        [DllImport("libc", SetLastError = true)] private static extern int grantpt(int fd);
        [DllImport("libc", SetLastError = true)] private static extern int unlockpt(int fd);
        [DllImport("libc", SetLastError = true)] private static extern int ptsname_r(int fd, byte[] buffer, IntPtr length);
        [DllImport("libc", SetLastError = true)] private static extern int open(string path, int flags);
        [DllImport("libc", SetLastError = true)] private static extern int close(int fd);
        [DllImport("libc", SetLastError = true)] private static extern IntPtr read(int fd, byte[] buffer, IntPtr count);
        [DllImport("libc", SetLastError = true)] private static extern IntPtr write(int fd, byte[] buffer, IntPtr count);
        [DllImport("libc", SetLastError = true)] private static extern int poll([In, Out] PollFd[] fds, uint nfds, int timeout);
        [DllImport("libc", SetLastError = true)] private static extern int tcgetattr(int fd, byte[] termios);
        [DllImport("libc", SetLastError = true)] private static extern int tcsetattr(int fd, int actions, byte[] termios);
        [DllImport("libc")] private static extern void cfmakeraw(byte[] termios);
        [DllImport("__Internal")] private static extern void mono_dllmap_insert(IntPtr assembly, string dll, string func, string tdll, string tfunc);
    }
}
