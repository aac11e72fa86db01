// Stands in for the native web-filter engine's request pipes (helper and web-browsing search):
// one request per connection, the call name and its string arguments, answered by a flag, a
// message and whatever the call adds.
using System;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Threading;

namespace FilterEngine
{
    delegate string RequestHandler(string call, string[] arguments, BinaryWriter answer);

    static class RequestPipe
    {
        public static void Serve(string pipeName, RequestHandler handle)
        {
            // An instance that never connects keeps the pipe listening between connections: on
            // Mono the pipe's socket closes when no instance of it is left.
            var listening = NewInstance(pipeName);
            while (true)
            {
                var pipe = NewInstance(pipeName);
                pipe.WaitForConnection();
                new Thread(() => Answer(pipe, handle)) { IsBackground = true }.Start();
                GC.KeepAlive(listening);
            }
        }

        private static NamedPipeServerStream NewInstance(string pipeName)
        {
            return new NamedPipeServerStream(pipeName, PipeDirection.InOut,
                NamedPipeServerStream.MaxAllowedServerInstances, PipeTransmissionMode.Byte);
        }

        private static void Answer(NamedPipeServerStream pipe, RequestHandler handle)
        {
            using (pipe)
            {
                try
                {
                    var reader = new BinaryReader(pipe, Encoding.UTF8);
                    string call = reader.ReadString();
                    var arguments = new string[reader.ReadInt32()];
                    for (int i = 0; i < arguments.Length; i++)
                    {
                        arguments[i] = reader.ReadString();
                    }

                    var rest = new MemoryStream();
                    string message;
                    bool done = true;
                    try
                    {
                        message = handle(call, arguments, new BinaryWriter(rest, Encoding.UTF8));
                    }
                    catch (Exception e)
                    {
                        done = false;
                        message = e.Message;
                    }

                    var writer = new BinaryWriter(pipe, Encoding.UTF8);
                    writer.Write(done);
                    writer.Write(message ?? "");
                    if (done)
                    {
                        writer.Write(rest.ToArray());
                    }
                    writer.Flush();
                }
                catch (IOException e)
                {
                    Console.Error.WriteLine("request pipe: {0}", e.Message);
                }
            }
        }
    }
}
