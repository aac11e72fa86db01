// Stands in for the Thrift runtime's stream transport: a transport over an open stream. Writes are
// gathered until Flush sends them in one piece; reads go through a small buffer; with a timeout,
// a read that gets no data within it fails as TimedOut.
using System;
using System.IO;

namespace Thrift.Transport
{
    /// <summary>
    /// Read serves bytes from the 8192-byte buffer and refills it only once it is drained, giving 0
    /// at end of stream; Flush sends the gathered bytes and empties them even when the write fails;
    /// a read that times out closes the transport, so later calls fail as NotOpen.
    /// </summary>
    public class TStreamTransport : TTransport
    {
        protected Stream stream;
        private readonly MemoryStream output = new MemoryStream();
        private readonly byte[] input = new byte[8192];
        private int inputPos;
        private int inputLen;

        public TStreamTransport(Stream stream)
        {
            this.stream = stream;
        }

        /// <summary>
        /// Milliseconds a read may wait; 0 waits for ever.
        /// </summary>
        public int Timeout { get; set; }

        public override bool IsOpen
        {
            get { return stream != null; }
        }

        public override void Open()
        {
        }

        public override void Close()
        {
            if (stream != null)
            {
                stream.Dispose();
                stream = null;
            }
        }

        public override int Read(byte[] buf, int off, int len)
        {
            CheckOpen();
            if (inputPos == inputLen)
            {
                inputPos = 0;
                inputLen = Fill();
                if (inputLen <= 0)
                {
                    inputLen = 0;
                    return 0;
                }
            }
            int count = Math.Min(len, inputLen - inputPos);
            Buffer.BlockCopy(input, inputPos, buf, off, count);
            inputPos += count;
            return count;
        }

        public override void Write(byte[] buf, int off, int len)
        {
            CheckOpen();
            output.Write(buf, off, len);
        }

        public override void Flush()
        {
            CheckOpen();
            try
            {
                stream.Write(output.GetBuffer(), 0, (int)output.Length);
                stream.Flush();
            }
            catch (IOException e)
            {
                throw new TTransportException(TTransportException.ExceptionType.NotOpen, e.Message, e);
            }
            finally
            {
                output.SetLength(0);
            }
        }

        private int Fill()
        {
            try
            {
                if (Timeout <= 0)
                {
                    return stream.Read(input, 0, input.Length);
                }
                var read = stream.ReadAsync(input, 0, input.Length);
                if (!read.Wait(Timeout))
                {
                    Close();
                    throw new TTransportException(TTransportException.ExceptionType.TimedOut, "No answer within " + Timeout + " ms");
                }
                return read.Result;
            }
            catch (AggregateException e)
            {
                throw new TTransportException(TTransportException.ExceptionType.EndOfFile, e.InnerException.Message, e.InnerException);
            }
            catch (IOException e)
            {
                throw new TTransportException(TTransportException.ExceptionType.EndOfFile, e.Message, e);
            }
        }

        private void CheckOpen()
        {
            if (stream == null)
            {
                throw new TTransportException(TTransportException.ExceptionType.NotOpen, "Transport is not open");
            }
        }
    }
}
